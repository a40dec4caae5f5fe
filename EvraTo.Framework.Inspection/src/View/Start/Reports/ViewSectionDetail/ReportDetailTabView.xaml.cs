/*
 * Code-behind for a report detail tab holding two Telerik rich text boxes, one for the current
 * rating detail and one for the previous rating detail comment.
 */
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.FormatProviders.Txt;
using Telerik.Windows.Documents.UI.Layers;

namespace EvraTo.Framework.Inspection.View.Start.Reports.ViewSectionDetail
{
    /// <summary>
    /// Interaction logic for ReportDetailTabView.xaml
    /// </summary>
    public partial class ReportDetailTabView
    {
        public ReportDetailTabView()
        {
            // The provider manager is static, so these settings affect the whole application and
            // run again on every construction; automatic loading is off, so the HTML and
            // plain-text providers registered next are what the manager has.
            DocumentFormatProvidersManager.AutomaticallyLoadFormatProviders = false;
            DocumentFormatProvidersManager.RegisterFormatProvider(new HtmlFormatProvider());
            DocumentFormatProvidersManager.RegisterFormatProvider(new TxtFormatProvider());

            InitializeComponent();

            // Configured only after InitializeComponent, since the named boxes come from the XAML;
            // a missing box is skipped.
            if (RichTextBoxCurrentRatingDetail != null)
            {
                RichTextBoxCurrentRatingDetail.UILayersBuilder = new UILayersBuilder();
                RichTextBoxCurrentRatingDetail.IsSpellCheckingEnabled = false;
            }

            if (RichTextBoxPreviousRatingDetailComment != null)
            {
                RichTextBoxPreviousRatingDetailComment.UILayersBuilder = new UILayersBuilder();
                RichTextBoxPreviousRatingDetailComment.IsSpellCheckingEnabled = false;
            }
        }
    }
}
