/*
 * Code-behind for a WPF user control that adds no behavior to the layout declared in its markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Security.View.Role
{
    /// <summary>
    /// Interaction logic for MapModuleAccessView.xaml
    /// </summary>
    public partial class MapModuleAccessView : UserControl
    {
        public MapModuleAccessView()
        {
            InitializeComponent();
        }
    }
}
