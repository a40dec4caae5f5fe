using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View
{
    /// <summary>
    /// Interaction logic for LedgerStartView.xaml
    /// </summary>
    public partial class LedgerStartView : UserControl
    {
        public LedgerStartView()
        {
            // This loads the XAML markup and has to run before any named element of the control is
            // used.
            InitializeComponent();
        }
    }
}
