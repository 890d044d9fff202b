/*
 * Wraps HttpWebRequest to send GET or form-encoded POST requests that present themselves as an
 * Internet Explorer browser, and returns the decoded response body as a string, a redirect target
 * or an image. Each request method builds the request and sends cookies either from a
 * CookieContainer or as a raw Cookie header. It then passes the response through Gzip to undo gzip
 * or deflate compression and decodes the text as UTF-8 or GBK. Encode is shared state: text
 * responses overwrite it, and the next POST encodes its body with it. The static helpers read
 * CookieContainer's non-public fields by reflection to list, update, copy and clone cookies, which
 * the four-argument GetUrlNoRedir keeps in the Cookies property. The Loop methods retry the
 * single-shot ones, treating "" or null as failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;



namespace synetec.Com
{
    /// <summary>
    /// Instances hold two pieces of mutable state, Encode and Cookies, with no locking, and the
    /// constructor changes process-wide ServicePointManager settings.
    /// </summary>
    public class HttpProc
    {
        /// <summary>
        /// Every construction reapplies the global settings below, so they affect all HTTP traffic
        /// in the process, not only requests made through this instance.
        /// </summary>
        public HttpProc()
        {
            // Raises the per-host concurrent connection limit to 100 for every ServicePoint
            // created afterwards.
            ServicePointManager.DefaultConnectionLimit = 100;
            // Installs CheckValidationResult as the global certificate check; because it is an
            // instance method, the static delegate holds a reference to the most recently
            // constructed instance.
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(CheckValidationResult);
            // GBK is the starting encoding for POST bodies until a response replaces it in one of
            // the request methods.
            Encode = Encoding.GetEncoding("gbk");
            // Windows versions before major version 6 get TLS 1.0 as the only protocol; on newer
            // systems the runtime default is left as it is.
            if (Environment.OSVersion.Version.Major < 6)
            {
                //win xp
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls;
            }
        }
        // 获取cookieContainer中所有的cookie
        public static List<Cookie> GetAllCookies(CookieContainer cc)
        {
            // Flattens every cookie in the container into one list by walking its private storage:
            // a domain table whose values each hold a sorted list of per-path CookieCollections.
            // The list follows the container's order of domains and paths, includes expired
            // cookies, and is empty for an empty container. UpdateCookies edits the cookies this
            // returns in place.
            List<Cookie> lstCookies = new List<Cookie>();

            // Reads the non-public instance field m_domainTable; if the runtime's CookieContainer
            // has no such field, InvokeMember throws and the exception reaches the caller.
            Hashtable table = (Hashtable)cc.GetType().InvokeMember("m_domainTable",
                                                 BindingFlags.NonPublic |
                                                 BindingFlags.GetField |
                                                 BindingFlags.Instance,
                                                 null,
                                                 cc,
                                                 new object[] { });

            foreach (object pathList in table.Values)
            {
                // Each domain entry is an object whose non-public m_list field is a SortedList
                // mapping paths to CookieCollections.
                SortedList lstCookieCol = (SortedList)pathList.GetType().InvokeMember("m_list",
                                                BindingFlags.NonPublic |
                                                BindingFlags.GetField |
                                                BindingFlags.Instance,
                                                null,
                                                pathList,
                                                new object[] { });
                foreach (CookieCollection colCookies in lstCookieCol.Values)
                    foreach (Cookie c in colCookies) lstCookies.Add(c);
            }
            return lstCookies;
        }
        // 复制CookieContainer
        public static CookieContainer ConvertCookie(CookieContainer cookie)
        {
            // Builds a new container with a fresh copy of each cookie that keeps only its name,
            // value and domain. Every path becomes "/", so each copy is sent for any path on its
            // domain, and expiry, the Expired flag and other attributes are not carried over.
            CookieContainer tmp = new CookieContainer();
            CookieCollection cc = new CookieCollection();
            foreach (Cookie ck in GetAllCookies(cookie))
            {
                String domain = ck.Domain;
                Cookie cookie1 = new Cookie(ck.Name, ck.Value, "/", domain);
                cc.Add(cookie1);
            }
            tmp.Add(cc);
            return tmp;
        }
        // 更新CookieContainer中的cookie
        public static void UpdateCookie(CookieContainer cc,
                    String name, String value, String domain)
        {
            // Walks the same private storage as GetAllCookies instead of calling it. It overwrites
            // the value of every cookie whose name matches case-insensitively, across all domains
            // and paths; for example, name "sid" updates both "SID" on a.com and "sid" on b.com.
            // The domain argument is used only when nothing matched.
            Hashtable table = (Hashtable)cc.GetType().InvokeMember("m_domainTable",
                                                                   BindingFlags.NonPublic |
                                                                   BindingFlags.GetField |
                                                                   BindingFlags.Instance,
                                                                   null,
                                                                   cc,
                                                                   new object[] { });

            // Set by any match, so one hit anywhere suppresses the add below.
            bool match = false;
            foreach (object pathList in table.Values)
            {
                SortedList lstCookieCol = (SortedList)pathList.GetType().InvokeMember("m_list",
                                                BindingFlags.NonPublic |
                                                BindingFlags.GetField |
                                                BindingFlags.Instance,
                                                null,
                                                pathList,
                                                new object[] { });
                foreach (CookieCollection colCookies in lstCookieCol.Values)
                    foreach (Cookie c in colCookies)
                    {
                        if (c.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                        {
                            c.Value = value;
                            match = true;
                        }
                    }
            }
            if (!match)
            {
                // The new cookie gets path "/"; CookieContainer.Add throws for a null or empty
                // domain, and that exception reaches the caller.
                cc.Add(new Cookie(name, value, "/", domain));
            }
        }
        /// <summary>
        /// Serializes every cookie, expired ones included, as name=value followed by a semicolon,
        /// with no spaces and no domain filtering. Cookies a=1 and b=2 give "a=1;b=2;", and an
        /// empty container gives "". The result can be passed as the raw cookie string to the
        /// string-cookie request overloads.
        /// </summary>
        public string GetCookieContainerStr(CookieContainer cc)
        {
            List<Cookie> cookies = GetAllCookies(cc);
            String str = "";
            foreach (Cookie ck in cookies)
            {
                str += ck.Name + "=" + ck.Value + ";";
            }
            return str;
        }


        /// <summary>
        /// Reads the Cookies property, which inside this class only the four-argument GetUrlNoRedir
        /// assigns, so it reflects the cookie jar built up by that overload or set by the caller.
        /// </summary>
        public string CookieStr
        {
            get
            {
                return GetCookieContainerStr(this.Cookies);
            }
        }


        // 通过反射设置System.Net.WebHeaderCollection指定头域
        public static void SetHeaderValue(
                            WebHeaderCollection header,
                            string name, string value)
        {
            // Writes straight into WebHeaderCollection's non-public InnerCollection, which skips
            // the checks that the public indexer and Add apply to header names and values. Setting
            // a name replaces any earlier value under it. If the property is not found, the call
            // does nothing and reports nothing.
            var property = typeof(WebHeaderCollection).GetProperty(
                                        "InnerCollection",
                                        BindingFlags.Instance | BindingFlags.NonPublic);
            if (property != null)
            {
                var collection = property.GetValue(header, null) as NameValueCollection;
                collection[name] = value;
            }
        }
        // 如果cookie是这种形式(Domain =.www.abc.com), 则转换为Domain =www.abc.com
        // 如果cookie是这种形式(Domain =abc.com), 则转换为Domain =.abc.com
        public static void ResetDomain(Cookie cookie)
        {
            string domain = cookie.Domain;
            string[] arr = domain.Split('.');
            if (arr.Length > 3 && domain.StartsWith("."))
            {
                cookie.Domain = domain.Remove(0, 1);
            }
            else if (arr.Length == 2 && !domain.StartsWith("."))
            {
                cookie.Domain = "." + cookie.Domain;
            }
        }
        // 将cookie添加到cookieContrainer中
        public static void AddCookie(CookieContainer cc, Cookie ck)
        {
            // Adds a new cookie carrying only name, value, path and domain, so the source's
            // expiry, Secure and HttpOnly settings are left behind. CookieContainer.Add throws for
            // an empty domain.
            Cookie cookie = new Cookie(ck.Name, ck.Value, ck.Path, ck.Domain);
            cc.Add(cookie);
        }
        // 更新cookie
        public static void UpdateCookie(Cookie c, Cookie ck)
        {
            // The literal value "EXPIRED" marks the target as expired, which makes
            // CloneCookieContainer drop it on the next clone; in both branches the target ends up
            // holding the incoming value.
            if (ck.Value == "EXPIRED")
            {
                c.Expired = true;
            }
            else
            {
                c.Value = ck.Value;
            }
            c.Value = ck.Value;
        }

        //将新的cookie覆盖到转来的cookieContainer
        public static void UpdateCookies(CookieContainer cc, Cookie ck)
        {
            // Merges one response cookie into a container, matching on exact name and on domain
            // after ResetDomain has normalized both sides. Each matching cookie is updated in
            // place through UpdateCookie, and if none matches, a copy is added through AddCookie.
            bool match = false;
            // Normalizing both sides lets "abc.com" and ".abc.com" match, since both become
            // ".abc.com"; the incoming cookie itself is changed.
            ResetDomain(ck);
            List<Cookie> cookies = GetAllCookies(cc);
            foreach (Cookie c in cookies)
            {
                // Stored cookies are normalized as well, so their domains change in place even
                // when their names do not match.
                ResetDomain(c);
                // Name comparison is case-sensitive here, unlike the UpdateCookie that takes a name.
                if (c.Name == ck.Name && c.Domain == ck.Domain)
                {
                    match = true;
                    // Every match is updated, so the same name and domain stored under several
                    // paths all receive the new value.
                    UpdateCookie(c, ck);
                }
            }
            if (!match)
            {
                AddCookie(cc, ck);
            }
        }
        // 克隆cookiecontainer中经过路过的cookiecontainer
        public static CookieContainer CloneCookieContainer(CookieContainer cc)
        {
            // Copies each unexpired cookie into a new container through AddCookie. The clone keeps
            // name, value, path and domain but not expiry or flags, and cookies marked expired by
            // UpdateCookie are left out.
            CookieContainer retContainer = new CookieContainer();
            List<Cookie> cookies = GetAllCookies(cc);
            foreach (Cookie c in cookies)
            {
                if (!c.Expired)
                {
                    AddCookie(retContainer, c);
                }
            }
            return retContainer;
        }

        public Encoding Encode { get; set; }
        public CookieContainer Cookies { get; set; }

        //httpRequest请求get
        public string GetUrl(String Method, String param, string Url, string fromUrl, System.Net.CookieContainer cookie)
        {
            // Sends one request, follows redirects automatically, and returns the decoded body. It
            // returns "" on any exception, including WebException for error status codes, timeouts
            // and decoding failures. An empty body and a failure therefore look the same to
            // callers such as GetUrlLoop.
            string htmlString = "";
            byte[] postData = null;
            System.Net.HttpWebRequest httpWebRequest = null;
            System.Net.HttpWebResponse httpWebResponse = null;
            StreamReader streamReader = null;
            Stream responseStream = null;
            Stream ps = null;
            try
            {
                httpWebRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(Url);
                httpWebRequest.Accept = "application/x-ms-application, image/jpeg, application/xaml+xml, image/gif, image/pjpeg, application/x-ms-xbap, application/x-shockwave-flash, application/msword, */*";
                httpWebRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.1; Trident/4.0; SLCC2; .NET4.0C; .NET4.0E; .NET CLR 2.0.50727; .NET CLR 3.0.30729; .NET CLR 3.5.30729)";
                httpWebRequest.Headers.Add("Accept-Language", "zh-cn");
                // Disables the Expect: 100-continue handshake on the ServicePoint shared by all
                // requests to this host, so POST bodies go out without waiting for an interim
                // reply.
                httpWebRequest.ServicePoint.Expect100Continue = false;
                // AutomaticDecompression is not set, so the runtime leaves any compression
                // requested here in place, and Gzip undoes it.
                httpWebRequest.Headers.Add("Accept-Encoding", "gzip, deflate");
                httpWebRequest.Referer = fromUrl;
                // 30 seconds, applied to both GetResponse and GetRequestStream.
                httpWebRequest.Timeout = 30000;
                // Only the exact uppercase "POST" sends a body; any other value, including "post",
                // becomes a GET and param is ignored.
                if (Method == "POST")
                {
                    // Encoded with the current Encode, which the previous response may have
                    // changed; nothing here escapes param, so it must already be form-encoded.
                    postData = Encode.GetBytes(param);
                    httpWebRequest.Method = "POST";
                    httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                    // ContentLength has to be set before GetRequestStream is opened.
                    httpWebRequest.ContentLength = postData.Length;
                }
                else
                {
                    httpWebRequest.Method = "GET";
                }

                // A null argument gets a fresh container that is discarded when the call ends, so
                // cookies set by the response persist only in a container the caller supplies.
                if (cookie == null)
                    cookie = new CookieContainer();

                httpWebRequest.CookieContainer = cookie;

                if (Method == "POST")
                {
                    // The body is written and its stream closed before GetResponse is called.
                    ps = httpWebRequest.GetRequestStream();
                    ps.Write(postData, 0, postData.Length);
                    ps.Close();
                }
                httpWebResponse = (System.Net.HttpWebResponse)httpWebRequest.GetResponse();
                // Gzip returns either the raw response stream or a fully decompressed MemoryStream
                // positioned at its start.
                responseStream = Gzip(httpWebResponse);
                // A missing charset becomes "" and falls through to GBK; for example, "UTF-8"
                // lowercases to "utf-8" and selects UTF-8, while "ISO-8859-1" selects GBK. The
                // choice is also stored in Encode.
                String encode = httpWebResponse.CharacterSet ?? "";
                if (encode.ToLower() == "utf-8" || encode.ToLower() == "utf8")
                {
                    Encode = System.Text.Encoding.UTF8;
                }
                else {
                    Encode = Encoding.GetEncoding("gbk");
                }
                streamReader = new StreamReader(responseStream, Encode);
                htmlString = streamReader.ReadToEnd();

                return htmlString;
            }
            catch
            {
                return "";
            }
            finally
            {
                // Runs on both success and failure; the null checks cover exceptions at any step,
                // after which the later objects were never created. On success the body has
                // already been read by the time the request is aborted.
                if (httpWebRequest != null)
                {
                    httpWebRequest.Abort();
                    httpWebRequest = null;
                }

                if (streamReader != null)
                {
                    streamReader.Close();
                    streamReader = null;
                }

                if (responseStream != null)
                {
                    responseStream.Close();
                }
                if (httpWebResponse != null)
                {
                    httpWebResponse.Close();
                    httpWebResponse = null;
                }
            }
        }
        //httpRequest请求get
        public string GetUrlNoRedir(String Method, String param, string Url, string fromUrl, System.Net.CookieContainer cookie)
        {
            // Same flow as the container-based GetUrl, but with a 20-second timeout and automatic
            // redirects turned off, so a 3xx response comes back from GetResponse instead of being
            // followed.
            string htmlString = "";
            byte[] postData = null;
            System.Net.HttpWebRequest httpWebRequest = null;
            System.Net.HttpWebResponse httpWebResponse = null;
            StreamReader streamReader = null;
            Stream responseStream = null;
            Stream ps = null;
            try
            {
                httpWebRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(Url);
                httpWebRequest.Accept = "application/x-ms-application, image/jpeg, application/xaml+xml, image/gif, image/pjpeg, application/x-ms-xbap, application/x-shockwave-flash, application/msword, */*";
                httpWebRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.1; Trident/4.0; SLCC2; .NET4.0C; .NET4.0E; .NET CLR 2.0.50727; .NET CLR 3.0.30729; .NET CLR 3.5.30729)";
                httpWebRequest.Headers.Add("Accept-Language", "zh-cn");
                httpWebRequest.ServicePoint.Expect100Continue = false;
                httpWebRequest.Headers.Add("Accept-Encoding", "gzip, deflate");
                httpWebRequest.Referer = fromUrl;
                httpWebRequest.Timeout = 20000;
                httpWebRequest.AllowAutoRedirect = false;
                if (Method == "POST")
                {
                    postData = Encode.GetBytes(param);
                    httpWebRequest.Method = "POST";
                    httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                    httpWebRequest.ContentLength = postData.Length;
                }
                else
                {
                    httpWebRequest.Method = "GET";
                }

                if (cookie == null)
                    cookie = new CookieContainer();

                httpWebRequest.CookieContainer = cookie;

                if (Method == "POST")
                {
                    ps = httpWebRequest.GetRequestStream();
                    ps.Write(postData, 0, postData.Length);
                    ps.Close();
                }
                httpWebResponse = (System.Net.HttpWebResponse)httpWebRequest.GetResponse();
                // A response carrying Location yields that header's raw value, which may be a
                // relative URL, instead of the body. The compression and charset steps are
                // skipped, so Encode keeps its earlier value.
                if (httpWebResponse.Headers[HttpResponseHeader.Location] != null)
                    return httpWebResponse.Headers[HttpResponseHeader.Location];
                responseStream = Gzip(httpWebResponse);
                String encode = httpWebResponse.CharacterSet ?? "";
                if (encode.ToLower() == "utf-8" || encode.ToLower() == "utf8")
                {
                    Encode = System.Text.Encoding.UTF8;
                }
                else {
                    Encode = Encoding.GetEncoding("gbk");
                }
                streamReader = new StreamReader(responseStream, Encode);
                htmlString = streamReader.ReadToEnd();

                return htmlString;
            }
            catch
            {
                return "";
            }
            finally
            {
                if (httpWebRequest != null)
                {
                    httpWebRequest.Abort();
                    httpWebRequest = null;
                }

                if (streamReader != null)
                {
                    streamReader.Close();
                    streamReader = null;
                }

                if (responseStream != null)
                {
                    responseStream.Close();
                }
                if (httpWebResponse != null)
                {
                    httpWebResponse.Close();
                    httpWebResponse = null;
                }
            }
        }
        //httpRequest请求get
        public string GetUrlNoRedir(String Method, String param, string Url, string fromUrl)
        {
            // Like the container overload, except that the instance's Cookies property serves as
            // the cookie jar, keeping cookies across calls; 20-second timeout and no automatic
            // redirects.
            string htmlString = "";
            byte[] postData = null;
            System.Net.HttpWebRequest httpWebRequest = null;
            System.Net.HttpWebResponse httpWebResponse = null;
            StreamReader streamReader = null;
            Stream responseStream = null;
            Stream ps = null;
            try
            {
                httpWebRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(Url);
                httpWebRequest.Accept = "application/x-ms-application, image/jpeg, application/xaml+xml, image/gif, image/pjpeg, application/x-ms-xbap, application/x-shockwave-flash, application/msword, */*";
                httpWebRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.1; Trident/4.0; SLCC2; .NET4.0C; .NET4.0E; .NET CLR 2.0.50727; .NET CLR 3.0.30729; .NET CLR 3.5.30729)";
                httpWebRequest.Headers.Add("Accept-Language", "zh-cn");
                httpWebRequest.ServicePoint.Expect100Continue = false;
                httpWebRequest.Headers.Add("Accept-Encoding", "gzip, deflate");
                httpWebRequest.Referer = fromUrl;
                httpWebRequest.AllowAutoRedirect = false;
                httpWebRequest.Timeout = 20000;
                if (Method == "POST")
                {
                    postData = Encode.GetBytes(param);
                    httpWebRequest.Method = "POST";
                    httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                    httpWebRequest.ContentLength = postData.Length;
                }
                else
                {
                    httpWebRequest.Method = "GET";
                }

                // A null Cookies property is replaced with an empty container, which stays on the
                // instance.
                if (Cookies == null)
                    Cookies = new CookieContainer();
                // The clone is taken before sending, so it holds the cookies as they were, minus
                // expired ones; response cookies are merged into it below and it then replaces
                // Cookies.
                CookieContainer testCookies = CloneCookieContainer(Cookies);
                // The live container is sent and also receives the response's cookies, but it is
                // dropped once the merged clone replaces it.
                httpWebRequest.CookieContainer = Cookies;

                if (Method == "POST")
                {
                    ps = httpWebRequest.GetRequestStream();
                    ps.Write(postData, 0, postData.Length);
                    ps.Close();
                }
                httpWebResponse = (System.Net.HttpWebResponse)httpWebRequest.GetResponse();
                // Each response cookie goes through UpdateCookies, which normalizes domains and
                // marks "EXPIRED" values. If an exception ends the call before the swap, Cookies
                // stays the container used for the request.
                foreach (Cookie c in httpWebResponse.Cookies)
                {
                    UpdateCookies(testCookies, c);
                }
                // Swapped before the Location check, so redirect responses also update the jar.
                Cookies = testCookies;
                if (httpWebResponse.Headers[HttpResponseHeader.Location] != null)
                    return httpWebResponse.Headers[HttpResponseHeader.Location];
                responseStream = Gzip(httpWebResponse);
                String encode = httpWebResponse.CharacterSet ?? "";
                if (encode.ToLower() == "utf-8" || encode.ToLower() == "utf8")
                {
                    Encode = System.Text.Encoding.UTF8;
                }
                else {
                    Encode = Encoding.GetEncoding("gbk");
                }
                streamReader = new StreamReader(responseStream, Encode);
                htmlString = streamReader.ReadToEnd();

                return htmlString;
            }
            catch
            {
                return "";
            }
            finally
            {
                if (httpWebRequest != null)
                {
                    httpWebRequest.Abort();
                    httpWebRequest = null;
                }

                if (streamReader != null)
                {
                    streamReader.Close();
                    streamReader = null;
                }

                if (responseStream != null)
                {
                    responseStream.Close();
                }
                if (httpWebResponse != null)
                {
                    httpWebResponse.Close();
                    httpWebResponse = null;
                }
            }
        }
        //httpRequest请求get
        public string GetUrl(String Method, String param, string Url, string fromUrl, string cookie)
        {
            // Sends cookies as a raw Cookie header, such as the output of GetCookieContainerStr,
            // and does not read Set-Cookie from the response, so no cookie state is kept.
            // Otherwise it matches the container-based GetUrl, including following redirects and
            // returning "" on any failure.
            string htmlString = "";
            byte[] postData = null;
            System.Net.HttpWebRequest httpWebRequest = null;
            System.Net.HttpWebResponse httpWebResponse = null;
            StreamReader streamReader = null;
            Stream responseStream = null;
            Stream ps = null;
            try
            {
                httpWebRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(Url);
                httpWebRequest.Accept = "application/x-ms-application, image/jpeg, application/xaml+xml, image/gif, image/pjpeg, application/x-ms-xbap, application/x-shockwave-flash, application/msword, */*";
                httpWebRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.1; Trident/4.0; SLCC2; .NET4.0C; .NET4.0E; .NET CLR 2.0.50727; .NET CLR 3.0.30729; .NET CLR 3.5.30729)";
                httpWebRequest.Headers.Add("Accept-Language", "zh-cn");
                httpWebRequest.ServicePoint.Expect100Continue = false;
                httpWebRequest.Headers.Add("Accept-Encoding", "gzip, deflate");
                httpWebRequest.Referer = fromUrl;
                httpWebRequest.Timeout = 30000;
                if (Method == "POST")
                {
                    postData = Encode.GetBytes(param);
                    httpWebRequest.Method = "POST";
                    httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                    httpWebRequest.ContentLength = postData.Length;
                }
                else
                {
                    httpWebRequest.Method = "GET";
                }

                httpWebRequest.Headers[HttpRequestHeader.Cookie] = cookie;

                if (Method == "POST")
                {
                    ps = httpWebRequest.GetRequestStream();
                    ps.Write(postData, 0, postData.Length);
                    ps.Close();
                }
                httpWebResponse = (System.Net.HttpWebResponse)httpWebRequest.GetResponse();
                responseStream = Gzip(httpWebResponse);
                String encode = httpWebResponse.CharacterSet ?? "";
                // Trim applies only to the second comparison, so " utf8 " selects UTF-8 while "
                // utf-8" falls through to GBK.
                if (encode.ToLower() == "utf-8" || encode.Trim().ToLower() == "utf8")
                {
                    Encode = System.Text.Encoding.UTF8;
                }
                else {
                    Encode = Encoding.GetEncoding("gbk");
                }
                streamReader = new StreamReader(responseStream, Encode);
                htmlString = streamReader.ReadToEnd();

                return htmlString;
            }
            catch
            {
                return "";
            }
            finally
            {
                if (httpWebRequest != null)
                {
                    httpWebRequest.Abort();
                    httpWebRequest = null;
                }

                if (streamReader != null)
                {
                    streamReader.Close();
                    streamReader = null;
                }

                if (responseStream != null)
                {
                    responseStream.Close();
                }
                if (httpWebResponse != null)
                {
                    httpWebResponse.Close();
                    httpWebResponse = null;
                }
            }
        }
        /// <summary>
        /// Sends a request marked as an XMLHttpRequest with caching disabled. It otherwise follows
        /// the raw-cookie GetUrl: redirects are followed, the timeout is 30 seconds, and any
        /// failure returns "".
        /// </summary>
        public string GetUrlAjax(String Method, String param, string Url, string fromUrl, string cookie)
        {
            string htmlString = "";
            byte[] postData = null;
            System.Net.HttpWebRequest httpWebRequest = null;
            System.Net.HttpWebResponse httpWebResponse = null;
            StreamReader streamReader = null;
            Stream responseStream = null;
            Stream ps = null;
            try
            {
                httpWebRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(Url);
                httpWebRequest.Accept = "application/x-ms-application, image/jpeg, application/xaml+xml, image/gif, image/pjpeg, application/x-ms-xbap, application/x-shockwave-flash, application/msword, */*";
                httpWebRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.1; Trident/4.0; SLCC2; .NET4.0C; .NET4.0E; .NET CLR 2.0.50727; .NET CLR 3.0.30729; .NET CLR 3.5.30729)";
                httpWebRequest.Headers.Add("Accept-Language", "zh-cn");
                httpWebRequest.ServicePoint.Expect100Continue = false;
                httpWebRequest.Headers.Add("Accept-Encoding", "gzip, deflate");
                httpWebRequest.Headers.Add("X-Requested-With", "XMLHttpRequest");
                httpWebRequest.Headers.Add("Pragma", "no-cache");
                // UA-CPU and Cache-Control go through SetHeaderValue, which puts them into the
                // inner collection without the public header validation.
                SetHeaderValue(httpWebRequest.Headers, "UA-CPU", "x86");
                SetHeaderValue(httpWebRequest.Headers, "Cache-Control", "no-cache");
                httpWebRequest.Referer = fromUrl;
                httpWebRequest.Timeout = 30000;
                if (Method == "POST")
                {
                    postData = Encode.GetBytes(param);
                    httpWebRequest.Method = "POST";
                    httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                    httpWebRequest.ContentLength = postData.Length;
                }
                else
                {
                    httpWebRequest.Method = "GET";
                }

                httpWebRequest.Headers[HttpRequestHeader.Cookie] = cookie;

                if (Method == "POST")
                {
                    ps = httpWebRequest.GetRequestStream();
                    ps.Write(postData, 0, postData.Length);
                    ps.Close();
                }
                httpWebResponse = (System.Net.HttpWebResponse)httpWebRequest.GetResponse();
                responseStream = Gzip(httpWebResponse);
                String encode = httpWebResponse.CharacterSet ?? "";
                if (encode.ToLower() == "utf-8" || encode.Trim().ToLower() == "utf8")
                {
                    Encode = System.Text.Encoding.UTF8;
                }
                else {
                    Encode = Encoding.GetEncoding("gbk");
                }
                streamReader = new StreamReader(responseStream, Encode);
                htmlString = streamReader.ReadToEnd();

                return htmlString;
            }
            catch
            {
                return "";
            }
            finally
            {
                if (httpWebRequest != null)
                {
                    httpWebRequest.Abort();
                    httpWebRequest = null;
                }

                if (streamReader != null)
                {
                    streamReader.Close();
                    streamReader = null;
                }

                if (responseStream != null)
                {
                    responseStream.Close();
                }
                if (httpWebResponse != null)
                {
                    httpWebResponse.Close();
                    httpWebResponse = null;
                }
            }
        }
        /// <summary>
        /// Raw-cookie variant with redirects off and a 30-second timeout. It does not read
        /// Location, so for a 3xx response it returns the decoded body of that response itself.
        /// </summary>
        public string GetUrlNoRedir(String Method, String param, string Url, string fromUrl, string cookie)
        {
            string htmlString = "";
            byte[] postData = null;
            System.Net.HttpWebRequest httpWebRequest = null;
            System.Net.HttpWebResponse httpWebResponse = null;
            StreamReader streamReader = null;
            Stream responseStream = null;
            Stream ps = null;
            try
            {
                httpWebRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(Url);
                httpWebRequest.Accept = "application/x-ms-application, image/jpeg, application/xaml+xml, image/gif, image/pjpeg, application/x-ms-xbap, application/x-shockwave-flash, application/msword, */*";
                httpWebRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.1; Trident/4.0; SLCC2; .NET4.0C; .NET4.0E; .NET CLR 2.0.50727; .NET CLR 3.0.30729; .NET CLR 3.5.30729)";
                httpWebRequest.Headers.Add("Accept-Language", "zh-cn");
                httpWebRequest.ServicePoint.Expect100Continue = false;
                httpWebRequest.Headers.Add("Accept-Encoding", "gzip, deflate");
                httpWebRequest.AllowAutoRedirect = false;
                httpWebRequest.Referer = fromUrl;
                httpWebRequest.Timeout = 30000;
                if (Method == "POST")
                {
                    postData = Encode.GetBytes(param);
                    httpWebRequest.Method = "POST";
                    httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                    httpWebRequest.ContentLength = postData.Length;
                }
                else
                {
                    httpWebRequest.Method = "GET";
                }

                httpWebRequest.Headers[HttpRequestHeader.Cookie] = cookie;

                if (Method == "POST")
                {
                    ps = httpWebRequest.GetRequestStream();
                    ps.Write(postData, 0, postData.Length);
                    ps.Close();
                }
                httpWebResponse = (System.Net.HttpWebResponse)httpWebRequest.GetResponse();
                responseStream = Gzip(httpWebResponse);
                String encode = httpWebResponse.CharacterSet ?? "";
                if (encode.ToLower() == "utf-8" || encode.Trim().ToLower() == "utf8")
                {
                    Encode = System.Text.Encoding.UTF8;
                }
                else {
                    Encode = Encoding.GetEncoding("gbk");
                }
                streamReader = new StreamReader(responseStream, Encode);
                htmlString = streamReader.ReadToEnd();

                return htmlString;
            }
            catch
            {
                return "";
            }
            finally
            {
                if (httpWebRequest != null)
                {
                    httpWebRequest.Abort();
                    httpWebRequest = null;
                }

                if (streamReader != null)
                {
                    streamReader.Close();
                    streamReader = null;
                }

                if (responseStream != null)
                {
                    responseStream.Close();
                }
                if (httpWebResponse != null)
                {
                    httpWebResponse.Close();
                    httpWebResponse = null;
                }
            }
        }


        //httpRequest请求get
        public System.Drawing.Image GetImage(String Method, String param, string Url, string fromUrl, System.Net.CookieContainer cookie)
        {
            // Fetches a URL and decodes the response as an image, returning null on any failure.
            // It uses the runtime's default request timeout and a different user agent from the
            // text methods. A null cookie argument behaves as in GetUrl.
            byte[] postData = null;
            System.Net.HttpWebRequest httpWebRequest = null;
            System.Net.HttpWebResponse httpWebResponse = null;
            StreamReader streamReader = null;
            Stream responseStream = null;
            Stream ps = null;
            try
            {
                httpWebRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(Url);
                httpWebRequest.Accept = "*/*";
                httpWebRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.1; Win64; x64; Trident/4.0; SLCC2; .NET CLR 2.0.50727; .NET CLR 3.5.30729; .NET CLR 3.0.30729; Media Center PC 6.0; WinStore 7.0.9025.5; WinStore 7.0.9025.5; .NET4.0C; .NET4.0E; Tablet PC 2.0; Tablet PC 2.0; MS-RTC LM 8)";
                httpWebRequest.Headers.Add("Accept-Language", "zh-cn");
                httpWebRequest.ServicePoint.Expect100Continue = false;
                httpWebRequest.Headers.Add("Accept-Encoding", "gzip, deflate");
                httpWebRequest.Referer = fromUrl;
                if (Method == "POST")
                {
                    postData = Encode.GetBytes(param);
                    httpWebRequest.Method = "POST";
                    httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                    httpWebRequest.ContentLength = postData.Length;
                }
                else
                {
                    httpWebRequest.Method = "GET";
                }

                if (cookie == null)
                    cookie = new CookieContainer();

                httpWebRequest.CookieContainer = cookie;

                if (Method == "POST")
                {
                    ps = httpWebRequest.GetRequestStream();
                    ps.Write(postData, 0, postData.Length);
                    ps.Close();
                }
                httpWebResponse = (System.Net.HttpWebResponse)httpWebRequest.GetResponse();
                responseStream = Gzip(httpWebResponse);

                // The image keeps reading its stream, so it is given an in-memory copy that stays
                // open after the response stream is closed below.
                MemoryStream imageStream = new MemoryStream();
                responseStream.CopyTo(imageStream);
                // Image.FromStream throws for data that is not a valid image, which the catch
                // turns into null.
                return System.Drawing.Image.FromStream(imageStream);
            }
            catch
            {
                return null;
            }
            finally
            {
                if (httpWebRequest != null)
                {
                    httpWebRequest.Abort();
                    httpWebRequest = null;
                }

                if (streamReader != null)
                {
                    streamReader.Close();
                    streamReader = null;
                }

                if (responseStream != null)
                {
                    responseStream.Close();
                }
                if (httpWebResponse != null)
                {
                    httpWebResponse.Close();
                    httpWebResponse = null;
                }
            }
        }

        //httpRequest请求get
        public System.Drawing.Image GetImageLoop(String Method, String param, string Url, string fromUrl, System.Net.CookieContainer cookie)
        {
            // Calls GetImage up to 10 times, sleeping 20 ms after each null result, the last one
            // included. A URL that never yields an image costs ten requests and about 200 ms of
            // sleep before null is returned.
            int loopNum = 0;
            Image image = null;
            do
            {
                image = GetImage(Method, param, Url, fromUrl, cookie);
                if (image == null)
                {
                    System.Threading.Thread.Sleep(20);
                    loopNum++;
                }
                else
                {
                    return image;
                }
            } while (image == null && loopNum < 10);
            return null;
        }
        //httpRequest请求get
        public string GetUrlLoop(int loopNum, String Method, String param, string Url, string fromUrl, System.Net.CookieContainer cookie)
        {
            // Retries GetUrl until it returns non-empty text, making at most loopNum attempts with
            // 20 ms sleeps between them. The do-while always makes at least one attempt, so a
            // loopNum of 0 or less still sends one request. With loopNum 3 and three failures, the
            // result is "" after three requests.
            int looptmp = 0;
            string htmlString = "";
            do
            {
                htmlString = GetUrl(Method, param, Url, fromUrl, cookie);
                if (htmlString == "")
                {
                    System.Threading.Thread.Sleep(20);
                    looptmp++;
                }
                else
                {
                    return htmlString;
                }
            } while (htmlString == "" && looptmp < loopNum);
            // Reached only when every attempt returned "".
            return "";
        }
        //httpRequest请求get
        public string GetUrlLoop(String Method, String param, string Url, string fromUrl, System.Net.CookieContainer cookie)
        {
            // Same retry loop fixed at five attempts; a page whose real body is empty is therefore
            // requested five times.
            int loopNum = 0;
            string htmlString = "";
            do
            {
                htmlString = GetUrl(Method, param, Url, fromUrl, cookie);
                if (htmlString == "")
                {
                    System.Threading.Thread.Sleep(20);
                    loopNum++;
                }
                else
                {
                    return htmlString;
                }
            } while (htmlString == "" && loopNum < 5);
            return "";
        }
        //GZIP处理方法  
        public Stream Gzip(System.Net.HttpWebResponse HWResponse)
        {
            // Chooses a decompressor by ContentEncoding, compared exactly and case-sensitively, so
            // a value such as "GZIP" or "x-gzip" leaves the body raw. For gzip or deflate it reads
            // the whole decompressed body into memory before returning, so callers get a seekable
            // stream.
            Stream ZipStream = null;
            if (HWResponse.ContentEncoding == "gzip")
            {
                ZipStream = new ICSharpCode.SharpZipLib.GZip.GZipInputStream(HWResponse.GetResponseStream());
            }
            else if (HWResponse.ContentEncoding == "deflate")
            {
                ZipStream = new ICSharpCode.SharpZipLib.Zip.Compression.Streams.InflaterInputStream(HWResponse.GetResponseStream());
            }
            // Uncompressed responses return the live response stream, which the callers close in
            // their finally blocks.
            if (ZipStream == null)
            {
                return HWResponse.GetResponseStream();
            }
            else {
                // Reads in blocks of up to 2048 bytes until Read returns 0.
                MemoryStream ms = new MemoryStream();
                int size = 2048;
                byte[] writeData = new byte[2048];
                while (true)
                {
                    size = ZipStream.Read(writeData, 0, size);
                    if (size > 0)
                    {
                        ms.Write(writeData, 0, size);
                    }
                    else
                    {
                        break;
                    }
                }
                // Rewinds so the StreamReader or image decoder starts from the first decompressed
                // byte.
                ms.Seek(0, SeekOrigin.Begin);
                return ms;
            }
        }
        /// <summary>
        /// Serves as the global certificate callback and accepts a server certificate only when no
        /// SSL policy errors were reported, such as a name mismatch or an untrusted chain.
        /// </summary>
        public bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            return errors == SslPolicyErrors.None;
        }

    }
}
