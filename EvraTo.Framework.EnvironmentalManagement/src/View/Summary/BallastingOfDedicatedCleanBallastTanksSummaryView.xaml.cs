/*
 * WPF user control whose code-behind only builds the visual tree defined in its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace EvraTo.Framework.EnvironmentalManagement.View.Summary
{
    /// <summary>
    /// Interaction logic for BallastingOfDedicatedCleanBallastTanksSummaryView.xaml
    /// </summary>
    public partial class BallastingOfDedicatedCleanBallastTanksSummaryView : UserControl
    {
        public BallastingOfDedicatedCleanBallastTanksSummaryView()
        {
            // Loads the XAML; named elements stay null until this runs, so constructor code using
            // them belongs after it.
            InitializeComponent();
        }
    }
}
