using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Command
{
    /// <summary>
    /// Commands the views bind with x:Static.
    /// </summary>
    public static class CommonCommands
    {
        private static RelayCommand<object> _hyperlinkCommand;

        /// <summary>
        /// Gets the command of a hyperlink: its parameter (a text element, a URI or text) is opened with the shell
        /// when it is an absolute URI, otherwise its text is copied to the clipboard.
        /// </summary>
        public static RelayCommand<object> HyperlinkCommand
        {
            get { return _hyperlinkCommand ?? (_hyperlinkCommand = new RelayCommand<object>(OpenLink)); }
        }

        private static void OpenLink(object parameter)
        {
            var text = GetText(parameter);
            if (string.IsNullOrWhiteSpace(text))
            {
                return;
            }

            Uri uri;
            if (Uri.TryCreate(text.Trim(), UriKind.Absolute, out uri))
            {
                Process.Start(new ProcessStartInfo(uri.AbsoluteUri) { UseShellExecute = true });
            }
            else
            {
                Clipboard.SetText(text.Trim());
            }
        }

        private static string GetText(object parameter)
        {
            var textBlock = parameter as TextBlock;
            if (textBlock != null)
            {
                return string.IsNullOrEmpty(textBlock.Text) ? new TextRange(textBlock.ContentStart, textBlock.ContentEnd).Text : textBlock.Text;
            }

            var hyperlink = parameter as Hyperlink;
            if (hyperlink != null)
            {
                return hyperlink.NavigateUri != null ? hyperlink.NavigateUri.ToString() : new TextRange(hyperlink.ContentStart, hyperlink.ContentEnd).Text;
            }

            return parameter?.ToString();
        }
    }
}
