/*
 * Code-behind for a WPF user control; its constructor only loads the layout defined in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.Manage
{
    /// <summary>
    /// Interaction logic for ShowReportReopenCommentView.xaml
    /// </summary>
    public partial class ShowReportReopenCommentView : UserControl
    {
        public ShowReportReopenCommentView()
        {
            InitializeComponent();
        }
    }
}
