/*
 * WPF user control code-behind that only loads its XAML-defined layout through
 * InitializeComponent, adding no logic.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Summary
{
    public partial class DischargeOfBallastFromCleanTankSummaryView : UserControl
    {
        public DischargeOfBallastFromCleanTankSummaryView()
        {
            InitializeComponent();
        }
    }
}
