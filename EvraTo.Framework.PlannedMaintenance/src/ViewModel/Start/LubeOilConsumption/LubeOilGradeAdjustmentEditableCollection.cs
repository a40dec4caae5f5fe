/*
 * Editable list of grade-wise lube oil adjustment rows for one consumption request. RefreshItems
 * fetches grade-wise details for the request and wraps each detail in a
 * LubeOilGradeAdjustmentDetailViewModel. Item updates do nothing here, and validation defers to
 * each row's own Validate.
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
    public class LubeOilGradeAdjustmentEditableCollection : BaseEditableCollection<LubeOilGradeAdjustmentDetailViewModel>
    {
        #region Fields
        /// <summary>
        /// Set once at construction; loading happens only when it is non-null and both VesselId and
        /// LosId are non-blank.
        /// </summary>
        private LubeOilGradeConsumptionRequest _request;
        #endregion

        public LubeOilGradeAdjustmentEditableCollection(INavigationContext navigationContext, LubeOilGradeConsumptionRequest request) 
        : base(navigationContext)
        {
            _request = request;
        }

        #region designtime constructor
        public LubeOilGradeAdjustmentEditableCollection()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {


            }
        }
        #endregion
        #region Overrides
        /// <summary>
        /// Uses the caller's token. A cancelled call is swallowed and adds nothing, and an empty or
        /// null result also adds nothing. This method only appends rows and never removes any.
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
                    lubeOilGrades = await VMService.DataService.VesselPMSService.GetLubeOilGradeWiseDetail(_request, token);
                }

                        

            }
            catch (OperationCanceledException)
            {
              
            }

            if (lubeOilGrades != null && lubeOilGrades.Any())
            {
                AddRange(lubeOilGrades.Select(x => new LubeOilGradeAdjustmentDetailViewModel(x, NavigationContext)));
            }

        }

        /// <summary>
        /// Intentionally empty: edited rows are not sent anywhere by this collection.
        /// </summary>
        protected override void UpdateItem(LubeOilGradeAdjustmentDetailViewModel item)
        {
            
        }

        /// <summary>
        /// A null item fails; otherwise the result is the row's own Validate. oldValues is not
        /// consulted.
        /// </summary>
        protected override bool ValidateItem(LubeOilGradeAdjustmentDetailViewModel item, IDictionary<string, object> oldValues)
        {
            bool isOk = true;

            isOk = isOk && item != null && item.Validate();

            return isOk;
        }
        #endregion


    }
}
