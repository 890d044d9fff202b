/*
 * Static process-wide settings that the browser form reads for its forum address, cache folder and
 * zoom.
 */
namespace ChromeSender
{
    class Config
    {
        public static string DataPath; //缓存文件的路径，出于对用户资料安全考虑，设计方案是每个账号用单独的文件夹进行保存
        public static string TieBaName; //贴吧名字
        public static string UserName;  //当前用户名
        public static double ZoomLevel = 0; //缩放比例，用于高清分辨率下的放大比例
        public Config()
        {
        }
    }
}
