/*
 * WPF user control code-behind whose only work is loading the layout declared in its XAML file.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ViewOrder
{
    /// <summary>
    /// Interaction logic for ViewOrderMemoTabView.xaml
    /// </summary>
    public partial class ViewOrderMemoTabView : UserControl
    {
        #region Constructor
        public ViewOrderMemoTabView()
        {
            // Required before the control's markup elements exist.
            InitializeComponent();
        }
        #endregion
    }
}
