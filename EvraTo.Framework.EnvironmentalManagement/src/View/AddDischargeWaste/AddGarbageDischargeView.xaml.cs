/*
 * WPF user control code-behind whose content is defined in its paired XAML; it adds no behaviour
 * of its own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.AddDischargeWaste
{
    /// <summary>
    /// Interaction logic for AddGarbageDischargeView.xaml
    /// </summary>
    public partial class AddGarbageDischargeView : UserControl
    {
        public AddGarbageDischargeView()
        {
            // Builds the elements declared in the XAML; without this call the control would render
            // empty.
            InitializeComponent();
        }
    }
}
