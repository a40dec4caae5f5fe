/*
 * Code-behind for a XAML view; the class adds nothing beyond loading its markup.
 */
namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.Accounts
{
    /// <summary>
    /// Interaction logic for AddEditAssignedEmailDialogView.xaml
    /// </summary>
    public partial class AddEditAssignedEmailDialogView
    {
        public AddEditAssignedEmailDialogView()
        {
            // Must run before any named element is used, since it assigns them.
            InitializeComponent();
        }
    }
}
