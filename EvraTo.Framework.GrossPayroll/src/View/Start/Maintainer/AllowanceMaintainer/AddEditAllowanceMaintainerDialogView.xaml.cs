/*
 * Builds the add/edit allowance dialog by loading its XAML and binding named controls to fields.
 */
namespace EvraTo.Framework.GrossPayroll.View.Start.Maintainer.AllowanceMaintainer
{
    public partial class AddEditAllowanceMaintainerDialogView
    {
        public AddEditAllowanceMaintainerDialogView()
        {
            InitializeComponent();
        }
    }
}
