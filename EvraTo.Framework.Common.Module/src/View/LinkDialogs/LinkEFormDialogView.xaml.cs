namespace EvraTo.Framework.Common.Module.View.LinkDialogs
{
    /// <summary>
    /// Interaction logic for LinkEFormDialogView.xaml
    /// </summary>
    public partial class LinkEFormDialogView : System.Windows.Controls.UserControl
    {
    }
}
