/*
 * Code-behind for a XAML view whose only logic loads its markup.
 */
namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.Accounts
{
    public partial class CommonCreditControlView
    {
        public CommonCreditControlView()
        {
            InitializeComponent();
        }
    }
}
