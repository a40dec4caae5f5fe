/*
 * Code-behind for a view that only loads its XAML layout in the constructor and adds no behaviour
 * of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.PlannedMaintenance.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.CustomControls;
using EvraTo.Framework.Resource.CustomControls.Control;
using EvraTo.Framework.Resource.Utilities;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent.SubTabView.CBMJobs
{
    /// <summary>
    /// Interaction logic for VibrationDetailsView.xaml
    /// </summary>
    public partial class VibrationDetailsView : UserControl
    {

        #region Constuctors

        public VibrationDetailsView()
        {
            // Builds the element tree and named fields from the XAML, so it must run before any
            // code touches those named elements.
            this.InitializeComponent();
        }

        #endregion
    }
}
