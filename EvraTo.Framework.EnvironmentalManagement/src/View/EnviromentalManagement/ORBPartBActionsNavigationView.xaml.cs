/*
 * Code-behind for a WPF user control that adds no state or behavior; its content comes entirely
 * from the XAML markup.
 */
using System.Windows.Controls;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement;

namespace EvraTo.Framework.EnvironmentalManagement.View.EnviromentalManagement
{
    /// <summary>
    /// Interaction logic for ORBPartBActionsNavigationView.xaml
    /// </summary>
    public partial class ORBPartBActionsNavigationView : UserControl
    {
        public ORBPartBActionsNavigationView()
        {
            // Loads the XAML-defined content; code using named child elements must run after this
            // call.
            InitializeComponent();
        }
    }
}
