/*
 * Another WPF user control code-behind with no logic beyond loading its XAML-declared layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceSearch
{
    /// <summary>
    /// Interaction logic for OcrSearchListView.xaml
    /// </summary>
    public partial class OcrSearchListView : UserControl
    {
        public OcrSearchListView()
        {
            InitializeComponent();
        }
    }
}
