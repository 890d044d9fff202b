/*
 * Checks that wwHttp uploads a file as a multipart form and sends the cookie and referer it was
 * given. A local listener captures the one request and returns its method, content type, cookie,
 * referer and body joined by newlines.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using synetec.Com;
using Xunit;

namespace Tests
{
    public class WwHttpTests
    {
        [Fact]
        public async Task UploadPostsTheFileAsAMultipartFormWithCookiesAndReferer()
        {
            int port = Ui.FreePort();
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "图片内容");
            using (HttpListener server = new HttpListener())
            {
                server.Prefixes.Add("http://127.0.0.1:" + port + "/");
                server.Start();
                Task<string> seen = Task.Run(() =>
                {
                    HttpListenerContext context = server.GetContext();
                    HttpListenerRequest request = context.Request;
                    string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
                    byte[] reply = Encoding.UTF8.GetBytes("{\"width\":1}");
                    context.Response.OutputStream.Write(reply, 0, reply.Length);
                    context.Response.Close();
                    return request.HttpMethod + "\n" + request.ContentType + "\n" + request.Headers["Cookie"] + "\n" + request.UrlReferrer + "\n" + body;
                });

                wwHttp http = new wwHttp();
                http.WebEncode = Encoding.UTF8;
                // Post mode 2 together with AddPostFile produces the multipart upload checked
                // below.
                http.PostMode = 2;
                http.Cookies = "BDUSS=ab;";
                http.Referer = "http://127.0.0.1/ref";
                http.AddPostFile("file", file);
                // GetUrl returns the response body as text.
                Assert.Equal("{\"width\":1}", http.GetUrl("http://127.0.0.1:" + port + "/upload?tbs=1"));

                // The split is limited to 5 parts, so newlines inside the body stay in the last
                // part.
                string[] parts = (await seen).Split(new[] { '\n' }, 5);
                Assert.Equal("POST", parts[0]);
                // The boundary is whatever follows "boundary=" (9 characters) in the content type.
                string boundary = parts[1].Substring(parts[1].IndexOf("boundary=") + 9);
                Assert.StartsWith("multipart/form-data", parts[1]);
                Assert.Equal("BDUSS=ab;", parts[2]);
                Assert.Equal("http://127.0.0.1/ref", parts[3]);
                // The body holds a single part named after the temp file, typed
                // application/octet-stream, followed by the closing boundary.
                Assert.Equal("--" + boundary + "\r\nContent-Disposition: form-data; name=\"file\"; filename=\"" + Path.GetFileName(file) + "\"\r\nContent-Type: application/octet-stream\r\n\r\n图片内容\r\n--" + boundary + "--\r\n", parts[4]);
            }
            File.Delete(file);
        }
    }
}
