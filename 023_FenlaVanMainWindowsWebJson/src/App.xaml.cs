/*
 * Starts the application by reading run-mode switches, working out the server URI, and then either
 * showing a login window or logging in directly with an id and token before opening the main
 * window. The URI is taken from the ClickOnce activation URI first. If that is missing, it comes
 * from a /UrlString: argument, then the saved UrlString setting, and finally localhost in
 * Standalone mode or a config dialog. Both the login window and the main window are loaded at run
 * time from assemblies under ExecHomePath, found by a naming convention. Failures inside the
 * startup try block show the exception text and exit with code 1.
 */
using FenlaVan.Core;
using FenlaVan.Core.Document;
using FenlaVan.Windows;
using FenlaVan.Windows.Manager;
using System;
using System.Collections.Specialized;
using System.Data;
using System.Deployment.Application;
using System.IO;
using System.Reflection;
using System.Web;
using System.Windows;

namespace FenlaVan.Main.Windows.WebJson
{
    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Handles the WPF Startup event; e.Args holds the command-line arguments.
        /// </summary>
        private void Application_Startup(object sender, System.Windows.StartupEventArgs e)
        {
            foreach (var arg in e.Args)
            {
                // Each Substring skips the switch name plus one separator character:
                // "/RunMode:Standalone" becomes "Standalone", and "/DevLevel" is nine characters,
                // so it uses Substring(10). Parsing ignores case, and an unknown value makes
                // Enum.Parse throw here, outside the try block below.
                if (arg.StartsWith("/RunMode")) Big2Environment.RunMode = (EnumBig2RunMode)Enum.Parse(typeof(EnumBig2RunMode), arg.Substring(9), true);
                else if (arg.StartsWith("/DevLevel")) Big2Environment.DevLevel = (EnumBig2DevLevel)Enum.Parse(typeof(EnumBig2DevLevel), arg.Substring(10), true);


            }

            Big2WinConfigManager.Init("CONFIG_KEY_PLACEHOLDER");



            // 初始起動情報の読込・設定
            try
            {
                // When the app is not started through ClickOnce, this collection is empty, so Get
                // returns null for both keys.
                var queryParameters = this.GetQueryStringParameters();
                string id = queryParameters.Get("id");
                string token = queryParameters.Get("token");

                // A null uri means the activation URI was not usable, which sends control to the
                // argument and config fallbacks.
                Uri uri = null;
                try
                {
                    //URIを取得
                    if (ApplicationDeployment.IsNetworkDeployed) uri = ApplicationDeployment.CurrentDeployment.ActivationUri;
                }
                catch { uri = null; }

                if (uri == null)
                {
                    //URIを取得
                    foreach (var arg in e.Args)
                    {
                        // /Id: and /Token: arguments are read only on this path, where they
                        // override any id and token taken from the query string.
                        if (arg.StartsWith("/UrlString:"))
                        {
                            string urlstring = arg.Substring("/UrlString:".Length);
                            // TryCreate leaves uri null for a relative or malformed string, so the
                            // config fallback below still runs.
                            Uri.TryCreate(urlstring, UriKind.Absolute, out uri);
                        }

                        else if (arg.StartsWith("/Id:"))
                        {
                            id = arg.Substring("/Id:".Length);
                        }
                        else if (arg.StartsWith("/Token:"))
                        {
                            token = arg.Substring("/Token:".Length);
                        }
                    }

                    //URIを取得
                    if (uri == null)
                    {
                        Big2WinConfigManager.Init("CONFIG_KEY_PLACEHOLDER");
                        var config = Big2WinConfigManager.Load();

                        // A saved UrlString keeps its AbsolutePath as the base path, while URIs
                        // from activation or arguments always use "/".
                        if (config.ContainsKey("UrlString") && Uri.TryCreate(config["UrlString"], UriKind.Absolute, out uri))
                        {
                            try
                            {
                                Big2WinEnvironment.Init(uri.Host, uri.Port.ToString(), uri.AbsolutePath);
                            }
                            catch
                            {
                                // If initialising from the saved URL throws, the user edits the
                                // settings in the config dialog, and the URL is then read again
                                // from the reloaded config.
                                WindowsMainConfig win = new WindowsMainConfig();
                                win.ShowDialog();
                                uri = new Uri(Big2WinConfigManager.Load()["UrlString"]);
                            }
                        }
                        else
                        {
                            // Standalone mode needs no saved setting and targets port 80 on the
                            // local machine; any other mode asks the user through the config
                            // dialog.
                            if (Big2Environment.RunMode == EnumBig2RunMode.Standalone)
                            {
                                Big2WinEnvironment.Init("127.0.0.1", "80", "/");
                                uri = new Uri("http://127.0.0.1:80/");
                            }
                            else
                            {
                                WindowsMainConfig win = new WindowsMainConfig();
                                win.ShowDialog();
                                uri = new Uri(Big2WinConfigManager.Load()["UrlString"]);
                            }
                        }
                    }
                    else Big2WinEnvironment.Init(uri.Host, uri.Port.ToString(), "/");
                }
                else Big2WinEnvironment.Init(uri.Host, uri.Port.ToString(), "/");

                // With no id, the user signs in through a login window; with an id, the id and
                // token are used for an automatic login.
                if (String.IsNullOrEmpty(id))
                {
                    var config = Big2WinConfigManager.Load();

                    // The assembly and class names are built from the configured LoginStyleName:
                    // the file is "<compName>.dll" and the class is "<compName>.WindowsLogin".
                    string compName = "FenlaVan.Component.Win.Login." + Big2WinEnvironment.MCI.LoginStyleName;
                    Assembly startup = Assembly.LoadFrom(Big2WinEnvironment.ExecHomePath + "/" + compName + ".dll");
                    if (startup == null) throw new Big2Exception("Sys-Login", "Not Found File[" + compName + "]");
                    string className = compName + ".WindowsLogin";
                    Window loginWindow = startup.CreateInstance(className) as Window;
                    if (loginWindow == null) throw new Big2Exception("Sys-Login", "Not Found File[" + compName + "]  Class[" + className + "]");

                    // Only windows that implement IBig2WinLogin get the server URI and the saved
                    // credentials pre-filled.
                    if (loginWindow is IBig2WinLogin)
                    {
                        string userid = "";
                        string password = "";
                        bool isSaveId = false;
                        bool isSavePasswd = false;

                        if (config.ContainsKey("UserId")) userid = config["UserId"];
                        if (config.ContainsKey("Passwd")) password = config["Passwd"];
                        // Flags match case-insensitively on "TRUE", so "true" gives true, while
                        // "yes" or any missing key leaves false.
                        if (config.ContainsKey("IsSaveId")) isSaveId = config["IsSaveId"].ToUpper() == "TRUE";
                        if (config.ContainsKey("IsSavePasswd")) isSavePasswd = config["IsSavePasswd"].ToUpper() == "TRUE";

                        (loginWindow as IBig2WinLogin).SetUserInfo(uri.ToString(), userid, password, isSaveId, isSavePasswd);


                    }


                    // This runs modally, so Startup does not go on until the login window closes.
                    loginWindow.ShowDialog();
                }
                else
                {
                    // Builds a LOGIN request document of type INFO, whose body carries a Big2Login
                    // node.
                    var docLogin = new Big2Document();
                    docLogin.Header = new Big2Header(docLogin);
                    docLogin.Header.ProcType = EnumBig2ProcType.INFO;
                    docLogin.Header.ReqType = EnumBig2ReqType.Request;
                    docLogin.Header.DocType = EnumBig2DocType.LOGIN;
                    docLogin.Body = new Big2Body(docLogin);
                    var login = new Big2Login(docLogin);

                    DataSet dsLogin = new DataSet();
                    // The login data is a table named "Default" with one row, where LOGINID holds
                    // the id and PASSWD holds the token.
                    DataTable dtLogin = new DataTable("Default");
                    dsLogin.Tables.Add(dtLogin);
                    dtLogin.Columns.Add(new DataColumn("LOGINID"));
                    dtLogin.Columns.Add(new DataColumn("PASSWD"));
                    dtLogin.Rows.Add(new[] { id, token });
                    login.Data = dsLogin;
                    docLogin.Body.DocTypeNode = login;

                    // ログイン実行
                    Big2Document doc = Big2WinEnvironment.MCI.Login(docLogin);
                    // Only a response accepted by Big2Utility.IsOK opens the main window;
                    // otherwise the app reports "Login Error" and exits.
                    if (Big2Utility.IsOK(doc))
                    {
                        // COMPONENTINFO取得
                        string compCode;
                        // Looks up the "Main" component row; its file name, image hash and length
                        // are passed to CheckCommonComponent before loading.
                        DataRow drComponent = Big2WinEnvironment.GetComponentInfo("Main");
                        if (drComponent != null)
                        {
                            // COMPONENTINFOローカルが取得できた場合
                            string componentKindId = drComponent["COMPONENTKINDID"].ToString();
                            string componentId = drComponent["COMPONENTID"].ToString();
                            compCode = drComponent["SYSCOMPONENTFILENAME"].ToString();
                            string ImgHash = drComponent["IMGHASH"].ToString();
                            string ImgLen = drComponent["IMGLEN"].ToString();

                            // Called before Assembly.LoadFrom below, so its work on the component
                            // file is finished before that file is loaded.
                            Big2WinSysComponentManager.CheckCommonComponent(componentKindId, componentId, compCode, ImgHash, ImgLen);
                        }
                        else
                        {
                            // COMPONENTINFOローカルが取得できない場合
                            compCode = "FenlaVan.Component.Win.Main.Default.dll";
                        }
                        // メイン画面起動
                        try
                        {
                            // The inner catch also catches the Big2Exception thrown here, so
                            // errors while opening the main window appear under the "Main Start"
                            // caption.
                            Assembly compInfo = Assembly.LoadFrom(Big2WinEnvironment.ExecHomePath + "/" + compCode);
                            if (compInfo == null) throw new Big2Exception("Sys-Login", "Not Found File[" + compCode + "]");

                            // The class name comes from the file name:
                            // "FenlaVan.Component.Win.Main.Default.dll" gives
                            // "FenlaVan.Component.Win.Main.Default.WindowsMain".
                            string className = Path.GetFileNameWithoutExtension(compCode) + ".WindowsMain";
                            Window mainWindow = compInfo.CreateInstance(className) as Window;
                            if (mainWindow == null) throw new Big2Exception("Sys-Login", "Not Found File[" + compCode + "]  Class[" + className + "]");

                            // Show is non-modal, so the main window stays open after Startup
                            // returns.
                            mainWindow.Show();
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.ToString(), "Main Start");
                            Environment.Exit(1);
                        }

                    }
                    else
                    {
                        MessageBox.Show("Login Error");
                        Environment.Exit(1);                       
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches every other exception in the startup sequence, shows its full text and
                // ends the process with exit code 1.
                MessageBox.Show(ex.ToString(), "Login Start Error");
                Environment.Exit(1);

            }


        }

        /// <summary>
        /// Parses the ClickOnce activation URI's query string into name/value pairs;
        /// ParseQueryString ignores the leading "?".
        /// </summary>
        private NameValueCollection GetQueryStringParameters()
        {
            NameValueCollection nv = new NameValueCollection();
            try
            {
                if (ApplicationDeployment.IsNetworkDeployed) // ClickOnce による実行かどうか
                {
                    // クェリ文字列を取得 
                    string queryString = ApplicationDeployment.CurrentDeployment.ActivationUri.Query;

                    // NameValueCollection 型をクエリ文字列を解析して作る
                    nv = HttpUtility.ParseQueryString(queryString);
                }
            }
            catch
            {
                // 直接 exe を起動しているとかなど
            }
            // If the app is not network deployed, or reading the activation URI throws, this
            // returns an empty collection rather than null.
            return nv;
        }







    }
}
