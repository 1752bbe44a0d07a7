using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;

using FenlaVan.Channel;
using FenlaVan.Common.Manager;

namespace FenlaVan.WebApi
{
    /// <summary>
    /// 웹 호스트 : 요청을 Big2Channel / Big2Terminal 에 넘긴다. 설정 옵션 SiteName:SitePortNo 에서 듣는다.
    /// 세션 항목은 쿠키별로 메모리에 둔다.
    /// </summary>
    public static class Program
    {
        private const string SessionCookie = "FenlaVanSession";
        /// <summary>
        /// Sessions are keyed by the cookie id. Each item dictionary is shared by concurrent
        /// requests that carry the same cookie.
        /// </summary>
        private static readonly ConcurrentDictionary<string, Dictionary<string, object>> Sessions = new ConcurrentDictionary<string, Dictionary<string, object>>();

        public static void Main(string[] args)
        {
            Big2DBIOManager.SetDBConnInfoExtName(args);
            string url = "http://" + Big2DBIOManager.GetSetupOption("SiteName") + ":" + Big2DBIOManager.GetSetupOption("SitePortNo");

            WebApplicationBuilder builder = WebApplication.CreateBuilder();
            builder.WebHost.UseUrls(url);
            WebApplication app = builder.Build();
            string root = "/" + Big2DBIOManager.GetSetupOption("SiteUrl").Trim('/');
            // Only a non-empty SiteUrl sets a path base. For example, "/api/" becomes "/api",
            // while "" or "/" leaves root as "/".
            if (root.Length > 1) app.UsePathBase(root);

            app.MapGet("/FenlaVan/Key", ctx => Answer(ctx, null, (i, o) => Big2Channel.GetAsymmetricAlgorithm(o)));
            app.MapGet("/FenlaVan/KeyXml", ctx => Answer(ctx, null, (i, o) => Big2Channel.GetAsymmetricAlgorithmXml(o)));
            app.MapPost("/FenlaVan/Handshake", ctx => Answer(ctx, GetSession(ctx), (i, o) => Big2Channel.SetKeyHandshake(ctx.Request.Query["MediaCd"], i, o, GetSession(ctx))));
            app.MapPost("/FenlaVan/RequestDocument", ctx => Answer(ctx, GetSession(ctx), (i, o) =>
            {
                // The status can still change here because Answer sends headers and body only
                // after the call returns.
                if (Big2Channel.RequestDocument(i, o, GetSession(ctx)) != "OK") ctx.Response.StatusCode = StatusCodes.Status401Unauthorized;
            }));
            app.MapGet("/FenlaVan/Download", ctx => Answer(ctx, GetSession(ctx), (i, o) => Big2Channel.Download(ctx.Request.Query["DownloadStyle"], KeyValues(ctx), o, GetSession(ctx))));
            app.MapGet("/FenlaVan/DownloadRaw", ctx => Answer(ctx, GetSession(ctx), (i, o) => Big2Channel.DownloadRaw(ctx.Request.Query["DownloadStyle"], KeyValues(ctx), o, GetSession(ctx))));
            app.MapPost("/FenlaVan/Upload", ctx => Answer(ctx, GetSession(ctx), (i, o) => Big2Channel.Upload(ctx.Request.Query["UploadStyle"], KeyValues(ctx), i, GetSession(ctx))));
            app.MapGet("/FenlaVan/InnerProc", ctx => Answer(ctx, null, (i, o) =>
            {
                string result;
                try
                {
                    result = Big2Channel.InnerProc(ctx.Request.Query["InnerProcStyle"], KeyValues(ctx), ctx.Request.Query["CheckValue"]);
                }
                catch (FenlaVan.Core.Big2Exception ex)
                {
                    // A Big2Exception is answered with its code as the body, not as a failed
                    // request.
                    result = ex.Code;
                }
                byte[] buff = Encoding.Default.GetBytes(result ?? "");
                o.Write(buff, 0, buff.Length);
            }));

            // 단말기 : TerminalTypeId, TerminalId 쿼리
            app.MapGet("/FenlaVan/Terminal/Key", ctx => Answer(ctx, null, (i, o) => Big2Terminal.GetAsymmetricAlgorithm(o)));
            app.MapPost("/FenlaVan/Terminal/Handshake", ctx => Answer(ctx, null, (i, o) => Big2Terminal.SetKeyHandshake(ctx.Request.Query["TerminalTypeId"], ctx.Request.Query["TerminalId"], i, o)));
            app.MapGet("/FenlaVan/Terminal/Download", ctx => Answer(ctx, null, (i, o) => Big2Terminal.Download(ctx.Request.Query["TerminalTypeId"], ctx.Request.Query["TerminalId"], ctx.Request.Query["DownloadStyle"], KeyValues(ctx), o)));
            app.MapPost("/FenlaVan/Terminal/Upload", ctx => Answer(ctx, null, (i, o) => Big2Terminal.Upload(ctx.Request.Query["TerminalTypeId"], ctx.Request.Query["TerminalId"], ctx.Request.Query["UploadStyle"], KeyValues(ctx), i)));
            app.MapPost("/FenlaVan/Terminal/Request", ctx => Answer(ctx, null, (i, o) =>
            {
                Dictionary<string, string> clientInfo = new Dictionary<string, string>();
                clientInfo["TerminalIpAddress"] = ClientIp(ctx);
                clientInfo["TerminalUserAgent"] = ctx.Request.Headers.UserAgent.ToString();
                Big2Terminal.RequestTerminal(ctx.Request.Query["TerminalTypeId"], ctx.Request.Query["TerminalId"], i, o, clientInfo);
            }));

            app.Run();
        }

        // "키=값;키=값" (KeyValue 쿼리)
        private static Dictionary<string, string> KeyValues(HttpContext ctx)
        {
            Dictionary<string, string> keyValues = new Dictionary<string, string>();
            // For example, "a=1;b;c=x=y" gives a="1", b="" and c="x=y". A repeated key keeps its
            // last value.
            foreach (string pair in ((string)ctx.Request.Query["KeyValue"] ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                int index = pair.IndexOf('=');
                if (index < 0) keyValues[pair] = "";
                else keyValues[pair.Substring(0, index)] = pair.Substring(index + 1);
            }
            return keyValues;
        }

        private static Dictionary<string, object> GetSession(HttpContext ctx)
        {
            // Routes call GetSession more than once per request. Caching the dictionary in
            // ctx.Items returns the same one and appends the cookie at most once.
            Dictionary<string, object> items = ctx.Items["Session"] as Dictionary<string, object>;
            if (items != null) return items;
            string id = ctx.Request.Cookies[SessionCookie];
            // A missing or unknown cookie starts a new session with a fresh id.
            if (id == null || !Sessions.TryGetValue(id, out items))
            {
                id = Guid.NewGuid().ToString("N");
                items = new Dictionary<string, object>();
                Sessions[id] = items;
                ctx.Response.Cookies.Append(SessionCookie, id);
            }
            // Another request with the same cookie may be using this dictionary at the same
            // moment.
            lock (items)
            {
                items["IpAddress"] = ClientIp(ctx);
                items["UserAgent"] = ctx.Request.Headers.UserAgent.ToString();
            }
            ctx.Items["Session"] = items;
            return items;
        }

        // IPv4 문자열 (루프백은 127.0.0.1)
        private static string ClientIp(HttpContext ctx)
        {
            IPAddress address = ctx.Connection.RemoteIpAddress;
            if (address != null && address.IsIPv4MappedToIPv6) address = address.MapToIPv4();
            return address == null || IPAddress.IsLoopback(address) ? "127.0.0.1" : address.ToString();
        }

        // 채널은 스트림을 동기로 읽고 쓰고 닫는다 : 메모리 스트림으로 주고받는다
        private static async Task Answer(HttpContext ctx, Dictionary<string, object> session, Action<Stream, Stream> call)
        {
            MemoryStream input = new MemoryStream();
            // The body is read in full before the lock, because awaiting is not allowed inside a
            // lock.
            await ctx.Request.Body.CopyToAsync(input);
            input.Position = 0;
            MemoryStream output = new MemoryStream();
            // Calls for one session run one at a time. Calls without a session lock a fresh
            // object, so they never wait on each other.
            lock (session ?? new object())
            {
                call(input, output);
            }
            byte[] buff = output.ToArray();
            ctx.Response.ContentLength = buff.Length;
            await ctx.Response.Body.WriteAsync(buff, 0, buff.Length);
        }
    }
}
