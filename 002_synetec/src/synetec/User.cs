namespace synetec
{
    /// <summary>
    /// 用户信息：记住的登录用户（user.xml），以及发给授权服务器的请求
    /// </summary>
    public class User
    {
        public string UserName { get; set; }

        public string UserPass { get; set; }

        public bool Selected { get; set; }

        public string Site { get; set; }

        public string Token { get; set; }

        public string TimeNum { get; set; }

        public string Contact { get; set; }

        public string Tel { get; set; }

        public string QQ { get; set; }

        public string WeChat { get; set; }

        public string Company { get; set; }

        public string VerifyCode { get; set; }

        public string MachineCode { get; set; }

        public string Agent { get; set; }
    }
}
