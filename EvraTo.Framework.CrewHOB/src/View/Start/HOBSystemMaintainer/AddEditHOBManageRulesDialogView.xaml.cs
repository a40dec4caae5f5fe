using System.Windows.Controls;

namespace EvraTo.Framework.CrewHOB.View.Start.HOBSystemMaintainer
{
    /// <summary>
    /// Interaction logic for AddEditHOBManageRulesDialogView.xaml
    /// </summary>
    public partial class AddEditHOBManageRulesDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the AddEditHOBManageRulesDialogView class.
        /// </summary>
        public AddEditHOBManageRulesDialogView()
        {
            // XAML bindings resolve against the DataContext that registration pairs with
            // AddEditHOBManageRulesDialogViewModel.
            this.InitializeComponent();
        }
    }
    
}
