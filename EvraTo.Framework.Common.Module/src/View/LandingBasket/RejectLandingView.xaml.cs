using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.LandingBasket
{
    /// <summary>
    /// Interaction logic for RejectLandingView.xaml
    /// </summary>
    public partial class RejectLandingView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RejectLandingView"/> class.
        /// </summary>
        public RejectLandingView()
        {
            // Builds the element tree from RejectLandingView.xaml, so the named grid, combo box
            // and buttons exist only after this call returns.
            InitializeComponent();
        }
    }
}
