/*
 * Code-behind that sets up two Telerik rich text boxes, one for a job description and one for
 * vessel guidelines. It limits the document format providers to HTML before the XAML is loaded,
 * then gives each box a fresh UI layers builder and turns off its spell checking.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.UI.Layers;

namespace EvraTo.Framework.PlannedMaintenance.View.Start
{
    /// <summary>
    /// Interaction logic for ViewJobDescription.xaml
    /// </summary>
    public partial class ViewJobDescription : UserControl
    {
        public ViewJobDescription()
        {
            // These settings are static and act on the whole application. They run before
            // InitializeComponent so that only HTML is registered when the boxes are created.
            DocumentFormatProvidersManager.AutomaticallyLoadFormatProviders = false;
            DocumentFormatProvidersManager.RegisterFormatProvider(new HtmlFormatProvider());

            this.InitializeComponent();

            // A box still null after loading is skipped rather than throwing.
            if (RichTextBoxDescription != null)
            {
                this.RichTextBoxDescription.UILayersBuilder = new UILayersBuilder();
                this.RichTextBoxDescription.IsSpellCheckingEnabled = false;
            }

            if (RichTextBoxVesselGuidelines != null)
            {
                this.RichTextBoxVesselGuidelines.UILayersBuilder = new UILayersBuilder();
                this.RichTextBoxVesselGuidelines.IsSpellCheckingEnabled = false;
            }
        }
    }
}
