/*
 * Code-behind for the passenger illness details tab, whose layout and bindings live entirely in
 * the companion XAML; it adds no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace EvraTo.Framework.HazOcs.View.Illness.PassengerIllness
{
    /// <summary>
    /// Interaction logic for PassengerIllnessDetailsTabView.xaml
    /// </summary>
    public partial class PassengerIllnessDetailsTabView 
    {
        public PassengerIllnessDetailsTabView()
        {
            // Loads the XAML markup into this instance, which must happen before any code touches
            // named elements; without it the view stays empty.
            InitializeComponent();
        }
    }
}
