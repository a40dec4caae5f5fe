/*
 * Code-behind for a WPF user control whose only logic is building its XAML-declared content when
 * constructed.
 */
using CommonServiceLocator;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using EvraTo.Framework.Common;
using EvraTo.Framework.PlannedMaintenance.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent.SubTabView
{
    /// <summary>
    /// Interaction logic for CounterDetailsSubTabView.xaml
    /// </summary>
    public partial class CounterDetailsSubTabView : UserControl
    {
        public CounterDetailsSubTabView()
        {
            // Loads the control's compiled XAML and assigns its named elements, so any later
            // constructor code that touches those elements must come after this call.
            InitializeComponent();
        }
    }
}
