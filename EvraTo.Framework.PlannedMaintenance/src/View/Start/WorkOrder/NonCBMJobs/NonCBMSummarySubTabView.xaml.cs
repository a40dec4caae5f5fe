/*
 * Sets up the view's two job description rich text boxes, registering HTML as a document format
 * and giving each box default UI layers with spell checking off.
 */
using System.Windows.Controls;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.UI.Layers;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder.NonCBMJobs {
    /// <summary>
    /// Interaction logic for NonCBMSummarySubTabView.xaml
    /// </summary>
    public partial class NonCBMSummarySubTabView : UserControl {
        /// <summary>
        /// Constructor
        /// </summary>
        public NonCBMSummarySubTabView() {
            // These settings are static, so they affect every Telerik rich text box in the
            // process; they run before InitializeComponent builds the boxes.
            DocumentFormatProvidersManager.AutomaticallyLoadFormatProviders = false;
            DocumentFormatProvidersManager.RegisterFormatProvider(new HtmlFormatProvider());
            InitializeComponent();
            // Each box is configured only if the markup created it.
            if (RichTextBoxOfficeJobDescription != null) {
                RichTextBoxOfficeJobDescription.UILayersBuilder = new UILayersBuilder();
                RichTextBoxOfficeJobDescription.IsSpellCheckingEnabled = false;
            }
            if (RichTextBoxVesselJobDescription != null) {
                RichTextBoxVesselJobDescription.UILayersBuilder = new UILayersBuilder();
                RichTextBoxVesselJobDescription.IsSpellCheckingEnabled = false;
            }
        }
    }
}
