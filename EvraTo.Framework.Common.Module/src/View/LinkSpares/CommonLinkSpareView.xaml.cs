namespace EvraTo.Framework.Common.Module.View.LinkSpares
{
    /// <summary>
    /// Interaction logic for CommonLinkSpareView.xaml
    /// </summary>
    public partial class CommonLinkSpareView : System.Windows.Controls.UserControl
    {
    }
}
