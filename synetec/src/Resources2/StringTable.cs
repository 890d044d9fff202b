namespace Resources2
{
    /// <summary>
    /// The program's hidden string table. Its data is not in the project, so every entry is
    /// answered with a placeholder made from its id alone: "#" + id.
    /// </summary>
    public class StringTable
    {
        public static string Get(int id)
        {
            return "#" + id;
        }

        public static string GetString(int id)
        {
            return "#" + id;
        }
    }
}
