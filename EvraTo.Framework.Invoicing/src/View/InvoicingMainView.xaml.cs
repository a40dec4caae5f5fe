/*
 * Shows InvoicingMainViewModel through XAML-defined content; the constructor sets DataContext
 * before InitializeComponent, so bindings built while the markup loads already see the view model.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Invoicing.ViewModel;

namespace EvraTo.Framework.Invoicing.View
{
    /// <summary>
    /// Interaction logic for InvoicingMainView.xaml
    /// </summary>
    public partial class InvoicingMainView : UserControl
    {
        public InvoicingMainView(InvoicingMainViewModel vm)
        {
            this.DataContext = vm;
            InitializeComponent();
        }
    }
}
