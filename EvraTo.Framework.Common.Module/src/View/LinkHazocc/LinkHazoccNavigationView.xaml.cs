namespace EvraTo.Framework.Common.Module.View.LinkHazocc
{
    /// <summary>
    /// Interaction logic for LinkHazoccNavigationView.xaml
    /// </summary>
    public partial class LinkHazoccNavigationView : System.Windows.Controls.UserControl
    {
    }
}
