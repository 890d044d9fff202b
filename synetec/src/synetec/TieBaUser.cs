/*
 * Pairs a Tieba account name with the name of its browser data folder.
 */
namespace synetec
{
    /// <summary>
    /// 登录过的贴吧账号：用户名和它的浏览器数据文件夹（Cookie\DataPath）
    /// </summary>
    public class TieBaUser
    {
        public string UserName { get; set; }

        public string DataPath { get; set; }
    }
}
