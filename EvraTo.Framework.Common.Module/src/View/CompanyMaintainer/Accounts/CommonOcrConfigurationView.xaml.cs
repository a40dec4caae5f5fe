/*
 * Code-behind whose constructor only loads the layout defined in XAML, adding no logic.
 */
namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.Accounts
{
    public partial class CommonOcrConfigurationView
    {
        public CommonOcrConfigurationView()
        {
            InitializeComponent();
        }
    }
}
