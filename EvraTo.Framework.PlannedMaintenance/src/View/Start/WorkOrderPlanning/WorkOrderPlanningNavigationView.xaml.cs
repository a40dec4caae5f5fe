/*
 * Code-behind for the work order planning navigation user control; its constructor loads the
 * XAML-declared content through InitializeComponent and defines no handlers or state of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Helpers.Extensions;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Resource.ViewModels;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrderPlanning
{
    public partial class WorkOrderPlanningNavigationView : UserControl
    {
        public WorkOrderPlanningNavigationView()
        {
            InitializeComponent();
        }
    }
}
