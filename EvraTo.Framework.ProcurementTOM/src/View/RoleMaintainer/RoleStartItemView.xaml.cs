using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.ProcurementTOM.View.RoleMaintainer
{
    /// <summary>
    /// Interaction logic for RoleStartItemView.xaml
    /// </summary>
    public partial class RoleStartItemView : UserControl
    {
        /// <summary>
        /// Public constructor of the class
        /// </summary>
        public RoleStartItemView()
        {
            // InitializeComponent loads the markup and assigns the named elements; any code added
            // here must run after it or those fields stay null.
            InitializeComponent();
        }
    }
}
