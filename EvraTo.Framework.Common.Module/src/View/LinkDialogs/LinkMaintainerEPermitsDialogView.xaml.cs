namespace EvraTo.Framework.Common.Module.View.LinkDialogs
{
    /// <summary>
    /// Interaction logic for LinkMaintainerEPermitsDialogView.xaml
    /// </summary>
    public partial class LinkMaintainerEPermitsDialogView : System.Windows.Controls.UserControl
    {
    }
}
