/*
 * WPF user control code-behind with no logic of its own beyond building its markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.MoveSpares
{
    public partial class MoveSparesPartialQuantityDialogView : UserControl
    {
        public MoveSparesPartialQuantityDialogView()
        {
            // Must run first so the elements declared in the XAML exist.
            InitializeComponent();
        }
    }
}
