/*
 * WPF user control code-behind whose constructor does nothing but load the paired XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Maintainer.PayCenter
{
    /// <summary>
    /// Interaction logic for AddEditPayCenterMaintairDetailsView.xaml
    /// </summary>
    public partial class AddEditPayCenterMaintairDetailsView : UserControl
    {
        public AddEditPayCenterMaintairDetailsView()
        {
            // This must run before any named XAML element is used, because those fields stay unset
            // until the markup loads.
            InitializeComponent();
        }
    }
}
