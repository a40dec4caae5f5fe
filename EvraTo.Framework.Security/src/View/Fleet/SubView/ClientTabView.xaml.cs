using System.Windows.Controls;

namespace EvraTo.Framework.Security.View.Fleet.SubView
{
    /// <summary>
    /// Interaction logic for ClientTabView.xaml
    /// </summary>
    public partial class ClientTabView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the named combo boxes and grid exist only after
        /// InitializeComponent.
        /// </summary>
        public ClientTabView()
        {
            InitializeComponent();
        }
    }
}
