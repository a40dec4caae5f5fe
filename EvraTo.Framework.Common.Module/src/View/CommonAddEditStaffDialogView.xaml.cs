/*
 * User control without code-behind logic.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for CommonAddEditStaffDialogView.xaml
    /// </summary>
    public partial class CommonAddEditStaffDialogView : UserControl
    {
        public CommonAddEditStaffDialogView()
        {
            // Parses the compiled XAML and connects named elements to their fields.
            InitializeComponent();
        }
    }
}
