/*
 * Non-editable list of grade-wise lube oil consumption rows for one request, wrapped as
 * LubeOilGradeConsumptionDetailViewModel. Two public loaders share the same request guard, busy
 * marking and cancellation handling, and differ only in the data service method they call. Each
 * loader appends to whatever rows are already held rather than replacing them. Cleanup drops the
 * request, so any load after it adds nothing.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.Module.ViewModel.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption
{
    public class LubeOilGradeConsumptionDataEntityCollection : BaseEntityCollection<LubeOilGradeConsumptionDetailViewModel>
    {
        #region Fields
        private LubeOilGradeConsumptionRequest _request;
        #endregion

        public LubeOilGradeConsumptionDataEntityCollection(INavigationContext navigationContext, LubeOilGradeConsumptionRequest request) 
        : base(navigationContext)
        {
            _request = request;
        }

        #region designtime constructor
        public LubeOilGradeConsumptionDataEntityCollection()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {


            }
        }
        #endregion

        /// <summary>
        /// Creates its own cancellation token per call and marks the collection busy for the
        /// duration. Loading is skipped when the request or its VesselId or LosId is missing. A
        /// cancelled call is swallowed and adds nothing, while other exceptions propagate after
        /// busy is cleared.
        /// </summary>
        public async Task GetLubeOilGradeConsumptionData()
        {
            List<LubeOilGradeConsumptionDetail> lubeOilGrades = null;
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                if (_request != null
                    && !string.IsNullOrWhiteSpace(_request.VesselId)
                    && !string.IsNullOrWhiteSpace(_request.LosId))
                {
                    lubeOilGrades = await VMService.DataService.VesselPMSService.GetLubeOilGradeConsumptionData(_request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (lubeOilGrades != null && lubeOilGrades.Any())
            {
                AddRange(lubeOilGrades.Select(x => new LubeOilGradeConsumptionDetailViewModel(x, NavigationContext)));
            }
            
        }

        /// <summary>
        /// Same flow as GetLubeOilGradeConsumptionData, but it calls the dashboard detail service
        /// method; rows from both loaders end up in one list if both are called.
        /// </summary>
        public async Task GetLubeOilDashboardGradeConsumptionDetail()
        {
            List<LubeOilGradeConsumptionDetail> lubeOilGrades = null;
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                if (_request != null
                    && !string.IsNullOrWhiteSpace(_request.VesselId)
                    && !string.IsNullOrWhiteSpace(_request.LosId))
                {
                    lubeOilGrades = await VMService.DataService.VesselPMSService.GetLubeOilDashboardGradeConsumptionDetail(_request, token);
                }

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (lubeOilGrades != null && lubeOilGrades.Any())
            {
                AddRange(lubeOilGrades.Select(x => new LubeOilGradeConsumptionDetailViewModel(x, NavigationContext)));
            }

        }

        /// <summary>
        /// After this the request is null, so both loaders fail the guard and add nothing.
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
