using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.LinkDialogs.InsuranceClaim
{
    /// <summary>
    /// Interaction logic for LinkInsuranceClaimView.xaml
    /// </summary>
    public partial class LinkInsuranceClaimView : UserControl
    {
    }
}
