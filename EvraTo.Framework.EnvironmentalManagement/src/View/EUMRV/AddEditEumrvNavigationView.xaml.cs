/*
 * Code-behind for a WPF user control; its constructor only loads the XAML layout and adds no state
 * or behaviour.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.EUMRV
{
    /// <summary>
    /// Interaction logic for AddEditEumrvNavigationView.xaml
    /// </summary>
    public partial class AddEditEumrvNavigationView : UserControl
    {
        public AddEditEumrvNavigationView()
        {
            InitializeComponent();
        }
    }
}
