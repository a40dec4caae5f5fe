using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.Memo
{
    /// <summary>
    /// Interaction logic for MemoDetailsView.xaml
    /// </summary>
    public partial class MemoDetailsView : UserControl
    {
        public MemoDetailsView()
        {
            // Loads an empty Grid only, so this view renders blank unless content is supplied to
            // it.
            InitializeComponent();
        }
    }
}
