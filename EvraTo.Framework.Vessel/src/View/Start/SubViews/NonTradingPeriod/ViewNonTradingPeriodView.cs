/*
 * WPF user-control code-behind with no logic beyond building its markup-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.NonTradingPeriod
{
    public partial class ViewNonTradingPeriodView : UserControl
    {
        public ViewNonTradingPeriodView()
        {
            // Has to run before code reads any named XAML elements.
            InitializeComponent();
        }
    }
}
