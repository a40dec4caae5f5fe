/*
 * Thin code-behind whose constructor just loads the control's XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for MapSparesDialogView.xaml
    /// </summary>
    public partial class MapSparesDialogView : UserControl
    {
        public MapSparesDialogView()
        {
            InitializeComponent();
        }
    }
}
