using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.HSEQManager.View.Regs4Ships
{
    /// <summary>
    /// Interaction logic for FeedView.xaml
    /// </summary>
    public partial class FeedView : UserControl
    {
        /// <summary>
        /// This view has no code-behind logic, and its content is defined entirely in
        /// FeedView.xaml.
        /// </summary>
        public FeedView()
        {
            InitializeComponent();
        }
    }
}
