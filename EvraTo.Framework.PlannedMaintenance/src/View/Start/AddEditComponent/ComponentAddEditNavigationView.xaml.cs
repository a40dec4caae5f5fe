/*
 * Code-behind for a WPF user control with no state or event handling; its constructor only builds
 * what the paired XAML declares.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Global;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent
{
    /// <summary>
    /// Interaction logic for ComponentAddEditNavigationView.xaml
    /// </summary>
    public partial class ComponentAddEditNavigationView : UserControl
    {
        public ComponentAddEditNavigationView()
        {
            InitializeComponent();
        }
    }
}
