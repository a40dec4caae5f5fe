/*
 * WPF user control code-behind whose constructor only loads the paired XAML; the control has no
 * fields, handlers or state of its own.
 */
using Telerik.Windows.Controls;
using EvraTo.Framework.Common;
using EvraTo.Framework.Resource;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning
{
    /// <summary>
    /// Interaction logic for WorkPlanningView.xaml
    /// </summary>
    public partial class WorkPlanningView : UserControl
    {
        public WorkPlanningView()
        {
            // Parses the compiled XAML and wires its named elements to this instance; code
            // touching those elements belongs after this call.
            InitializeComponent();
        }        
    }
}
