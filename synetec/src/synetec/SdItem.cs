/*
 * Holds the three replacement values for one title line; the constructor sets all three and each
 * can be changed afterwards.
 */
namespace synetec
{
    /// <summary>
    /// 标题参数：一行标题的三个替换值
    /// </summary>
    public class SdItem
    {
        public SdItem(string param1, string param2, string param3)
        {
            this.Param1 = param1;
            this.Param2 = param2;
            this.Param3 = param3;
        }

        public string Param1 { get; set; }

        public string Param2 { get; set; }

        public string Param3 { get; set; }
    }
}
