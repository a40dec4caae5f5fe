/*
 * Loads lube oil consumption details, grouped by grade, for one vessel and LOS ID into an entity
 * collection. Two loaders share the same flow: create a cancellation token, raise the busy state,
 * call the vessel PMS data service, lower the busy state, then append the results as detail view
 * models. They differ in which service call they use and in whether each view model receives the
 * VesselId. The request given at construction is the only input and is dropped in Cleanup.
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
    public class LubeOilGradeWiseDetailEntityCollection : BaseEntityCollection<LubeOilGradeConsumptionDetailViewModel>
    {
        private LubeOilGradeConsumptionRequest _request;

        public LubeOilGradeWiseDetailEntityCollection(INavigationContext navigationContext, LubeOilGradeConsumptionRequest request) : base(navigationContext)
        {
            _request = request;
        }

        public LubeOilGradeWiseDetailEntityCollection() : base(Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }

        }

        /// <summary>
        /// A cancelled fetch is swallowed and leaves the list empty, so nothing is added; the
        /// results are appended to any items already present.
        /// </summary>
        public async Task GetLubeOilGradeWiseDetail()
        {
            var lubeOilGrades = new List<LubeOilGradeConsumptionDetail>();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                // Fetches only when the request exists and both VesselId and LosId are non-blank.
                if (_request != null && !string.IsNullOrWhiteSpace(_request.VesselId) && !string.IsNullOrWhiteSpace(_request.LosId))
                {
                    lubeOilGrades = await VMService.DataService.VesselPMSService.GetLubeOilGradeWiseDetail(_request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs in finally so the busy state is lowered even when the fetch throws or is
                // cancelled.
                RemoveIsBusy();
            }
            if (lubeOilGrades is not null && lubeOilGrades.Any())
            {
                AddRange(lubeOilGrades.Select(x => new LubeOilGradeConsumptionDetailViewModel(x, NavigationContext) { VesselId = _request.VesselId }));
            }
        }

        /// <summary>
        /// Same flow as GetLubeOilGradeWiseDetail, but it uses the dashboard service call and
        /// leaves VesselId unset on the created view models.
        /// </summary>
        public async Task GetLubeOilDashboardGradeWiseDetail()
        {
            var lubeOilGrades = new List<LubeOilGradeConsumptionDetail>();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                if (_request != null && !string.IsNullOrWhiteSpace(_request.VesselId) && !string.IsNullOrWhiteSpace(_request.LosId))
                {
                    lubeOilGrades = await VMService.DataService.VesselPMSService.GetLubeOilDashboardGradeWiseDetail(_request, token);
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
                AddRange(lubeOilGrades.Select(x => new LubeOilGradeConsumptionDetailViewModel(x, NavigationContext)));
            }
        }

        /// <summary>
        /// After this, both loaders skip their fetch because the request is null.
        /// </summary>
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
