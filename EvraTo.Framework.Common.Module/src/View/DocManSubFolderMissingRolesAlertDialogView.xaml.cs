/*
 * User control whose content comes wholly from XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for DocManSubFolderMissingRolesAlertDialogView.xaml
    /// </summary>
    public partial class DocManSubFolderMissingRolesAlertDialogView : UserControl
    {
        public DocManSubFolderMissingRolesAlertDialogView()
        {
            // Generated method that loads the markup and wires any named elements to their fields.
            InitializeComponent();
        }
    }
}
