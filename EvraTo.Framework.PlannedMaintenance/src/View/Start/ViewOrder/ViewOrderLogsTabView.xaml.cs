/*
 * Code-behind for a WPF user control that adds no behaviour beyond building its XAML-defined
 * content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ViewOrder
{
    /// <summary>
    /// Interaction logic for ViewOrderLogsTabView.xaml
    /// </summary>
    public partial class ViewOrderLogsTabView : UserControl
    {
        #region Contructor
        public ViewOrderLogsTabView()
        {
            // Builds the visual tree from the markup.
            InitializeComponent();
        }
        #endregion
    }
}
