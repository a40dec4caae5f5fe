using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.CompanyMaintainer.Accounts {
    
    
    /// <summary>
    /// CommonBillingCompanyView
    /// </summary>
    public partial class CommonBillingCompanyView : UserControl {
    }
}
