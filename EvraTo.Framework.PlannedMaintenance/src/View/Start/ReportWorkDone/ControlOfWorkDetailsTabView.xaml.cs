namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportWorkDone
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ControlOfWorkDetailsTabView.xaml
    /// </summary>
    public partial class ControlOfWorkDetailsTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ControlOfWorkDetailsTabView"/> class
        /// </summary>
        public ControlOfWorkDetailsTabView()
        {
            // Creates the named text blocks and buttons for the control-of-work and JSA details,
            // so this must run before any of them are filled.
            this.InitializeComponent();
        }
    }
}
