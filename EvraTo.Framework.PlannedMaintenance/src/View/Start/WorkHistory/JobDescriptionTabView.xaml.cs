/*
 * Sets up the job description tab by registering only the HTML format provider for Telerik
 * documents before the XAML loads, then giving each of the two job description rich text boxes a
 * fresh layers builder with spell checking off.
 */
#region Using directives

using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.UI.Layers;

#endregion

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkHistory
{
    /// <summary>
    /// Interaction logic for JobDescriptionTabView.xaml
    /// </summary>
    public partial class JobDescriptionTabView
    {
        #region Constructor
        public JobDescriptionTabView()
        {
            // This static setting affects the whole process, so only explicitly registered
            // providers such as the HTML one below are used.
            DocumentFormatProvidersManager.AutomaticallyLoadFormatProviders = false;
            DocumentFormatProvidersManager.RegisterFormatProvider(new HtmlFormatProvider());

            InitializeComponent();

            //Remove SpellChecking from the Radiorichtext Editor
            if (RichTextBoxOfficeJobDescription != null)
            {
                // A new UILayersBuilder replaces the editor's current one.
                RichTextBoxOfficeJobDescription.UILayersBuilder = new UILayersBuilder();
                RichTextBoxOfficeJobDescription.IsSpellCheckingEnabled = false;
            }
            if (RichTextBoxVesselJobDescription != null)
            {
                RichTextBoxVesselJobDescription.UILayersBuilder = new UILayersBuilder();
                RichTextBoxVesselJobDescription.IsSpellCheckingEnabled = false;
            }
        }

        #endregion
    }
}
