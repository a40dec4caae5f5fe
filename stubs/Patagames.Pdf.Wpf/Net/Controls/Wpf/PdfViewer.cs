// Stand-in for Patagames' WPF PdfViewer: a plain control that shows no pages (no rendering engine), with the event the XAML handles.
using System;
using System.Windows.Controls;

namespace Patagames.Pdf.Net.Controls.Wpf
{
    public class PdfViewer : ContentControl
    {
        public event EventHandler CurrentPageChanged;

        protected virtual void OnCurrentPageChanged(EventArgs e)
        {
            CurrentPageChanged?.Invoke(this, e);
        }
    }
}
