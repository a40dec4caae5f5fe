/*
 * WPF user control for managing non-trading periods; construction only loads the layout declared
 * in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.NonTradingPeriod
{
    /// <summary>
    /// Interaction logic for ManageNonTradingPeriodView.xaml
    /// </summary>
    public partial class ManageNonTradingPeriodView : UserControl
    {
        #region Constructors

        public ManageNonTradingPeriodView()
        {
            // Builds the element tree from the paired markup; before it runs the control is empty.
            InitializeComponent(); 
        }

        #endregion
    }
}
