/*
 * WPF user control whose layout comes entirely from its XAML markup, loaded by the constructor.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.AddDischargeWaste
{
    /// <summary>
    /// Interaction logic for AddSewageDischargeView.xaml
    /// </summary>
    public partial class AddSewageDischargeView : UserControl
    {
        public AddSewageDischargeView()
        {
            // Builds the child elements declared in XAML; without this call the control renders
            // empty.
            InitializeComponent();
        }
    }
}
