/*
 * Sets up a dialog user control that hosts a Telerik rich text box. The constructor registers HTML
 * and plain-text format providers with the shared manager, loads the XAML, then fits the box with
 * a UI layers builder and spell-check dictionaries.
 */
using System.Globalization;
using System.Windows.Controls;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.FormatProviders.Txt;
using Telerik.Windows.Documents.Proofing;
using Telerik.Windows.Documents.UI.Layers;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning
{
    public partial class CrewMeetingGuidelinesDialogView : UserControl
    {
        public CrewMeetingGuidelinesDialogView()
        {
            // Automatic provider discovery is turned off before the markup loads, so the two
            // providers registered next are set up in its place.
            DocumentFormatProvidersManager.AutomaticallyLoadFormatProviders = false;
            DocumentFormatProvidersManager.RegisterFormatProvider(new HtmlFormatProvider());
            DocumentFormatProvidersManager.RegisterFormatProvider(new TxtFormatProvider());
            this.InitializeComponent();
            // If the named box is absent, setup stops right after the markup loads.
            if (this.RichTextBoxCrewMeetingGuidelines == null)
                return;
            this.RichTextBoxCrewMeetingGuidelines.UILayersBuilder = (IUILayersBuilder)new UILayersBuilder();
            DocumentSpellChecker spellChecker = this.RichTextBoxCrewMeetingGuidelines.SpellChecker as DocumentSpellChecker;
            spellChecker.AutomaticallyLoadDefaultDictionaries = false;
            // The same dictionary type is added under US, British and Indian English cultures, so
            // text in any of them gets checked.
            spellChecker.AddDictionary(new RadEn_USDictionary(), new CultureInfo("en-US"));
            spellChecker.AddDictionary(new RadEn_USDictionary(), new CultureInfo("en-GB"));
            spellChecker.AddDictionary(new RadEn_USDictionary(), new CultureInfo("en-IN"));
        }
    }
}
