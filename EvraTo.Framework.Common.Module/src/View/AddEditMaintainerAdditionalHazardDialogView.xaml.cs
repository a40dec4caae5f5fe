/*
 * Code-behind that adds nothing beyond what its XAML declares.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for AddEditMaintainerAdditionalHazardDialogView.xaml
    /// </summary>
    public partial class AddEditMaintainerAdditionalHazardDialogView : UserControl
    {
        public AddEditMaintainerAdditionalHazardDialogView()
        {
            // Builds the visual tree and fills the fields of named elements from the XAML.
            InitializeComponent();
        }
    }
}
