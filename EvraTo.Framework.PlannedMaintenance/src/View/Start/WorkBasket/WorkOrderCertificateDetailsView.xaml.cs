/*
 * Code-behind that limits document formats to an explicitly registered HTML provider, then
 * configures the description box.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkBasket
{
    using Telerik.Windows.Documents.FormatProviders;
    using Telerik.Windows.Documents.FormatProviders.Html;
    using Telerik.Windows.Documents.UI.Layers;
    using Telerik.Windows.Controls.GridView;

    public partial class WorkOrderCertificateDetailsView
    {
        public WorkOrderCertificateDetailsView()
        {
            // These static settings come before InitializeComponent so they already hold when the
            // markup creates the rich text box.
            DocumentFormatProvidersManager.AutomaticallyLoadFormatProviders = false;
            DocumentFormatProvidersManager.RegisterFormatProvider(new HtmlFormatProvider());
            this.InitializeComponent();

            // Runs only if the markup assigned the named box.
            if (this.RichTextBoxDescription != null)
            {
                this.RichTextBoxDescription.UILayersBuilder = new UILayersBuilder();
                this.RichTextBoxDescription.IsSpellCheckingEnabled = false;
            }
        }
    }
}
