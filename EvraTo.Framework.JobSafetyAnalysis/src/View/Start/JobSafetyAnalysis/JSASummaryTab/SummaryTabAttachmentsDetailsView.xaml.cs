using System.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.JSASummaryTab
{
    /// <summary>
    /// Interaction logic for SummaryTabAttachmentsDetailsView.xaml
    /// </summary>
    public partial class SummaryTabAttachmentsDetailsView : UserControl
    {
        #region -- Constructor --

        /// <summary>
        /// Default Constructor
        /// </summary>
        public SummaryTabAttachmentsDetailsView()
        {
            // Loads the XAML, which holds only ControlContentAttachments; the attachment content
            // itself is whatever that presenter is given.
            this.InitializeComponent();
        }

        #endregion
    }
}
