/*
 * Prepares the job-editing view's two rich text boxes. Before the XAML loads, it replaces
 * automatic format provider discovery with an explicit HTML and plain-text registration. It then
 * gives each box its own UI layers builder and a spell checker set up by hand. The manager
 * settings are static, so they reach past this view.
 */
using System.Globalization;
using System.Windows.Controls;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.Proofing;
using  Telerik.Windows.Documents.UI.Layers;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder.EditJob
{
    /// <summary>
    /// Interaction logic for EditJobDialogView.xaml
    /// </summary>
    public partial class EditJobDialogView : UserControl
    {
        public EditJobDialogView()
        {
            // Automatic loading is turned off so that only the two providers registered below are
            // available.
            DocumentFormatProvidersManager.AutomaticallyLoadFormatProviders = false;
            DocumentFormatProvidersManager.RegisterFormatProvider(new HtmlFormatProvider());
            DocumentFormatProvidersManager.RegisterFormatProvider(new Telerik.Windows.Documents.FormatProviders.Txt.TxtFormatProvider());
                                
            // Providers are registered before the XAML builds the rich text boxes.
            InitializeComponent();

            if (RichTextBoxDescription != null)
            {
                RichTextBoxDescription.UILayersBuilder = new UILayersBuilder();
                DocumentSpellChecker spellChecker = RichTextBoxDescription.SpellChecker as DocumentSpellChecker;
                spellChecker.AutomaticallyLoadDefaultDictionaries = false;
                // The same US English dictionary type is added under three cultures, so British
                // and Indian English text is checked with US spelling.
                spellChecker.AddDictionary(new RadEn_USDictionary(), new CultureInfo("en-US"));
                spellChecker.AddDictionary(new RadEn_USDictionary(), new CultureInfo("en-GB"));
                spellChecker.AddDictionary(new RadEn_USDictionary(), new CultureInfo("en-IN"));
            }
            // Mirrors the setup above for the old description box, so a change to one block
            // belongs in both.
            if (RichTextBoxOldDescription != null)
            {
                RichTextBoxOldDescription.UILayersBuilder = new UILayersBuilder();
                DocumentSpellChecker spellChecker = RichTextBoxOldDescription.SpellChecker as DocumentSpellChecker;
                spellChecker.AutomaticallyLoadDefaultDictionaries = false;
                spellChecker.AddDictionary(new RadEn_USDictionary(), new CultureInfo("en-US"));
                spellChecker.AddDictionary(new RadEn_USDictionary(), new CultureInfo("en-GB"));
                spellChecker.AddDictionary(new RadEn_USDictionary(), new CultureInfo("en-IN"));
            }
        }
    }
}
