/*
 * WPF user control for deactivating a non-trading period; the code-behind adds nothing beyond
 * loading its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.NonTradingPeriod
{
    /// <summary>
    /// Interaction logic for DeactivateNonTradingPeriodView.xaml
    /// </summary>
    public partial class DeactivateNonTradingPeriodView : UserControl
    {
        #region Constructors

        public DeactivateNonTradingPeriodView()
        {
            // Any code that touches named elements must come after this call, which builds them.
            InitializeComponent(); 
        }
        #endregion
    }
}
