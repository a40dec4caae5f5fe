/*
 * WPF user control whose code-behind adds nothing beyond loading its paired XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Maintainer.PayCenter
{
    /// <summary>
    /// Interaction logic for PayCenterMaintainerStartView.xaml
    /// </summary>
    public partial class PayCenterMaintainerStartView : UserControl
    {
        public PayCenterMaintainerStartView()
        {
            // Builds the element tree from markup; named elements are null until this call
            // completes.
            InitializeComponent();
        }
    }
}
