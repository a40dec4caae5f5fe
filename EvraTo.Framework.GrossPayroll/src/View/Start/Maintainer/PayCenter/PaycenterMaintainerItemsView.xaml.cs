/*
 * WPF user control code-behind whose constructor does nothing but load the paired XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Maintainer.PayCenter
{
    /// <summary>
    /// Interaction logic for PaycenterMaintainerItemsView.xaml
    /// </summary>
    public partial class PaycenterMaintainerItemsView : UserControl
    {
        public PaycenterMaintainerItemsView()
        {
            // Creates the elements declared in XAML; named fields remain unset until this runs.
            InitializeComponent();
        }
    }
}
