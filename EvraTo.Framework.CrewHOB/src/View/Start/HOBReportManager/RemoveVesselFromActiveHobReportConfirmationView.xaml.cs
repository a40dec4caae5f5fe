namespace EvraTo.Framework.CrewHOB.View.Start.HOBReportManager
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Interaction logic for RemoveVesselFromActiveHobReportConfirmationView.xaml.
    /// </summary>
    public partial class RemoveVesselFromActiveHobReportConfirmationView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RemoveVesselFromActiveHobReportConfirmationView"/> class.
        /// </summary>
        public RemoveVesselFromActiveHobReportConfirmationView()
        {
            // InitializeComponent loads the XAML and assigns the named elements; none of the named
            // controls exist before this call, so any code that touches them must run after it.
            this.InitializeComponent();
        }
    }
}
