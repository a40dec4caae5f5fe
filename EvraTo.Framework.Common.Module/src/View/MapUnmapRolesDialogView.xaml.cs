/*
 * User control without handlers or state.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for MapUnmapRolesDialogView.xaml
    /// </summary>
    public partial class MapUnmapRolesDialogView : UserControl
    {
        public MapUnmapRolesDialogView()
        {
            // Loads the compiled XAML, creating the tree and assigning named fields.
            InitializeComponent();
        }
    }
}
