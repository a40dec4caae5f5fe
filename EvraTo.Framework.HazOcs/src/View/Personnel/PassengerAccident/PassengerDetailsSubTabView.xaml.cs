/*
 * WPF user control whose look is defined wholly in its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.Personnel.PassengerAccident
{
    /// <summary>
    /// Interaction logic for PassengerDetailsSubTabView.xaml
    /// </summary>
    public partial class PassengerDetailsSubTabView : UserControl
    {
        public PassengerDetailsSubTabView()
        {
            // Loads the XAML layout; without this call the control shows nothing.
            InitializeComponent();
        }
    }
}
