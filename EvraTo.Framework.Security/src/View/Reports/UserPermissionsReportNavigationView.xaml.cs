using System.Windows.Controls;
using EvraTo.Framework.Security.ViewModel;

namespace EvraTo.Framework.Security.View.Reports
{
    /// <summary>
    /// Interaction logic for UserPermissionsReportNavigationView.xaml
    /// </summary>
    public partial class UserPermissionsReportNavigationView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="UserPermissionsReportNavigationView"/> class.
        /// </summary>
        public UserPermissionsReportNavigationView()
        {
            // Builds the type, office and role combo boxes and the Export button. The class only
            // lays out controls. Any field used before this call is still null.
            InitializeComponent();
        }
        #endregion Constructor
    }
}
