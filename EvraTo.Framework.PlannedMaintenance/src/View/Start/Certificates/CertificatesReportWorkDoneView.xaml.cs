/*
 * Code-behind for a WPF user control that sets up Telerik document format providers before loading
 * its XAML, then adjusts the description rich text box.
 */
using System.Windows.Controls;

using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.UI.Layers;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Certificates
{
    /// <summary>
    /// Interaction logic for CertificatesReportWorkDoneView.xaml
    /// </summary>
    public partial class CertificatesReportWorkDoneView : UserControl
    {
        public CertificatesReportWorkDoneView()
        {
            // The provider manager is static, so turning off auto-loading and registering the HTML
            // provider affects the whole process and runs again on every construction.
            DocumentFormatProvidersManager.AutomaticallyLoadFormatProviders = false;
            DocumentFormatProvidersManager.RegisterFormatProvider(new HtmlFormatProvider());

            InitializeComponent();

            if (RichTextBoxDescription != null)
            {
                RichTextBoxDescription.UILayersBuilder = new UILayersBuilder();
                RichTextBoxDescription.IsSpellCheckingEnabled = false;
            }
        }
    }
}
