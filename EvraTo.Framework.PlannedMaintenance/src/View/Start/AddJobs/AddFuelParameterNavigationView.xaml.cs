/*
 * WPF user control whose layout and behaviour come entirely from its paired XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddJobs
{
    /// <summary>
    /// Interaction logic for AddFuelParameterNavigationView.xaml
    /// </summary>
    public partial class AddFuelParameterNavigationView : UserControl
    {
        public AddFuelParameterNavigationView()
        {
            // Loads that markup into this control instance.
            InitializeComponent();
        }
    }
}
