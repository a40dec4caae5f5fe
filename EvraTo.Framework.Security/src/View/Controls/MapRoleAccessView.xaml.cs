/*
 * WPF UserControl that keeps no state in code.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Security.View.Controls
{
    /// <summary>
    /// Interaction logic for MapRoleAccessView.xaml
    /// </summary>
    public partial class MapRoleAccessView : UserControl
    {
        public MapRoleAccessView()
        {
            // Builds the elements declared in the XAML markup.
            InitializeComponent();
        }
    }
}
