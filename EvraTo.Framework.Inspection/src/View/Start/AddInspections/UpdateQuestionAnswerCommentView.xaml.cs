/*
 * Code-behind for a WPF user control hosting a Telerik rich text box; its constructor registers
 * HTML and plain-text format providers, builds the XAML content, then configures the comment box's
 * spell checker.
 */
using System.Windows.Controls;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.FormatProviders.Txt;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Documents.Proofing;
using Telerik.Windows.Documents.UI.Layers;

namespace EvraTo.Framework.Inspection.View.Start.AddInspections
{
    public partial class UpdateQuestionAnswerCommentView : UserControl
    {
        public UpdateQuestionAnswerCommentView()
        {
            // Automatic loading is switched off before the explicit registrations, so the
            // providers come from these two calls rather than from automatic discovery.
            DocumentFormatProvidersManager.AutomaticallyLoadFormatProviders = false;
            DocumentFormatProvidersManager.RegisterFormatProvider(new HtmlFormatProvider());
            DocumentFormatProvidersManager.RegisterFormatProvider(new TxtFormatProvider());
            this.InitializeComponent();
            if (this.RichTextBoxComment != null)
            {
                this.RichTextBoxComment.UILayersBuilder = new UILayersBuilder();

                // Default dictionaries are turned off, then the same US English dictionary is
                // registered under three English cultures so each of them is checked against it.
                var test = this.RichTextBoxComment.SpellChecker as DocumentSpellChecker;
                test.AutomaticallyLoadDefaultDictionaries = false;
                test.AddDictionary(new RadEn_USDictionary(), new System.Globalization.CultureInfo("en-US"));
                test.AddDictionary(new RadEn_USDictionary(), new System.Globalization.CultureInfo("en-GB"));
                test.AddDictionary(new RadEn_USDictionary(), new System.Globalization.CultureInfo("en-IN"));
            }
        }
    }
}
