/*
 * Sends a GET request to the FenlaVan/InnerProc endpoint on a given host and port, passing a style
 * name, a URL-encoded key/value string and a hash of that string. The response body is returned as
 * text, or the literal "OK" or "NotOK" stands in for it. GetInnerProcCheckValue computes the hash
 * that HttpRequest sends as CheckValue.
 */
using System.Text;
using System.Net;
using System.Web;
using FenlaVan.Core;

namespace FenlaVan.Common.Manager
{
    public static class Big2InnerProcManager
    {
        public static string GetInnerProcCheckValue(string source)
        {
            // The hash is taken over the raw keyValues string in the system default encoding, not
            // over its URL-encoded form.
            return Big2Utility.GetHash(Encoding.Default.GetBytes(source));
        }

        public static string HttpRequest(string innerProcStyle, string host, int port, string path, string keyValues)
        {
            // Trimming then re-adding one slash normalises the prefix: "/app/" becomes "app/" and
            // gives ".../app/FenlaVan/InnerProc", while "" or "/" gives ".../FenlaVan/InnerProc".
            path = path.Trim('/');
            if (path.Length > 0) path = path + "/";
            string url = "http://" + host + ":" + port.ToString() + "/" + path + "FenlaVan/InnerProc?InnerProcStyle=" + innerProcStyle +
                         "&KeyValue=" + HttpUtility.UrlEncode(keyValues) + "&CheckValue=" + GetInnerProcCheckValue(keyValues);

            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
            webRequest.Method = "Get";

          try {
            HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();
            if (webResponse.StatusCode == HttpStatusCode.OK) {
                // Only an explicit zero length returns "OK"; an unknown length (-1) still goes
                // through the read loop.
                if (webResponse.ContentLength != 0) {
                    byte[] buffer = new byte[1000];
                    using (MemoryStream stream = new MemoryStream()) {
                            byte[] readBytes = new byte[1000];
                            int readCount;
                            while (true) {
                                readCount = webResponse.GetResponseStream().Read(readBytes, 0, readBytes.Length);
                                if (readCount <= 0) break;
                                stream.Write(readBytes, 0, readCount);
                            }

                            byte[] resultByte = stream.ToArray();
                            // A body that turns out to be empty is treated as failure.
                            if (resultByte.Length == 0) return "NotOK";
                            return Encoding.Default.GetString(resultByte);
                        }
                    }
                else return "OK";
            }
            else return "NotOK";
            } catch {
                // Any exception, including the WebException that GetResponse raises for error
                // status codes, is reported as "NotOK".
                return "NotOK";
            }
        }
    }
}
