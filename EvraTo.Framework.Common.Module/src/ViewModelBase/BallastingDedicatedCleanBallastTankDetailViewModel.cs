/*
 * Wraps one BallastingDedicatedCleanBallastTankDetail entity for editing and owns four child view
 * models, one for each step detail held on that entity. Construction runs OnInitialised, which
 * registers the waste-type validation, takes one timestamp and builds each child either around the
 * entity's existing detail or as a new blank step. Every child's PropertyChanged is forwarded
 * through ExternalChanges, and the dedicated tank child's start-date callback is forwarded through
 * OnStartDateValueChanged, so whoever holds this view model hears about edits made in any step.
 * SetSave copies the child entities back onto the entity and widens StartDate and EndDate to span
 * all steps. Validate, the dirty check, the logbook dates and Cleanup likewise fan out to
 * whichever children exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class BallastingDedicatedCleanBallastTankDetailViewModel : BaseEntityWrapper<BallastingDedicatedCleanBallastTankDetail>
    {
        /// <summary>
        /// Invoked by TankAction_PropertyChanged whenever any subscribed child raises
        /// PropertyChanged. Cleanup sets it to null so the subscriber is not kept alive by this
        /// view model.
        /// </summary>
        public Action? ExternalChanges;
        /// <summary>
        /// Passed on from the dedicated clean ballast tank child, whose own OnStartDateValueChanged
        /// is wired to RaiseOnStartDateValueChanged. The other three children do not feed it.
        /// Cleanup clears it.
        /// </summary>
        public Action? OnStartDateValueChanged;
        /// <summary>
        /// Captured once in OnInitialised, before any child is built, so every new child that gets
        /// a default start date shares the same timestamp.
        /// </summary>
        private DateTime _currentDate;

        /// <summary>
        /// Backing fields for the four step children, filled by the Initialise methods. They stay
        /// null after Cleanup, and every fan-out method checks them for null first.
        /// </summary>
        private AdditionalBallastCleaningTankViewModel? _additionalBallastWater;
        private CleanBallastTankDetailViewModel? _valvesSeperating;
        private CleanBallastTankDetailViewModel? _cleaning;
        private CleanBallastTankDetailViewModel? _dedicatedCleanBallastTank;
        /// <summary>
        /// Holds only the selected lookup object. The entity keeps just the three WasteType fields
        /// that OnWasteTypeLookupChanged copies out of it.
        /// </summary>
        private Lookup? _wasteTypeLookup;

        /// <summary>
        /// Called by the base wrapper to persist the entity. The entity and token are passed
        /// straight to the vessel environmental management service together with a fixed true flag,
        /// and that service's response is returned as is.
        /// </summary>
        protected override async Task<UpdateResponse<BallastingDedicatedCleanBallastTankDetail>> ExecuteSave(BallastingDedicatedCleanBallastTankDetail entity, CancellationToken token)
        {
            return await VMService.DataService.VesselEnvManService.SaveBallastingDedicatedCleanBallastTankDetail(entity, true, token);
        }
        /// <summary>
        /// Runs every child's validation, not just until the first failure, because &amp;= does not
        /// short-circuit. The user therefore sees errors from all steps at once.
        /// </summary>
        public override bool Validate()
        {
            var isValid = true;

            if (_additionalBallastWater is not null)
            {
                isValid &= _additionalBallastWater.Validate();
            }

            if (_dedicatedCleanBallastTank is not null)
            {
                isValid &= _dedicatedCleanBallastTank.Validate();
            }

            if (_cleaning is not null)
            {
                isValid &= _cleaning.Validate();
            }

            if (_valvesSeperating is not null)
            {
                isValid &= _valvesSeperating.Validate();
            }

            // The single & makes base.Validate() run even when a child has already failed, so this
            // view model's own property errors, such as the waste type rule, are always raised as
            // well.
            return base.Validate() & isValid;
        }

        /// <summary>
        /// The waste type is required only while the entry is new. For an existing entry, a null
        /// lookup gives an empty message, which means no error.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => WasteTypeLookup, () => (IsNew && WasteTypeLookup is null) ? "Type (Code) cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Copies the lookup's fields onto the entity through the property setters, so each copied
        /// value marks the entry dirty and notifies bindings. Description goes to WasteTypeCode,
        /// LongDescription to WasteTypeDescription, and Identifier to WasteTypeCodeId.
        /// </summary>
        private void OnWasteTypeLookupChanged()
        {
            if (WasteTypeLookup is not null)
            {
                WasteTypeCode = WasteTypeLookup.Description;
                WasteTypeDescription = WasteTypeLookup.LongDescription;
                WasteTypeCodeId = WasteTypeLookup.Identifier;
            }
            else
            {
                // Clearing the lookup blanks all three copied fields together, so they never keep
                // the values of an earlier selection.
                WasteTypeCode = null;
                WasteTypeCodeId = null;
                WasteTypeDescription = null;
            }
        }

        /// <summary>
        /// The guard keeps a child that already exists. It is built around the entity's stored
        /// detail when there is one, and otherwise as an empty child. Unlike the other three steps,
        /// a new child here gets no start date.
        /// </summary>
        private void InitialiseAdditionalBallastWater()
        {
            if (_additionalBallastWater is null)
            {
                if (AdditionalBallastWaterDetail is not null)
                {
                    // Assigning through the property rather than the field raises PropertyChanged
                    // for AdditionalBallastWater and fills the field that the subscription check
                    // below reads.
                    AdditionalBallastWater = new AdditionalBallastCleaningTankViewModel(AdditionalBallastWaterDetail, NavigationContext);
                }
                else
                {
                    AdditionalBallastWater = new AdditionalBallastCleaningTankViewModel(NavigationContext);
                }
            }

            if (_additionalBallastWater is not null)
            {
                // Subscription happens here rather than in the property setter, so a child
                // assigned later through AdditionalBallastWater would not forward its changes.
                _additionalBallastWater.PropertyChanged += TankAction_PropertyChanged;
            }
        }

        /// <summary>
        /// Follows the same pattern as InitialiseAdditionalBallastWater. A new child is created
        /// with false as its second argument and gets a default start date.
        /// </summary>
        private void InitialiseValvesSeperating()
        {
            if (_valvesSeperating is null)
            {
                if (ValvesSeperatingDetail is not null)
                {
                    ValvesSeperating = new CleanBallastTankDetailViewModel(ValvesSeperatingDetail, NavigationContext);
                }
                else
                {
                    ValvesSeperating = new CleanBallastTankDetailViewModel(NavigationContext, false);
                    // Builds the default start time with seconds and fractions dropped. For
                    // example, a _currentDate of 14:37:52.123 becomes 14:37:00 on the same day.
                    ValvesSeperating.StartDate = new DateTime(_currentDate.Year, _currentDate.Month, _currentDate.Day, _currentDate.Hour, _currentDate.Minute, 0);
                }
            }

            if (_valvesSeperating is not null)
            {
                _valvesSeperating.PropertyChanged += TankAction_PropertyChanged;
            }
        }

        /// <summary>
        /// Same pattern as InitialiseValvesSeperating, applied to the cleaning step and its
        /// CleaningDetail.
        /// </summary>
        private void InitialiseCleaning()
        {
            if (_cleaning is null)
            {
                if (CleaningDetail is not null)
                {
                    Cleaning = new CleanBallastTankDetailViewModel(CleaningDetail, NavigationContext);
                }
                else
                {
                    Cleaning = new CleanBallastTankDetailViewModel(NavigationContext, false);
                    Cleaning.StartDate = new DateTime(_currentDate.Year, _currentDate.Month, _currentDate.Day, _currentDate.Hour, _currentDate.Minute, 0);
                }
            }

            if (_cleaning is not null)
            {
                _cleaning.PropertyChanged += TankAction_PropertyChanged;
            }
        }

        /// <summary>
        /// The dedicated tank child is the only one whose start-date callback is wired to this view
        /// model. The callback is set in the object initialiser, so it is already in place before
        /// StartDate is assigned on the new child.
        /// </summary>
        private void InitialiseDedicatedCleanBallastTank()
        {
            if (_dedicatedCleanBallastTank is null)
            {
                if (DedicatedCleanBallastTankDetail is not null)
                {
                    DedicatedCleanBallastTank = new CleanBallastTankDetailViewModel(DedicatedCleanBallastTankDetail, NavigationContext)
                    {
                        OnStartDateValueChanged = RaiseOnStartDateValueChanged
                    };
                }
                else
                {
                    DedicatedCleanBallastTank = new CleanBallastTankDetailViewModel(NavigationContext, false)
                    {
                        OnStartDateValueChanged = RaiseOnStartDateValueChanged
                    };
                    // Assigned after the initialiser has set OnStartDateValueChanged, so if the
                    // child fires that callback when its StartDate is set, the call goes on to
                    // this view model's OnStartDateValueChanged.
                    DedicatedCleanBallastTank.StartDate = new DateTime(_currentDate.Year, _currentDate.Month, _currentDate.Day, _currentDate.Hour, _currentDate.Minute, 0);
                }
            }

            if (_dedicatedCleanBallastTank is not null)
            {
                _dedicatedCleanBallastTank.PropertyChanged += TankAction_PropertyChanged;
            }
        }

        /// <summary>
        /// Only forwards the lock date and event to each child that exists. This view model keeps
        /// nothing from the call.
        /// </summary>
        public void SetElectronicLogbookDates(DateTime? electronicLockDate, string validEvent)
        {
            if (_additionalBallastWater is not null)
            {
                _additionalBallastWater.SetElectronicLogbookDates(electronicLockDate, validEvent);
            }

            if (_dedicatedCleanBallastTank is not null)
            {
                _dedicatedCleanBallastTank.SetElectronicLogbookDates(electronicLockDate, validEvent);
            }

            if (_cleaning is not null)
            {
                _cleaning.SetElectronicLogbookDates(electronicLockDate, validEvent);
            }

            if (_valvesSeperating is not null)
            {
                _valvesSeperating.SetElectronicLogbookDates(electronicLockDate, validEvent);
            }
        }

        /// <summary>
        /// Null or empty input leaves the current tank list untouched, so an empty reply cannot
        /// wipe tanks already shown. Non-empty input replaces the list's contents.
        /// </summary>
        public void AddTanks(List<WasteTankDetailsResponse> tankDetails)
        {
            if (Entity is not null && tankDetails is not null && tankDetails.Any())
            {
                // Creates the list on first use. After that, Clear and AddRange reuse the same
                // list instance, so anything already holding a reference to Entity.TankDetails
                // sees the new contents.
                if (Entity.TankDetails is null)
                {
                    Entity.TankDetails = new List<WasteTankDetailsResponse>();
                }

                Entity.TankDetails.Clear();
                Entity.TankDetails.AddRange(tankDetails);
            }
        }

        /// <summary>
        /// Must run before saving so the entity carries the children's current entities and the
        /// overall date span. A child that is null leaves the matching detail on the entity
        /// unchanged.
        /// </summary>
        public void SetSave()
        {
            if (Entity is not null)
            {
                if (_additionalBallastWater is not null)
                {
                    Entity.AdditionalBallastWaterDetail = _additionalBallastWater.Entity;
                }

                if (_cleaning is not null)
                {
                    Entity.CleaningDetail = _cleaning.Entity;
                }

                if (_dedicatedCleanBallastTank is not null)
                {
                    Entity.DedicatedCleanBallastTankDetail = _dedicatedCleanBallastTank.Entity;
                    // DischargeMethod and PortId are taken from the dedicated tank step. They are
                    // written straight to the entity, bypassing this view model's setters, so
                    // these two assignments neither mark dirty nor raise PropertyChanged.
                    Entity.DischargeMethod = _dedicatedCleanBallastTank.DischargeMethod;
                    Entity.PortId = _dedicatedCleanBallastTank.PortId;
                }

                if (_valvesSeperating is not null)
                {
                    Entity.ValvesSeperatingDetail = _valvesSeperating.Entity;
                }
            }
            // Runs even when Entity is null. In that case the StartDate and EndDate setters do
            // nothing.
            SetMinStartDateMaxEndDate();
        }

        private void RaiseExternalChanges()
        {
            if (ExternalChanges is not null)
            {
                ExternalChanges();
            }
        }

        /// <summary>
        /// Reports a change anywhere in the entry. Comparing with == true makes a missing child
        /// count as not dirty instead of making the whole expression null.
        /// </summary>
        public bool IsBallastDirty()
        {
            return IsDirty || _additionalBallastWater?.IsDirty == true
                || _cleaning?.IsDirty == true || _dedicatedCleanBallastTank?.IsDirty == true || _valvesSeperating?.IsDirty == true;
        }

        /// <summary>
        /// Sets StartDate to the earliest child start and EndDate to the latest child end. For
        /// example, additional ballast starting 10:00, cleaning 09:30 and dedicated tank 11:00
        /// gives 09:30. The steps are read in a fixed order: additional ballast, cleaning,
        /// dedicated tank, valves.
        /// </summary>
        private void SetMinStartDateMaxEndDate()
        {
            // The additional ballast step is not compared with anything. When it has dates, they
            // overwrite the current StartDate and EndDate and become the starting point for the
            // steps below. When it has none, the entry's previously stored dates stay in play.
            if (_additionalBallastWater is not null)
            {
                if (_additionalBallastWater.StartDate.HasValue)
                {
                    StartDate = _additionalBallastWater.StartDate.Value;
                }
                if (_additionalBallastWater.EndDate.HasValue)
                {
                    EndDate = _additionalBallastWater.EndDate.Value;
                }
            }

            // For each later step, a start replaces the current one only if it is earlier or the
            // current one is empty, and an end replaces the current one only if it is later or the
            // current one is empty. A step with no date of its own never clears the span.
            if (_cleaning is not null)
            {
                if (_cleaning.StartDate.HasValue)
                {
                    if (StartDate.HasValue && _cleaning.StartDate.Value < StartDate.Value)
                    {
                        StartDate = _cleaning.StartDate;
                    }
                    else if (!StartDate.HasValue)
                    {
                        StartDate = _cleaning.StartDate;
                    }
                }
                if (_cleaning.EndDate.HasValue)
                {
                    if (EndDate.HasValue && _cleaning.EndDate.Value > EndDate.Value)
                    {
                        EndDate = _cleaning.EndDate;
                    }
                    else if (!EndDate.HasValue)
                    {
                        EndDate = _cleaning.EndDate;
                    }
                }
            }

            if (_dedicatedCleanBallastTank is not null)
            {
                if (_dedicatedCleanBallastTank.StartDate.HasValue)
                {
                    if (StartDate.HasValue && _dedicatedCleanBallastTank.StartDate.Value < StartDate.Value)
                    {
                        StartDate = _dedicatedCleanBallastTank.StartDate;
                    }
                    else if (!StartDate.HasValue)
                    {
                        StartDate = _dedicatedCleanBallastTank.StartDate;
                    }
                }
                if (_dedicatedCleanBallastTank.EndDate.HasValue)
                {
                    if (EndDate.HasValue && _dedicatedCleanBallastTank.EndDate.Value > EndDate.Value)
                    {
                        EndDate = _dedicatedCleanBallastTank.EndDate;
                    }
                    else if (!EndDate.HasValue)
                    {
                        EndDate = _dedicatedCleanBallastTank.EndDate;
                    }
                }
            }

            if (_valvesSeperating is not null)
            {
                if (_valvesSeperating.StartDate.HasValue)
                {
                    if (StartDate.HasValue && _valvesSeperating.StartDate.Value < StartDate.Value)
                    {
                        StartDate = _valvesSeperating.StartDate;
                    }
                    else if (!StartDate.HasValue)
                    {
                        StartDate = _valvesSeperating.StartDate;
                    }
                }

                if (_valvesSeperating.EndDate.HasValue)
                {
                    if (EndDate.HasValue && _valvesSeperating.EndDate.Value > EndDate.Value)
                    {
                        EndDate = _valvesSeperating.EndDate;
                    }
                    else if (!EndDate.HasValue)
                    {
                        EndDate = _valvesSeperating.EndDate;
                    }
                }
            }

        }

        /// <summary>
        /// Lets the dedicated tank child's start-date change reach the subscriber. Nothing happens
        /// once Cleanup has cleared the delegate.
        /// </summary>
        private void RaiseOnStartDateValueChanged()
        {
            if (OnStartDateValueChanged is not null)
            {
                OnStartDateValueChanged();
            }
        }

        /// <summary>
        /// Each child is unsubscribed before it is cleaned up and dropped, so a late
        /// PropertyChanged from it cannot call RaiseExternalChanges. base.Cleanup runs last, after
        /// the children are gone.
        /// </summary>
        public override void Cleanup()
        {
            if (_dedicatedCleanBallastTank is not null)
            {
                _dedicatedCleanBallastTank.PropertyChanged -= TankAction_PropertyChanged;
                _dedicatedCleanBallastTank.Cleanup();
                _dedicatedCleanBallastTank = null;
            }

            if (_additionalBallastWater is not null)
            {
                _additionalBallastWater.PropertyChanged -= TankAction_PropertyChanged;
                _additionalBallastWater.Cleanup();
                _additionalBallastWater = null;
            }

            if (_cleaning is not null)
            {
                _cleaning.PropertyChanged -= TankAction_PropertyChanged;
                _cleaning.Cleanup();
                _cleaning = null;
            }

            if (_valvesSeperating is not null)
            {
                _valvesSeperating.PropertyChanged -= TankAction_PropertyChanged;
                _valvesSeperating.Cleanup();
                _valvesSeperating = null;
            }

            ExternalChanges = null;
            OnStartDateValueChanged = null;
            base.Cleanup();
        }

        /// <summary>
        /// Every entity-backed property below follows one pattern. The getter returns the type's
        /// default when there is no entity, and the setter does nothing then. When the value
        /// differs, the setter writes it and calls AddConditionalIsDirty. PropertyChanged is raised
        /// even when the value is unchanged.
        /// </summary>
        public string? DischargeId
        {
            get => Entity is not null ? Entity.DischargeId : default;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.DischargeId, value))
                    {
                        Entity.DischargeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DischargeId);
                }
            }
        }

        public string? VesselId
        {
            get => Entity is not null ? Entity.VesselId : default;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// SetSave overwrites this with the dedicated tank child's value whenever that child
        /// exists.
        /// </summary>
        public DischargeMethod DischargeMethod
        {
            get => Entity is not null ? Entity.DischargeMethod : default;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.DischargeMethod, value))
                    {
                        Entity.DischargeMethod = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DischargeMethod);
                }
            }
        }

        /// <summary>
        /// Besides direct edits, SetMinStartDateMaxEndDate writes this through the setter, so
        /// recomputing the span can mark the entry dirty.
        /// </summary>
        public DateTime? StartDate
        {
            get => Entity is not null ? Entity.StartDate : default;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        /// <summary>
        /// Written the same way as StartDate by SetMinStartDateMaxEndDate, holding the latest end
        /// among the steps.
        /// </summary>
        public DateTime? EndDate
        {
            get => Entity is not null ? Entity.EndDate : default;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        /// <summary>
        /// Normally filled from WasteTypeLookup.Identifier by OnWasteTypeLookupChanged rather than
        /// edited directly.
        /// </summary>
        public string? WasteTypeCodeId
        {
            get => Entity is not null ? Entity.WasteTypeCodeId : default;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.WasteTypeCodeId, value))
                    {
                        Entity.WasteTypeCodeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WasteTypeCodeId);
                }
            }
        }

        public string? WasteTypeCode
        {
            get => Entity is not null ? Entity.WasteTypeCode : default;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.WasteTypeCode, value))
                    {
                        Entity.WasteTypeCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WasteTypeCode);
                }
            }
        }

        public string? WasteTypeDescription
        {
            get => Entity is not null ? Entity.WasteTypeDescription : default;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.WasteTypeDescription, value))
                    {
                        Entity.WasteTypeDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WasteTypeDescription);
                }
            }
        }

        public string? WasteTypeSubItemId
        {
            get => Entity is not null ? Entity.WasteTypeSubItemId : default;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.WasteTypeSubItemId, value))
                    {
                        Entity.WasteTypeSubItemId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WasteTypeSubItemId);
                }
            }
        }

        public string? WasteTypeSubItemCode
        {
            get => Entity is not null ? Entity.WasteTypeSubItemCode : default;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.WasteTypeSubItemCode, value))
                    {
                        Entity.WasteTypeSubItemCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WasteTypeSubItemCode);
                }
            }
        }

        public string? WasteTypeSubItemDescription
        {
            get => Entity is not null ? Entity.WasteTypeSubItemDescription : default;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.WasteTypeSubItemDescription, value))
                    {

                        Entity.WasteTypeSubItemDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WasteTypeSubItemDescription);
                }
            }
        }
        public string? Remark
        {
            get => Entity is not null ? Entity.Remark : default;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.Remark, value))
                    {

                        Entity.Remark = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Remark);
                }
            }
        }

        /// <summary>
        /// Read once by InitialiseDedicatedCleanBallastTank to choose between wrapping this detail
        /// and creating a new step. SetSave later writes the child's entity back to the entity
        /// field directly, not through this setter.
        /// </summary>
        public CleanBallastTankDetail? DedicatedCleanBallastTankDetail
        {
            get => Entity is not null ? Entity.DedicatedCleanBallastTankDetail : default;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.DedicatedCleanBallastTankDetail, value))
                    {

                        Entity.DedicatedCleanBallastTankDetail = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DedicatedCleanBallastTankDetail);
                }
            }
        }

        /// <summary>
        /// Read by InitialiseCleaning to decide whether to wrap an existing detail. SetSave
        /// refreshes the entity field from the cleaning child.
        /// </summary>
        public CleanBallastTankDetail? CleaningDetail
        {
            get => Entity is not null ? Entity.CleaningDetail : default;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.CleaningDetail, value))
                    {

                        Entity.CleaningDetail = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CleaningDetail);
                }
            }
        }

        /// <summary>
        /// Read by InitialiseValvesSeperating to decide whether to wrap an existing detail. SetSave
        /// refreshes the entity field from the valves child.
        /// </summary>
        public CleanBallastTankDetail? ValvesSeperatingDetail
        {
            get => Entity is not null ? Entity.ValvesSeperatingDetail : default;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.ValvesSeperatingDetail, value))
                    {

                        Entity.ValvesSeperatingDetail = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ValvesSeperatingDetail);
                }
            }
        }

        /// <summary>
        /// Read by InitialiseAdditionalBallastWater to decide whether to wrap an existing detail.
        /// SetSave refreshes the entity field from the additional ballast child.
        /// </summary>
        public CleanBallastTankDetail? AdditionalBallastWaterDetail
        {
            get => Entity is not null ? Entity.AdditionalBallastWaterDetail : default;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.AdditionalBallastWaterDetail, value))
                    {
                        Entity.AdditionalBallastWaterDetail = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AdditionalBallastWaterDetail);
                }
            }
        }

        /// <summary>
        /// Without an entity this reads as false, because that is the default for bool.
        /// </summary>
        public bool IsDeleted
        {
            get => Entity is not null ? Entity.IsDeleted : default;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public DischargeType? DischargeType
        {
            get => Entity is not null ? Entity.DischargeType : default;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.DischargeType, value))
                    {
                        Entity.DischargeType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DischargeType);
                }
            }
        }

        public string? EnrId
        {
            get => Entity is not null ? Entity.EnrId : default;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.EnrId, value))
                    {
                        Entity.EnrId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EnrId);
                }
            }
        }

        /// <summary>
        /// SetSave overwrites this with the dedicated tank child's PortId whenever that child
        /// exists.
        /// </summary>
        public string? PortId
        {
            get => Entity is not null ? Entity.PortId : default;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PortId);
                }
            }
        }


        /// <summary>
        /// Validations are registered first. The timestamp is taken before the children are built
        /// because three of the Initialise methods read _currentDate for default start dates.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
            _currentDate = DateTime.Now;
            InitialiseAdditionalBallastWater();
            InitialiseValvesSeperating();
            InitialiseCleaning();
            InitialiseDedicatedCleanBallastTank();
        }

        /// <summary>
        /// The setter only stores the child and notifies. It neither subscribes to the child's
        /// PropertyChanged nor updates the entity's detail, which waits for SetSave.
        /// </summary>
        public CleanBallastTankDetailViewModel? DedicatedCleanBallastTank
        {
            get { return _dedicatedCleanBallastTank; }
            set
            {
                _dedicatedCleanBallastTank = value;
                RaisePropertyChanged(() => DedicatedCleanBallastTank);
            }
        }

        public AdditionalBallastCleaningTankViewModel? AdditionalBallastWater
        {
            get { return _additionalBallastWater; }
            set
            {
                _additionalBallastWater = value;
                RaisePropertyChanged(() => AdditionalBallastWater);
            }
        }

        public CleanBallastTankDetailViewModel? ValvesSeperating
        {
            get { return _valvesSeperating; }
            set
            {
                _valvesSeperating = value;
                RaisePropertyChanged(() => ValvesSeperating);
            }
        }

        public CleanBallastTankDetailViewModel? Cleaning
        {
            get { return _cleaning; }
            set
            {
                _cleaning = value;
                RaisePropertyChanged(() => Cleaning);
            }
        }

        /// <summary>
        /// Setting this always notifies and then re-copies the three WasteType fields, even if the
        /// same lookup is assigned again.
        /// </summary>
        public Lookup? WasteTypeLookup
        {
            get { return _wasteTypeLookup; }
            set
            {
                _wasteTypeLookup = value;
                RaisePropertyChanged(() => WasteTypeLookup);
                OnWasteTypeLookupChanged();
            }
        }

        /// <summary>
        /// A change in any step is passed on to the owner of the entry.
        /// </summary>
        private void TankAction_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Ignores which child and which property changed. Any change in any step is reported
            // the same way.
            RaiseExternalChanges();
        }

        /// <summary>
        /// Starts from a fresh, empty entity. Because the entity has no step details, OnInitialised
        /// builds four new children, three of them stamped with the current minute.
        /// </summary>
        public BallastingDedicatedCleanBallastTankDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new BallastingDedicatedCleanBallastTankDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity. Any step detail already on it is wrapped by a child instead of
        /// being replaced.
        /// </summary>
        public BallastingDedicatedCleanBallastTankDetailViewModel(BallastingDedicatedCleanBallastTankDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
            // Runs after the base constructor, so Entity is already set when the Initialise
            // methods read the detail properties.
            OnInitialised();
        }
    }
}
