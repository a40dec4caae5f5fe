/*
 * Code-behind for the passenger illness doctors tab; the XAML root element supplies the base type,
 * and this half only runs the generated setup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace EvraTo.Framework.HazOcs.View.Illness.PassengerIllness
{
    /// <summary>
    /// Interaction logic for PassengerIllnessDoctorsTabView.xaml
    /// </summary>
    public partial class PassengerIllnessDoctorsTabView 
    {
        public PassengerIllnessDoctorsTabView()
        {
            // Builds the visual tree from the XAML and connects its named fields, so the
            // constructor does nothing else.
            InitializeComponent();
        }
    }
}
