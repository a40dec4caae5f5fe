/*
 * WPF user control built entirely from its XAML markup by the constructor.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Insurance.View.Start.DamageReport
{
    /// <summary>
    /// Interaction logic for DamageDetailsTabView.xaml
    /// </summary>
    public partial class DamageDetailsTabView : UserControl
    {
        public DamageDetailsTabView()
        {
            // Without this call the control shows nothing.
            InitializeComponent();
        }
    }
}
