using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace synetec.Com
{
    /// <summary>
    /// 上传文件的请求：PostMode 为 2 时以 multipart 表单 POST 所加的文件，否则 GET
    /// </summary>
    public class wwHttp
    {
        private readonly List<KeyValuePair<string, string>> postFiles = new List<KeyValuePair<string, string>>();

        public Encoding WebEncode { get; set; } = Encoding.UTF8;

        public int PostMode { get; set; }

        public string Cookies { get; set; }

        public string Referer { get; set; }

        public void AddPostFile(string field, string fileName)
        {
            this.postFiles.Add(new KeyValuePair<string, string>(field, fileName));
        }

        /// <summary>
        /// 发出请求，返回回复的文字
        /// </summary>
        public string GetUrl(string url)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Referer = this.Referer;
            request.Headers[HttpRequestHeader.Cookie] = this.Cookies;
            request.Timeout = 30000;
            if (this.PostMode == 2)
            {
                string boundary = "----" + DateTime.Now.Ticks.ToString("x");
                request.Method = "POST";
                request.ContentType = "multipart/form-data; boundary=" + boundary;
                using (MemoryStream body = new MemoryStream())
                {
                    foreach (KeyValuePair<string, string> file in this.postFiles)
                    {
                        byte[] head = this.WebEncode.GetBytes("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + file.Key + "\"; filename=\"" + Path.GetFileName(file.Value) + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
                        body.Write(head, 0, head.Length);
                        byte[] content = File.ReadAllBytes(file.Value);
                        body.Write(content, 0, content.Length);
                        body.Write(new byte[] { 13, 10 }, 0, 2);
                    }
                    byte[] tail = this.WebEncode.GetBytes("--" + boundary + "--\r\n");
                    body.Write(tail, 0, tail.Length);
                    request.ContentLength = body.Length;
                    using (Stream requestStream = request.GetRequestStream())
                    {
                        body.WriteTo(requestStream);
                    }
                }
            }
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), this.WebEncode))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
