/*
 * Code-behind for a WPF user control whose layout and bindings live in its XAML; it adds no
 * behaviour of its own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start
{
    /// <summary>
    /// Interaction logic for AddAdjustmentNavigateDialogView.xaml
    /// </summary>
    public partial class AddAdjustmentNavigateDialogView : UserControl
    {
        public AddAdjustmentNavigateDialogView()
        {
            InitializeComponent();
        }
    }
}
