/*
 * Sets up the code-behind of a WPF user control that shows a job description in two Telerik rich
 * text boxes, one editable and one read-only. Before the XAML is built, the constructor limits
 * document import and export to HTML and plain text. After the named elements exist, it gives each
 * box its own layers builder and a spell checker with explicit English dictionaries.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.FormatProviders.Txt;
using Telerik.Windows.Documents.Proofing;
using Telerik.Windows.Documents.UI.Layers;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.PendingRequests.JobRequests.ProcessJobRequest
{
    /// <summary>
    /// Interaction logic for PRJobDescriptionTabView.xaml
    /// </summary>
    public partial class PRJobDescriptionTabView : UserControl
    {
        public PRJobDescriptionTabView()
        {
            // The manager is static, so this setting and the two registrations apply process-wide
            // and are repeated on every construction of the control.
            DocumentFormatProvidersManager.AutomaticallyLoadFormatProviders = false;
            DocumentFormatProvidersManager.RegisterFormatProvider(new HtmlFormatProvider());
            DocumentFormatProvidersManager.RegisterFormatProvider(new TxtFormatProvider());

            // Must run before the checks below, because it creates the named rich text box fields.
            InitializeComponent();

            // Editable - Spell Check
            if (RichTextBoxDescription != null)
            {
                RichTextBoxDescription.UILayersBuilder = new UILayersBuilder();
                // The as-cast gives null if the checker is another type, and the next line would
                // then throw.
                DocumentSpellChecker spellchecker = RichTextBoxDescription.SpellChecker as DocumentSpellChecker;
                spellchecker.AutomaticallyLoadDefaultDictionaries = false;
                // The same US dictionary type is added under three cultures, so British and Indian
                // English text is checked against US spelling.
                spellchecker.AddDictionary(new Telerik.Windows.Documents.Proofing.RadEn_USDictionary(), new CultureInfo("en-US"));
                spellchecker.AddDictionary(new Telerik.Windows.Documents.Proofing.RadEn_USDictionary(), new CultureInfo("en-GB"));
                spellchecker.AddDictionary(new Telerik.Windows.Documents.Proofing.RadEn_USDictionary(), new CultureInfo("en-IN"));
            }
            // Readonly - Spell Check
            if (RichTextBoxReqestedDescription != null)
            {
                // The read-only box gets the same layers and dictionary setup as the editable box.
                RichTextBoxReqestedDescription.UILayersBuilder = new UILayersBuilder();
                DocumentSpellChecker spellchecker = RichTextBoxReqestedDescription.SpellChecker as DocumentSpellChecker;
                spellchecker.AutomaticallyLoadDefaultDictionaries = false;
                spellchecker.AddDictionary(new Telerik.Windows.Documents.Proofing.RadEn_USDictionary(), new CultureInfo("en-US"));
                spellchecker.AddDictionary(new Telerik.Windows.Documents.Proofing.RadEn_USDictionary(), new CultureInfo("en-GB"));
                spellchecker.AddDictionary(new Telerik.Windows.Documents.Proofing.RadEn_USDictionary(), new CultureInfo("en-IN"));
            }
        }
    }

}
