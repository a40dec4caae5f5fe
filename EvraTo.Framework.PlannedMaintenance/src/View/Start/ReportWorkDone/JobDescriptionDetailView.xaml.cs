using System.Windows.Controls;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.UI.Layers;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportWorkDone
{
    /// <summary>
    /// Job Description Details  View
    /// </summary>
    public partial class JobDescriptionDetailView : UserControl
    {
        #region Constructor/Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="JobDescriptionDetailView"/> class.
        /// </summary>
        public JobDescriptionDetailView()
        {
            // This line prevents the default automatic format provider loading.
            DocumentFormatProvidersManager.AutomaticallyLoadFormatProviders = false;
            // Initialize only the formats which will be supported.
            DocumentFormatProvidersManager.RegisterFormatProvider(new HtmlFormatProvider());

            // InitializeComponent runs after the provider setup so the rich text boxes it creates
            // only see the HTML format registered.
            InitializeComponent();
            // The boxes are named in the XAML; the null checks skip setup if either is absent.
            if (RichTextBoxDescription != null)
            {
                // Each box gets its own UILayersBuilder instance rather than sharing one.
                RichTextBoxDescription.UILayersBuilder = new UILayersBuilder();
                // Spell checking is turned off for the description text.
                RichTextBoxDescription.IsSpellCheckingEnabled = false;

            }
            // The vessel guidelines box is configured the same way as the description box.
            if (RichTextBoxVesselGuidelines != null)
            {
                RichTextBoxVesselGuidelines.UILayersBuilder = new UILayersBuilder();
                RichTextBoxVesselGuidelines.IsSpellCheckingEnabled = false;
            }
        }
        #endregion
    }

}
