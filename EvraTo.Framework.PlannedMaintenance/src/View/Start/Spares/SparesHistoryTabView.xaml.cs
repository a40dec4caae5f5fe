/*
 * Code-behind for another WPF user control whose constructor's only work is loading its
 * XAML-defined content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares
{
    /// <summary>
    /// Interaction logic for SparesHistoryTabView.xaml
    /// </summary>
    public partial class SparesHistoryTabView : UserControl
    {
        public SparesHistoryTabView()
        {
            this.InitializeComponent();
        }
    }
}
