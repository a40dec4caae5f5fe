/*
 * Sets up a rich text editor for an executive summary. Before the XAML is loaded, it limits the
 * shared document format providers to HTML and plain text. It then gives the editor a default UI
 * layer builder and a spell checker that uses one US English dictionary for three English
 * cultures.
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
    /// Interaction logic for UpdateExecutiveSummaryView.xaml
    /// </summary>
    public partial class UpdateExecutiveSummaryView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateExecutiveSummaryView"/> class. 
        /// </summary>
        public UpdateExecutiveSummaryView()
        {
            // The manager is static, so turning off automatic loading here changes it for every
            // editor in the process, not just this one.
            DocumentFormatProvidersManager.AutomaticallyLoadFormatProviders = false;

            DocumentFormatProvidersManager.RegisterFormatProvider(new HtmlFormatProvider());
            DocumentFormatProvidersManager.RegisterFormatProvider(new TxtFormatProvider());
            this.InitializeComponent();

            if (this.RichTextBoxDescription != null)
            {
                this.RichTextBoxDescription.UILayersBuilder = new UILayersBuilder();

                DocumentSpellChecker proofingProvider = this.RichTextBoxDescription.SpellChecker as DocumentSpellChecker;
                proofingProvider.AutomaticallyLoadDefaultDictionaries = false;

                // Only the dictionaries added here are used, since default loading is off; the
                // same US dictionary also serves the British and Indian cultures below.
                proofingProvider.AddDictionary(new Telerik.Windows.Documents.Proofing.RadEn_USDictionary(), new CultureInfo("en-US"));
                proofingProvider.AddDictionary(new Telerik.Windows.Documents.Proofing.RadEn_USDictionary(), new CultureInfo("en-GB"));
                proofingProvider.AddDictionary(new Telerik.Windows.Documents.Proofing.RadEn_USDictionary(), new CultureInfo("en-IN"));
            }
        }
    }
}
