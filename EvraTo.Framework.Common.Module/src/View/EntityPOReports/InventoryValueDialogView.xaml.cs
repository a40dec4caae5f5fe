/*
 * WPF user control code-behind whose constructor loads the control's XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.EntityPOReports
{
    /// <summary>
    /// Interaction logic for InventoryValueDialogView.xaml
    /// </summary>
    public partial class InventoryValueDialogView : UserControl
    {
        public InventoryValueDialogView()
        {
            // Builds the element tree from XAML; any code added here must follow this call.
            InitializeComponent();
        }

    }
}
