/*
 * Code-behind for a WPF user control with two Telerik rich text boxes. Its constructor limits the
 * shared format provider manager to HTML and plain text, then builds the XAML content. It then
 * gives each box a new UI layers builder and a spell checker that uses only a US English
 * dictionary.
 */
using System.Windows;
using System.Windows.Controls;

using Telerik.Windows.Documents.FormatProviders.Html;

using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.FormatProviders.Txt;
using Telerik.Windows.Documents.UI.Layers;
using Telerik.Windows.Documents.Spreadsheet.Formatting;
using Telerik.Windows.Documents.Proofing;
namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportWorkDone
{
    /// <summary>
    /// Interaction logic for UpdateJobDescriptionView.xaml
    /// </summary>
    public partial class UpdateJobDescriptionView : UserControl
    {
        public UpdateJobDescriptionView()
        {
            // With automatic loading off, the static manager uses only explicitly registered
            // providers, here HTML and plain text. This runs before InitializeComponent, so both
            // are registered before the XAML boxes are created.
            DocumentFormatProvidersManager.AutomaticallyLoadFormatProviders = false;
            DocumentFormatProvidersManager.RegisterFormatProvider(new HtmlFormatProvider());
            DocumentFormatProvidersManager.RegisterFormatProvider(new TxtFormatProvider());
            this.InitializeComponent();
            // The boxes are fields assigned by InitializeComponent; each is configured only if
            // present, and the two blocks run independently.
            if (this.RichTextBoxDescription != null)
            {
                this.RichTextBoxDescription.UILayersBuilder = new UILayersBuilder();
                var documentSpellChecker = this.RichTextBoxDescription.SpellChecker as DocumentSpellChecker;
                // Stops the spell checker loading its own default dictionaries, so only the ones
                // added below are used.
                documentSpellChecker.AutomaticallyLoadDefaultDictionaries = false;
                // One US English word list is registered for three cultures, so text marked en-US,
                // en-GB or en-IN is checked against the same spellings.
                documentSpellChecker.AddDictionary(new RadEn_USDictionary(), new System.Globalization.CultureInfo("en-US"));
                documentSpellChecker.AddDictionary(new RadEn_USDictionary(), new System.Globalization.CultureInfo("en-GB"));
                documentSpellChecker.AddDictionary(new RadEn_USDictionary(), new System.Globalization.CultureInfo("en-IN"));
            }
            if (this.RichTextBoxJobDescription != null)
            {
                this.RichTextBoxJobDescription.UILayersBuilder = new UILayersBuilder();
                var documentSpellChecker = this.RichTextBoxJobDescription.SpellChecker as DocumentSpellChecker;
                documentSpellChecker.AutomaticallyLoadDefaultDictionaries = false;
                documentSpellChecker.AddDictionary(new RadEn_USDictionary(), new System.Globalization.CultureInfo("en-US"));
                documentSpellChecker.AddDictionary(new RadEn_USDictionary(), new System.Globalization.CultureInfo("en-GB"));
                documentSpellChecker.AddDictionary(new RadEn_USDictionary(), new System.Globalization.CultureInfo("en-IN"));
            }
        }
    }
}
