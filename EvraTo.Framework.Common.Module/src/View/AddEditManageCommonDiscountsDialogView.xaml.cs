/*
 * A user control whose code-behind only loads the XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for AddEditManageCommonDiscountsDialogView.xaml
    /// </summary>
    public partial class AddEditManageCommonDiscountsDialogView : UserControl
    {
        public AddEditManageCommonDiscountsDialogView()
        {
            // Any code that touches named elements must come after this call.
            InitializeComponent();
        }
    }
}
