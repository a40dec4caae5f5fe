/*
 * Code-behind for the passenger illness treatment tab, holding no state or handlers; all content
 * and behaviour come from the companion XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace EvraTo.Framework.HazOcs.View.Illness.PassengerIllness
{
    /// <summary>
    /// Interaction logic for PassengerIllnessTreatmentTabView.xaml
    /// </summary>
    public partial class PassengerIllnessTreatmentTabView 
    {
        public PassengerIllnessTreatmentTabView()
        {
            // Generated loader that parses the companion markup; skipping this call would leave
            // the tab without content or bindings.
            InitializeComponent();
        }
    }
}
