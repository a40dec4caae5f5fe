/*
 * Code-behind for a WPF user control whose constructor only loads the XAML-defined layout, with no
 * state or behaviour of its own.
 */
#region

using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Ledger.View.Start.SubViews;
using Telerik.Windows.Controls;

#endregion

namespace EvraTo.Framework.Ledger.View.Start.Transaction
{
    /// <summary>
    /// Interaction logic for TransactionTabView.xaml
    /// </summary>
    public partial class TransactionTabView : System.Windows.Controls.UserControl
    {

        /// <summary>
        /// MAIN CONSTRUCTOR
        /// </summary>
        public TransactionTabView()
        {
            // Builds the controls declared in the XAML; named elements stay null until this runs,
            // so any code using them must come after it.
            InitializeComponent();
        }
    }
}
