/*
 * Wraps a CleaningTankAndDischargeBallastDetail entity and owns two child view models, one for its
 * waste discharge detail and one for its oil record, which the two entity-taking constructors
 * build from the entity's nested objects. Validation and the dirty check combine the parent with
 * its children, and any child property change re-evaluates the parent's commands. SetSave writes
 * each child's Entity back onto the parent entity, so the object later given to ExecuteSave
 * carries the children's current objects. The Add methods replace the entity's tank and
 * additional-detail lists in place, and Cleanup detaches and releases both children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Cleaning Tank And Discharge Ballast Detail View Model
    /// </summary>
    public partial class CleaningTankAndDischargeBallastDetailViewModel : BaseEntityWrapper<CleaningTankAndDischargeBallastDetail>
    {
        #region Public Variables

        /// <summary>
        /// Callback invoked only through RaiseExternalChanges; Cleanup sets it to null, releasing
        /// whatever handler was attached.
        /// </summary>
        public System.Action ExternalChanges;

        #endregion

        #region Private Variables

        /// <summary>
        /// Child view model for the entity's waste discharge detail, created by
        /// InitialiseWasteDischarge and set back to null by Cleanup; it stays null when the
        /// parameterless constructor is used, which is why every use is null-checked.
        /// </summary>
        private WasteDischargeDetailViewModel _wasteDischarge;
        /// <summary>
        /// Child view model for the oil record, with the same lifetime and null rules as
        /// _wasteDischarge.
        /// </summary>
        private OilRecordViewModel _oilRecordModel;
        #endregion

        #region Methods

        /// <summary>
        /// Validates the detail and its waste discharge.
        /// </summary>
        public override bool Validate()
        {
            // Both validations always run: the child is validated first into returnBool, then
            // base.Validate() is the left operand of &&, so it runs even when the child failed.
            // The result is true only when both pass, e.g. child false and base true gives false.
            // The oil record child is not validated here.
            bool returnBool = true;

            if (this._wasteDischarge != null)
            {
                returnBool &= this._wasteDischarge.Validate();
            }
            
            return base.Validate() && returnBool;
        }

        #region Save

        /// <summary>
        /// Executes the save.
        /// </summary>
        protected async override Task<UpdateResponse<CleaningTankAndDischargeBallastDetail>> ExecuteSave(CleaningTankAndDischargeBallastDetail entity, CancellationToken token)
        {
            // Hands the entity to the vessel environmental management data service and returns its
            // response unchanged; this method does not call SetSave itself.
            return await this.VMService.DataService.VesselEnvManService.SaveCleaningTankAndDischargeBallastDetail(entity, true, token);
        }

        #endregion

        /// <summary>
        /// Gets the discharge type.
        /// </summary>
        /// <returns>DischargeType.</returns>
        private DischargeType GetDischargeType()
        {

            // Reads the selected discharge type from the waste discharge child, falling back to
            // DischargeType.None when that child was never created or has been cleaned up.
            if (this._wasteDischarge != null)
            {
                return this._wasteDischarge.DischargeTypeSelected;
            }

            return DischargeType.None;
        }

        /// <summary>
        /// Add Cargo Tanks
        /// </summary>
        /// <param name="cargoTanks"></param>
        public void AddCargoTanks(List<WasteTankDetailsResponse> cargoTanks)
        {
            // Replaces the contents of CleanTankDetail with cargoTanks: the list is created if
            // missing, then cleared and refilled, so the same list instance is kept. A null or
            // empty argument leaves an empty list rather than null, and nothing happens when
            // Entity is null. Elements are copied into the entity's own list, so later changes to
            // the cargoTanks list itself are not reflected.
            if (this.Entity != null)
            {
                if (this.Entity.CleanTankDetail == null)
                {
                    this.Entity.CleanTankDetail = new List<WasteTankDetailsResponse>();
                }

                if (this.Entity.CleanTankDetail != null)
                {
                    this.Entity.CleanTankDetail.Clear();
                    if (cargoTanks != null && cargoTanks.Any())
                    {
                        this.Entity.CleanTankDetail.AddRange(cargoTanks);
                    }
                }
            }
        }

        /// <summary>
        /// Add Additional Details
        /// </summary>
        /// <param name="additionalDetails"></param>
        public void AddAdditionalDetails(List<EnvironmentAdditionalDetailEventMappingResponse> additionalDetails)
        {
            // Same replace-in-place rule as AddCargoTanks, applied to the entity's
            // AdditionalDetails list.
            if (this.Entity != null)
            {
                if (this.Entity.AdditionalDetails == null)
                {
                    this.Entity.AdditionalDetails = new List<EnvironmentAdditionalDetailEventMappingResponse>();
                }

                if (this.Entity.AdditionalDetails != null)
                {
                    this.Entity.AdditionalDetails.Clear();
                    if (additionalDetails != null && additionalDetails.Any())
                    {
                        this.Entity.AdditionalDetails.AddRange(additionalDetails);
                    }
                }
            }
        }

        /// <summary>
        /// Add Slop Tanks
        /// </summary>
        /// <param name="slopTanks"></param>
        public void AddSlopTanks(List<WasteTankDetailsResponse> slopTanks)
        {
            // Slop tanks are stored in the entity's TranserToTankDetail list, with the same
            // replace-in-place rule as AddCargoTanks.
            if (this.Entity != null)
            {
                if (this.Entity.TranserToTankDetail == null)
                {
                    this.Entity.TranserToTankDetail = new List<WasteTankDetailsResponse>();
                }

                if (this.Entity.TranserToTankDetail != null)
                {
                    this.Entity.TranserToTankDetail.Clear();
                    if (slopTanks != null && slopTanks.Any())
                    {
                        this.Entity.TranserToTankDetail.AddRange(slopTanks);
                    }
                }
            }
        }

        /// <summary>
        /// Set Save
        /// </summary>
        public void SetSave()
        {
            // Guarantees the entity has non-null WasteDischargeDetail and OilRecord objects, then
            // overwrites each with the matching child's Entity when that child exists. Without
            // children (parameterless constructor or after Cleanup) the entity keeps its existing
            // objects or gets fresh empty ones. The assignments go straight to Entity, bypassing
            // the property setters, so no dirty marking or change notification happens.
            if (this.Entity != null)
            {
                if (this.Entity.WasteDischargeDetail == null)
                {
                    this.Entity.WasteDischargeDetail = new WasteDischargeDetail();
                }

                if (this._wasteDischarge != null)
                {
                    this.Entity.WasteDischargeDetail = this._wasteDischarge.Entity;
                }

                if (this.Entity.OilRecord == null)
                {
                    this.Entity.OilRecord = new OilRecord();
                }

                if (this._oilRecordModel != null)
                {
                    this.Entity.OilRecord = this._oilRecordModel.Entity;
                }
            }
        }

        /// <summary>
        /// Waste discharge is initialised before the oil record; both initialisers read the nested
        /// objects through this class's properties, so the entity must already be set by the base
        /// constructor.
        /// </summary>
        private void OnInitialised()
        {
            InitialiseWasteDischarge();
            InitialiseOilRecordModel();
        }

        /// <summary>
        /// Initialise Waste Discharge View
        /// </summary>
        private void InitialiseWasteDischarge()
        {
            // Runs once: an existing child is kept. When the entity already has a waste discharge
            // detail the child wraps that object, otherwise the constructor without an entity is
            // used.
            if (this._wasteDischarge == null)
            {
                if (this.WasteDischargeDetail != null)
                {
                    this.WasteDischarge = new WasteDischargeDetailViewModel(this.WasteDischargeDetail, this.NavigationContext, false, true);
                }
                else
                {
                    this.WasteDischarge = new WasteDischargeDetailViewModel(this.NavigationContext, false, true);
                }

                // Subscribing after assignment through the WasteDischarge property means the
                // parent re-evaluates its commands on every child property change; Cleanup removes
                // this handler.
                this._wasteDischarge.PropertyChanged += this.OnPropertyChanged;
            }
        }

        /// <summary>
        /// Any change in a child view model re-evaluates the commands.
        /// </summary>
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Ignores which property changed and which child sent it: any child change calls
            // RaiseCommandChanges.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Initialise Oil Record View
        /// </summary>
        private void InitialiseOilRecordModel()
        {
            // Mirrors InitialiseWasteDischarge for the oil record, wrapping the entity's OilRecord
            // when present.
            if (this._oilRecordModel == null)
            {
                if (this.OilRecord != null)
                {
                    this.OilRecordModel = new OilRecordViewModel(this.OilRecord, this.NavigationContext, false);
                }
                else
                {
                    this.OilRecordModel = new OilRecordViewModel(this.NavigationContext, false);
                }

                this._oilRecordModel.PropertyChanged += this.OnPropertyChanged;
            }
        }

        /// <summary>
        /// Mark Dirty and Start Tracking
        /// </summary>
        public void MarkDirty()
        {            
            // Starts dirty tracking on the parent first, then on each child that exists, so
            // IsDetailsDirty can later report edits made in any of them.
            this.SetStartMarkDirty();

            if (this._wasteDischarge != null)
            {
                this._wasteDischarge.SetStartMarkDirty();
            }

            if (this._oilRecordModel != null)
            {
                this._oilRecordModel.SetStartMarkDirty();
            }
        }

        /// <summary>
        /// Raise External Changes
        /// </summary>
        private void RaiseExternalChanges()
        {
            // The null check covers both the case with no subscriber and the state after Cleanup,
            // which clears ExternalChanges.
            if (this.ExternalChanges != null)
            {
                this.ExternalChanges.Invoke();
            }
        }

        /// <summary>
        /// Is Details Dirty
        /// </summary>
        /// <returns></returns>
        public bool IsDetailsDirty()
        {
            // True when the parent or any existing child is dirty; for example a clean parent with
            // a dirty oil record child returns true, while a missing child counts as clean.
            return this.IsDirty || (this._wasteDischarge != null && this._wasteDischarge.IsDirty) || (this._oilRecordModel != null && this._oilRecordModel.IsDirty);
        }


        #region Cleanup

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Each child is unsubscribed before its own Cleanup and then set to null, so later
            // calls to Validate, SetSave, MarkDirty or IsDetailsDirty skip it; base.Cleanup runs
            // last, after the children are released.
            if (this._wasteDischarge != null)
            {
                this._wasteDischarge.PropertyChanged -= this.OnPropertyChanged;
                this._wasteDischarge.Cleanup();
                this._wasteDischarge = null;
            }

            if (this._oilRecordModel != null)
            {
                this._oilRecordModel.PropertyChanged -= this.OnPropertyChanged;
                this._oilRecordModel.Cleanup();
                this._oilRecordModel = null;
            }

            this.ExternalChanges = null;

            base.Cleanup();
        }
        #endregion

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets WasteDischarge
        /// </summary>
        public WasteDischargeDetail WasteDischargeDetail
        {
            // The getter returns null when there is no entity. The setter does nothing without an
            // entity, marks dirty only when the value differs by Object.Equals, yet raises
            // PropertyChanged even when unchanged. It does not rebuild the WasteDischarge child,
            // and SetSave replaces this value with the child's Entity whenever a child exists.
            get
            {
                return this.Entity == null ? null : this.Entity.WasteDischargeDetail;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.WasteDischargeDetail, value))
                    {
                        this.Entity.WasteDischargeDetail = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => WasteDischargeDetail);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets OilRecord
        /// </summary>
        public OilRecord OilRecord
        {
            // Same rules as WasteDischargeDetail, for the oil record; the OilRecordModel child is
            // not rebuilt when this is set.
            get
            {
                return this.Entity == null ? null : this.Entity.OilRecord;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.OilRecord, value))
                    {
                        this.Entity.OilRecord = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => OilRecord);
                }
            }
        }
        #endregion

        /// <summary>
        /// The setter stores and notifies without comparing or subscribing;
        /// InitialiseWasteDischarge attaches the PropertyChanged handler itself after assigning
        /// here.
        /// </summary>
        public WasteDischargeDetailViewModel WasteDischarge
        {
            get { return _wasteDischarge; }
            set
            {
                _wasteDischarge = value;
                RaisePropertyChanged(() => WasteDischarge);
            }
        }

        /// <summary>
        /// Same as WasteDischarge, for the oil record child.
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

        /// <summary>
        /// Wraps a new entity and builds both child view models straight away.
        /// </summary>
        public CleaningTankAndDischargeBallastDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new CleaningTankAndDischargeBallastDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Does not call OnInitialised, so both child view models stay null; Validate, SetSave,
        /// MarkDirty and IsDetailsDirty then act on the parent alone.
        /// </summary>
        public CleaningTankAndDischargeBallastDetailViewModel()
            : base(new CleaningTankAndDischargeBallastDetail(), null, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity; the children wrap its waste discharge detail and oil record
        /// when those are present.
        /// </summary>
        public CleaningTankAndDischargeBallastDetailViewModel(CleaningTankAndDischargeBallastDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isEditable)
            : base(entity, context, isEditable)
        {
            OnInitialised();
        }
    }
}
