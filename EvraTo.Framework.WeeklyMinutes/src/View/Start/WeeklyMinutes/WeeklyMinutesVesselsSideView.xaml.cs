/*
 * Code-behind for the vessels side view. It only loads its XAML through InitializeComponent.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.WeeklyMinutes.View.Start.WeeklyMinutes
{
    /// <summary>
    /// Interaction logic for WeeklyMinutesVesselsSideView.xaml
    /// </summary>
    public partial class WeeklyMinutesVesselsSideView : UserControl
    {
        public WeeklyMinutesVesselsSideView()
        {
            InitializeComponent();
        }
    }
}
