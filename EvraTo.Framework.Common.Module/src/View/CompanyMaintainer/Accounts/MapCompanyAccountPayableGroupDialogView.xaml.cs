/*
 * Code-behind for a view whose constructor only loads the layout declared in its XAML.
 */
namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.Accounts
{
    public partial class MapCompanyAccountPayableGroupDialogView
    {
        public MapCompanyAccountPayableGroupDialogView()
        {
            InitializeComponent();
        }
    }
}
