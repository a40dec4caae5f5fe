/*
 * Code-behind for a WPF user control that only loads its XAML; the class keeps no state of its
 * own.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.RescheduleWorkOrder
{
    /// <summary>
    /// Interaction logic for RevisitHistoryNavigationView.xaml
    /// </summary>
    public partial class RevisitHistoryNavigationView : UserControl
    {
        public RevisitHistoryNavigationView()
        {
            InitializeComponent();
        }
    }
}
