/*
 * Code-behind that only loads the XAML; the control holds no state or event handlers of its own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for CommonSparesUsageHistoryView.xaml
    /// </summary>
    public partial class CommonSparesUsageHistoryView : UserControl
    {
        public CommonSparesUsageHistoryView()
        {
            InitializeComponent();
        }
    }
}
