/*
 * Loads the components mapped to lube oil grades for one vessel and keeps only those with at least
 * one mapped grade. The fetch goes through the vessel PMS data service while the busy state is
 * raised. The surviving rows are appended as component detail view models.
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

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption
{
    public class LubeOilMappedComponentCollection : SpecialisedObservableCollection<LubeOilComponentDetailResponseViewModel>
    {
        private string _vesselId;

        public LubeOilMappedComponentCollection(INavigationContext navigationContext, string vesselId) : base(navigationContext)
        {
            _vesselId = vesselId;
        }

        /// <summary>
        /// A cancelled fetch is swallowed and leaves the response null, so nothing is added.
        /// </summary>
        public async Task GetMappedComponents()
        {
            List<EvraTo.Framework.Common.Model.Marine.PMSInventory.LubeOilComponentDetailResponse> response = null;
            var token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                // A blank vessel ID skips the fetch entirely.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    response = await VMService.DataService.VesselPMSService.GetLubeOilMappedComponents(_vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (response is not null && response.Any())
            {
                // A null MappedGradesCount counts as 0 and is dropped. For example, counts of 2, 0
                // and null keep only the first component.
                AddRange(response.Where(y => y.MappedGradesCount.GetValueOrDefault() > 0).Select(x => new LubeOilComponentDetailResponseViewModel(x, NavigationContext)));
            }
        }
    }
}
