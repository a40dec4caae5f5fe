using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.EUMRV.MonitoringPlan.ProceduresNavigation
{
    /// <summary>
    /// Interaction logic for ProceduresNavigationView.xaml
    /// </summary>
    public partial class ProceduresNavigationView : UserControl
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ProceduresNavigationView"/> class.
        /// </summary>
        public ProceduresNavigationView()
        {
            // Builds the procedures grid and the save and cancel buttons from the markup. The
            // markup attaches no click handlers, so the buttons do nothing until one is wired.
            InitializeComponent();
        }

        #endregion
    }
}
