/*
 * WPF user control with no code logic of its own; its content comes from the paired XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.Personnel.PassengerAccident
{
    /// <summary>
    /// Interaction logic for PassengerPersonalDetailsTabView.xaml
    /// </summary>
    public partial class PassengerPersonalDetailsTabView : UserControl
    {
        public PassengerPersonalDetailsTabView()
        {
            // Builds the visual tree and assigns the named elements declared in the markup.
            InitializeComponent();
        }
    }
}
