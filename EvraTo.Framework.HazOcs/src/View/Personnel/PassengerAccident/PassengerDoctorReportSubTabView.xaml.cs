/*
 * Code-behind for a WPF user control that only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.Personnel.PassengerAccident
{
    /// <summary>
    /// Interaction logic for PassengerDoctorReportSubTabView.xaml
    /// </summary>
    public partial class PassengerDoctorReportSubTabView : UserControl
    {
        public PassengerDoctorReportSubTabView()
        {
            // Must run in the constructor before any named element from the markup is used.
            InitializeComponent();
        }
    }
}
