/*
 * User control defined entirely by its XAML; the code-behind holds no handlers or state.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WOAwaitingApproval;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WOAwaitingApproval
{
    /// <summary>
    /// Interaction logic for PlannedForWODetailTabView.xaml
    /// </summary>
    public partial class PlannedForWODetailTabView : UserControl
    {
        public PlannedForWODetailTabView()
        {
            // Loads the markup and connects named elements and any event hooks it declares.
            InitializeComponent();
        }
    }
}
