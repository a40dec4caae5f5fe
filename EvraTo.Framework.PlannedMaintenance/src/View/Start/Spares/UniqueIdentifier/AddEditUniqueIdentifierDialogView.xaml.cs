/*
 * Code-behind for a dialog view whose constructor only loads its XAML-declared layout through
 * InitializeComponent, with no handlers or state.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares.UniqueIdentifier
{
    /// <summary>
    /// Interaction logic for AddEditUniqueIdentifierDialogView.xaml
    /// </summary>
    public partial class AddEditUniqueIdentifierDialogView : UserControl
    {
        public AddEditUniqueIdentifierDialogView()
        {
            InitializeComponent();
        }
    }
}
