/*
 * WPF user control with no code-behind logic; its layout lives in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.Personnel.PassengerAccident
{
    /// <summary>
    /// Passenger treatment sub tab.
    /// </summary>
    public partial class PassengerTreatmentSubTabView : UserControl
    {
        public PassengerTreatmentSubTabView()
        {
            // Loads the XAML layout into this instance.
            InitializeComponent();
        }
    }
}
