namespace EvraTo.Framework.DatabaseReplication.View.Monitoring.DataTracker
{
    #region using...

    using System.Windows.Controls;

    #endregion

    /// <summary>
    /// Interaction logic for DataTrackerView.xaml
    /// </summary>
    public partial class DataTrackerView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataTrackerView"/> class.
        /// </summary>
        public DataTrackerView()
        {
            // InitializeComponent builds the filter and grid from the XAML; the named controls
            // stay null until it has run, so nothing may use them earlier.
            this.InitializeComponent();
        }
    }
}
