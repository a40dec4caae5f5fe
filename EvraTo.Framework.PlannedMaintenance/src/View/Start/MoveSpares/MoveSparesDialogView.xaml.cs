/*
 * WPF user control code-behind whose constructor only loads the XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.MoveSpares
{
    public partial class MoveSparesDialogView : UserControl
    {
        public MoveSparesDialogView()
        {
            // Any setup touching named elements must come after this call.
            InitializeComponent();
        }
    }
}
