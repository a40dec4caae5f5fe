/*
 * Wraps an InternalWasteDischarge entity for a WPF view. Tank, port, date and position fields are
 * bindable properties that write through to the entity, mark it dirty and raise change
 * notifications. The quantities the user types live in separate nullable view-side fields, which
 * OnInitialised seeds from the entity's non-nullable tank quantities, and lambda rules registered
 * with AddPropertyValidation check them. OnInitialised registers the AddValidation rules;
 * AddCleaningValidation, AddDirtyBallastValidation and AddValidationForInternalTransfer then swap
 * parts of that set for other modes. Changing IsTankCleaned clears most entered data and
 * revalidates, and the date setters keep split date and time views in step with the entity's
 * FromDate and ToDate.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using GalaSoft.MvvmLight.CommandWpf;
    using EvraTo.Contracts.Custom.EnvironmentalManagement;
    using EvraTo.DataServices.Shared.Constants;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
    using System;
    using System.Linq.Expressions;

    public partial class InternalWasteDischargeViewModel : BaseEntityWrapper<InternalWasteDischarge>
    {
        /// <summary>
        /// Delegate slot set by the owner and null by default; Cleanup resets it to null along with
        /// the selected tanks and the port lookup.
        /// </summary>
        public Func<bool> ValidateToDetails = null;

        /// <summary>
        /// Delegate slot supplied by the owner and null by default; Cleanup does not reset it.
        /// </summary>
        public Func<bool> AllowToTankDuplicate = null;

        /// <summary>
        /// Invoked by OnEalIdMethodAppliedChanged after IsChemicalTypeVisible has been re-raised,
        /// so a handler that reads that property sees the new value; when left null, method changes
        /// are not reported outward.
        /// </summary>
        public Action MethodAppliedChanged = null;

        /// <summary>
        /// Invoked by OnIsTankCleanedChanged after all its fields are cleared and before Validate,
        /// so anything the handler sets is included in that validation pass.
        /// </summary>
        public Action TankCleanedChanged = null;
        
        /// <summary>
        /// Tank picked in cleaning mode; the SelectedCleaningTank setter copies its name, type id
        /// and capacity onto this view model through OnSelectedCleaningTank.
        /// </summary>
        private BallastTankDetailResponseViewModel _selectedCleaningTank;

        /// <summary>
        /// Port lookup built by BindLookups; selections come back through
        /// PortLookupControlOnSelectedItemChanged, and Cleanup calls its Cleanup before releasing
        /// it.
        /// </summary>
        private PortLookupControlViewModel _portLookupControl;

        /// <summary>
        /// Start value that the date and time pickers reach through StartOnlyDate and
        /// StartOnlyTime. The StartDateTime setter copies each value into the entity's FromDate,
        /// but setting FromDate directly leaves this field as it was.
        /// </summary>
        private DateTime? _startDateTime;

        /// <summary>
        /// Nullable view-side quantities, kept apart from the entity's non-nullable tank
        /// quantities; null means not entered, and their setters neither write to the entity nor
        /// mark it dirty.
        /// </summary>
        private decimal? _fromInitialQty;
        private decimal? _fromFinalQty;
        private decimal? _toInitialQty;
        private decimal? _toFinalQty;
        /// <summary>
        /// Derived values filled by CalculateFromDischargeQuantity and
        /// CalculateToDischargeQuantity; null when an input is missing or the difference would be
        /// negative.
        /// </summary>
        private decimal? _fromDischargeQty;
        private decimal? _toDischargeQty;

        /// <summary>
        /// Tank selections held for the view; Cleanup releases all three.
        /// </summary>
        private VesDischargeTankDetail _selectedFromTank;
        private VesDischargeTankDetail _selectedToTank;
        private VesDischargeTankDetail _selectedTank;
        
        /// <summary>
        /// Entity-backed start date. Without an entity the setter returns before raising anything;
        /// otherwise the notification is raised even for an unchanged value, while the dirty mark
        /// and OnFromDateChanged run only on a real change.
        /// </summary>
        public DateTime? FromDate
        {
            get { return Entity?.FromDate; }
            set
            {
                if (Entity == null) return;
                if (Entity.FromDate != value)
                {
                    Entity.FromDate = value;
                    AddConditionalIsDirty();
                    OnFromDateChanged();
                }

                RaisePropertyChanged(() => FromDate);
            }
        }

        /// <summary>
        /// Same write-through pattern as FromDate; a real change runs OnToDateChanged so the split
        /// end date and time views refresh.
        /// </summary>
        public DateTime? ToDate
        {
            get { return Entity?.ToDate; }
            set
            {
                if (Entity == null) return;
                if (Entity.ToDate != value)
                {
                    Entity.ToDate = value;
                    AddConditionalIsDirty();
                    OnToDateChanged();
                }

                RaisePropertyChanged(() => ToDate);
            }
        }

        /// <summary>
        /// The eight coordinate properties below share one pattern: they read and write the entity
        /// directly, do nothing at all without an entity, mark dirty only on a real change and
        /// raise their own notification on every set. Their ranges are checked only by the rules
        /// AddLatLongValidations registers.
        /// </summary>
        public decimal? EndLatDegree
        {
            get { return Entity?.EndLatDegree; }
            set
            {
                if (Entity == null) return;
                if (Entity.EndLatDegree != value)
                {
                    Entity.EndLatDegree = value;
                    AddConditionalIsDirty();         
                }

                RaisePropertyChanged(() => EndLatDegree);
            }
        }

        public decimal? EndLatMin
        {
            get { return Entity?.EndLatMin; }
            set
            {
                if (Entity == null) return;
                if (Entity.EndLatMin != value)
                {
                    Entity.EndLatMin = value;
                    AddConditionalIsDirty();                    
                }

                RaisePropertyChanged(() => EndLatMin);
            }
        }

        public decimal? StartLongMin
        {
            get { return Entity?.StartLongMin; }
            set
            {
                if (Entity == null) return;
                if (Entity.StartLongMin != value)
                {
                    Entity.StartLongMin = value;
                    AddConditionalIsDirty();                    
                }

                RaisePropertyChanged(() => StartLongMin);
            }
        }

        public decimal? EndLongDegree
        {
            get { return Entity?.EndLongDegree; }
            set
            {
                if (Entity == null) return;
                if (Entity.EndLongDegree != value)
                {
                    Entity.EndLongDegree = value;
                    AddConditionalIsDirty();                    
                }

                RaisePropertyChanged(() => EndLongDegree);
            }
        }

        public decimal? EndLongMin
        {
            get { return Entity?.EndLongMin; }
            set
            {
                if (Entity == null) return;
                if (Entity.EndLongMin != value)
                {
                    Entity.EndLongMin = value;
                    AddConditionalIsDirty();                    
                }

                RaisePropertyChanged(() => EndLongMin);
            }
        }

        public decimal? StartLongDegree
        {
            get { return Entity?.StartLongDegree; }
            set
            {
                if (Entity == null) return;
                if (Entity.StartLongDegree != value)
                {
                    Entity.StartLongDegree = value;
                    AddConditionalIsDirty();                    
                }

                RaisePropertyChanged(() => StartLongDegree);
            }
        }

        public decimal? StartLatMin
        {
            get { return Entity?.StartLatMin; }
            set
            {
                if (Entity == null) return;
                if (Entity.StartLatMin != value)
                {
                    Entity.StartLatMin=value;
                    AddConditionalIsDirty();                    
                }

                RaisePropertyChanged(() => StartLatMin);
            }
        }

        public decimal? StartLatDegree
        {
            get { return Entity?.StartLatDegree; }
            set
            {
                if (Entity == null) return;
                if (Entity.StartLatDegree != value)
                {
                    Entity.StartLatDegree=value;
                    AddConditionalIsDirty();                    
                }

                RaisePropertyChanged(() => StartLatDegree);
            }
        }
        
        /// <summary>
        /// Switching the tank-cleaned state wipes every port, position, date, method and from-tank
        /// field. Values entered under the other mode therefore cannot survive into the saved
        /// record. Validate runs last, so errors reflect the cleared state and anything the
        /// TankCleanedChanged callback changed.
        /// </summary>
        private void OnIsTankCleanedChanged()
        {
            PortLookupControl.SelectedItem = null;
            EndLatDegree = null;
            EndLatIndicator = null;
            BerthName = null;
            ChemicalType = null;
            EalIdMethodApplied = null;
            EndLatMin = null;
            EndLongDegree = null;
            EndLongIndicator = null;
            EndLongMin = null;
            // StartDateTime = null also clears FromDate through its setter, so the FromDate = null
            // a few lines below finds nothing left to change and only re-raises FromDate.
            StartDateTime = null;
            // The backing field is cleared directly, so the date-changed handlers do not run. The
            // four date/time parts are raised explicitly just below instead.
            _selectedEndDate = null;
            FromDate = null;
            // If ToDate held a value, OnToDateChanged runs here, but _selectedEndDate is already
            // null and EndOnlyDate is now null too, so that handler skips the date notifications.
            ToDate = null;
            RaisePropertyChanged(() => StartOnlyDate);
            RaisePropertyChanged(() => StartOnlyTime);
            RaisePropertyChanged(() => EndOnlyDate);
            RaisePropertyChanged(() => EndOnlyTime);
            // FromInitialQty, FromTank, TankTypeId and the to-side ids and quantities are not part
            // of this reset, so they keep whatever was entered.
            FromFinalQty = null;
            FromTankId = null;
            // EalIdMethodApplied was cleared above, so if it held a value, IsChemicalTypeVisible
            // has already been re-raised and MethodAppliedChanged called before this line.
            MethodApplied = null;
            StartLatDegree = null;
            StartLatIndicator = null;
            StartLatMin = null;
            StartLongDegree = null;
            StartLongIndicator = null;
            StartLongMin = null;
            if (TankCleanedChanged != null)
            {
                TankCleanedChanged();
            }
            // IsTankCleaned already returns the new value here, because its setter writes the
            // entity before calling this method, so the IsTankCleaned-gated rules judge the new
            // mode.
            Validate();
        }

        private void OnEalIdMethodAppliedChanged()
        {
            // IsChemicalTypeVisible is computed from EalIdMethodApplied and has no setter, so it
            // has to be raised by hand whenever the method changes; ChemicalType itself is left as
            // it is.
            RaisePropertyChanged(() => IsChemicalTypeVisible);
            if (MethodAppliedChanged != null)
            {
                MethodAppliedChanged();
            }
        }

        /// <summary>
        /// The stored end date is refreshed only when the date part differs. The time parts are
        /// raised every time, because a time-only change leaves the date equal.
        /// </summary>
        private void OnToDateChanged()
        {
            // _selectedEndDate holds the last end date announced. For example, once a date is
            // stored, moving ToDate from 10:00 to 14:00 on the same day leaves EndOnlyDate equal
            // to it, so only the two time notifications fire.
            if (_selectedEndDate != EndOnlyDate || EndOnlyDate != _selectedEndDate)
            {
                _selectedEndDate = EndOnlyDate;
                RaisePropertyChanged(() => StartOnlyDate);
                RaisePropertyChanged(() => EndOnlyDate);
            }
            RaisePropertyChanged(() => StartOnlyTime);
            RaisePropertyChanged(() => EndOnlyTime);
        }

        /// <summary>
        /// This mirrors OnToDateChanged but compares against StartDateTime, the start the pickers set,
        /// which its setter writes to FromDate before this runs.
        /// </summary>
        private void OnFromDateChanged()
        {
            // The FromDate setter only calls this when the entity's start actually moves, so
            // setting StartDateTime to the value FromDate already holds skips this handler
            // entirely.
            if (_selectedStartDate != StartDateTime || StartDateTime != _selectedStartDate)
            {
                _selectedStartDate = StartDateTime;
                RaisePropertyChanged(() => StartOnlyDate);
                RaisePropertyChanged(() => EndOnlyDate);
            }
            RaisePropertyChanged(() => StartOnlyTime);
            RaisePropertyChanged(() => EndOnlyTime);
        }

        /// <summary>
        /// Runs only when the SelectedCleaningTank setter's Set call reports a change.
        /// </summary>
        private void OnSelectedCleaningTank()
        {
            // Clearing the selection writes null to FromTank and TankTypeId. This method never
            // sets FromTankId, so the capacity rules, which need a non-blank FromTankId, stay
            // silent until that id is assigned. Example: with a tank of capacity 500 and a
            // FromTankId set, a FromFinalQty of 600 fails the capacity rule.
            FromTank = SelectedCleaningTank?.TankName;
            TankTypeId = SelectedCleaningTank?.TankTypeId;
            // When no cleaning tank is selected, or it has no capacity, the capacity check falls
            // back to 999999.000. This keeps the "greater than capacity" rule from rejecting every
            // quantity.
            FromTankCapacity = SelectedCleaningTank?.TankCapacity ?? 999999.000m;
            // FromFinalQty is re-raised so its validation reruns against the new capacity.
            RaisePropertyChanged(() => FromFinalQty);
        }

        #region ViewModels

        /// <summary>
        /// Replaced by BindLookups during initialisation and set to null by Cleanup; the
        /// parameterless constructor leaves it null.
        /// </summary>
        public PortLookupControlViewModel PortLookupControl
        {
            get { return _portLookupControl; }
            set { Set(ref _portLookupControl, value); RaisePropertyChanged(() => PortLookupControl); }
        }

        /// <summary>
        /// Last date values announced by OnToDateChanged and OnFromDateChanged; OnInitialised seeds
        /// the end one from the entity's full ToDate, and OnIsTankCleanedChanged clears it.
        /// </summary>
        private DateTime? _selectedEndDate;
        private DateTime? _selectedStartDate;

        /// <summary>
        /// Chosen discharge method; only DischargeMethod.Overboard switches on the coordinate rules
        /// registered by AddLatLongValidations.
        /// </summary>
        private EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeMethod _dischargeMethod;
        /// <summary>
        /// Bound used by the cleaning start date and time rules; a start on an earlier day, or on
        /// the same day at or before its time of day, is rejected.
        /// </summary>
        private DateTime? _maxValidDate;
        private int myVar;
        /// <summary>
        /// While true, every rule registered by AddValidation returns null.
        /// </summary>
        private bool _isForCleaning;
        /// <summary>
        /// Upper limits for the from-side and to-side capacity rules; both are 0 until assigned,
        /// and in this class only OnSelectedCleaningTank sets the from limit.
        /// </summary>
        private decimal _fromTankCapacity;
        private decimal _toTankCapacity;
        
        #endregion

        /// <summary>
        /// Wraps an existing entity, so OnInitialised seeds the bound quantities, the start date
        /// and the preselected port from its stored values.
        /// </summary>
        public InternalWasteDischargeViewModel(InternalWasteDischarge entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Starts from a fresh InternalWasteDischarge; if its tank quantities are zero,
        /// FromInitialQty and ToInitialQty stay blank after OnInitialised.
        /// </summary>
        public InternalWasteDischargeViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new InternalWasteDischarge(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Does not call OnInitialised, so no port lookup is built, no validation rule is
        /// registered and _isInitialise stays false.
        /// </summary>
        public InternalWasteDischargeViewModel()
        {
        }
        
        /// <summary>
        /// Order matters here. Lookups and the start date are set up before validations are added,
        /// and _isInitialise is set last. This lets CalculateToTankFinalQty tell loading apart from
        /// user edits.
        /// </summary>
        private void OnInitialised()
        {
            RaisePropertyChanged(() => IsChemicalTypeVisible);
            BindLookups();
            // Start-date validation looks back at most 6 months.
            MonthsBackCountForStartDateValidation = 6;
            // This assigns FromDate its own current value through the StartDateTime setter; the
            // FromDate setter sees no change, so nothing is marked dirty and OnFromDateChanged
            // does not run.
            StartDateTime = Entity?.FromDate;
            // The full ToDate, time included, is stored straight into the field, so no change
            // handler runs during load.
            _selectedEndDate = Entity?.ToDate;
            // A zero entity quantity is treated as "not entered", so the bound initial field stays
            // blank instead of showing 0. The final quantity is always copied, even when it is
            // zero.
            if (FromTankInitialQty != decimal.Zero)
            {
                FromInitialQty = FromTankInitialQty;
            }

            // Example: an entity with FromTankInitialQty 0 and FromTankFinalQty 0 loads with
            // initial blank and final 0, and while IsForCleaning is false the default rules report
            // the blank initial as required.
            FromFinalQty = FromTankFinalQty;

            // ToFinalQty is not seeded here; in this class only CalculateToTankFinalQty assigns
            // it.
            if (ToTankInitialQty != decimal.Zero)
            {
                ToInitialQty = ToTankInitialQty;
            }

            AddValidation();
            _isInitialise = true;
        }

        /// <summary>
        /// Returns only the date part of ToDate, but the setter hands its value straight to ToDate,
        /// so the time carried by the incoming value replaces the stored time.
        /// </summary>
        public DateTime? EndOnlyDate
        {
            get { return ToDate?.Date; }
            set { ToDate = value; }
        }

        /// <summary>
        /// Returns only the date part of StartDateTime; the setter goes through StartDateTime,
        /// which also writes the entity's FromDate.
        /// </summary>
        public DateTime? StartOnlyDate
        {
            get { return StartDateTime?.Date; }
            set { StartDateTime = value; }
        }

        /// <summary>
        /// Entity-backed, non-nullable quantity that returns 0 without an entity, the same value
        /// OnInitialised treats as not entered; with no entity a write does nothing, not even a
        /// notification.
        /// </summary>
        public decimal FromTankInitialQty
        {
            get { return Entity != null ? Entity.FromTankInitialQty : 0; }
            set
            {
                if (Entity == null) return;
                if (Entity.FromTankInitialQty != value)
                {
                    Entity.FromTankInitialQty = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => FromTankInitialQty);
            }
        }

        /// <summary>
        /// Same pattern as FromTankInitialQty; OnInitialised copies it into FromFinalQty even when
        /// it is 0.
        /// </summary>
        public decimal FromTankFinalQty
        {
            get { return Entity != null ? Entity.FromTankFinalQty : 0; }
            set
            {
                if (Entity == null) return;
                if (Entity.FromTankFinalQty != value)
                {
                    Entity.FromTankFinalQty = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => FromTankFinalQty);
            }
        }


        /// <summary>
        /// Same pattern; OnInitialised copies it into ToInitialQty only when it is non-zero.
        /// </summary>
        public decimal ToTankInitialQty
        {
            get { return Entity != null ? Entity.ToTankInitialQty : 0; }
            set
            {
                if (Entity == null) return;
                if (Entity.ToTankInitialQty != value)
                {
                    Entity.ToTankInitialQty = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ToTankInitialQty);
            }
        }

        /// <summary>
        /// Written by CalculateToTankFinalQty together with ToFinalQty, and set to 0 there when,
        /// after initialisation, no valid total can be computed.
        /// </summary>
        public decimal ToTankFinalQty
        {
            get { return Entity != null ? Entity.ToTankFinalQty : 0; }
            set
            {
                if (Entity == null) return;
                if (Entity.ToTankFinalQty != value)
                {
                    Entity.ToTankFinalQty = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ToTankFinalQty);
            }
        }

        /// <summary>
        /// True only when EalIdMethodApplied is non-blank and equals the key value GetKeyValue
        /// returns for MethodApplied.Chemical; the string comparison is ordinal and case-sensitive.
        /// </summary>
        public bool IsChemicalTypeVisible
        {
            get
            {
                return !string.IsNullOrWhiteSpace(EalIdMethodApplied) && EalIdMethodApplied == EvraTo.DataServices.Shared.Enumerations.Vessel.MethodApplied.Chemical.GetKeyValue();
            }
        }

        /// <summary>
        /// False until OnInitialised finishes; CalculateToTankFinalQty branches on it.
        /// </summary>
        private bool _isInitialise;

        /// <summary>
        /// From and to tank ids validate against each other for the "cannot be same" rule. Changing
        /// one therefore re-raises the other.
        /// </summary>
        private void OnFromTankIdChanged()
        {
            RaisePropertyChanged(() => ToTankId);
            
        }

        private void OnToTankIdChanged()
        {
            RaisePropertyChanged(() => FromTankId);
        }

        private void BindLookups()
        {
            // A preselected port is built from the entity only when PortId is non-blank; PortName
            // is passed as stored, even when it is null.
            var selectedPort = !string.IsNullOrWhiteSpace(PortId) ? new PortLookupWrapper(new EvraTo.DataServices.Shared.Contracts.Common.PortDetail() { PortIdentifier = PortId, PortName = PortName }) : null;
            // The callback passed here is the path by which later selections reach PortId and
            // PortName.
            PortLookupControl = new PortLookupControlViewModel(NavigationContext, selectedPort, null, PortLookupControlOnSelectedItemChanged);
        }

        /// <summary>
        /// A port with a blank identifier is ignored, and the previous PortId and PortName are
        /// kept. Only a null selection clears them.
        /// </summary>
        private void PortLookupControlOnSelectedItemChanged(PortLookupWrapper port)
        {
            // A wrapper whose Entity is null is handled like no selection and clears both PortId
            // and PortName.
            if (port != null && port.Entity != null)
            {
                if (!string.IsNullOrWhiteSpace(port.Entity.PortIdentifier))
                {
                    PortId = port.Entity.PortIdentifier;
                    PortName = port.Entity.PortName;
                }
                else
                {
                    return;
                }
            }
            else
            {
                PortId = null;
                PortName = null;

                return;
            }
        }

        /// <summary>
        /// Drops the rules for the six quantity and tank-id properties; the date, time and position
        /// rules added by AddCleaningValidation stay registered.
        /// </summary>
        public void RemoveValidation()
        {
            RemovePropertyValidation(() => FromInitialQty);

            RemovePropertyValidation(() => FromFinalQty);

            RemovePropertyValidation(() => ToInitialQty);

            RemovePropertyValidation(() => FromTankId);

            RemovePropertyValidation(() => ToFinalQty);

            RemovePropertyValidation(() => ToTankId);
        }

        /// <summary>
        /// These are the default rules. Every check is skipped in cleaning mode. The to-side checks
        /// apply only when IsToDetailNeedToValidate is true.
        /// </summary>
        public void AddValidation()
        {
            // Each lambda returns the first message whose condition holds, or null. In C#,
            // ordering comparisons against a null quantity are false, so, for example, a blank
            // FromFinalQty never trips the ordering check in this rule.
            AddPropertyValidation(() => FromInitialQty, () =>
            {
                if (!IsForCleaning && FromInitialQty == null)
                {
                    return "Required quantity cannot be blank.";
                }
                // The capacity check runs only once a tank is chosen, because the capacity belongs
                // to the selected tank.
                if (!IsForCleaning && !string.IsNullOrWhiteSpace(FromTankId) && FromInitialQty > FromTankCapacity)
                {
                    return string.Format("Quantity required cannot be greater than {0}", FromTankCapacity);
                }
                // Example: initial 30 with final 50 gives this message, and FromFinalQty's rule
                // reports the mirror message for the same pair.
                if (!IsForCleaning && FromInitialQty < FromFinalQty)
                {
                    return "Initial quantity cannot be less than final quantity.";
                }
                return null;
            });

            AddPropertyValidation(() => FromFinalQty, () =>
            {
                if (!IsForCleaning && FromFinalQty == null)
                {
                    return "Required quantity cannot be blank.";
                }
                if (!IsForCleaning && !string.IsNullOrWhiteSpace(FromTankId) && FromFinalQty > FromTankCapacity)
                {
                    return string.Format("Quantity required cannot be greater than {0}", FromTankCapacity);
                }
                if (!IsForCleaning && FromFinalQty > FromInitialQty)
                {
                    return "Final quantity cannot be more than initial quantity.";
                }
                return null;
            });

            // A blank to-initial is rejected, but the order of to-side initial and final is not
            // checked.
            AddPropertyValidation(() => ToInitialQty, () =>
            {
                if (!IsForCleaning && IsToDetailNeedToValidate)
                {
                    if (ToInitialQty == null)
                    {
                        return "Required quantity cannot be blank.";
                    }
                    if (!string.IsNullOrWhiteSpace(ToTankId) && ToInitialQty > ToTankCapacity)
                    {
                        return string.Format("Quantity required cannot be greater than {0}", ToTankCapacity);
                    }
                }
                return null;
            });

            // A blank to-final passes, because only the capacity limit is checked.
            AddPropertyValidation(() => ToFinalQty, () =>
            {
                if (!IsForCleaning && IsToDetailNeedToValidate)
                {
                    if (ToFinalQty != null && !string.IsNullOrWhiteSpace(ToTankId) && ToFinalQty > ToTankCapacity)
                    {
                        return string.Format("Quantity required cannot be greater than {0}", ToTankCapacity);
                    }
                }
                return null;
            });

            // When both ids are null, the blank check fires first, so two empty tanks never show
            // the same-tank message.
            AddPropertyValidation(() => FromTankId, () =>
            {
                if (!IsForCleaning && string.IsNullOrWhiteSpace(FromTankId))
                {
                    return "From tank cannot be blank";
                }
                // The same tank on both sides is rejected unless the duplicate-tank flag allows
                // it.
                if (!IsForCleaning && FromTankId == ToTankId && IsToDetailNeedToValidate && !IsToTankDetailAllowedDuplicate)
                {
                    return "From tank and to tank cannot be same";
                }
                return null;
            });

            // Example: with both ids equal, IsToDetailNeedToValidate true and duplicates not
            // allowed, both this rule and the FromTankId rule report the clash.
            AddPropertyValidation(() => ToTankId, () =>
            {
                if (!IsForCleaning && IsToDetailNeedToValidate)
                {
                    if (string.IsNullOrWhiteSpace(ToTankId))
                    {
                        return "To tank cannot be blank";
                    }
                    else if (ToTankId == FromTankId && !IsToTankDetailAllowedDuplicate)
                    {
                        return "To tank and from tank cannot be same";
                    }
                }
                return null;
            });
        }

        /// <summary>
        /// In cleaning mode, the from-side rules are replaced with ones gated on IsTankCleaned.
        /// Initial-versus-final ordering is not checked here. Date, time and position rules are
        /// also added.
        /// </summary>
        public void AddCleaningValidation()
        {
            // Only the from-final and from-tank rules are swapped. The default rules still in
            // place for FromInitialQty and the to-side fields are gated on !IsForCleaning, so they
            // report errors only while IsForCleaning is false.
            RemovePropertyValidation(() => FromFinalQty);

            RemovePropertyValidation(() => FromTankId);

            // Without a cleaned tank the from-side quantity may be left blank; with one, only
            // presence and capacity are checked.
            AddPropertyValidation(() => FromFinalQty, () =>
            {
                if (IsTankCleaned && FromFinalQty == null)
                {
                    return "Required quantity cannot be blank.";
                }
                if (IsTankCleaned && !string.IsNullOrWhiteSpace(FromTankId) && FromFinalQty > FromTankCapacity)
                {
                    return string.Format("Quantity required cannot be greater than {0}", FromTankCapacity);
                }
                return null;
            });

            AddPropertyValidation(() => FromTankId, () =>
            {
                if (IsTankCleaned && string.IsNullOrWhiteSpace(FromTankId))
                {
                    return "From tank cannot be blank";
                }
                return null;
            });

            AddLatLongValidations();            

            // StartOnlyDate.Value further down is read only when IsTankCleaned is true, and in
            // that case a null start has already returned from the first check.
            AddPropertyValidation(() => StartOnlyDate, () =>
            {
                if (IsTankCleaned && !StartOnlyDate.HasValue)
                {
                    return "Start date cannot be blank.";
                }
                // The start must fall after MaxValidDate; a start on an earlier day is rejected
                // here.
                if (IsTankCleaned && MaxValidDate.HasValue && MaxValidDate.Value.Date > StartOnlyDate.Value.Date)
                {
                    return string.Format("Date & Time cannot be less than equal to {0} date {1}", "Ballasting Start", MaxValidDate.Value.ToLongDateString());
                }
                // Compares date parts only; the order of times is left to the StartOnlyTime and
                // EndOnlyTime rules.
                if (IsTankCleaned && EndOnlyDate.HasValue && StartOnlyDate.Value.Date > EndOnlyDate.Value.Date)
                {
                    return "Start date cannot be greater than end date.";
                }
                return null;
            });

            // Example with MaxValidDate at 10:00 on some day: a start that day at 09:30 fails, at
            // 10:30 passes, and a start the next day at 08:00 passes because the day comparison no
            // longer holds.
            AddPropertyValidation(() => StartOnlyTime, () =>
            {
                if (IsTankCleaned && StartOnlyTime == null)
                {
                    return "Start time cannot be blank";
                }
                // A start on or before the MaxValidDate day, with a time-of-day not after it, is
                // rejected. This check assumes StartOnlyDate is set.
                if (IsTankCleaned && MaxValidDate != null && MaxValidDate.Value.Date >= StartOnlyDate.Value.Date && StartOnlyTime.Value.TimeOfDay <= MaxValidDate.Value.TimeOfDay)
                {
                    return string.Format("Date & Time cannot be less than equal to {0} date {1}", "Ballasting Start", MaxValidDate.Value.ToLongDateString());
                }
                // A start time later than the current clock is rejected only when the start date
                // is today.
                if (IsTankCleaned && StartOnlyDate != null && StartOnlyDate.Value.Date == DateTime.Today.Date && StartOnlyTime.Value.TimeOfDay > DateTime.Now.TimeOfDay)
                {
                    return string.Format("Time cannot be greater than {0}", "current date & time " + DateTime.Now.ToLongDateString());
                }
                // StartOnlyTime and EndOnlyTime are full DateTime values, so this compares date
                // and time together: a start at 10:00 with an end the next day at 09:00 passes.
                if (IsTankCleaned && EndOnlyTime != null && StartOnlyTime > EndOnlyTime)
                {
                    return "Start time cannot be greater than end time.";
                }
                return null;
            });

            AddPropertyValidation(() => EndOnlyDate, () =>
            {
                if (IsTankCleaned && EndOnlyDate == null)
                {
                    return "End date cannot be blank.";
                }
                // Both sides are date parts, so an end earlier on the same day passes this rule
                // and is caught by the EndOnlyTime rule instead.
                if (IsTankCleaned && EndOnlyDate != null && StartOnlyDate != null && EndOnlyDate < StartOnlyDate)
                {
                    return "End date cannot be less than start date.";
                }
                return null;
            });

            // EndOnlyDate and EndOnlyTime both read ToDate, so one is null exactly when the other
            // is; this is why the today check can read EndOnlyTime.Value after testing only
            // EndOnlyDate.
            AddPropertyValidation(() => EndOnlyTime, () =>
            {
                if (IsTankCleaned && EndOnlyTime == null)
                {
                    return "End time cannot be blank";
                }
                // This check is not gated on IsTankCleaned.
                if (EndOnlyDate != null && EndOnlyDate.Value.Date == DateTime.Today.Date && EndOnlyTime.Value.TimeOfDay > DateTime.Now.TimeOfDay)
                {
                    return string.Format("Time cannot be greater than {0}", "current date & time " + DateTime.Now.ToLongDateString());
                }
                if (IsTankCleaned && EndOnlyTime != null && StartOnlyTime != null && EndOnlyTime < StartOnlyTime)
                {
                    return "End time cannot be less than start time.";
                }
                return null;
            });

        }

        /// <summary>
        /// RemoveValidation drops all default rules first. Only the from-final quantity and
        /// from-tank are then required, with no initial/final ordering.
        /// </summary>
        public void AddDirtyBallastValidation()
        {
            RemoveValidation();

            // Unlike the cleaning rules, these apply whatever IsForCleaning and IsTankCleaned
            // hold.
            AddPropertyValidation(() => FromFinalQty, () =>
            {
                if (FromFinalQty == null)
                {
                    return "Required quantity cannot be blank.";
                }
                if (!string.IsNullOrWhiteSpace(FromTankId) && FromFinalQty > FromTankCapacity)
                {
                    return string.Format("Quantity required cannot be greater than {0}", FromTankCapacity);
                }
                return null;
            });

            AddPropertyValidation(() => FromTankId, () =>
            {
                if (string.IsNullOrWhiteSpace(FromTankId))
                {
                    return "From tank cannot be blank";
                }
                return null;
            });
        }

        /// <summary>
        /// These are the default rules without the cleaning-mode gate. From-tank and to-tank id
        /// rules are not re-added after RemoveValidation.
        /// </summary>
        public void AddValidationForInternalTransfer()
        {
            RemoveValidation();
            // Example: initial 40 with final 45 fails both from-side rules, while initial 45 with
            // final 40 passes them.
            AddPropertyValidation(() => FromInitialQty, () =>
            {
                if (FromInitialQty == null)
                {
                    return "Required quantity cannot be blank.";
                }
                if (!string.IsNullOrWhiteSpace(FromTankId) && FromInitialQty > FromTankCapacity)
                {
                    return string.Format("Quantity required cannot be greater than {0}", FromTankCapacity);
                }
                if (FromInitialQty < FromFinalQty)
                {
                    return "Initial quantity cannot be less than final quantity.";
                }
                return null;
            });

            AddPropertyValidation(() => FromFinalQty, () =>
            {
                if (FromFinalQty == null)
                {
                    return "Required quantity cannot be blank.";
                }
                if (!string.IsNullOrWhiteSpace(FromTankId) && FromFinalQty > FromTankCapacity)
                {
                    return string.Format("Quantity required cannot be greater than {0}", FromTankCapacity);
                }
                if (FromFinalQty > FromInitialQty)
                {
                    return "Final quantity cannot be more than initial quantity.";
                }
                return null;
            });

            // The to-side rules match the defaults without the IsForCleaning gate.
            AddPropertyValidation(() => ToInitialQty, () =>
            {
                if (IsToDetailNeedToValidate)
                {
                    if (ToInitialQty == null)
                    {
                        return "Required quantity cannot be blank.";
                    }
                    if (!string.IsNullOrWhiteSpace(ToTankId) && ToInitialQty > ToTankCapacity)
                    {
                        return string.Format("Quantity required cannot be greater than {0}", ToTankCapacity);
                    }
                }
                return null;
            });

            AddPropertyValidation(() => ToFinalQty, () =>
            {
                if (IsToDetailNeedToValidate)
                {
                    if (ToFinalQty != null && !string.IsNullOrWhiteSpace(ToTankId) && ToFinalQty > ToTankCapacity)
                    {
                        return string.Format("Quantity required cannot be greater than {0}", ToTankCapacity);
                    }
                }
                return null;
            });
        }

        /// <summary>
        /// Raises all four bound quantities in one call, so any view bound to them refreshes
        /// together.
        /// </summary>
        private void RaisePropertyChanges()
        {
            RaisePropertyChanged(() => FromInitialQty);
            RaisePropertyChanged(() => FromFinalQty);
            RaisePropertyChanged(() => ToInitialQty);
            RaisePropertyChanged(() => ToFinalQty);
        }

        /// <summary>
        /// Position rules apply only to a cleaned tank with the Overboard discharge method. Degrees
        /// allow 0–90 for latitude and 0–180 for longitude. Minutes are rounded to one decimal and
        /// must stay below 60, so 59.96 rounds to 60.0 and fails.
        /// </summary>
        public void AddLatLongValidations()
        {
            //Lat Degree Validation
            AddPropertyValidation(() => EndLatDegree, () =>
            {
                // Example with a cleaned tank and Overboard: 90 passes, while 91 and -1 fail. The
                // null check comes first because a null degree makes the range comparisons false.
                int maxDegree = 90;
                if (IsTankCleaned && DischargeMethod == DischargeMethod.Overboard && EndLatDegree == null)
                {
                    return "Degree value should be between 0 to 90.";
                }
                if (IsTankCleaned && (EndLatDegree < 0 || EndLatDegree > maxDegree) && DischargeMethod == DischargeMethod.Overboard)
                {
                    return "Degree value should be between 0 to 90.";
                }
                if (IsTankCleaned && EndLatDegree != null && DischargeMethod == DischargeMethod.Overboard && (EndLatDegree < 0 || EndLatDegree > maxDegree))
                {
                    return "Degree value should be between 0 to 90.";
                }

                return null;
            });
            //Lat Min Validation
            //This is for Overboard Discharge Method.
            AddPropertyValidation(() => EndLatMin, () =>
            {
                // Math.Round on a decimal uses banker's rounding to one place: 59.94 becomes 59.9
                // and passes, 59.95 becomes 60.0 and fails, and -0.01 fails the negative check.
                if (IsTankCleaned && DischargeMethod == DischargeMethod.Overboard && EndLatMin == null)
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }
                if (IsTankCleaned && DischargeMethod == DischargeMethod.Overboard && (EndLatMin < 0 || System.Math.Round(EndLatMin.Value,1) >= 60))
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }
                if (IsTankCleaned && EndLatMin != null && DischargeMethod == DischargeMethod.Overboard && (EndLatMin < 0 || System.Math.Round(EndLatMin.Value,1) >= 60))
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }

                return null;
            });
            //This is for Overboard.
            AddPropertyValidation(() => EndLatIndicator, () =>
            {
                // Only null counts as missing here; an empty string passes.
                if (IsTankCleaned && DischargeMethod == DischargeMethod.Overboard && EndLatIndicator == null)
                {
                    return "End latitude direction cannot be blank.";
                }

                return null;
            });

            #region Long validations
            //Long Degree Validation
            //This is for Overboard.
            AddPropertyValidation(() => EndLongDegree, () =>
            {
                // Example with a cleaned tank and Overboard: 180 passes, while 180.5 and -1 fail.
                int maxDegree = 180;
                if (IsTankCleaned && DischargeMethod == DischargeMethod.Overboard && EndLongDegree == null)
                {
                    return "Degree value should be between 0 to 180.";
                }
                if (IsTankCleaned && (EndLongDegree < 0 || EndLongDegree > maxDegree) && DischargeMethod == DischargeMethod.Overboard)
                {
                    return "Degree value should be between 0 to 180.";
                }
                if (IsTankCleaned && EndLongDegree != null && DischargeMethod == DischargeMethod.Overboard && (EndLongDegree < 0 || EndLongDegree > maxDegree))
                {
                    return "Degree value should be between 0 to 180.";
                }

                return null;
            });
            //Long Min Validation
            //This is for Overboard Discharge Method.
            AddPropertyValidation(() => EndLongMin, () =>
            {
                if (IsTankCleaned && DischargeMethod == DischargeMethod.Overboard && EndLongMin == null)
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }
                if (IsTankCleaned && DischargeMethod == DischargeMethod.Overboard && (EndLongMin < 0 || System.Math.Round(EndLongMin.Value,1) >= 60))
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }
                if (IsTankCleaned && EndLongMin != null && DischargeMethod == DischargeMethod.Overboard && ( EndLongMin < 0 || System.Math.Round(EndLongMin.Value,1) >= 60))
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }

                return null;
            });
            //This is for Overboard.
            AddPropertyValidation(() => EndLongIndicator, () =>
            {
                if (IsTankCleaned && DischargeMethod == DischargeMethod.Overboard && EndLongIndicator == null)
                {
                    return "End longitude direction cannot be blank.";
                }

                return null;
            });
            #endregion

            #region Start of Discharge(Lat/Long)
            //Lat Degree Validation
            AddPropertyValidation(() => StartLatDegree, () =>
            {
                int maxDegree = 90;
                if (IsTankCleaned && DischargeMethod == DischargeMethod.Overboard && StartLatDegree == null)
                {
                    return "Degree value should be between 0 to 90.";
                }
                // Unlike the other position checks, this range check does not depend on the
                // discharge method.
                if (IsTankCleaned && StartLatDegree != null && (StartLatDegree < 0 || StartLatDegree > maxDegree))
                {
                    return "Degree value should be between 0 to 90.";
                }

                return null;
            });
            //Lat Min Validation
            //This is for Overboard Discharge Method.
            AddPropertyValidation(() => StartLatMin, () =>
            {
                if (IsTankCleaned && DischargeMethod == DischargeMethod.Overboard && StartLatMin == null)
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }
                if (IsTankCleaned && DischargeMethod == DischargeMethod.Overboard && (StartLatMin < 0 || System.Math.Round(StartLatMin.Value,1) >= 60))
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }

                return null;
            });
            //This is for Overboard
            AddPropertyValidation(() => StartLatIndicator, () =>
            {
                if (IsTankCleaned && DischargeMethod == DischargeMethod.Overboard && StartLatIndicator == null)
                {
                    return "Start latitude direction cannot be blank.";
                }

                return null;
            });

            #region Long validations
            //Long Degree Validation
            //This is for Overboard.
            AddPropertyValidation(() => StartLongDegree, () =>
            {
                int maxDegree = 180;
                if (IsTankCleaned && DischargeMethod == DischargeMethod.Overboard && StartLongDegree == null)
                {
                    return "Degree value should be between 0 to 180.";
                }
                if (IsTankCleaned && DischargeMethod == DischargeMethod.Overboard && (StartLongDegree < 0 || StartLongDegree > maxDegree))
                {
                    return "Degree value should be between 0 to 180.";
                }

                return null;
            });
            //Long Min Validation
            //This is for Overboard Discharge Method.
            AddPropertyValidation(() => StartLongMin, () =>
            {
                if (IsTankCleaned && DischargeMethod == DischargeMethod.Overboard && StartLongMin == null)
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }
                if (IsTankCleaned && DischargeMethod == DischargeMethod.Overboard && (StartLongMin < 0 || System.Math.Round(StartLongMin.Value,1) >= 60))
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }

                return null;
            });
            //This is for Overboard.
            AddPropertyValidation(() => StartLongIndicator, () =>
            {
                // As with the other direction rules, only a null value is reported.
                if (IsTankCleaned && DischargeMethod == DischargeMethod.Overboard && StartLongIndicator == null)
                {
                    return "Start longitude direction cannot be blank.";
                }

                return null;
            });
            #endregion
            #endregion
        }

        /// <summary>
        /// Computes the to-tank's final quantity as its initial quantity plus what left the
        /// from-tank. For example, with to initial 20, from initial 50 and from final 30, the
        /// result is 20 + (50 - 30) = 40. The result is stored both on the entity (ToTankFinalQty)
        /// and in the bound field (ToFinalQty).
        /// </summary>
        private void CalculateToTankFinalQty()
        {
            // All three inputs must be present, and the casts below run only after each has been
            // checked for null. Example: to initial 5, from initial 30 and from final 50 give 5 +
            // (30 - 50) = -15, which is not stored.
            if (FromInitialQty != null && FromFinalQty != null && ToInitialQty != null)
            {
                decimal finalQty = (decimal)ToInitialQty + ((decimal)FromInitialQty - (decimal)FromFinalQty);
                // A negative result happens when the from-final is above the from-initial. It is
                // not stored, and control falls through to the fallback below.
                if (finalQty >= 0)
                {
                    ToTankFinalQty = finalQty;
                    ToFinalQty = finalQty;
                    return;
                }
            }

            // Before initialisation completes, the saved entity value is shown as-is, so a loaded
            // record keeps its stored to-final quantity. After initialisation, a missing input or
            // a negative result clears the field and zeroes the entity value.
            if (!_isInitialise)
            {
                ToFinalQty = ToTankFinalQty;
            }
            else
            {
                ToTankFinalQty = 0;
                ToFinalQty = null;
            }
        }

        /// <summary>
        /// The from-tank discharge is initial minus final, e.g. 50 - 30 = 20. The value is reset to
        /// null first, so a missing input or a negative difference leaves it blank rather than
        /// stale.
        /// </summary>
        private void CalculateFromDischargeQuantity()
        {
            // Example: initial 30 with final 50 gives -20, so FromDischargeQty stays null.
            FromDischargeQty = null;
            if (FromInitialQty !=null && FromFinalQty != null)
            {
                decimal? quantity = FromInitialQty - FromFinalQty;
                FromDischargeQty = quantity >= 0 ? quantity : null;
            }
        }

        /// <summary>
        /// Unlike the from-side calculation, this does not reset first. When either input is null,
        /// the previous ToDischargeQty is kept.
        /// </summary>
        private void CalculateToDischargeQuantity()
        {
            // Example: to initial 20 with to final 40 gives 20; with to final 15 the difference is
            // -5 and the result is null.
            if (ToInitialQty != null && ToFinalQty != null)
            {
                decimal? quantity = ToFinalQty - ToInitialQty;
                ToDischargeQty = quantity >= 0 ? quantity : null;
            }
        }

        /// <summary>
        /// Copies the start position to the end position. When copyDateTime is true, FromDate is
        /// also copied to ToDate.
        /// </summary>
        public void CopyLatLongDetails(bool copyDateTime)
        {
            // ToDate is taken from the entity's FromDate rather than StartDateTime; when the value
            // differs, OnToDateChanged refreshes the end date and time views.
            if(copyDateTime == true)
            {
                ToDate = FromDate;
            }
            
            // Each assignment goes through its property setter, so the entity is updated and
            // marked dirty only for values that differ.
            EndLongDegree = StartLongDegree;
            EndLongMin = StartLongMin;
            EndLongIndicator = StartLongIndicator;
            EndLatDegree = StartLatDegree;
            EndLatIndicator = StartLatIndicator;
            EndLatMin = StartLatMin;
        }

        /// <summary>
        /// Releases the selected tanks, the ValidateToDetails callback, and the port lookup, which
        /// is cleaned up before being released, before base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (SelectedFromTank != null)
            {
                SelectedFromTank = null;
            }

            if (SelectedToTank != null)
            {
                SelectedToTank = null;
            }

            if (SelectedTank != null)
            {
                SelectedTank = null;
            }

            // Of the four delegate fields, only ValidateToDetails is reset here.
            if (ValidateToDetails != null)
            {
                ValidateToDetails = null;
            }

            if (PortLookupControl != null)
            {
                // The lookup's own Cleanup runs before the reference is dropped.
                PortLookupControl.Cleanup();
                PortLookupControl = null;
            }

            base.Cleanup();
        }

        public BallastTankDetailResponseViewModel SelectedCleaningTank
        {
            get { return _selectedCleaningTank; }
            set
            {
                // Set returns false when the value equals the current one, so reselecting the same
                // tank does not copy its details again.
                if (Set(() => SelectedCleaningTank, ref _selectedCleaningTank, value))
                {
                    OnSelectedCleaningTank();
                }
            }
        }

        /// <summary>
        /// No equality check here: every set stores the value, pushes it to FromDate and raises
        /// StartDateTime, and FromDate's handler then compares against the value just stored.
        /// </summary>
        public DateTime? StartDateTime
        {
            get { return _startDateTime; }
            set
            {
                _startDateTime = value;
                FromDate = value;
                RaisePropertyChanged(() => StartDateTime);
            }
        }

        /// <summary>
        /// Plain storage with a notification: no entity write, no dirty mark and no recalculation
        /// of the discharge or to-final quantities.
        /// </summary>
        public decimal? FromInitialQty
        {
            get { return _fromInitialQty; }
            set
            {
                _fromInitialQty = value;
                RaisePropertyChanged(() => FromInitialQty);
            }
        }

        public decimal? FromFinalQty
        {
            get { return _fromFinalQty; }
            set
            {
                _fromFinalQty = value;
                RaisePropertyChanged(() => FromFinalQty);
            }
        }

        public decimal? ToInitialQty
        {
            get { return _toInitialQty; }
            set
            {
                _toInitialQty = value;
                RaisePropertyChanged(() => ToInitialQty);
            }
        }

        public decimal? ToFinalQty
        {
            get { return _toFinalQty; }
            set
            {
                _toFinalQty = value;
                RaisePropertyChanged(() => ToFinalQty);
            }
        }

        /// <summary>
        /// In this class only the two discharge calculations assign it.
        /// </summary>
        public decimal? FromDischargeQty
        {
            get { return _fromDischargeQty; }
            set
            {
                _fromDischargeQty = value;
                RaisePropertyChanged(() => FromDischargeQty);
            }
        }

        public decimal? ToDischargeQty
        {
            get { return _toDischargeQty; }
            set
            {
                _toDischargeQty = value;
                RaisePropertyChanged(() => ToDischargeQty);
            }
        }

        public VesDischargeTankDetail SelectedFromTank
        {
            get { return _selectedFromTank; }
            set
            {
                _selectedFromTank = value;
                RaisePropertyChanged(() => SelectedFromTank);
            }
        }

        public VesDischargeTankDetail SelectedToTank
        {
            get { return _selectedToTank; }
            set
            {
                _selectedToTank = value;
                RaisePropertyChanged(() => SelectedToTank);
            }
        }

        public VesDischargeTankDetail SelectedTank
        {
            get { return _selectedTank; }
            set
            {
                _selectedTank = value;
                RaisePropertyChanged(() => SelectedTank);
            }
        }

        /// <summary>
        /// Changing the method raises only DischargeMethod; the position fields are not re-raised.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Vessel.DischargeMethod DischargeMethod
        {
            get { return _dischargeMethod; }
            set
            {
                _dischargeMethod = value;
                RaisePropertyChanged(() => DischargeMethod);
            }
        }

        public DateTime? MaxValidDate
        {
            get { return _maxValidDate; }
            set
            {
                _maxValidDate = value;
                RaisePropertyChanged(() => MaxValidDate);
            }
        }

        public bool IsForCleaning
        {
            get { return _isForCleaning; }
            set
            {
                _isForCleaning = value;
                RaisePropertyChanged(() => IsForCleaning);
            }
        }

        /// <summary>
        /// Assigning a capacity raises only the capacity itself; OnSelectedCleaningTank re-raises
        /// FromFinalQty after setting it.
        /// </summary>
        public decimal FromTankCapacity
        {
            get { return _fromTankCapacity; }
            set
            {
                _fromTankCapacity = value;
                RaisePropertyChanged(() => FromTankCapacity);
            }
        }

        public decimal ToTankCapacity
        {
            get { return _toTankCapacity; }
            set
            {
                _toTankCapacity = value;
                RaisePropertyChanged(() => ToTankCapacity);
            }
        }

        /// <summary>
        /// With no entity the setter does nothing, not even notify; a real change writes the
        /// entity, marks dirty and runs OnFromTankIdChanged.
        /// </summary>
        public string FromTankId
        {
            get { return Entity != null ? Entity.FromTankId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FromTankId, value))
                    {
                        Entity.FromTankId = value;
                        AddConditionalIsDirty();
                        OnFromTankIdChanged();
                    }
                    RaisePropertyChanged(() => this.FromTankId);
                }
            }
        }

        public string ToTankId
        {
            get { return Entity != null ? Entity.ToTankId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ToTankId, value))
                    {
                        Entity.ToTankId = value;
                        AddConditionalIsDirty();
                        OnToTankIdChanged();
                    }
                    RaisePropertyChanged(() => this.ToTankId);
                }
            }
        }

        /// <summary>
        /// The string properties from here on share one pattern: object.Equals compares with nulls
        /// handled, a real change writes the entity and marks dirty, and the notification is raised
        /// on every set as long as an entity exists.
        /// </summary>
        public string EndLatIndicator
        {
            get { return Entity != null ? Entity.EndLatIndicator : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndLatIndicator, value))
                    {
                        Entity.EndLatIndicator = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EndLatIndicator);
                }
            }
        }

        public string EndLongIndicator
        {
            get { return Entity != null ? Entity.EndLongIndicator : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndLongIndicator, value))
                    {
                        Entity.EndLongIndicator = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EndLongIndicator);
                }
            }
        }

        public string StartLatIndicator
        {
            get { return Entity != null ? Entity.StartLatIndicator : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartLatIndicator, value))
                    {
                        Entity.StartLatIndicator = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StartLatIndicator);
                }
            }
        }

        public string StartLongIndicator
        {
            get { return Entity != null ? Entity.StartLongIndicator : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartLongIndicator, value))
                    {
                        Entity.StartLongIndicator = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StartLongIndicator);
                }
            }
        }

        public string PortName
        {
            get { return Entity != null ? Entity.PortName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PortName);
                }
            }
        }

        /// <summary>
        /// OnIsTankCleanedChanged runs only on a real change and after the entity holds the new
        /// value, so setting the same value again leaves all entered data intact.
        /// </summary>
        public bool IsTankCleaned
        {
            get { return Entity != null ? Entity.IsTankCleaned : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsTankCleaned, value))
                    {
                        Entity.IsTankCleaned = value;
                        AddConditionalIsDirty();
                        OnIsTankCleanedChanged();
                    }
                    RaisePropertyChanged(() => this.IsTankCleaned);
                }
            }
        }

        /// <summary>
        /// A real change runs OnEalIdMethodAppliedChanged, which re-raises IsChemicalTypeVisible
        /// and then calls MethodAppliedChanged.
        /// </summary>
        public string EalIdMethodApplied
        {
            get { return Entity != null ? Entity.EalIdMethodApplied : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EalIdMethodApplied, value))
                    {
                        Entity.EalIdMethodApplied = value;
                        AddConditionalIsDirty();
                        OnEalIdMethodAppliedChanged();
                    }
                    RaisePropertyChanged(() => this.EalIdMethodApplied);
                }
            }
        }

        /// <summary>
        /// Stored separately from EalIdMethodApplied; changing it has no effect on
        /// IsChemicalTypeVisible.
        /// </summary>
        public string MethodApplied
        {
            get { return Entity != null ? Entity.MethodApplied : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MethodApplied, value))
                    {
                        Entity.MethodApplied = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MethodApplied);
                }
            }
        }

        public string BerthName
        {
            get { return Entity != null ? Entity.BerthName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BerthName, value))
                    {
                        Entity.BerthName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BerthName);
                }
            }
        }

        public string ChemicalType
        {
            get { return Entity != null ? Entity.ChemicalType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChemicalType, value))
                    {
                        Entity.ChemicalType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ChemicalType);
                }
            }
        }

        public string FromTank
        {
            get { return Entity != null ? Entity.FromTank : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FromTank, value))
                    {
                        Entity.FromTank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FromTank);
                }
            }
        }

        public string TankTypeId
        {
            get { return Entity != null ? Entity.TankTypeId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TankTypeId, value))
                    {
                        Entity.TankTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TankTypeId);
                }
            }
        }

        /// <summary>
        /// Written by PortLookupControlOnSelectedItemChanged and read by BindLookups to preselect
        /// the port.
        /// </summary>
        public string PortId
        {
            get { return Entity != null ? Entity.PortId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PortId);
                }
            }
        }

        /// <summary>
        /// Returns the whole StartDateTime rather than just a time, and a write replaces the full
        /// start, date included, and so also FromDate.
        /// </summary>
        public DateTime? StartOnlyTime
        {
            get { return StartDateTime; }
            set { StartDateTime = value; }
        }

        /// <summary>
        /// Same for the end: it reads and writes ToDate directly, date included.
        /// </summary>
        public DateTime? EndOnlyTime
        {
            get { return ToDate; }
            set { ToDate = value; }
        }

        private bool _isToDetailNeedToValidate;

        /// <summary>
        /// Gates every to-side rule and the same-tank checks; Set raises the notification only when
        /// the value changes.
        /// </summary>
        public bool IsToDetailNeedToValidate
        {
            get { return _isToDetailNeedToValidate; }
            set { Set(() => IsToDetailNeedToValidate, ref _isToDetailNeedToValidate, value); }
        }

        private bool _isToTankDetailAllowedDuplicate;

        /// <summary>
        /// When true, the same tank id may appear on both sides without a same-tank error.
        /// </summary>
        public bool IsToTankDetailAllowedDuplicate
        {
            get { return _isToTankDetailAllowedDuplicate; }
            set { Set(() => IsToTankDetailAllowedDuplicate, ref _isToTankDetailAllowedDuplicate, value); }
        }

        private int _monthsBackCountForStartDateValidation;

        public int MonthsBackCountForStartDateValidation
        {
            get { return _monthsBackCountForStartDateValidation; }
            set { Set(() => MonthsBackCountForStartDateValidation, ref _monthsBackCountForStartDateValidation, value); }
        }
        /// <summary>
        /// Same write-through pattern as the other string properties, using the static Equals.
        /// </summary>
        public string EidId
        {
            get { return Entity == null ? default(string) : Entity.EidId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EidId, value))
                    {
                        Entity.EidId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EidId);
                }
            }
        }
    }
}
