using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Extension;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region MachineryDischargeDetailViewModel
    /// <summary>
    /// View model for one engine-room discharge entry. It owns child view models for the waste
    /// discharge, the oil record and the onward internal transfer. It validates them together with
    /// its own fields and saves the whole entity in one service call.
    /// </summary>
    public class MachineryDischargeDetailViewModel : BaseEntityWrapper<MachineryDischargeDetail>
    {
        /// <summary>
        /// Set by the owning screen. While it is null or returns false, the internal transfer is
        /// neither validated nor copied onto the entity at save.
        /// </summary>
        public Func<bool> ValidateInternalWasteDetail;
        /// <summary>
        /// Lets the caller choose edit mode for an existing entity. The other entity constructor
        /// always opens in view mode.
        /// </summary>
        public MachineryDischargeDetailViewModel(bool isEditMode, MachineryDischargeDetail entity,
            INavigationContext context, bool isStartMarkingDirty) : base(entity, context, isEditMode, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }
        #region Entity Fields

        public WasteDischargeDetail WasteDischargeDetail
        {
            get { return this.Entity?.WasteDischargeDetail; }
            set
            {
                if (this.Entity != null)
                {
                    // Dirty is marked only on a real change, but the change notification is raised
                    // on every assignment, so bindings refresh either way. The other entity fields
                    // follow the same pattern.
                    if (!object.Equals(this.Entity.WasteDischargeDetail, value))
                    {
                        this.Entity.WasteDischargeDetail = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => WasteDischargeDetail);
                }
            }
        }
        public OilRecord OilRecord
        {
            get { return this.Entity?.OilRecord; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OilRecord, value))
                    {
                        this.Entity.OilRecord = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => OilRecord);
                }
            }
        }
        public bool? IsOws
        {
            get { return this.Entity?.IsOws; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsOws, value))
                    {
                        this.Entity.IsOws = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsOws);
                }
            }
        }
        public bool IsInternal
        {
            get { return this.Entity?.IsInternal ?? default(bool); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsInternal, value))
                    {
                        this.Entity.IsInternal = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsInternal);
                }
            }
        }
        public InternalWasteDischarge InternalWasteDischarge
        {
            get { return this.Entity?.InternalWasteDischarge; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InternalWasteDischarge, value))
                    {
                        this.Entity.InternalWasteDischarge = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => InternalWasteDischarge);
                }
            }
        }
        public bool IsAutoApproved
        {
            get { return this.Entity?.IsAutoApproved ?? default(bool); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsAutoApproved, value))
                    {
                        this.Entity.IsAutoApproved = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsAutoApproved);
                }
            }
        }
        public string VoyId
        {
            get { return this.Entity?.VoyId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VoyId, value))
                    {
                        this.Entity.VoyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VoyId);
                }
            }
        }
        #endregion
        #region - Form bind Fields -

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

        private bool? _isInternalTransfer;
        public bool? IsInternalTransfer
        {
            get { return _isInternalTransfer; }
            set
            {
                // Set returns true only when the value changes. Nothing is written back before
                // initialisation ends, so seeding this from IsInternal does not push the value
                // back into IsInternal. A null choice is stored as false.
                if (Set(() => IsInternalTransfer, ref _isInternalTransfer, value) && _isInitialise)
                {
                    AddConditionalIsDirty();
                    if (value != null)
                    {
                        IsInternal = value.Value;
                    }
                    else
                    {
                        IsInternal = default;
                    }
                }
            }
        }

        private bool IsInternalWasteValidate
        {
            get { return ValidateInternalWasteDetail != null && ValidateInternalWasteDetail(); }
        }

        /// <summary>
        /// Not stored on the entity. It only drives the voyage number rule below.
        /// </summary>
        private bool _isVoyIdApplicable;
        public bool IsVoyIdApplicable { get => _isVoyIdApplicable; set => Set(() => IsVoyIdApplicable, ref _isVoyIdApplicable, value); }
        #endregion

        #region - Common -

        public MachineryDischargeDetailViewModel(MachineryDischargeDetail entity, INavigationContext context) : this(entity, context, true) { }
        public MachineryDischargeDetailViewModel(MachineryDischargeDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }
        public MachineryDischargeDetailViewModel(INavigationContext context) : this(context, true) { }
        public MachineryDischargeDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new MachineryDischargeDetail(), context, true, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }
        /// <summary>
        /// Skips the base setup and OnInitialised, so no child view models or validations exist.
        /// </summary>
        public MachineryDischargeDetailViewModel() { }

        private void OnInitialised()
        {
            // New entries leave the transfer choice null rather than false.
            if (!this.IsNew)
            {
                IsInternalTransfer = IsInternal;
            }
            InitialisedWasteDischarge();
            AddValidations();
            // Set last so the setup above does not push IsInternalTransfer back into IsInternal.
            _isInitialise = true;
        }
        private bool _isInitialise;

        private void AddValidations()
        {
            AddPropertyValidation(() => VoyId,
                       () =>
                       {
                           if (IsVoyIdApplicable && string.IsNullOrWhiteSpace(VoyId))
                           {
                               return "Voyage number cannot be blank";
                           }
                           return null;
                       });
        }
#pragma warning disable CS0114 // Member hides inherited member; missing override keyword

        /// <summary>
        /// Every child is validated even after an earlier failure, so all errors surface at once. A
        /// missing child counts as invalid.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;
            isValid = (WasteDischarge != null && WasteDischarge.Validate()) && isValid;
            isValid = (OilRecordDetail != null && OilRecordDetail.Validate()) && isValid;

            // The transfer takes part only when the owner's callback says it applies.
            if (IsInternalWasteValidate)
            {
                isValid = (InternalWasteDetail != null && InternalWasteDetail.Validate()) && isValid;
            }
            return base.Validate() && isValid;
        }
#pragma warning restore CS0114 // Member hides inherited member; missing override keyword

        /// <summary>
        /// Keep this order. Transfer details go onto the entity before the call, and the entity is
        /// touched again only if the service reports failure.
        /// </summary>
        protected override async Task<DataServices.Shared.Contracts.UpdateResponse<MachineryDischargeDetail>> ExecuteSave(MachineryDischargeDetail entity, CancellationToken token)
        {
            InternalWasteDischarge internalWasteDetails = null;

            UpdateInternalDischargeDetailsBeforeSave(entity, ref internalWasteDetails);

            var response = await this.VMService.DataService.VesselServiceCoreAPI.SaveMachineryWasteDetail(entity, true, token);

            // Restore the state after save
            if (!response.OperationSuccess)
            {
                RestoreOnFaliure(entity, ref internalWasteDetails);
            }

            return response;
        }

        protected override string GetSuccessCreateMessage(MachineryDischargeDetail entity)
        {
            // A null IsOws is labelled as a sludge discharge.
            return string.Format("{0} created successfully", entity.IsOws ?? false ? "ER Oily Bilge Water Discharge" : "ER Oil Residue (Sludge) Discharge");
        }
        protected override string GetSuccessSaveMessage(MachineryDischargeDetail entity)
        {
            return string.Format("{0} updated successfully", entity.IsOws ?? false ? "ER Oily Bilge Water Discharge" : "ER Oil Residue (Sludge) Discharge");
        }
        /// <summary>
        /// Wraps existing child records or creates empty ones. New waste and oil record entities
        /// are attached to this entity at once, so they are saved with it. The transfer record is
        /// attached only at save time.
        /// </summary>
        private void InitialisedWasteDischarge()
        {
            this.WasteDischarge = this.WasteDischargeDetail != null ? new WasteDischargeDetailViewModel(this.WasteDischargeDetail, this.NavigationContext, this.IsMarkDirty, true) : new WasteDischargeDetailViewModel(this.NavigationContext, this.IsMarkDirty, true);
            this.OilRecordDetail = this.OilRecord != null ? new OilRecordViewModel(this.OilRecord, this.NavigationContext, this.IsMarkDirty) : new OilRecordViewModel(this.NavigationContext, this.IsMarkDirty);
            this.InternalWasteDetail = this.InternalWasteDischarge != null ? new InternalWasteDischargeViewModel(this.InternalWasteDischarge, this.NavigationContext, this.IsMarkDirty) : new InternalWasteDischargeViewModel(this.NavigationContext, this.IsMarkDirty);
            if (this.WasteDischargeDetail == null && this.WasteDischarge != null)
            {
                this.WasteDischargeDetail = this.WasteDischarge.Entity;
            }
            if (this.OilRecord == null && this.OilRecordDetail != null)
            {
                this.OilRecord = this.OilRecordDetail.Entity;
            }
        }

        // To prevent from deleting of onward discharge detail
        private void UpdateInternalDischargeDetailsBeforeSave(MachineryDischargeDetail entity, ref InternalWasteDischarge internalWasteDetails)
        {
            // Only if internal waste discharge is applicable
            if (this.InternalWasteDetail != null && IsInternalWasteValidate)
            {
                entity.InternalWasteDischarge = this.InternalWasteDetail.Entity;
            }

            // Discharged quantity should the quantity put in transfer tank
            if (entity != null && this.InternalWasteDetail != null && this.InternalWasteDetail.FromDischargeQty.HasValue && IsInternalWasteValidate)
            {
                // The transfer quantity overwrites the oil record quantity. For example, 4.5 put
                // in the transfer tank makes the discharged quantity 4.5, whatever was entered.
                OilRecordDetail.DischargedQuantity = this.InternalWasteDetail.FromDischargeQty.Value;
            }
        }

        /// <summary>
        /// Acts only when the entry is external and the attached transfer record has a blank EidId.
        /// Stored transfer records are left as they are.
        /// </summary>
        private void RestoreOnFaliure(MachineryDischargeDetail entity, ref InternalWasteDischarge internalWasteDetails)
        {
            // Only for external discharge if its fails then retain the existing old values
            if (entity != null && !entity.IsInternal && entity.InternalWasteDischarge != null &&
                string.IsNullOrWhiteSpace(entity.InternalWasteDischarge.EidId))
            {
                entity.InternalWasteDischarge = internalWasteDetails;
            }
        }
        /// <summary>
        /// The callback is dropped so this view model no longer holds the owning screen's delegate.
        /// Children are cleaned before the base.
        /// </summary>
        public override void Cleanup()
        {
            if (ValidateInternalWasteDetail != null)
            {
                ValidateInternalWasteDetail = null;
            }
            if (this.WasteDischarge != null)
            {
                this.WasteDischarge.Cleanup();
                this.WasteDischarge = null;
            }
            if (this.OilRecordDetail != null)
            {
                this.OilRecordDetail.Cleanup();
                this.OilRecordDetail = null;
            }
            if (this.InternalWasteDetail != null)
            {
                this.InternalWasteDetail.Cleanup();
                this.InternalWasteDetail = null;
            }
            base.Cleanup();
        }
        #endregion

    }
    #endregion
}
