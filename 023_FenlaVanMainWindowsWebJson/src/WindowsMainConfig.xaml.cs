using FenlaVan.Windows;
using FenlaVan.Windows.Manager;
using System;
using System.Windows;

namespace FenlaVan.Main.Windows.WebJson
{
    /// <summary>
    /// 接続先サーバーの設定 : 設定の UrlString が無いか、そのサーバーに接続できない時に App が開く
    /// </summary>
    public partial class WindowsMainConfig : Window
    {
        public WindowsMainConfig()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                var config = Big2WinConfigManager.Load();
                if (config.ContainsKey("UrlString")) txtUrlString.Text = config["UrlString"];
            }
            catch
            {
                // 設定が読めない時は既定値のまま
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            Uri uri;
            if (!Uri.TryCreate(txtUrlString.Text.Trim(), UriKind.Absolute, out uri))
            {
                MessageBox.Show("URL Error", this.Title);
                return;
            }

            try
            {
                // サーバーとキー交換 (接続できなければ例外)
                Big2WinEnvironment.Init(uri.Host, uri.Port.ToString(), uri.AbsolutePath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Server Connect Error");
                return;
            }
            var config = Big2WinConfigManager.Load();
            config["UrlString"] = uri.ToString();
            Big2WinConfigManager.Save(config);
            this.DialogResult = true;
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // 接続先なしでは起動できない
            if (this.DialogResult != true) Environment.Exit(1);
        }
    }
}
