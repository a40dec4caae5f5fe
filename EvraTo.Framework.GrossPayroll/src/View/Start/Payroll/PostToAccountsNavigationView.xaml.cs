/*
 * WPF user control code-behind whose only work is building its XAML-defined content when it is
 * constructed.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    public partial class PostToAccountsNavigationView : UserControl
    {
        public PostToAccountsNavigationView()
        {
            // Named markup elements exist only after this call.
            InitializeComponent();
        }
    }
}
