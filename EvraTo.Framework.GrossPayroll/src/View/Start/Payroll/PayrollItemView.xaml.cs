/*
 * Code-behind for a WPF view that only loads the layout declared in its paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Framework.Toast;
using EvraTo.Framework.Resource.Resources;
using EvraTo.Framework.Resource.ViewControls;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;
using System.Windows.Controls.Primitives;

using System.Linq.Expressions;


namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    /// <summary>
    /// Class: PayrollItemView
    /// </summary>
    public partial class PayrollItemView
    {
        public PayrollItemView()
        {
            // This builds the visual tree from the XAML. Any code added here that uses named
            // elements must run after this call.
            InitializeComponent();
        }
    }
}
