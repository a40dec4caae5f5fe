/*
 * WPF user control code-behind that adds no behavior beyond building its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.AddDischargeWaste
{
    /// <summary>
    /// Interaction logic for AddOilyWasteDischargeView.xaml
    /// </summary>
    public partial class AddOilyWasteDischargeView : UserControl
    {
        public AddOilyWasteDischargeView()
        {
            // Loads the XAML markup; without this call the control shows nothing and its named
            // elements stay null.
            InitializeComponent();
        }
    }
}
