/*
 * Code-behind for the dialog that updates craft movement. The constructor only loads the markup
 * through InitializeComponent, so the class adds no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.Vessel.View.Start.DaughterCraft.CraftMovement
{
    /// <summary>
    /// Interaction logic for UpdateCraftMovementDialogView.xaml
    /// </summary>
    public partial class UpdateCraftMovementDialogView : UserControl
    {
        public UpdateCraftMovementDialogView()
        {
            InitializeComponent();
        }
    }
}
