/*
 * Prepares the job-description rich text box on the details tab. Document import and export are
 * limited to HTML and plain text. After the XAML loads, the box gets a fresh UI layers builder and
 * a spell checker that holds one US English dictionary, registered for three English cultures.
 */
using System.Globalization;
using System.Windows.Controls;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.FormatProviders.Txt;
using Telerik.Windows.Documents.Proofing;
using Telerik.Windows.Documents.UI.Layers;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.UnplannedWorkOrder;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.UnplannedWorkOrder
{
    public partial class ShipWorkOrderDetailsTabView : UserControl
    {
        public ShipWorkOrderDetailsTabView()
        {
            // This manager is static, so switching off automatic loading before
            // InitializeComponent leaves only the two providers registered here, for every rich
            // text box in the process.
            DocumentFormatProvidersManager.AutomaticallyLoadFormatProviders = false;
            DocumentFormatProvidersManager.RegisterFormatProvider(new HtmlFormatProvider());
            DocumentFormatProvidersManager.RegisterFormatProvider(new TxtFormatProvider());
            InitializeComponent();

            if (this.RichTextBoxJobDescription != null)
            {
                this.RichTextBoxJobDescription.UILayersBuilder = new UILayersBuilder();
                DocumentSpellChecker spell = this.RichTextBoxJobDescription.SpellChecker as DocumentSpellChecker;
                // With default dictionaries off, only the ones added below are used, and en-GB and
                // en-IN text is checked against the US word list.
                spell.AutomaticallyLoadDefaultDictionaries = false;
                spell.AddDictionary(new RadEn_USDictionary(), new CultureInfo("en-US"));
                spell.AddDictionary(new RadEn_USDictionary(), new CultureInfo("en-GB"));                    
                spell.AddDictionary(new RadEn_USDictionary(), new CultureInfo("en-IN"));
            }
            

        }

    }
}
