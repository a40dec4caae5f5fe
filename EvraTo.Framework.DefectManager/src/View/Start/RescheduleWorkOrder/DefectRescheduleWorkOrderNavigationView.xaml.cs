/*
 * A WPF user control whose code-behind only loads the layout described in its XAML, with no added
 * behavior.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View.Start.RescheduleWorkOrder
{
    /// <summary>
    /// Interaction logic for DefectRescheduleWorkOrderNavigationView.xaml
    /// </summary>
    public partial class DefectRescheduleWorkOrderNavigationView : UserControl
    {
        public DefectRescheduleWorkOrderNavigationView()
        {
            // This loads the XAML; code that uses named elements must run after it.
            InitializeComponent();
        }
    }
}
