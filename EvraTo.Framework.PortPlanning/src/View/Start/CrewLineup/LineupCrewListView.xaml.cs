namespace EvraTo.Framework.PortPlanning.View.Start.CrewLineup
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for LineupCrewListView.xaml
    /// </summary>
    public partial class LineupCrewListView : UserControl
    {
        #region " Constructor "

        /// <summary>
        /// Initializes a new instance of the <see cref="LineupCrewListView" /> class.
        /// </summary>
        public LineupCrewListView()
        {
            // Loads the XAML and wires the named elements; header and grid controls stay null
            // until it runs.
            this.InitializeComponent();
        }
        #endregion
    }
}
