/*
 * Code-behind for a WPF user control; the class holds no fields or handlers, so everything it
 * shows is declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.RescheduleWorkOrder
{
    /// <summary>
    /// Interaction logic for ViewGuidelinesNavigationView.xaml
    /// </summary>
    public partial class ViewGuidelinesNavigationView : UserControl
    {
        public ViewGuidelinesNavigationView()
        {
            InitializeComponent();
        }
    }
}
