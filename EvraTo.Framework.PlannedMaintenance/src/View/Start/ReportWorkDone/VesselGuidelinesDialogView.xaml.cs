/*
 * Code-behind for a WPF user control with one Telerik rich text box. Its constructor repeats the
 * format provider and spell checker setup used by the two-box description editor, applied to this
 * single box.
 */
using System.Windows;
using System.Windows.Controls;

using Telerik.Windows.Documents.FormatProviders.Html;

using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.FormatProviders.Txt;
using Telerik.Windows.Documents.UI.Layers;
using System.Linq;



using Telerik.Windows.Documents.Spreadsheet.Formatting;
using Telerik.Windows.Documents.Proofing;
using Telerik.Windows.Controls;
namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportWorkDone
{
    /// <summary>
    /// Interaction logic for VesselGuidelinesDialogView.xaml
    /// </summary>
    public partial class VesselGuidelinesDialogView : UserControl
    {
        /// <summary>
        /// This sets up the guideline editor the same way as the job description screen.
        /// </summary>
        public VesselGuidelinesDialogView()
        {
            // Registration on the static manager happens before InitializeComponent, and only the
            // HTML and plain text providers are made available.
            DocumentFormatProvidersManager.AutomaticallyLoadFormatProviders = false;
            DocumentFormatProvidersManager.RegisterFormatProvider(new HtmlFormatProvider());
            DocumentFormatProvidersManager.RegisterFormatProvider(new TxtFormatProvider());
            this.InitializeComponent();
            // Setup is skipped if InitializeComponent left the box unassigned.
            if (this.RichTextBoxVesselJobDescription != null)
            {
                this.RichTextBoxVesselJobDescription.UILayersBuilder = new UILayersBuilder();
                var documentSpellChecker = this.RichTextBoxVesselJobDescription.SpellChecker as DocumentSpellChecker;
                documentSpellChecker.AutomaticallyLoadDefaultDictionaries = false;
                // The US English dictionary is registered for en-US, en-GB and en-IN alike, after
                // the default dictionaries were switched off, so all three cultures share one word
                // list.
                documentSpellChecker.AddDictionary(new RadEn_USDictionary(), new System.Globalization.CultureInfo("en-US"));
                documentSpellChecker.AddDictionary(new RadEn_USDictionary(), new System.Globalization.CultureInfo("en-GB"));
                documentSpellChecker.AddDictionary(new RadEn_USDictionary(), new System.Globalization.CultureInfo("en-IN"));
            }
        }      
    }
}
