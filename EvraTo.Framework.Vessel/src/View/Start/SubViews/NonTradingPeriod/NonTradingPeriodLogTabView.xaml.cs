/*
 * WPF user control for the non-trading period log tab; the code-behind only loads its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.NonTradingPeriod
{
    /// <summary>
    /// Interaction logic for NonTradingPeriodLogTabView.xaml
    /// </summary>
    public partial class NonTradingPeriodLogTabView : UserControl
    {
        #region Constructors

        public NonTradingPeriodLogTabView()
        {
            // Creates the markup-declared content; removing this call leaves the control with no
            // visual content.
            InitializeComponent();
        }
        #endregion
    }
}
