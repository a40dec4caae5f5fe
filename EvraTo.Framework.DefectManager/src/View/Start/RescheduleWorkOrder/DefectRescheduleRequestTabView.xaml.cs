/*
 * Code-behind for a WPF user control that holds no logic and only loads its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View.Start.RescheduleWorkOrder
{
    /// <summary>
    /// Interaction logic for DefectRescheduleRequestTabView.xaml
    /// </summary>
    public partial class DefectRescheduleRequestTabView : UserControl
    {
        public DefectRescheduleRequestTabView()
        {
            // Elements declared in the XAML, including named ones, are created by this call.
            InitializeComponent();
        }
    }
}
