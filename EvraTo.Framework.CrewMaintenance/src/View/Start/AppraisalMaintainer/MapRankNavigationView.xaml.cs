namespace EvraTo.Framework.CrewMaintenance.View.Start.AppraisalMaintainer
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for MapRankNavigationView.xaml
    /// </summary>
    public partial class MapRankNavigationView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MapRankNavigationView"/> class.
        /// </summary>
        public MapRankNavigationView()
        {
            // Must stay the first statement, since the controls declared in XAML do not exist
            // until this call returns.
            this.InitializeComponent();
        }
    }
}
