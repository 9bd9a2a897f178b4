using System.Windows;

namespace SilverlightApplication3
{
    /// <summary>
    /// The application the plug-in creates. Startup reads the host page's init params, server (the
    /// game server's address) and score_service (the highscore service's), then shows the page.
    /// </summary>
    public class App : Application
    {
        public App()
        {
            this.Startup += new StartupEventHandler(this.Application_Startup);
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            if (e.InitParams.ContainsKey("server")) client_connection.server = e.InitParams["server"];
            if (e.InitParams.ContainsKey("score_service")) ServiceReference1.Service1SoapClient.address = e.InitParams["score_service"];
            this.RootVisual = new Page();
        }
    }
}
