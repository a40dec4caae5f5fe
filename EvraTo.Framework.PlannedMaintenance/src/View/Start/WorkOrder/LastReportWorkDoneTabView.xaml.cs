/*
 * Code-behind for a WPF user control; the constructor just loads the visual tree declared in the
 * matching XAML file.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder
{
    /// <summary>
    /// Interaction logic for LastReportWorkDoneTabView.xaml
    /// </summary>
    public partial class LastReportWorkDoneTabView : UserControl
    {
        public LastReportWorkDoneTabView()
        {
            InitializeComponent();
        }
    }
}
