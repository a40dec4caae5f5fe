using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.HSEQManager.View
{
    /// <summary>
    /// Interaction logic for HSEQFSCrewAppraisalDetailsView.xaml
    /// </summary>
    public partial class HSEQFSCrewAppraisalDetailsView : UserControl
    {
        /// <summary>
        /// The tile's content comes from the XAML; its data context is the tile's view model.
        /// </summary>
        public HSEQFSCrewAppraisalDetailsView()
        {
            InitializeComponent();
        }
    }
}
