/*
 * Wraps an accidental oil discharge record for data binding, exposing its WasteDischargeDetail and
 * OilRecord sub-objects both as raw properties and as child view models. Every constructor runs
 * OnInitialised after the base constructor has stored Entity. InitialiseData then builds one child
 * view model per sub-object, creating empty ones where the record has none and writing them back
 * so the record and the child hold the same object. Validate, StartMarkingDirtyAll,
 * ClearIsDirtyAll and Cleanup each fan out to both children, and ExecuteSave sends the whole
 * record to the vessel environmental management service.
 */
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class AccidentallyOilDischargeDetailsResponseViewModel : BaseEntityWrapper<AccidentallyOilDischargeDetailsResponse>
    {
        #region Private Variable
        /// <summary>
        /// Child wrapper around the record's WasteDischargeDetail; built in InitialiseData,
        /// validated together with the parent and nulled in Cleanup.
        /// </summary>
        private WasteDischargeDetailViewModel _wasteDischargeModel;
        private OilRecordViewModel _oilRecordModel;
        #endregion

        #region Constructors
      
        #endregion

        #region Properties

        /// <summary>
        /// Sets and gets the WasteDischargeDetail property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public WasteDischargeDetail WasteDischargeDetail
        {
            get
            {
                // Null when no entity is wrapped, so bindings see no detail rather than an
                // exception.
                return Entity?.WasteDischargeDetail;
            }
            set
            {
                // With no entity the assignment is dropped silently and no PropertyChanged is
                // raised.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WasteDischargeDetail, value))
                    {
                        Entity.WasteDischargeDetail = value;
                        // Only a real change, judged by object.Equals, reaches dirty tracking;
                        // assigning the same instance again leaves dirty state untouched.
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was equal, so bound views are notified on every
                    // assignment while an entity exists.
                    RaisePropertyChanged(() => WasteDischargeDetail);
                }
            }
        }

        /// <summary>
        /// Sets and gets the OilRecord property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public OilRecord OilRecord
        {
            get
            {
                return Entity?.OilRecord;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OilRecord, value))
                    {
                        Entity.OilRecord = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OilRecord);
                }
            }
        }

        #endregion

        #region BaseViewModel Overrides
        /// <summary>
        ///Validates business rules and stores if there are broken rules.
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            bool valid = true;

            // The child's Validate sits left of '&& valid', so it still runs after an earlier
            // failure, and a missing child counts as invalid. Example: if the waste discharge
            // child fails, valid becomes false, yet the oil record child is still validated on the
            // next line.
            valid = (WasteDischargeDetailModel != null && WasteDischargeDetailModel.Validate()) && valid;
            valid = (OilRecordModel != null && OilRecordModel.Validate()) && valid;

            // base.Validate is evaluated first and always runs, so the parent's own rules are
            // checked whatever the children returned.
            return base.Validate() && valid;
        }

        protected override async Task<UpdateResponse<AccidentallyOilDischargeDetailsResponse>> ExecuteSave(
            AccidentallyOilDischargeDetailsResponse entity, CancellationToken token)
        {
            // The entity handed in by the base save flow goes to the service with true as the
            // second argument, and the awaited response is returned unchanged.
            var response = await VMService.DataService.VesselEnvManService.SaveAccidentallyOilDischargeTemplateDetails(entity, true, token);
            return response;
        }

        protected override string GetSuccessCreateMessage(AccidentallyOilDischargeDetailsResponse entity)
        {
            // Builds the message from the wrapped Entity's discharge type description; with no
            // entity, no detail or a null DischargeType the result is an empty string.
            if (Entity != null && Entity.WasteDischargeDetail != null && Entity.WasteDischargeDetail.DischargeType.HasValue)
            {
                return string.Format("{0} created successfully", EnumsHelper.GetDescription(Entity.WasteDischargeDetail.DischargeType.Value));
            }
            return string.Empty;
        }

        protected override string GetSuccessSaveMessage(AccidentallyOilDischargeDetailsResponse entity)
        {
            // Same checks as the create message, with 'updated' wording instead.
            if (Entity != null && Entity.WasteDischargeDetail != null && Entity.WasteDischargeDetail.DischargeType.HasValue)
            {
                return string.Format("{0} updated successfully", EnumsHelper.GetDescription(Entity.WasteDischargeDetail.DischargeType.Value));
            }
            return string.Empty;
        }
        #endregion

        #region Methods
        private void OnInitialised()
        {
            InitialiseData();
        }

        private void InitialiseData()
        {
            // Existing sub-objects are wrapped and missing ones get a fresh empty child;
            // NavigationContext and the parent's IsMarkDirty are handed on so the children share
            // the parent's context and dirty-marking setting.
            WasteDischargeDetailModel = WasteDischargeDetail != null ? new WasteDischargeDetailViewModel(WasteDischargeDetail, NavigationContext, IsMarkDirty,true) : new WasteDischargeDetailViewModel(NavigationContext, IsMarkDirty,true);
            OilRecordModel = OilRecord != null ? new OilRecordViewModel(OilRecord, NavigationContext, IsMarkDirty) : new OilRecordViewModel(NavigationContext, IsMarkDirty);

            // Writes a newly created child's Entity back into the record through the setter, so
            // the record that is saved holds the same object the child exposes; this assignment
            // passes through AddConditionalIsDirty and raises PropertyChanged.
            if (WasteDischargeDetail == null && WasteDischargeDetailModel != null)
            {
                WasteDischargeDetail = WasteDischargeDetailModel.Entity;
            }

            if (OilRecord == null && OilRecordModel != null)
            {
                OilRecord = OilRecordModel.Entity;
            }
        }

        public void StartMarkingDirtyAll()
        {
            // Calls SetStartMarkDirty on the parent first, then on each child that exists; null
            // children are skipped.
            SetStartMarkDirty();
            if (WasteDischargeDetailModel != null)
            {
                WasteDischargeDetailModel.SetStartMarkDirty();
            }

            if (OilRecordModel != null)
            {
                OilRecordModel.SetStartMarkDirty();
            }
        }

        public void ClearIsDirtyAll()
        {
            // Clears dirty state on the parent and then on each existing child, mirroring
            // StartMarkingDirtyAll.
            ClearIsDirty();
            if (WasteDischargeDetailModel != null)
            {
                WasteDischargeDetailModel.ClearIsDirty();
            }

            if (OilRecordModel != null)
            {
                OilRecordModel.ClearIsDirty();
            }
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Children are cleaned up and dropped before base.Cleanup runs; setting each property
            // to null also raises PropertyChanged for it.
            if (WasteDischargeDetailModel != null)
            {
                WasteDischargeDetailModel.Cleanup();
                WasteDischargeDetailModel = null;
            }
            if (OilRecordModel != null)
            {
                OilRecordModel.Cleanup();
                OilRecordModel = null;
            }

            // Finally do the base implementation
            base.Cleanup();
        }
        #endregion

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
            set
            {
                _wasteDischargeModel = value;
                RaisePropertyChanged(() => WasteDischargeDetailModel);
            }
        }

        public AccidentallyOilDischargeDetailsResponseViewModel(AccidentallyOilDischargeDetailsResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        public AccidentallyOilDischargeDetailsResponseViewModel(AccidentallyOilDischargeDetailsResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps a new, empty record.
        /// </summary>
        public AccidentallyOilDischargeDetailsResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isNew = true)
            : base(new AccidentallyOilDischargeDetailsResponse(), context, isNew)
        {
            // Wraps a freshly constructed entity with isNew defaulting to true; OnInitialised then
            // creates both empty children and attaches them to it.
            OnInitialised();
        }
    }
}
