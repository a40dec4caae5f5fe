using System.Windows.Controls;
namespace EvraTo.Framework.ProcurementTOM.View.RoleMaintainer
{
    /// <summary>
    /// Interaction logic for RoleStartItemsView.xaml.
    /// </summary>
    public partial class RoleStartItemsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RoleStartItemsView"/> class.
        /// </summary>
        public RoleStartItemsView()
        {
            // Builds the role search box, status filter and role list from XAML. Named elements
            // are null before this call.
            this.InitializeComponent();
        }
    }
}
