/*
 * Prepares two Telerik rich text boxes for a job detail view. It limits document format providers
 * to HTML and plain text, and registers them before InitializeComponent builds the controls. Then,
 * for each box that is present, it assigns a new UI layers builder and a spell checker that has
 * only English dictionaries, added under US, British and Indian cultures.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.RWDJobDetail
{
    using System.Windows.Controls;
    using Telerik.Windows.Documents.FormatProviders;
    using Telerik.Windows.Documents.FormatProviders.Html;
    using Telerik.Windows.Documents.FormatProviders.Txt;
    using Telerik.Windows.Documents.Proofing;
    using Telerik.Windows.Documents.UI.Layers;

    /// <summary>
    /// Represents the View class for RWD Job Detail.
    /// </summary>
    public partial class RWDJobDetailView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RWDJobDetailView"/> class.
        /// </summary>
        public RWDJobDetailView()
        {
            // With automatic loading off, only the providers registered on the next lines are made
            // available.
            DocumentFormatProvidersManager.AutomaticallyLoadFormatProviders = false;

            DocumentFormatProvidersManager.RegisterFormatProvider(new HtmlFormatProvider());
            DocumentFormatProvidersManager.RegisterFormatProvider(new TxtFormatProvider());

            InitializeComponent();

            if (this.RichTextBoxJobDescription != null)
            {
                // Each box gets its own builder instance; none is shared between the two boxes.
                this.RichTextBoxJobDescription.UILayersBuilder = new UILayersBuilder();

                DocumentSpellChecker documentSpellChecker =
                    this.RichTextBoxJobDescription.SpellChecker as DocumentSpellChecker;

                // This keeps the default dictionaries out, so the checker uses only the three
                // added below.
                documentSpellChecker.AutomaticallyLoadDefaultDictionaries = false;

                // The same dictionary type is used for all three cultures, with a separate
                // instance for each, so en-GB and en-IN text is checked against US spelling.
                documentSpellChecker.AddDictionary(
                    new RadEn_USDictionary(),
                    new System.Globalization.CultureInfo("en-US"));
                documentSpellChecker.AddDictionary(
                    new RadEn_USDictionary(),
                    new System.Globalization.CultureInfo("en-GB"));
                documentSpellChecker.AddDictionary(
                    new RadEn_USDictionary(),
                    new System.Globalization.CultureInfo("en-IN"));
            }

            // This repeats the job description setup, including the three dictionaries, for the
            // vessel job description box.
            if (this.RichTextBoxVesselJobDescription != null)
            {
                this.RichTextBoxVesselJobDescription.UILayersBuilder = new UILayersBuilder();

                DocumentSpellChecker documentSpellChecker =
                    this.RichTextBoxVesselJobDescription.SpellChecker as DocumentSpellChecker;

                documentSpellChecker.AutomaticallyLoadDefaultDictionaries = false;

                documentSpellChecker.AddDictionary(
                    new RadEn_USDictionary(),
                    new System.Globalization.CultureInfo("en-US"));
                documentSpellChecker.AddDictionary(
                    new RadEn_USDictionary(),
                    new System.Globalization.CultureInfo("en-GB"));
                documentSpellChecker.AddDictionary(
                    new RadEn_USDictionary(),
                    new System.Globalization.CultureInfo("en-IN"));
            }
        }
    }
}
