namespace EvraTo.Framework.CrewHOB.View.Start.HOBCrewReport
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Interaction logic for HOBReportCrewDetailsStartView.xaml.
    /// </summary>
    public partial class HOBReportCrewDetailsStartView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HOBReportCrewDetailsStartView"/> class.
        /// </summary>
        public HOBReportCrewDetailsStartView()
        {
            // InitializeComponent builds the XAML tree, including the busy indicator and grid;
            // named fields stay null until this call returns.
            this.InitializeComponent();
        }
    }
}
