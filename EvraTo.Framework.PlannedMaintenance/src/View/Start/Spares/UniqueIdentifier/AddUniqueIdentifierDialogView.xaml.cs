/*
 * Code-behind for a dialog view that only loads its XAML-declared layout in its constructor,
 * holding no handlers or state.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares.UniqueIdentifier
{
    /// <summary>
    /// Interaction logic for AddUniqueIdentifierDialogView.xaml
    /// </summary>
    public partial class AddUniqueIdentifierDialogView : UserControl
    {
        public AddUniqueIdentifierDialogView()
        {
            InitializeComponent();
        }
    }
}
