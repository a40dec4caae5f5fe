/*
 * Editable list of grade-wise lube oil consumption rows for one request. RefreshItems fetches data
 * with the same service call as the non-editable consumption collection and wraps each result in
 * LubeOilGradeConsumptionDetailViewModel. UpdateItem does nothing, so edits stay in the row view
 * models. Validation defers to each row's Validate.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.Module.ViewModel.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption
{
    public class LubeOilGradeConsumptionEditableCollection : BaseEditableCollection<LubeOilGradeConsumptionDetailViewModel>
    {
        #region Fields
        /// <summary>
        /// Needs non-blank VesselId and LosId for RefreshItems to fetch anything; Cleanup sets it
        /// to null.
        /// </summary>
        private LubeOilGradeConsumptionRequest _request;
        #endregion

        public LubeOilGradeConsumptionEditableCollection(INavigationContext navigationContext, LubeOilGradeConsumptionRequest request) 
        : base(navigationContext)
        {
            _request = request;
        }

        #region designtime constructor
        public LubeOilGradeConsumptionEditableCollection()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {


            }
        }
        #endregion
        #region Overrides
        /// <summary>
        /// Uses the caller's token. A cancelled call is swallowed and adds nothing, and null or
        /// empty results add nothing. Rows are appended, never removed, here.
        /// </summary>
        public override async Task RefreshItems(CancellationToken token)
        {
            List<LubeOilGradeConsumptionDetail> lubeOilGrades = null;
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

            if (lubeOilGrades != null && lubeOilGrades.Any())
            {
                AddRange(lubeOilGrades.Select(x => new LubeOilGradeConsumptionDetailViewModel(x, NavigationContext)));
            }

        }

        protected override void UpdateItem(LubeOilGradeConsumptionDetailViewModel item)
        {
            
        }

        /// <summary>
        /// A null item fails; otherwise the row's own Validate decides. oldValues is ignored.
        /// </summary>
        protected override bool ValidateItem(LubeOilGradeConsumptionDetailViewModel item, IDictionary<string, object> oldValues)
        {
            bool isOk = true;

            isOk = isOk && item != null && item.Validate();

            return isOk;
        }
        #endregion

        /// <summary>
        /// Clearing the request makes any later RefreshItems skip the service call and add no rows.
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
