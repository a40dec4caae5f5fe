/*
 * Code-behind for a job details control that configures Telerik rich text format handling before
 * its XAML loads, then adjusts the two rich text boxes it defines.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkBasket
{
    using System.Windows.Controls;
    using Telerik.Windows.Documents.FormatProviders;
    using Telerik.Windows.Documents.FormatProviders.Html;
    using Telerik.Windows.Documents.UI.Layers;

    /// <summary>
    /// User Control for Work Basket Job Details
    /// </summary>
    public partial class WorkBasketJobDetailsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WorkBasketJobDetailsView" /> class.
        /// </summary>
        public WorkBasketJobDetailsView()
        {
            // These static settings are process-wide; they run before InitializeComponent so the
            // XAML-created boxes find the explicitly registered HTML provider rather than
            // automatically discovered ones.
            DocumentFormatProvidersManager.AutomaticallyLoadFormatProviders = false;
            DocumentFormatProvidersManager.RegisterFormatProvider(new HtmlFormatProvider());

            this.InitializeComponent();

            // Each box is changed only if the XAML created it: it gets a new default layers
            // builder and spell checking off.
            if(this.RichTextBoxDescription != null)
            { 
                this.RichTextBoxDescription.UILayersBuilder = new UILayersBuilder();
                this.RichTextBoxDescription.IsSpellCheckingEnabled = false;
            }

            if(this.RichTextBoxVesselJobDescription != null)
            { 
                this.RichTextBoxVesselJobDescription.UILayersBuilder = new UILayersBuilder();
                this.RichTextBoxVesselJobDescription.IsSpellCheckingEnabled = false;
            }
        }
    }
}
