/*
 * Code-behind for a WPF user control whose constructor only builds the control's element tree from
 * its XAML markup; the class keeps no fields, state or event handlers of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.RoundsWorkOrder;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;
using System.Windows.Interop;
using EvraTo.DataServices.ShipSure.DAL.TypedViewClasses;
namespace EvraTo.Framework.PlannedMaintenance.View.Start.RoundsWorkOrder
{
    /// <summary>
    /// Interaction logic for RoundJobRWDSummaryWizardView.xaml
    /// </summary>
    public partial class RoundJobRWDSummaryWizardView : UserControl
    {
        public RoundJobRWDSummaryWizardView()
        {
            // Loads the compiled XAML and creates its elements; any code that reads named elements
            // must run after this call.
            InitializeComponent();
        }
    }
}
