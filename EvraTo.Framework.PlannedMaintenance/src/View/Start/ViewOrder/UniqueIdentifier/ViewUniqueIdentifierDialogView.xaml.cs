/*
 * Code-behind for a WPF user control whose constructor only loads the XAML-defined layout and adds
 * no behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ViewOrder.UniqueIdentifier
{
    /// <summary>
    /// Interaction logic for ViewUniqueIdentifierDialogView.xaml
    /// </summary>
    public partial class ViewUniqueIdentifierDialogView : UserControl
    {
        public ViewUniqueIdentifierDialogView()
        {
            InitializeComponent();
        }
    }
}
