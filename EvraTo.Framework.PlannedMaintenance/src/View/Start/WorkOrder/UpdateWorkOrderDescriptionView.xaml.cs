/*
 * Prepares the view's two Telerik rich text boxes for editing the description and job description.
 * The constructor registers only the HTML and plain-text format providers, loads the markup, then
 * gives each box a new layer builder and a spell checker that uses only dictionaries added here.
 */
using System.Globalization;
using System.Windows.Controls;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.FormatProviders.Txt;
using Telerik.Windows.Documents.Proofing;
using Telerik.Windows.Documents.UI.Layers;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder
{
    /// <summary>
    /// Interaction logic for UpdateWorkOrderDescriptionView.xaml
    /// </summary>
    public partial class UpdateWorkOrderDescriptionView : UserControl
    {
        public UpdateWorkOrderDescriptionView()
        {
            // The manager is static, so this setting and the registrations below apply to the
            // whole process and repeat on each construction.
            DocumentFormatProvidersManager.AutomaticallyLoadFormatProviders = false;
            DocumentFormatProvidersManager.RegisterFormatProvider(new HtmlFormatProvider());
            DocumentFormatProvidersManager.RegisterFormatProvider(new TxtFormatProvider());

            this.InitializeComponent();

            // InitializeComponent assigns this named element, so the guard skips setup when the
            // markup does not create it.
            if (RichTextBoxDescription != null)
            {
                RichTextBoxDescription.UILayersBuilder = new UILayersBuilder();
                DocumentSpellChecker descriptionSpellChecker = this.RichTextBoxDescription.SpellChecker as DocumentSpellChecker;
                // With defaults off, words are checked only against the dictionary type added
                // below under three cultures.
                descriptionSpellChecker.AutomaticallyLoadDefaultDictionaries = false;
                descriptionSpellChecker.AddDictionary(new RadEn_USDictionary(), new CultureInfo("en-US"));
                descriptionSpellChecker.AddDictionary(new RadEn_USDictionary(), new CultureInfo("en-GB"));
                descriptionSpellChecker.AddDictionary(new RadEn_USDictionary(), new CultureInfo("en-IN"));
            }

            if (RichTextBoxJobDescription != null)
            {
                // Mirrors the description setup above for the job description box.
                RichTextBoxJobDescription.UILayersBuilder = new UILayersBuilder();
                DocumentSpellChecker jobDescriptionSpellChecker = this.RichTextBoxJobDescription.SpellChecker as DocumentSpellChecker;
                jobDescriptionSpellChecker.AutomaticallyLoadDefaultDictionaries = false;
                jobDescriptionSpellChecker.AddDictionary(new RadEn_USDictionary(), new CultureInfo("en-US"));
                jobDescriptionSpellChecker.AddDictionary(new RadEn_USDictionary(), new CultureInfo("en-GB"));
                jobDescriptionSpellChecker.AddDictionary(new RadEn_USDictionary(), new CultureInfo("en-IN"));
            }
        }            
    }
}
