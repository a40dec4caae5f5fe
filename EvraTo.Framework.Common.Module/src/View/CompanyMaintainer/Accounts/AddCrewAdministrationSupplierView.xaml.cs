/*
 * Code-behind for a XAML view whose content and layout are defined in its paired markup.
 */
namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.Accounts
{
    /// <summary>
    /// Interaction logic for AddCrewAdministrationSupplierView.xaml
    /// </summary>
    public partial class AddCrewAdministrationSupplierView
    {
        public AddCrewAdministrationSupplierView()
        {
            // Loads the markup; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
