using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Regs4Ships
{
    /// <summary>
    /// Interaction logic for FeedView.xaml
    /// </summary>
    public partial class FeedView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the FeedView class.
        /// </summary>
        public FeedView()
        {
            // Feed view. Its content comes from the XAML and its bindings.
            InitializeComponent();
        }

        #endregion Constructor
    }
}
