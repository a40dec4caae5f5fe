/*
 * WPF user control whose code-behind only constructs it; its visual content is declared in the
 * matching XAML file.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.InterCompanySettlement
{
    /// <summary>
    /// Interaction logic for InterCompanySettlementControlView.xaml
    /// </summary>
    public partial class InterCompanySettlementControlView : UserControl
    {
        public InterCompanySettlementControlView()
        {
            InitializeComponent();
        }
    }
}
