/*
 * Code-behind of a XAML-defined user control.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for ManageCommonDiscountsDialogView.xaml
    /// </summary>
    public partial class ManageCommonDiscountsDialogView : UserControl
    {
        public ManageCommonDiscountsDialogView()
        {
            // Creates the declared elements; nothing else happens during construction.
            InitializeComponent();
        }
    }
}
