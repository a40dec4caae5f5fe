/*
 * WPF user control with no behaviour beyond constructing the elements declared in its paired XAML
 * markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste
{
    public partial class AddUniqueIdentifierNavigationView : UserControl
    {
        public AddUniqueIdentifierNavigationView()
        {
            InitializeComponent();
        }
    }
}
