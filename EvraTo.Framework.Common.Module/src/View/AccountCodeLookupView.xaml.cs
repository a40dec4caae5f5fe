/*
 * A WPF user control whose layout and behaviour come entirely from its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for AccountCodeLookupView.xaml
    /// </summary>
    public partial class AccountCodeLookupView : UserControl
    {
        public AccountCodeLookupView()
        {
            InitializeComponent();
        }
    }
}
