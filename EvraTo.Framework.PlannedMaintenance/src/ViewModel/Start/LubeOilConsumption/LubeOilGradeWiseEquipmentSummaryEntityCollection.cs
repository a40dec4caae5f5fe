/*
 * Loads a per-grade equipment consumption summary for one vessel and LOS ID and shows it as
 * expandable groups. The loader fetches through the vessel PMS data service while the busy state
 * is raised, appends the results, and then sets IsExpanded. The IsExpanded setter pushes its value
 * to every item, so this one flag expands or collapses all groups together. The request passed at
 * construction is dropped in Cleanup.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.Model.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Translation;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Navigation;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption
{
    public class LubeOilGradeWiseEquipmentSummaryEntityCollection : BaseEntityCollection<LubeOilGradeWiseEquipmentSummaryViewModel>
    {
        private LubeOilGradeConsumptionRequest _request;

        public LubeOilGradeWiseEquipmentSummaryEntityCollection(INavigationContext navigationContext, LubeOilGradeConsumptionRequest request) : base(navigationContext)
        {
            _request = request;
        }

        public LubeOilGradeWiseEquipmentSummaryEntityCollection() : base(Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode) { }
        }

        /// <summary>
        /// A cancelled fetch is swallowed and adds nothing. A fetch runs only when the request and
        /// both IDs are present.
        /// </summary>
        public async Task GetLubeOilGradeWiseEquipmentSummary()
        {
            var lubeOilGrades = new List<LubeOilGradeWiseEquipmentSummary>();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                if (_request != null && !string.IsNullOrWhiteSpace(_request.VesselId) && !string.IsNullOrWhiteSpace(_request.LosId))
                {
                    lubeOilGrades = await VMService.DataService.VesselPMSService.GetLubeOilGradeWiseEquipmentSummary(_request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (lubeOilGrades is not null && lubeOilGrades.Any())
            {
                AddRange(lubeOilGrades.Select(x => new LubeOilGradeWiseEquipmentSummaryViewModel(x, NavigationContext)));
                // Expands the groups only when the flag actually changes. For example, on the
                // first load false becomes true and every item expands; on a later load the flag
                // is already true, so Set returns false and the newly added items keep their own
                // state.
                IsExpanded = true;
            }
        }

        /// <summary>
        /// Sets every current item to the same expanded state; an empty or null list is left alone.
        /// </summary>
        private void ExpandAllParents(bool isExpand)
        {
            if (Items is not null && Items.Any())
            {
                foreach (var item in Items)
                {
                    item.IsExpanded = isExpand;
                }
            }
        }

        private bool _isExpanded;
        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set
            {
                // Set returns true only on a real change, so assigning the current value does not
                // touch the items.
                if (Set(() => IsExpanded, ref _isExpanded, value))
                {
                    ExpandAllParents(value);
                }
            }
        }

        public override void Cleanup()
        {
            if (_request != null)
            {
                _request = null;
            }
            base.Cleanup();
        }
    }
}
