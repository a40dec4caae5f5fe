using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Html;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Documents.UI.Layers;


namespace EvraTo.Framework.PlannedMaintenance.View.Start.Jobs
{
    /// <summary>
    /// Interaction logic for JobSideDetailsView.xaml
    /// </summary>
    public partial class JobSideDetailsView : UserControl
    {
        public JobSideDetailsView()
        {
            // EXCLUDE HTML DOC PROVIDERS MANUALLY DURING APP INITIALIZATION to Skip the below exception
            DocumentFormatProvidersManager.AutomaticallyLoadFormatProviders = false; // AccessException was unhandled HResult=-2147024891
            // Message = "Failed to load files from Telerik.Windows.Documents.Proofing.Dictionaries.En-US.dll."
            DocumentFormatProvidersManager.RegisterFormatProvider(new HtmlFormatProvider());                    
            // Registration has to run before this call because the XAML creates an
            // HtmlDataProvider, and with automatic loading off the HTML provider exists only if
            // registered here.
            InitializeComponent();
            if (this.RichTextBoxDescription != null)
            {
                // These settings can only be applied after InitializeComponent has created the
                // named rich text box.
                RichTextBoxDescription.UILayersBuilder = new UILayersBuilder();
                // The box is read-only, so spell checking is not needed.
                RichTextBoxDescription.IsSpellCheckingEnabled = false;
            }            
        }
    }
}
