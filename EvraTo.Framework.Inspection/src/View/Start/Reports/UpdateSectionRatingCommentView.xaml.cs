/*
 * Builds the section rating comment editor the same way as the executive summary view. HTML and
 * plain text providers are registered on the shared static manager before InitializeComponent.
 * Once the XAML has made the rich text box, it gets a fresh UI layer builder and a spell checker
 * holding one US English dictionary, mapped to the en-US, en-GB and en-IN cultures.
 */
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.FormatProviders.Txt;
using Telerik.Windows.Documents.UI.Layers;
using Telerik.Windows.Documents.Proofing;
using System.Globalization;
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.Reports
{
    /// <summary>
    /// Interaction logic for UpdateSectionRatingCommentView.xaml
    /// </summary>
    public partial class UpdateSectionRatingCommentView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateSectionRatingCommentView"/> class. 
        /// </summary>
        public UpdateSectionRatingCommentView()
        {
            DocumentFormatProvidersManager.AutomaticallyLoadFormatProviders = false;

            // Each construction of this view registers new provider instances on the same static
            // manager, as the summary view also does.
            DocumentFormatProvidersManager.RegisterFormatProvider(new HtmlFormatProvider());
            DocumentFormatProvidersManager.RegisterFormatProvider(new TxtFormatProvider());
            this.InitializeComponent();

            if (this.RichTextBoxSectionRatingComment != null)
            {
                this.RichTextBoxSectionRatingComment.UILayersBuilder = new UILayersBuilder();

                DocumentSpellChecker proofingProvider = this.RichTextBoxSectionRatingComment.SpellChecker as DocumentSpellChecker;
                proofingProvider.AutomaticallyLoadDefaultDictionaries = false;

                proofingProvider.AddDictionary(new Telerik.Windows.Documents.Proofing.RadEn_USDictionary(), new CultureInfo("en-US"));
                proofingProvider.AddDictionary(new Telerik.Windows.Documents.Proofing.RadEn_USDictionary(), new CultureInfo("en-GB"));
                proofingProvider.AddDictionary(new Telerik.Windows.Documents.Proofing.RadEn_USDictionary(), new CultureInfo("en-IN"));
            }
        }
    }
}
