/*
 * Code-behind whose constructor just builds the control's visual tree from its XAML via
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Summary
{
    public partial class DischargeOfDirtyBallastSummaryView : UserControl
    {
        public DischargeOfDirtyBallastSummaryView()
        {
            InitializeComponent();
        }
    }
}
