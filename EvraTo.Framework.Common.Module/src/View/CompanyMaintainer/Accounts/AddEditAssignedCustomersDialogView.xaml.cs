/*
 * Code-behind for a XAML view; its paired markup supplies everything shown.
 */
namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.Accounts
{
    /// <summary>
    /// Interaction logic for AddEditAssignedCustomersDialogView.xaml
    /// </summary>
    public partial class AddEditAssignedCustomersDialogView
    {
        public AddEditAssignedCustomersDialogView()
        {
            // Builds the element tree from the markup and connects named fields.
            InitializeComponent();
        }
    }
}
