/*
 * Code-behind for a WPF user control whose only behavior is building its visual content from the
 * paired XAML at construction.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewRiskAssessment.View.Attachments
{
    /// <summary>
    /// Interaction logic for TORVALIXAttachmentDetailsDialogView.xaml
    /// </summary>
    public partial class TORVALIXAttachmentDetailsDialogView : UserControl
    {
        #region constructor

        public TORVALIXAttachmentDetailsDialogView()
        {
            // Must run in the constructor so named XAML elements exist before any later access.
            InitializeComponent();
        }

        #endregion
    }
}
