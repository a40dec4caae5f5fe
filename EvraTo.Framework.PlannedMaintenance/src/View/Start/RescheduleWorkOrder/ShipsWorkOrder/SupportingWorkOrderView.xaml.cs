/*
 * Sets up a WPF control holding a Telerik rich text box. Before the XAML is loaded, document
 * import and export are limited to HTML and plain text. After loading, the box gets its own UI
 * layers and a spell checker fed with an explicitly supplied English dictionary.
 */
using System.Windows.Controls;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.FormatProviders.Txt;
using Telerik.Windows.Documents.Proofing;
using Telerik.Windows.Documents.UI.Layers;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.RescheduleWorkOrder.ShipsWorkOrder
{
    /// <summary>
    /// Interaction logic for SupportingworkorderView.xaml
    /// </summary>
    public partial class SupportingWorkOrderView : UserControl
    {
        public SupportingWorkOrderView()
        {
            // Automatic discovery is switched off first, so the application-wide static manager
            // knows only the two formats registered next; this happens before InitializeComponent
            // builds the box.
            DocumentFormatProvidersManager.AutomaticallyLoadFormatProviders = false;
            DocumentFormatProvidersManager.RegisterFormatProvider(new HtmlFormatProvider());
            DocumentFormatProvidersManager.RegisterFormatProvider(new TxtFormatProvider());
            InitializeComponent();

            // The rich text box is a named element from the XAML, so it exists only after
            // InitializeComponent.
            if (this.RichTextBoxJobDescription != null)
            {
                this.RichTextBoxJobDescription.UILayersBuilder = new UILayersBuilder();
                DocumentSpellChecker spellChecker = this.RichTextBoxJobDescription.SpellChecker as DocumentSpellChecker;
                // Default dictionaries are skipped, so only the dictionaries added below are used.
                spellChecker.AutomaticallyLoadDefaultDictionaries = false;
                // One US English dictionary serves en-US, en-GB and en-IN text alike.
                spellChecker.AddDictionary(new RadEn_USDictionary(), new System.Globalization.CultureInfo("en-US"));
                spellChecker.AddDictionary(new RadEn_USDictionary(), new System.Globalization.CultureInfo("en-GB"));
                spellChecker.AddDictionary(new RadEn_USDictionary(), new System.Globalization.CultureInfo("en-IN"));
            }
        }
    }
}
