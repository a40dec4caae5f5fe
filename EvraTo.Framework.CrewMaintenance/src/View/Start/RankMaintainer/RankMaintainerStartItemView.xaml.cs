using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.RankMaintainer
{
    /// <summary>
    /// Interaction logic for RankMaintainerStartItemView.xaml
    /// RankMaintainerStartItemView
    /// This class is the code behind of the View RankMaintainerStartItemView.
    /// </summary>
    public partial class RankMaintainerStartItemView : UserControl
    {
        /// <summary>
        /// RankMaintainerStartItemView Constructor.
        /// </summary>
        public RankMaintainerStartItemView()
        {
            // Builds the busy indicator, the Ranks group box and the grid's thirteen columns; the
            // grid sets AutoGenerateColumns to False, so it shows only these.
            InitializeComponent();
        }
    }
}
