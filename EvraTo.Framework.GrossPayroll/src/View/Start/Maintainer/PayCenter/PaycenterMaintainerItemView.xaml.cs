/*
 * Code-behind for a WPF user control that just loads its paired XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Maintainer.PayCenter
{
    /// <summary>
    /// Interaction logic for PaycenterMaintainerItemView.xaml
    /// </summary>
    public partial class PaycenterMaintainerItemView : UserControl
    {
        public PaycenterMaintainerItemView()
        {
            // Loads the XAML markup; controls named there stay null before this call.
            InitializeComponent();
        }
    }
}
