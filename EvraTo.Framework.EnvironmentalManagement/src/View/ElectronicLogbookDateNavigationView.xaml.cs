/*
 * Code-behind for a WPF user control whose constructor only loads its XAML.
 */
using Telerik.Windows.Controls.Navigation;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View
{
    /// <summary>
    /// Interaction logic for ElectronicLogbookDateNavigationView.xaml
    /// </summary>
    public partial class ElectronicLogbookDateNavigationView : UserControl
    {
        public ElectronicLogbookDateNavigationView()
        {
            // InitializeComponent loads the XAML and assigns named elements, so code touching them
            // must come after this call.
            InitializeComponent();
        }
    }

}
