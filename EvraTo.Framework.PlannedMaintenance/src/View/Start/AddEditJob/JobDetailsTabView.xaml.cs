/*
 * Configures the job details tab's rich text description box. Document formats are limited to HTML
 * and plain text, UI layers are set, and the spell checker gets one US English dictionary type
 * under three English cultures.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.FormatProviders.Txt;
using Telerik.Windows.Documents.Proofing;
using Telerik.Windows.Documents.Model;

using EvraTo.Framework.Common;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditJob
{
    /// <summary>
    /// Interaction logic for JobDetailsTabView.xaml
    /// </summary>
    public partial class JobDetailsTabView : UserControl
    {
        public JobDetailsTabView()
        {
            // DocumentFormatProvidersManager is static, so these settings apply to the whole
            // process, and they run before InitializeComponent creates the XAML controls.
            DocumentFormatProvidersManager.AutomaticallyLoadFormatProviders = false;//Done to Load Supported Formats [TXT, HTML] only for Rad Rich Text Box
            DocumentFormatProvidersManager.RegisterFormatProvider(new HtmlFormatProvider());
            DocumentFormatProvidersManager.RegisterFormatProvider(new TxtFormatProvider());

            InitializeComponent();
            if (RichTextBoxDescription != null)
            {

                // Gives the description box a plain Telerik UILayersBuilder.
                RichTextBoxDescription.UILayersBuilder = new Telerik.Windows.Documents.UI.Layers.UILayersBuilder();
                

                DocumentSpellChecker instance = this.RichTextBoxDescription.SpellChecker as DocumentSpellChecker;
                // With default dictionaries off, the checker uses only the dictionaries added
                // below.
                instance.AutomaticallyLoadDefaultDictionaries = false;
                instance.AddDictionary(new Telerik.Windows.Documents.Proofing.RadEn_USDictionary(), new System.Globalization.CultureInfo("en-US"));
                // en-GB and en-IN text is also checked against a new instance of the US English
                // dictionary.
                instance.AddDictionary(new Telerik.Windows.Documents.Proofing.RadEn_USDictionary(), new System.Globalization.CultureInfo("en-GB"));
                instance.AddDictionary(new Telerik.Windows.Documents.Proofing.RadEn_USDictionary(), new System.Globalization.CultureInfo("en-IN"));
            }
        }
    }
}
