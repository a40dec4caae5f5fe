/*
 * Code-behind for a WPF user control that adds no behavior beyond loading its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.Prepayment
{
    /// <summary>
    /// Interaction logic for GeneratedPrepaymentTabView.xaml
    /// </summary>
    public partial class GeneratedPrepaymentTabView : UserControl
    {
        #region [Constructors]

        public GeneratedPrepaymentTabView()
        {
            // Builds the element tree from the markup; named elements stay null until this runs.
            InitializeComponent();
        }

        #endregion
    }
}
