using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.RankMaintainer
{
    /// <summary>
    /// Interaction logic for RankMaintainerStartView.xaml
    /// RankMaintainerStartView
    /// This class is the code behind of the View RankMaintainerStartView.
    /// </summary>
    public partial class RankMaintainerStartView : UserControl
    {
        /// <summary>
        /// RankMaintainerStartView Constructor.
        /// </summary>
        public RankMaintainerStartView()
        {
            // Loads the ribbon and the two child views, list in the Auto column and item in the
            // star column; both must exist before InitializeComponent returns.
            InitializeComponent();
        }
    }
}
