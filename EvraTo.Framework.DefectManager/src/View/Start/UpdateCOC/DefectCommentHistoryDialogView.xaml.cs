using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.DefectManager.View.Start.UpdateCOC
{
    /// <summary>
    /// DefectCommentHistoryDialogView class,It is a user control for showing the comment history
    /// </summary>
    public partial class DefectCommentHistoryDialogView : UserControl
    {
        /// <summary>
        /// Constructor of DefectCommentHistoryDialogView
        /// </summary>
        public DefectCommentHistoryDialogView()
        {
            // The markup for this class lives in ViewDefectCommentHistoryView.xaml; it is joined
            // through x:Class, not the file name, so renaming must keep both in step.
            InitializeComponent();
        }
    }
}
