/*
 * WPF user control for adding or editing a non-trading period; its code-behind only builds the
 * markup-defined layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.NonTradingPeriod
{
    /// <summary>
    /// Interaction logic for AddEditNonTradingPeriodView.xaml
    /// </summary>
    public partial class AddEditNonTradingPeriodView : UserControl
    {
        #region Constructors

        public AddEditNonTradingPeriodView()
        {
            // Loads the matching XAML, so named elements and bindings exist only after this
            // returns.
            InitializeComponent(); 
        }

        #endregion
    }
}
