/*
 * WPF user control whose code-behind only builds the layout declared in its XAML file.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste
{
    public partial class AddSupplyDetailsOdsView : UserControl
    {
        public AddSupplyDetailsOdsView()
        {
            InitializeComponent();
        }
    }
}
