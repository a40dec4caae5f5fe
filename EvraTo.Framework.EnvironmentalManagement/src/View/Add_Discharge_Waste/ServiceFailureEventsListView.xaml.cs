/*
 * WPF user control whose whole appearance and bindings come from its XAML, with no extra code
 * here.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste
{
    /// <summary>
    /// Interaction logic for ServiceFailureEventsListView.xaml
    /// </summary>
    public partial class ServiceFailureEventsListView : UserControl
    {
        public ServiceFailureEventsListView()
        {
            // Loads the XAML-defined content; any element access must come after this call.
            InitializeComponent();
        }
    }
}
