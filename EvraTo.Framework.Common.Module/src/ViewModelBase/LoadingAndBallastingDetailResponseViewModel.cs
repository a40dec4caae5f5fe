/*
 * Wraps a loading-and-ballasting detail response that holds a waste-discharge detail and an oil
 * record, and gives each of them its own child view model. When the entity has no child,
 * construction builds a blank one and writes its entity back into the parent. Validate needs both
 * children to exist and pass, together with the base check. Save goes to the vessel
 * environmental-management service, and the success messages are built from the discharge type's
 * description. Cleanup cleans up both children before the base cleanup.
 */
using System.Threading.Tasks;
using System.Threading;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class LoadingAndBallastingDetailResponseViewModel : BaseEntityWrapper<LoadingAndBallastingDetailResponse>
    {
        #region WasteDischargeDetail
        /// <summary>
        /// Both success-message methods read the discharge type from here. When it starts out null,
        /// InitialiseData fills it with the new child model's entity.
        /// </summary>
        public WasteDischargeDetail WasteDischargeDetail
        {
            get { return Entity != null ? Entity.WasteDischargeDetail : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WasteDischargeDetail, value))
                    {
                        Entity.WasteDischargeDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WasteDischargeDetail);
                }
            }
        }
        #endregion
        #region OilRecord
        /// <summary>
        /// Setting this property does not rebuild OilRecordModel; that model is built only in
        /// InitialiseData.
        /// </summary>
        public OilRecord OilRecord
        {
            get { return Entity != null ? Entity.OilRecord : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OilRecord, value))
                    {
                        Entity.OilRecord = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OilRecord);
                }
            }
        }
        #endregion

        #region Private Variable(s)
        private WasteDischargeDetailViewModel _wasteDischargeModel;
        private OilRecordViewModel _oilRecordModel;
        #endregion

        #region Functions
        /// <summary>
        /// Each child must exist and pass its own check; a missing child makes validation fail. The
        /// base check runs last so every part is evaluated and none is skipped.
        /// </summary>
        public override bool Validate()
        {
            var result = true;
            // Putting result on the right of && keeps earlier failures without skipping this
            // child's Validate call.
            result = (WasteDischargeDetailModel != null && WasteDischargeDetailModel.Validate()) && result;
            // Worked case: the discharge child fails and the oil child passes. result is false
            // after the line above, stays false here, and the oil child is still validated.
            result = (OilRecordModel != null && OilRecordModel.Validate()) && result;
            return base.Validate() && result;
        }

        /// <summary>
        /// The true flag is passed to the service as given; the service's reply is returned
        /// unchanged.
        /// </summary>
        protected override async Task<UpdateResponse<LoadingAndBallastingDetailResponse>> ExecuteSave(LoadingAndBallastingDetailResponse entity, CancellationToken token)
        {
            // The cancellation token is passed on to the service call unchanged.
            var response = await VMService.DataService.VesselEnvManService.SaveLoadingAndBallastingTemplateDetails(entity,true,token);
            return response;
        }

        protected override string GetSuccessCreateMessage(LoadingAndBallastingDetailResponse entity)
        {
            // With no discharge type set, the message is empty.
            if (Entity != null && Entity.WasteDischargeDetail != null && Entity.WasteDischargeDetail.DischargeType != null)
            {
                // The message is the description of the discharge type followed by the words
                // "created successfully".
                return string.Format("{0} created successfully", Entity.WasteDischargeDetail.DischargeType.Value.GetDescription());
            }
            return string.Empty;
        }

        protected override string GetSuccessSaveMessage(LoadingAndBallastingDetailResponse entity)
        {
            // Same guard as the create message, with "updated successfully" as the wording.
            if (Entity != null && Entity.WasteDischargeDetail != null && Entity.WasteDischargeDetail.DischargeType != null)
            {
                return string.Format("{0} updated successfully", Entity.WasteDischargeDetail.DischargeType.Value.GetDescription());
            }

            return string.Empty;
        }


        /// <summary>
        /// Each constructor calls this once, after the base constructor, so the child models are
        /// built from whatever the entity already holds.
        /// </summary>
        private void OnInitialised()
        {
            InitialiseData();
        }

        /// <summary>
        /// Builds the child models, starting from blank entities when the data has none, then
        /// writes any new child entity back so that saving includes it.
        /// </summary>
        private void InitialiseData()
        {
            // IsMarkDirty is forwarded so the child is built with the parent's dirty-marking
            // setting. The discharge child also gets a trailing true that the oil child does not
            // get.
            WasteDischargeDetailModel = WasteDischargeDetail != null ? new WasteDischargeDetailViewModel(WasteDischargeDetail, NavigationContext, IsMarkDirty, true) : new WasteDischargeDetailViewModel(NavigationContext, IsMarkDirty, true);
			OilRecordModel = OilRecord != null ? new OilRecordViewModel(OilRecord, NavigationContext, IsMarkDirty) : new OilRecordViewModel(NavigationContext, IsMarkDirty);           

            // Assigning through the property marks the parent dirty because the value changes from
            // null.
            if (WasteDischargeDetail == null && WasteDischargeDetailModel != null)
            {
                // For a blank parent, the new child's Entity becomes the parent's member, so a
                // save sends that child along; the change from null calls AddConditionalIsDirty.
                WasteDischargeDetail = WasteDischargeDetailModel.Entity;
            }

            if (OilRecord == null && OilRecordModel != null)
            {
                OilRecord = OilRecordModel.Entity;
            }
        }
        #endregion

        #region Public Functions
        /// <summary>
        /// The child models are owned here and are cleaned up before base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (WasteDischargeDetailModel != null)
            {
                WasteDischargeDetailModel.Cleanup();
                // Cleared through the property so bound views are told the child is gone.
                WasteDischargeDetailModel = null;
            }

            if (OilRecordModel != null)
            {
                OilRecordModel.Cleanup();
                OilRecordModel = null;
            }

            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// This setter raises a notice on every assignment, while WasteDischargeDetailModel goes
        /// through the base Set helper.
        /// </summary>
        public OilRecordViewModel OilRecordModel
        {
            get { return _oilRecordModel; }
            set
            {
                _oilRecordModel = value;
                RaisePropertyChanged(() => OilRecordModel);
            }
        }

        public WasteDischargeDetailViewModel WasteDischargeDetailModel
        {
            get { return _wasteDischargeModel; }
            set { Set(() => WasteDischargeDetailModel, ref _wasteDischargeModel, value); }
        }

        /// <summary>
        /// Starts from a new blank response, so InitialiseData creates blank children and writes
        /// both back into it.
        /// </summary>
        public LoadingAndBallastingDetailResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new LoadingAndBallastingDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public LoadingAndBallastingDetailResponseViewModel(LoadingAndBallastingDetailResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// isNew is passed to the base constructor; both child models are still built afterwards.
        /// </summary>
        public LoadingAndBallastingDetailResponseViewModel(LoadingAndBallastingDetailResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
            OnInitialised();
        }
    }
}
