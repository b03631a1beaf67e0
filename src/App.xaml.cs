/*
 * Sets MainPage as the root visual at startup and reports unhandled exceptions to the hosting
 * browser page. When no debugger is attached, each unhandled exception is marked handled. A
 * JavaScript error carrying its message and stack trace is then raised through the page's window.
 */
namespace TriStateModeInDeep
{
    using System;
    using System.Windows;
    using System.Diagnostics;
    using System.Windows.Controls;
    using System.Windows.Browser;

    public partial class App : Application
    {
        public App()
        {
            // Handlers are attached before InitializeComponent so they are in place for the rest
            // of construction.
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            this.InitializeComponent();
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            this.RootVisual = new MainPage();
        }

        private void Application_Exit(object sender, EventArgs e)
        {

        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // With a debugger attached the exception stays unhandled, so the debugger can break on
            // it.
            if (!Debugger.IsAttached)
            {
                e.Handled = true;
                Deployment.Current.Dispatcher.BeginInvoke(() => this.ReportErrorToDOM(e));
            }
        }

        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            try
            {
                string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Double quotes become single quotes and CRLF becomes a literal backslash-n, so
                // the text can sit inside the double-quoted JavaScript string built below.
                errorMsg = errorMsg.Replace('"', '\'').Replace("\r\n", @"\n");

                System.Windows.Browser.HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight Application " + errorMsg + "\");");
            }
            catch (System.Exception)
            {
            }
        }
    }

}
