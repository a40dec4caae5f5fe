/*
 * WPF user control whose code-behind adds no logic and only loads the layout declared in its
 * paired XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste
{
    /// <summary>
    /// Interaction logic for LinkUniqueIdentifierNavigationView.xaml
    /// </summary>
    public partial class LinkUniqueIdentifierNavigationView : UserControl
    {
        public LinkUniqueIdentifierNavigationView()
        {
            // Loads the paired XAML markup and wires its named elements; without this call the
            // control renders empty.
            InitializeComponent();
        }
    }
}
