using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start
{
    /// <summary>
    /// Dialog for the comment of a deleted or rejected defect.
    /// </summary>
    public partial class HDMAddDeleteRejectCommentView : UserControl
    {
        /// <summary>
        /// Holds only the generated initialisation. The screen's behaviour lives in its view model.
        /// </summary>
        public HDMAddDeleteRejectCommentView()
        {
            this.InitializeComponent();
        }
    }
}
