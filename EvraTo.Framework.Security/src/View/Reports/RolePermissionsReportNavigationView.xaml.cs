using System.Windows.Controls;

namespace EvraTo.Framework.Security.View.Reports
{
    /// <summary>
    /// Interaction logic for RolePermissionsReportNavigationView.xaml
    /// </summary>
    public partial class RolePermissionsReportNavigationView : UserControl
    {
        #region Contructor
        /// <summary>
        /// Initializes a new instance of the <see cref="RolePermissionsReportNavigationView"/> class.
        /// </summary>
        public RolePermissionsReportNavigationView()
        {
            // Builds the role combo box and the Export and Cancel buttons. No report runs here;
            // this only makes the controls, and they stay null until this call.
            InitializeComponent();
        }
        #endregion Contructor
    }
}
