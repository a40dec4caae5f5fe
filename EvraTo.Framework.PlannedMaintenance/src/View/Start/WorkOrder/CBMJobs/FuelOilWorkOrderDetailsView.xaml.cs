/*
 * Code-behind for a user control with two Telerik rich text boxes holding office and vessel job
 * descriptions. The constructor limits document format providers to HTML, builds the XAML content,
 * then gives each box found its own UI layers builder and turns off spell checking.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder.CBMJobs
{
    using System.Windows.Controls;
    using Telerik.Windows.Documents.FormatProviders;
    using Telerik.Windows.Documents.FormatProviders.Html;
    using Telerik.Windows.Documents.UI.Layers;

    /// <summary>
    /// Interaction logic for FuelOilWorkOrderDetailsView.xaml
    /// </summary>
    public partial class FuelOilWorkOrderDetailsView : UserControl
    {
        public FuelOilWorkOrderDetailsView()
        {
            // Process-wide static setting: with automatic loading off, only explicitly registered
            // providers such as HTML are available, set before the XAML creates the boxes.
            DocumentFormatProvidersManager.AutomaticallyLoadFormatProviders = false;
            DocumentFormatProvidersManager.RegisterFormatProvider(new HtmlFormatProvider());

            this.InitializeComponent();
            if (this.RichTextBoxOfficeJobDescription != null)
            {
                // A separate builder per box, so the two boxes share no layer builder.
                var richTextBox = new UILayersBuilder();
                this.RichTextBoxOfficeJobDescription.UILayersBuilder = richTextBox;
                this.RichTextBoxOfficeJobDescription.IsSpellCheckingEnabled = false;
            }

            if (this.RichTextBoxVesselJobDescription != null)
            {
                var richTextBox = new UILayersBuilder();
                this.RichTextBoxVesselJobDescription.UILayersBuilder = richTextBox;
                this.RichTextBoxVesselJobDescription.IsSpellCheckingEnabled = false;
            }
        }
    }
}
