/*
 * WPF code-behind for a user control whose content comes entirely from its paired XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ViewOrder
{
    /// <summary>
    /// Interaction logic for ViewOrderLinesTabView.xaml
    /// </summary>
    public partial class ViewOrderLinesTabView : UserControl
    {
        #region Constructor
        public ViewOrderLinesTabView()
        {
            // Loads the XAML; named elements are null before this call.
            InitializeComponent();
        }
        #endregion
    }

}
