/*
 * WPF user control for the non-trading period detail tab, with no logic besides loading its XAML
 * layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.NonTradingPeriod
{
    /// <summary>
    /// Interaction logic for NonTradingPeriodDetailTabView.xaml
    /// </summary>
    public partial class NonTradingPeriodDetailTabView : UserControl
    {
        #region Constructors

        public NonTradingPeriodDetailTabView()
        {
            // Instantiates the controls declared in XAML and wires up their named fields for this
            // instance.
            InitializeComponent(); 
        }
        #endregion
    }
}
