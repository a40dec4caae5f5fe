using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Documents;

namespace EvraTo.Framework.Resource.Helpers
{
    /// <summary>
    /// Follows a hyperlink of a view: runs its command when it has one, otherwise opens its address
    /// with the program the system has for it (browser, mail program, file viewer).
    /// </summary>
    public static class HyperlinkHelper
    {
        public static void ProcessHyperlink(Hyperlink hyperlink)
        {
            if (hyperlink == null)
            {
                return;
            }

            if (hyperlink.Command != null)
            {
                if (hyperlink.Command.CanExecute(hyperlink.CommandParameter))
                {
                    hyperlink.Command.Execute(hyperlink.CommandParameter);
                }

                return;
            }

            if (hyperlink.NavigateUri == null)
            {
                return;
            }

            string address = hyperlink.NavigateUri.IsAbsoluteUri ? hyperlink.NavigateUri.AbsoluteUri : hyperlink.NavigateUri.OriginalString;
            try
            {
                Process.Start(new ProcessStartInfo(address) { UseShellExecute = true });
            }
            catch (Win32Exception ex)
            {
                Trace.TraceWarning("The link {0} could not be opened: {1}", address, ex.Message);
            }
        }
    }
}
