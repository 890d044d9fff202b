/*
 * Width, height and URL of an image after it is uploaded.
 */
namespace synetec
{
    /// <summary>
    /// 上传后的图片
    /// </summary>
    public class Img
    {
        public int Width { get; set; }

        public int Height { get; set; }

        public string Url { get; set; }
    }
}
