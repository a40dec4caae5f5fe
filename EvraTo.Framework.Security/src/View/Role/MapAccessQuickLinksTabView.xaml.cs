/*
 * Code-behind for a WPF user control that adds no logic beyond building the layout declared in its
 * markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Security.View.Role
{
    /// <summary>
    /// Interaction logic for MapAccessQuickLinksTabView.xaml
    /// </summary>
    public partial class MapAccessQuickLinksTabView : UserControl
    {
        public MapAccessQuickLinksTabView()
        {
            InitializeComponent();
        }
    }
}
