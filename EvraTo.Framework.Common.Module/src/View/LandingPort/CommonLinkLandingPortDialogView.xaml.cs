using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.LandingPort
{
    /// <summary>
    /// Interaction logic for CommonLinkLandingPortDialogView.xaml
    /// </summary>
    public partial class CommonLinkLandingPortDialogView : UserControl
    {
    }
}
