using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.LandingPort
{
    /// <summary>
    /// Interaction logic for AddPortCallView.xaml
    /// </summary>
    public partial class AddPortCallView : UserControl
    {
    }
}
