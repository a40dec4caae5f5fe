/*
 * User control with no logic of its own; all its content is declared in the paired XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for AccountingCompanyLookupView.xaml
    /// </summary>
    public partial class AccountingCompanyLookupView : UserControl
    {
        public AccountingCompanyLookupView()
        {
            InitializeComponent();
        }
    }
}
