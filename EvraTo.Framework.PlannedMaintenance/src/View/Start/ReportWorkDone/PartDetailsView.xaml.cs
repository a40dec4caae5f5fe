/*
 * Code-behind for a WPF user control whose only logic is its constructor, which builds the control
 * from its paired markup.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportWorkDone
{
    /// <summary>
    /// Interaction logic for PartDetailsView.xaml
    /// </summary>
    public partial class PartDetailsView : UserControl
    {
        public PartDetailsView()
        {
            InitializeComponent();
        }
    }
}
