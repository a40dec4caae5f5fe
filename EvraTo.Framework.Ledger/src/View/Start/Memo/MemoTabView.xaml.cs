using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.Memo
{
    /// <summary>
    /// Interaction logic for MemoTabView.xaml
    /// </summary>
    public partial class MemoTabView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MemoTabView()
        {
            // Builds the memo list, its buttons and details panel; the code-behind attaches no
            // behaviour.
            InitializeComponent();
        }
    }
}
