/*
 * Code-behind for a WPF user control, with all layout and bindings living in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkBasket.MapJsa
{
    /// <summary>
    /// Interaction logic for MapJsaDialogView.xaml
    /// </summary>
    public partial class MapJsaDialogView : UserControl
    {
        public MapJsaDialogView()
        {
            // Builds the visual tree from the markup.
            InitializeComponent();
        }
    }
}
