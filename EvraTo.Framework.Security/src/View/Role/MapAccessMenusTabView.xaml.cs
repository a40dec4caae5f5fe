/*
 * Code-behind for a WPF user control; all of its content comes from its markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Security.View.Role
{
    /// <summary>
    /// Interaction logic for MapAccessMenusTabView.xaml
    /// </summary>
    public partial class MapAccessMenusTabView : UserControl
    {
        public MapAccessMenusTabView()
        {
            // Builds the visual tree declared in the markup.
            InitializeComponent();
        }
    }
}
