using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.ViewModelBase;
using EvraTo.Contracts.Custom;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Module.Message;
using EvraTo.DataServices.Shared.Enumerations;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a CargoDischargeDetail together with three child view models (waste discharge, oil
    /// record, internal waste discharge), which are validated and saved as one record.
    /// </summary>
    public class CargoDischargeDetailViewModel : BaseEntityWrapper<CargoDischargeDetail>
    {
        #region Public Properties

        private WasteDischargeDetailViewModel _wasteDischarge;
        public WasteDischargeDetailViewModel WasteDischarge
        {
            get { return _wasteDischarge; }
            set { Set(() => WasteDischarge, ref _wasteDischarge, value); }
        }

        private OilRecordViewModel _oilRecordDetail;
        public OilRecordViewModel OilRecordDetail
        {
            get { return _oilRecordDetail; }
            set { Set(() => OilRecordDetail, ref _oilRecordDetail, value); }
        }

        private InternalWasteDischargeViewModel _internalWasteDetail;
        public InternalWasteDischargeViewModel InternalWasteDetail
        {
            get { return _internalWasteDetail; }
            set { Set(() => InternalWasteDetail, ref _internalWasteDetail, value); }
        }

        #endregion

        #region Constructor       
        /// <summary>
        /// Only this constructor lets the caller choose edit mode. The other entity constructors
        /// always pass false, and the new-entity constructors always pass true.
        /// </summary>
        public CargoDischargeDetailViewModel(bool isEditMode, CargoDischargeDetail entity, INavigationContext context,bool isStartMarkingDirty) : base(entity, context, isEditMode, isStartMarkingDirty)
        {
            OnInitialised();
        }
        #endregion

        #region override method
        public override bool Validate()
        {
            var isValidData = true;
            // The compound &= always evaluates its right side, so every child runs its own
            // validation even after an earlier failure. A missing child counts as invalid.
            isValidData &= (WasteDischarge != null && WasteDischarge.Validate());
            isValidData &= (OilRecordDetail != null && OilRecordDetail.Validate());

            // The internal waste detail is checked only for internal discharges. Otherwise its
            // contents do not affect validity.
            if (IsInternal)
            {
                isValidData &= (InternalWasteDetail != null && InternalWasteDetail.Validate());
            }
            // base.Validate() is called first, so the wrapper's own property errors are always
            // evaluated too.
            return base.Validate() && isValidData;
        }
        protected override Task<UpdateResponse<CargoDischargeDetail>> ExecuteSave(CargoDischargeDetail entity, CancellationToken token)
        {
            InternalWasteDischarge internalWasteDetails = null;
            // The internal discharge must be attached or detached before the call below, because
            // the entity as it stands is what gets sent.
            UpdateInternalDischargeDetailsBeforeSave(entity, ref internalWasteDetails);
            return VMService.DataService.VesselServiceCoreAPI.SaveCargoWasteDetail(entity, true, token);
        }
        protected override string GetSuccessCreateMessage(CargoDischargeDetail entity)
        {
            return string.Format("{0} created successfully", "Oil / Oily Mixture Discharge");
        }
        protected override string GetSuccessSaveMessage(CargoDischargeDetail entity)
        {
            return string.Format("{0} updated successfully", "Oil / Oily Mixture Discharge");
        }
        #endregion

        #region Private Method

        /// <summary>
        /// Only an internal discharge keeps its internal waste details. For any other discharge
        /// they are cleared, so they are not saved.
        /// </summary>
        private void UpdateInternalDischargeDetailsBeforeSave(CargoDischargeDetail entity, ref InternalWasteDischarge internalWasteDetails)
        {
            if (InternalWasteDetail != null && IsInternal)
            {
                entity.InternalWasteDischarge = InternalWasteDetail.Entity;
            }
            else
            {
                entity.InternalWasteDischarge = null;
            }

            if (entity != null && IsInternal)
            {
                // For an internal discharge that has a from-discharge quantity, that quantity
                // replaces the oil record's discharged quantity.
                if (InternalWasteDetail != null && InternalWasteDetail.FromDischargeQty != null)
                {
                    OilRecordDetail.DischargedQuantity = InternalWasteDetail.FromDischargeQty;
                }
            }
        }

        /// <summary>
        /// Each child wraps the linked entity if one exists, or a new blank one otherwise. After
        /// this runs, none of the three children is null.
        /// </summary>
        private void InitialisedWasteDischarge()
        {
            WasteDischarge = (WasteDischargeDetail != null) ? new WasteDischargeDetailViewModel(WasteDischargeDetail, NavigationContext, IsMarkDirty) : new WasteDischargeDetailViewModel(NavigationContext, IsMarkDirty);
            // Only an oil record that already exists gets AddDischargeQty, and it is true only for
            // waste type codes "E" and "F".
            OilRecordDetail = OilRecord != null ? new OilRecordViewModel(OilRecord, NavigationContext, IsMarkDirty)
            {
                AddDischargeQty = () => { return OilRecord != null && (OilRecord.WasteTypeCode == "E" || OilRecord.WasteTypeCode == "F"); }
            } : new OilRecordViewModel(NavigationContext, IsMarkDirty);
            InternalWasteDetail = (InternalWasteDischarge != null) ? new InternalWasteDischargeViewModel(InternalWasteDischarge, NavigationContext, IsMarkDirty) : new InternalWasteDischargeViewModel(NavigationContext, IsMarkDirty);

            // If entity is null and the discharge type is OIL then CargoDischargeDetail doesnt get assigned because in internal property it checks entity is null or not before setting any value
            // Now The CargoDischarge detail from the other models is getting woven in the main model.
            if (WasteDischargeDetail == null && WasteDischarge != null)
            {
                WasteDischargeDetail = WasteDischarge.Entity;
            }
            // OilRecordDetail was always created above, so it needs no null check here.
            if (OilRecord == null)
            {
                OilRecord = OilRecordDetail.Entity;
            }
            if (InternalWasteDischarge == null && InternalWasteDetail != null)
            {
                InternalWasteDischarge = InternalWasteDetail.Entity;
            }
        }
        #endregion

        #region override Region
        /// <summary>
        /// Children are cleaned up and released before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (WasteDischarge != null)
            {
                WasteDischarge.Cleanup();
                WasteDischarge = null;
            }
            if (OilRecordDetail != null)
            {
                OilRecordDetail.Cleanup();
                OilRecordDetail = null;
            }
            if (InternalWasteDetail != null)
            {
                InternalWasteDetail.Cleanup();
                InternalWasteDetail = null;
            }
            base.Cleanup();
        }

        #endregion  
        #region Custom Region
        /// <summary>
        /// Wrapped properties share one pattern. The getter returns the type default when there is
        /// no entity, and the setter does nothing then. The record is marked dirty only on a real
        /// change, but PropertyChanged is always raised.
        /// </summary>
        public WasteDischargeDetail WasteDischargeDetail
        {
            get
            {
                return Entity != null ? Entity.WasteDischargeDetail : (WasteDischargeDetail)default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WasteDischargeDetail, value))
                    {
                        Entity.WasteDischargeDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WasteDischargeDetail);
                }
            }
        }
        public OilRecord OilRecord
        {
            get
            {
                return Entity != null ? Entity.OilRecord : (OilRecord)default;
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
        public InternalWasteDischarge InternalWasteDischarge
        {
            get
            {
                return Entity != null ? Entity.InternalWasteDischarge : (InternalWasteDischarge)default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InternalWasteDischarge, value))
                    {
                        Entity.InternalWasteDischarge = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InternalWasteDischarge);
                }
            }
        }
        public Boolean IsInternal
        {
            get
            {
                return Entity != null ? Entity.IsInternal : (Boolean)default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsInternal, value))
                    {
                        Entity.IsInternal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsInternal);
                }
            }
        }
        public Boolean IsAutoApproved
        {
            get
            {
                return Entity != null ? Entity.IsAutoApproved : (Boolean)default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsAutoApproved, value))
                    {
                        Entity.IsAutoApproved = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAutoApproved);
                }
            }
        }
        #endregion
        #region Constructor Region
        /// <summary>
        /// Wrapping an existing entity means not in edit mode, with dirty marking on by default.
        /// </summary>
        public CargoDischargeDetailViewModel(CargoDischargeDetail entity, INavigationContext context)
            : this(entity, context, true)
        { }

        public CargoDischargeDetailViewModel(CargoDischargeDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        public CargoDischargeDetailViewModel(INavigationContext context)
            : this(context, true)
        { }

        /// <summary>
        /// A new, empty entity starts in edit mode.
        /// </summary>
        public CargoDischargeDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CargoDischargeDetail(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }
        /// <summary>
        /// Parameterless constructor is used to create the VideModel instance dynamically. 
        /// A separate constructor with parameter should call more parameterless constructor which acts as bridge and initializes the VMService
        /// </summary>
        /// <remarks>
        /// this will not initialize VMService hence Don't perform any DB operation with this.
        /// </remarks> 
        public CargoDischargeDetailViewModel() { }
        #endregion
        #region OnIntialised
        /// <summary>
        /// Builds the child view models and writes their entities back onto the main entity.
        /// </summary>
        private void OnInitialised()
        {
            InitialisedWasteDischarge();
        }
        #endregion
    }
}
