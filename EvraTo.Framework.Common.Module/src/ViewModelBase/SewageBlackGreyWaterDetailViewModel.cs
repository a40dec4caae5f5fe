/*
 * Wraps a discharge record for editing in a view. The entity-backed properties pass reads and
 * writes straight to Entity, mark the record dirty only on a real change, and raise change
 * notifications. Separate date and time properties share StartDateTime and ToDate. StartDateTime
 * forwards to FromDate once construction has finished, and both stored dates are trimmed to the
 * minute. Choosing sea or port through the radio-style flags sets DischargeMethod and clears
 * fields that no longer apply. The rules registered during construction require different fields
 * for each method. Public delegates and StartOnlyDateChange tell the owning screen about changes,
 * and saving goes through the vessel environmental management data service.
 */
using System;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SewageBlackGreyWaterDetailViewModel :
        BaseEntityWrapper<SewageBlackGreyWaterDetail>
    {
        #region Fields

        /// <summary>
        /// These are public delegate fields rather than events, so any holder can assign, replace
        /// or invoke them, and assigning one replaces the handler already there. Each of them is
        /// invoked with no arguments, only after its value has actually changed and the record has
        /// been marked dirty. This one follows IsDirectlyOverboard.
        /// </summary>
        public Action IsDirectlyOveroardChange;

        /// <summary>
        /// This is invoked at the end of ResetFields. It fires whenever sea or port is picked
        /// through IsDischargeAtSea or IsDischargeAtPort, even if that method was already selected.
        /// Setting DischargeMethod directly does not invoke it.
        /// </summary>
        public Action OnSewageDischargeMethodChanged;

        /// <summary>
        /// This is invoked after DistanceFromNearestCoast changes. That includes ResetFields
        /// clearing a stored distance on a switch to port.
        /// </summary>
        public Action OnSewageDistanceChanged;

        /// <summary>
        /// This is invoked when ElrId changes. Changes to EalIdSewageType or SewageType do not
        /// invoke it.
        /// </summary>
        public Action SewageTypeChanged;

        /// <summary>
        /// This is invoked when EalIdSpecialArea changes, including when ResetFields clears it at
        /// port. Changes to SpecialArea or SpecialAreaDescription do not invoke it.
        /// </summary>
        public Action SpecialAreaChanged;

        /// <summary>
        /// Holds the last end date seen by OnToDateChanged. That method compares it with
        /// EndOnlyDate so the date properties are raised again only when the day changes.
        /// OnInitialised seeds it with the whole stored ToDate, time included.
        /// </summary>
        private DateTime? _selectedEndDate = default(DateTime?);

        /// <summary>
        /// Backs SewageTypeLabel. The label is inserted into the ElrId blank message, so while it
        /// is null that message reads just " cannot be blank".
        /// </summary>
        private string _sewageTypeLabel;

        /// <summary>
        /// Holds view state for the directly-overboard radio pair. OnInitialised seeds it from
        /// IsDirectlyOverboard, but the property setter only stores the flag and never writes the
        /// entity.
        /// </summary>
        private bool _isDirectlyOverboardYes;

        /// <summary>
        /// Holds the view-only Yes flag for the discharge-rate question. It is seeded from
        /// IsApproveDischargeRate, and ResetFields clears it without changing the entity value.
        /// </summary>
        private bool _isApproveDischargeRateYes;

        private bool _isDirectlyOverboardNo;

        /// <summary>
        /// The EalIdSpecialArea rule reads this each time it runs. While it is false, which is the
        /// default, the special area is optional.
        /// </summary>
        private bool _isPassengerVessel;

        private bool _isSewageTreatmentFlagApproved;

        private DischargeType _dischargedType;

        /// <summary>
        /// Holds the lower bound for the start date and time. A null value turns off both checks
        /// against it.
        /// </summary>
        private DateTime? _maxValidDate;

        /// <summary>
        /// Holds the event name inserted into both lower-bound messages. With the default the
        /// message reads "Date &amp; Time cannot be less than equal to Previous Event date",
        /// followed by the long date.
        /// </summary>
        private string _validEvent;
        private int _monthsBackCountForStartDateValidation;
        /// <summary>
        /// This stays false during construction, so the initial StartDateTime assignment fills only
        /// the cache. It becomes true as the last step of OnInitialised, and from then on every
        /// StartDateTime write also sets FromDate.
        /// </summary>
        private bool _isInitialised = false;
        /// <summary>
        /// BindLookups builds this during construction. ResetFields dereferences it when switching
        /// to sea.
        /// </summary>
        private PortLookupControlViewModel _portLookupControl;
        /// <summary>
        /// Holds the last whole StartDateTime seen by OnStartDateTimeChanged. The full value is
        /// cached rather than the date part, so an edit that changes only the time also counts as a
        /// change.
        /// </summary>
        private DateTime? _selectedStartDate;
        /// <summary>
        /// Holds the working start value behind StartOnlyDate and StartOnlyTime. It is kept apart
        /// from Entity.FromDate.
        /// </summary>
        private DateTime? _startDateTime;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Every entity-backed property follows this pattern. Without an Entity, the getter returns
        /// null or the default and the setter does nothing, not even a notification. With one, the
        /// value is written and AddConditionalIsDirty is called only when object.Equals reports a
        /// difference. The notification is raised even when the value is unchanged, so re-assigning
        /// the same value refreshes bindings without dirtying the record.
        /// </summary>
        public string DischargeId
        {
            get
            {
                return Entity != null ? Entity.DischargeId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DischargeId, value))
                    {
                        Entity.DischargeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DischargeId);
                }
            }
        }

        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Setting this directly updates the entity and, through OnDischargeMethodChanged, the two
        /// radio flags, but it does not call ResetFields. Only the IsDischargeAtSea and
        /// IsDischargeAtPort setters clear fields for the new method. The rules read this value
        /// each time they run, so changing it switches which fields are required.
        /// </summary>
        public DischargeMethod DischargeMethod
        {
            get
            {
                return Entity != null ? Entity.DischargeMethod : default(DischargeMethod);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DischargeMethod, value))
                    {
                        Entity.DischargeMethod = value;
                        AddConditionalIsDirty();
                        OnDischargeMethodChanged();
                    }
                    RaisePropertyChanged(() => DischargeMethod);
                }
            }
        }

        /// <summary>
        /// Setting FromDate does not update StartDateTime or the start pickers; only StartDateTime
        /// forwards to FromDate. On a real change the hook runs after the dirty mark and before the
        /// notification.
        /// </summary>
        public DateTime? FromDate
        {
            get
            {
                return Entity != null ? Entity.FromDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    // The value is normalised before the equality check. A picker value that
                    // differs from the stored one only in seconds therefore compares equal, and
                    // the record is not marked dirty.
                    OnFromDateChanging(ref value);
                    if (!object.Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                        OnFromDateChanged();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }

        /// <summary>
        /// EndOnlyDate and EndOnlyTime both write through this property. Each real change runs
        /// OnToDateChanged, which refreshes the date and time properties on both the start and end
        /// side.
        /// </summary>
        public DateTime? ToDate
        {
            get
            {
                return Entity != null ? Entity.ToDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    // The value is normalised before the equality check, for the same reason as in
                    // FromDate, so a change of seconds alone never counts as an edit.
                    OnToDateChanging(ref value);
                    if (!object.Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                        OnToDateChanged();
                    }
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }

        /// <summary>
        /// The twelve coordinate properties use the plain pattern. Degrees, minutes and a direction
        /// string are stored separately, and AddLatLongValidations checks their ranges only when
        /// discharging at sea.
        /// </summary>
        public decimal? StartLatitudeDeg
        {
            get
            {
                return Entity != null ? Entity.StartLatitudeDeg : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartLatitudeDeg, value))
                    {
                        Entity.StartLatitudeDeg = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartLatitudeDeg);
                }
            }
        }

        public decimal? StartLatitudeMin
        {
            get
            {
                return Entity != null ? Entity.StartLatitudeMin : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartLatitudeMin, value))
                    {
                        Entity.StartLatitudeMin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartLatitudeMin);
                }
            }
        }

        public string StartLatDirection
        {
            get
            {
                return Entity != null ? Entity.StartLatDirection : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartLatDirection, value))
                    {
                        Entity.StartLatDirection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartLatDirection);
                }
            }
        }

        public decimal? EndLatitudeDeg
        {
            get
            {
                return Entity != null ? Entity.EndLatitudeDeg : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndLatitudeDeg, value))
                    {
                        Entity.EndLatitudeDeg = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndLatitudeDeg);
                }
            }
        }

        public decimal? EndLatitudeMin
        {
            get
            {
                return Entity != null ? Entity.EndLatitudeMin : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndLatitudeMin, value))
                    {
                        Entity.EndLatitudeMin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndLatitudeMin);
                }
            }
        }

        public string EndLatDirection
        {
            get
            {
                return Entity != null ? Entity.EndLatDirection : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndLatDirection, value))
                    {
                        Entity.EndLatDirection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndLatDirection);
                }
            }
        }

        public decimal? StartLongitudeDeg
        {
            get
            {
                return Entity != null ? Entity.StartLongitudeDeg : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartLongitudeDeg, value))
                    {
                        Entity.StartLongitudeDeg = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartLongitudeDeg);
                }
            }
        }

        public decimal? StartLongitudeMin
        {
            get
            {
                return Entity != null ? Entity.StartLongitudeMin : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartLongitudeMin, value))
                    {
                        Entity.StartLongitudeMin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartLongitudeMin);
                }
            }
        }

        public string StartLongDirection
        {
            get
            {
                return Entity != null ? Entity.StartLongDirection : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartLongDirection, value))
                    {
                        Entity.StartLongDirection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartLongDirection);
                }
            }
        }

        public decimal? EndLongitudeDeg
        {
            get
            {
                return Entity != null ? Entity.EndLongitudeDeg : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndLongitudeDeg, value))
                    {
                        Entity.EndLongitudeDeg = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndLongitudeDeg);
                }
            }
        }

        public decimal? EndLongitudeMin
        {
            get
            {
                return Entity != null ? Entity.EndLongitudeMin : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndLongitudeMin, value))
                    {
                        Entity.EndLongitudeMin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndLongitudeMin);
                }
            }
        }

        public string EndLongDirection
        {
            get
            {
                return Entity != null ? Entity.EndLongDirection : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndLongDirection, value))
                    {
                        Entity.EndLongDirection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndLongDirection);
                }
            }
        }

        /// <summary>
        /// PortLookupControlOnSelectedItemChanged keeps this in step with the port lookup. Writing
        /// PrtId directly does not move the lookup's selection.
        /// </summary>
        public string PrtId
        {
            get
            {
                return Entity != null ? Entity.PrtId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PrtId, value))
                    {
                        Entity.PrtId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PrtId);
                }
            }
        }

        /// <summary>
        /// BindLookups reads this together with PrtId to build the initial lookup item. Both values
        /// are set together from the selected port.
        /// </summary>
        public string PortName
        {
            get
            {
                return Entity != null ? Entity.PortName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortName);
                }
            }
        }

        public string BerthName
        {
            get
            {
                return Entity != null ? Entity.BerthName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BerthName, value))
                    {
                        Entity.BerthName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BerthName);
                }
            }
        }

        public string EntId
        {
            get
            {
                return Entity != null ? Entity.EntId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EntId, value))
                    {
                        Entity.EntId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EntId);
                }
            }
        }

        public int EntCode
        {
            get
            {
                return Entity != null ? Entity.EntCode : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EntCode, value))
                    {
                        Entity.EntCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EntCode);
                }
            }
        }

        public string Remarks
        {
            get
            {
                return Entity != null ? Entity.Remarks : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Remarks);
                }
            }
        }

        /// <summary>
        /// IsDirectlyOveroardChange runs after the dirty mark and before this property's
        /// notification. The Yes/No flags are not updated here; this value only seeds them at
        /// construction.
        /// </summary>
        public bool? IsDirectlyOverboard
        {
            get
            {
                return Entity != null ? Entity.IsDirectlyOverboard : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDirectlyOverboard, value))
                    {
                        Entity.IsDirectlyOverboard = value;
                        AddConditionalIsDirty();
                        OnIsDirectlyOverboardChanged();
                    }
                    RaisePropertyChanged(() => IsDirectlyOverboard);
                }
            }
        }

        /// <summary>
        /// SpecialAreaChanged is invoked only on a real change, so re-selecting the same area does
        /// not reach subscribers.
        /// </summary>
        public string EalIdSpecialArea
        {
            get
            {
                return Entity != null ? Entity.EalIdSpecialArea : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EalIdSpecialArea, value))
                    {
                        Entity.EalIdSpecialArea = value;
                        AddConditionalIsDirty();
                        OnEalIdSpecialAreaChanged();
                    }
                    RaisePropertyChanged(() => EalIdSpecialArea);
                }
            }
        }

        public string SpecialArea
        {
            get
            {
                return Entity != null ? Entity.SpecialArea : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpecialArea, value))
                    {
                        Entity.SpecialArea = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpecialArea);
                }
            }
        }

        /// <summary>
        /// This is validated only at sea, and a distance of 0 passes there because the rule checks
        /// only HasValue.
        /// </summary>
        public decimal? DistanceFromNearestCoast
        {
            get
            {
                return Entity != null ? Entity.DistanceFromNearestCoast : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DistanceFromNearestCoast, value))
                    {
                        Entity.DistanceFromNearestCoast = value;
                        AddConditionalIsDirty();
                        OnDistanceFromNearestCoastChanged();
                    }
                    RaisePropertyChanged(() => DistanceFromNearestCoast);
                }
            }
        }

        public string EalIdSewageType
        {
            get
            {
                return Entity != null ? Entity.EalIdSewageType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EalIdSewageType, value))
                    {
                        Entity.EalIdSewageType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EalIdSewageType);
                }
            }
        }

        public string SewageType
        {
            get
            {
                return Entity != null ? Entity.SewageType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SewageType, value))
                    {
                        Entity.SewageType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SewageType);
                }
            }
        }

        public decimal? ShipSpeed
        {
            get
            {
                return Entity != null ? Entity.ShipSpeed : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ShipSpeed, value))
                    {
                        Entity.ShipSpeed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipSpeed);
                }
            }
        }

        /// <summary>
        /// IsApproveDischargeRateYes does not write this value. The two are linked only by the
        /// seeding in OnInitialised.
        /// </summary>
        public bool? IsApproveDischargeRate
        {
            get
            {
                return Entity != null ? Entity.IsApproveDischargeRate : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsApproveDischargeRate, value))
                    {
                        Entity.IsApproveDischargeRate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsApproveDischargeRate);
                }
            }
        }

        public decimal? DischargeQuantity
        {
            get
            {
                return Entity != null ? Entity.DischargeQuantity : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DischargeQuantity, value))
                    {
                        Entity.DischargeQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DischargeQuantity);
                }
            }
        }

        public string ValveNumber
        {
            get
            {
                return Entity != null ? Entity.ValveNumber : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ValveNumber, value))
                    {
                        Entity.ValveNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ValveNumber);
                }
            }
        }

        public bool IsDeleted
        {
            get
            {
                return Entity != null ? Entity.IsDeleted : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// ElrId is required whatever the method. ResetFields clears EalIdSewageType on every
        /// switch but leaves ElrId as it is.
        /// </summary>
        public string ElrId
        {
            get
            {
                return Entity != null ? Entity.ElrId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ElrId, value))
                    {
                        Entity.ElrId = value;
                        AddConditionalIsDirty();
                        OnElrIdChanged();
                    }
                    RaisePropertyChanged(() => ElrId);
                }
            }
        }

        public string DistanceDescription
        {
            get
            {
                return Entity != null ? Entity.DistanceDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DistanceDescription, value))
                    {
                        Entity.DistanceDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DistanceDescription);
                }
            }
        }

        /// <summary>
        /// Receiver is required only at port, and ResetFields clears it on every switch between sea
        /// and port.
        /// </summary>
        public string Receiver
        {
            get
            {
                return Entity != null ? Entity.Receiver : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Receiver, value))
                    {
                        Entity.Receiver = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Receiver);
                }
            }
        }

        public string SpecialAreaDescription
        {
            get
            {
                return Entity != null ? Entity.SpecialAreaDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpecialAreaDescription, value))
                    {
                        Entity.SpecialAreaDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpecialAreaDescription);
                }
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// OnInitialised seeds its state from Entity, so each constructor calls it in its body,
        /// after the base constructor has received the entity.
        /// </summary>
        public SewageBlackGreyWaterDetailViewModel(SewageBlackGreyWaterDetail entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Performs the same initialisation as the first constructor. The flag and the two
        /// constants are handed to BaseEntityWrapper unchanged.
        /// </summary>
        public SewageBlackGreyWaterDetailViewModel(
            SewageBlackGreyWaterDetail entity,
            INavigationContext context,
            bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// The new-record constructor starts from a fresh entity and passes true to the base. The
        /// other constructor passes false for an existing entity. Both then run the same
        /// initialisation.
        /// </summary>
        public SewageBlackGreyWaterDetailViewModel(INavigationContext context, bool isStartMarkingDirty = true)
            : base(new SewageBlackGreyWaterDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #endregion Constructors

        #region Events

        /// <summary>
        /// Every constructor runs this. While it runs _isInitialised is false, so loading a record
        /// fills StartDateTime without going back through FromDate's setter and without marking
        /// anything dirty from that path.
        /// </summary>
        void OnInitialised()
        {
            // A stored true gives Yes true and No false. A stored false gives Yes false and No
            // true.
            if (IsDirectlyOverboard.HasValue)
            {
                // The Yes/No radio fields are seeded from the stored nullable value. When the
                // value is null, both fields stay false and neither option is shown as selected.
                _isDirectlyOverboardYes = Convert.ToBoolean(IsDirectlyOverboard);

                RaisePropertyChanged(() => IsDirectlyOverboardYes);
                _isDirectlyOverboardNo = !Convert.ToBoolean(IsDirectlyOverboard);
                RaisePropertyChanged(() => IsDirectlyOverboardNo);
            }

            // Only the Yes flag is seeded. When the stored value is false or null, the flag stays
            // false.
            if (IsApproveDischargeRate.HasValue)
            {
                _isApproveDischargeRateYes = Convert.ToBoolean(IsApproveDischargeRate);

                RaisePropertyChanged(() => IsApproveDischargeRateYes);
            }
            // This is the default label for MaxValidDate in the validation messages. Validation
            // reads it later, so it must be set before AddValidations runs.
            ValidEvent = "Previous Event";
            // The default is six months back. It is set before the start date is assigned, so any
            // logic that depends on it during that assignment already sees the value.
            MonthsBackCountForStartDateValidation = 6;
            // This seeds the start time and the cached end date from the entity. The caches then
            // match the loaded values, and the first change notification fires only on a real
            // edit.
            StartDateTime = Entity?.FromDate;
            _selectedEndDate = Entity?.ToDate;
            // Validations are registered before the lookups are built, and _isInitialised is set
            // last. Code that checks the flag can therefore skip work triggered by the setup
            // itself.
            AddValidations();
            BindLookups();

            _isInitialised = true;
        }

        /// <summary>
        /// Both radio getters compare against DischargeMethod, so both are raised together to keep
        /// the pair consistent. This runs only when the method actually changed.
        /// </summary>
        private void OnDischargeMethodChanged()
        {
            RaisePropertyChanged(() => this.IsDischargeAtSea);
            RaisePropertyChanged(() => this.IsDischargeAtPort);
        }

        /// <summary>
        /// Only values with nonzero seconds are rebuilt, so 10:15:00.500 keeps its milliseconds
        /// while 10:15:42.500 becomes 10:15:00. A rebuilt value has DateTimeKind.Unspecified,
        /// because that constructor takes no kind.
        /// </summary>
        private void OnFromDateChanging(ref DateTime? value)
        {
            if (value.HasValue && value.Value.Second != 0)
            {
                // Seconds are dropped so a value such as 10:15:42 is stored as 10:15:00. Start and
                // end then compare at minute precision, and re-setting the same minute does not
                // mark the record dirty. Any milliseconds are dropped too, because the constructor
                // is given none.
                value = new DateTime(value.Value.Year, value.Value.Month, value.Value.Day, value.Value.Hour, value.Value.Minute, 0);
            }
        }

        /// <summary>
        /// This follows the same rule as OnFromDateChanging. A value with zero seconds but nonzero
        /// milliseconds is kept as it is.
        /// </summary>
        private void OnToDateChanging(ref DateTime? value)
        {
            if (value.HasValue && value.Value.Second != 0)
            {
                // This truncates to the minute in the same way as OnFromDateChanging, so ToDate
                // and FromDate always hold values of the same precision when they are validated
                // and compared.
                value = new DateTime(value.Value.Year, value.Value.Month, value.Value.Day, value.Value.Hour, value.Value.Minute, 0);
            }
        }

        private void OnToDateChanged()
        {
            // Both comparisons give the same result, so this is a single inequality test.
            // _selectedEndDate caches the last date part, and the date properties are raised only
            // when the calendar day changes. The time properties are raised on every change.
            if (_selectedEndDate != EndOnlyDate || EndOnlyDate != _selectedEndDate)
            {
                _selectedEndDate = EndOnlyDate;
                RaisePropertyChanged(() => StartOnlyDate);
                RaisePropertyChanged(() => EndOnlyDate);
            }
            // The time properties are raised after every real ToDate change, because a time edit
            // alone leaves the day, and so the check above, unchanged.
            RaisePropertyChanged(() => StartOnlyTime);
            RaisePropertyChanged(() => EndOnlyTime);
        }

        /// <summary>
        /// Each of these four helpers checks its delegate for null first, because invoking a field
        /// with no handler assigned would throw a NullReferenceException.
        /// </summary>
        private void OnIsDirectlyOverboardChanged()
        {
            if (IsDirectlyOveroardChange != null)
            {
                IsDirectlyOveroardChange();
            }
        }

        private void OnEalIdSpecialAreaChanged()
        {
            if (SpecialAreaChanged != null)
            {
                SpecialAreaChanged();
            }
        }

        private void OnDistanceFromNearestCoastChanged()
        {
            if (OnSewageDistanceChanged != null)
            {
                OnSewageDistanceChanged();
            }
        }

        private void OnElrIdChanged()
        {
            if (SewageTypeChanged != null)
            {
                SewageTypeChanged();
            }
        }

        #endregion Events

        #region ControlProperties

        /// <summary>
        /// Raised through RaiseStartOnlyDateChange whenever the cached start value differs from the
        /// new one, which includes time-only edits.
        /// </summary>
        public event EventHandler StartOnlyDateChange;

        /// <summary>
        /// The getter returns only the date part of ToDate, but the setter assigns the given value
        /// unchanged, so a date set here replaces the stored time.
        /// </summary>
        public DateTime? EndOnlyDate
        {
            get
            {
                return ToDate?.Date;
            }
            set
            {
                ToDate = value;
            }
        }

        /// <summary>
        /// Gives a radio-style view of DischargeMethod. The getter returns false when there is no
        /// entity. The setter ignores false and does nothing at all without an entity.
        /// </summary>
        public bool IsDischargeAtPort
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.DischargeMethod == DischargeMethod.AtPort;
                }
                return false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (value)
                    {
                        this.DischargeMethod = DischargeMethod.AtPort;

                        // ResetFields runs only when the value is true. Radio buttons bound to
                        // these properties also push false to the option being unselected, and
                        // that write must not clear anything. DischargeMethod is read after it has
                        // been assigned, so the reset always uses the newly selected method.
                        this.ResetFields(DischargeMethod);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors IsDischargeAtPort for the sea option, with the same false and no-entity
        /// handling.
        /// </summary>
        public bool IsDischargeAtSea
        {
            get
            {
                if (this.Entity != null)
                {
                    return this.DischargeMethod == DischargeMethod.AtSea;
                }
                return false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (value)
                    {
                        this.DischargeMethod = DischargeMethod.AtSea;

                        // This is the same guard as IsDischargeAtPort: only the option being
                        // turned on triggers the reset. If the method was already DischargeAtSea,
                        // the fields are still cleared, because the reset does not depend on
                        // DischargeMethod actually changing.
                        this.ResetFields(DischargeMethod);
                    }
                }
            }
        }

        /// <summary>
        /// The getter returns only the date part of StartDateTime. The setter passes the given
        /// value straight to StartDateTime.
        /// </summary>
        public DateTime? StartOnlyDate
        {
            get
            {
                return StartDateTime?.Date;
            }
            set
            {
                StartDateTime = value;
            }
        }

        /// <summary>
        /// A plain entity-backed property. None of the rules registered here validates it.
        /// </summary>
        public string VoyId
        {
            get
            {
                return Entity != null ? Entity.VoyId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VoyId, value))
                    {
                        Entity.VoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VoyId);
                }
            }
        }

        #endregion ControlProperties

        #region Public Methods

        /// <summary>
        /// End values are always overwritten with the start values, including nulls. When
        /// copyDateTime is true, the whole FromDate is copied to ToDate and goes through ToDate's
        /// minute truncation.
        /// </summary>
        public void CopyLatLongDetails(bool copyDateTime)
        {
            if (copyDateTime)
            {
                ToDate = FromDate;
            }
            // Each copy goes through an End setter, so only values that differ mark the record
            // dirty. Copying coordinates that already match leaves the dirty state and the
            // callbacks untouched.
            this.EndLongDirection = this.StartLongDirection;
            this.EndLongitudeMin = this.StartLongitudeMin;
            this.EndLongitudeDeg = this.StartLongitudeDeg;
            this.EndLatitudeDeg = this.StartLatitudeDeg;
            this.EndLatitudeMin = this.StartLatitudeMin;
            this.EndLatDirection = this.StartLatDirection;
        }

        protected override Task<UpdateResponse<SewageBlackGreyWaterDetail>> ExecuteSave(SewageBlackGreyWaterDetail entity, CancellationToken token)
        {
            // The entity is saved through the vessel environmental management service, and the
            // token is passed through so the save can be cancelled.
            return VMService.DataService.VesselEnvManService.SaveSewageBlackGreyWaterDetail(entity,true, token);
        }

        #endregion Public Methods

        #region Private Methods

        private void OnStartDateTimeChanged()
        {
            // The date properties and StartOnlyDateChange fire only when the start value differs
            // from the cached one, so repeated sets of the same value do not re-notify listeners.
            // The time properties are still raised every time.
            if (_selectedStartDate != StartDateTime)
            {
                _selectedStartDate = StartDateTime;
                RaisePropertyChanged(() => StartOnlyDate);
                RaisePropertyChanged(() => EndOnlyDate);
                // This is raised after both date notifications. Once initialisation has finished,
                // StartDateTime has already written FromDate before calling here, so handlers read
                // the new FromDate.
                RaiseStartOnlyDateChange();
            }
            RaisePropertyChanged(() => StartOnlyTime);
            RaisePropertyChanged(() => EndOnlyTime);
        }

        /// <summary>
        /// Registers one rule per property through the base AddPropertyValidation. Each rule
        /// returns a message or null when it passes. The lambdas read the other properties when
        /// they run, not when they are registered. Results therefore follow the current
        /// DischargeMethod, MaxValidDate, IsPassengerVessel and SewageTypeLabel.
        /// </summary>
        private void AddValidations()
        {
            // The coordinate rules are registered first, through the same method that adds them
            // again after RemoveLatLongValidations.
            AddLatLongValidations();

            // The start date fails when it is blank, when it falls on a day before MaxValidDate,
            // or when it falls on a day after the end date. Only date parts are compared here.
            // Times are checked in the StartOnlyTime rule.
            AddPropertyValidation(() => StartOnlyDate, () =>
            {
                if (!StartOnlyDate.HasValue)
                {
                    return "Start date cannot be blank.";
                }
                else if (MaxValidDate.HasValue && MaxValidDate.Value.Date > StartOnlyDate.Value.Date)
                {
                    // With a lower bound of 5 March 14:00, a start on 4 March fails here. A start
                    // on 5 March passes this rule and is left to the time rule.
                    return string.Format("Date & Time cannot be less than equal to {0} date {1}", ValidEvent, MaxValidDate.Value.ToLongDateString());
                }
                else if (EndOnlyDate.HasValue && StartOnlyDate.Value.Date > EndOnlyDate.Value.Date)
                {
                    return "Start date cannot be greater than end date.";
                }
                return null;
            });
            AddPropertyValidation(() => StartOnlyTime, () =>
            {
                if (!StartOnlyTime.HasValue)
                {
                    return "Start time cannot be blank";
                }
                else if ((StartOnlyDate.HasValue && MaxValidDate.HasValue && MaxValidDate.Value.Date >= StartOnlyDate.Value.Date) && StartOnlyTime.Value.TimeOfDay <= MaxValidDate.Value.TimeOfDay)
                {
                    // This is reached only when the start day falls on or before the lower bound's
                    // day, and only times of day are compared. With a bound of 5 March 14:00, a
                    // start of 5 March at 13:30 or 14:00 fails, while 14:01 passes.
                    return string.Format("Date & Time cannot be less than equal to {0} date {1}", ValidEvent, MaxValidDate.Value.ToLongDateString());
                }
                else if (StartOnlyDate.HasValue && StartOnlyDate.Value.Date == DateTime.Today.Date && StartOnlyTime.Value.TimeOfDay > DateTime.Now.TimeOfDay)
                {
                    // Only a start on today's date is compared with the clock. DateTime.Now is
                    // read each time the rule runs, so the result can change as time passes
                    // without any edit.
                    return string.Format("Time cannot be greater than {0}", "current date & time " + DateTime.Now.ToLongDateString());
                }
                else if (EndOnlyTime.HasValue && StartOnlyTime > EndOnlyTime)
                {
                    // StartOnlyTime and EndOnlyTime return full date-times, so this compares whole
                    // instants. A start of 4 March 23:00 and an end of 5 March 01:00 pass, even
                    // though 23:00 is later in the day.
                    return "Start time cannot be greater than end time.";
                }
                return null;
            });

            AddPropertyValidation(() => EndOnlyDate, () =>
            {
                if (!EndOnlyDate.HasValue)
                {
                    return "End date cannot be blank.";
                }
                else if (EndOnlyDate.HasValue && StartOnlyDate.HasValue && EndOnlyDate.Value < StartOnlyDate.Value)
                {
                    // Both sides are date parts, so a start and an end on the same day pass here
                    // whatever their times. The times are compared in the EndOnlyTime rule.
                    return "End date cannot be less than start date.";
                }
                return null;
            });
            AddPropertyValidation(() => EndOnlyTime, () =>
            {
                if (!EndOnlyTime.HasValue)
                {
                    return "End time cannot be blank";
                }
                else if (EndOnlyDate.HasValue && EndOnlyDate.Value.Date == DateTime.Today.Date && EndOnlyTime.Value.TimeOfDay > DateTime.Now.TimeOfDay)
                {
                    // As in the start rule, only an end on today's date is compared with the
                    // current time.
                    return string.Format("Time cannot be greater than {0}", "current date & time " + DateTime.Now.ToLongDateString());
                }
                else if (EndOnlyTime.HasValue && StartOnlyTime.HasValue && EndOnlyTime < StartOnlyTime)
                {
                    // This mirrors the start-time comparison on full date-times, so a reversed
                    // pair reports an error on both the start and the end field.
                    return "End time cannot be less than start time.";
                }
                return null;
            });
            AddPropertyValidation(() => PrtId, () =>
            {
                if (this.DischargeMethod == DischargeMethod.AtPort)
                {
                    if (string.IsNullOrWhiteSpace(PrtId))
                    {
                        // Whitespace-only ids count as blank, because IsNullOrWhiteSpace is used.
                        // At sea the port may be empty.
                        return "From port cannot be blank.";
                    }
                }
                return null;
            });
            // The sea-only rules here (distance, special area, ship speed) return no error when
            // the method is DischargeAtPort. ResetFields nulls the related fields on that switch.
            AddPropertyValidation(() => DistanceFromNearestCoast, () =>
            {
                if (this.DischargeMethod == DischargeMethod.AtSea)
                {
                    if (!DistanceFromNearestCoast.HasValue)
                    {
                        return string.Format("{0} cannot be blank", "Distance");
                    }
                }
                return null;
            });
            AddPropertyValidation(() => EalIdSpecialArea, () =>
            {
                // The special area is required only for passenger vessels discharging at sea.
                if (IsPassengerVessel && this.DischargeMethod == DischargeMethod.AtSea)
                {
                    if (string.IsNullOrWhiteSpace(EalIdSpecialArea))
                    {
                        // A whitespace-only id also fails. For a vessel that is not a passenger
                        // vessel, or when at port, any value passes.
                        return string.Format("{0} cannot be blank", "Special area");
                    }
                }
                return null;
            });
            // ElrId is required for both methods. The message uses SewageTypeLabel, so the wording
            // follows whatever label is currently shown.
            AddPropertyValidation(() => ElrId, () =>
            {
                if (string.IsNullOrWhiteSpace(ElrId))
                {
                    return string.Format("{0} cannot be blank", this.SewageTypeLabel);
                }
                return null;
            });
            AddPropertyValidation(() => Receiver, () =>
            {
                if (string.IsNullOrWhiteSpace(this.Receiver) && this.DischargeMethod == DischargeMethod.AtPort)
                {
                    // At sea any receiver passes, including null. ResetFields clears it on each
                    // switch anyway.
                    return string.Format("{0} cannot be blank", "Receiver");
                }
                return null;
            });
            AddPropertyValidation(() => ShipSpeed, () =>
            {
                if (this.DischargeMethod == DischargeMethod.AtSea)
                {
                    if (!this.ShipSpeed.HasValue)
                        return string.Format("{0} cannot be blank", "Ships speed");
                }
                return null;
            });
            // A blank quantity and a quantity of zero fail with different messages. Negative
            // values pass this rule.
            AddPropertyValidation(() => this.DischargeQuantity, () =>
            {
                if (!this.DischargeQuantity.HasValue)
                {
                    // The null test comes first, so the zero check below always sees a value. For
                    // example, null gives the blank message, 0 gives the zero message, and 0.5
                    // passes.
                    return string.Format("{0} cannot be blank", "Discharge qty");
                }
                if (DischargeQuantity.HasValue && DischargeQuantity == 0)
                {
                    return string.Format("{0} cannot be zero.", "Discharge qty");
                }
                return null;
            });
        }

        /// <summary>
        /// This removes only the twelve coordinate rules. AddLatLongValidations registers them
        /// again, and the two are used as a pair to switch coordinate checking off and on.
        /// </summary>
        public void RemoveLatLongValidations()
        {
            RemovePropertyValidation(() => EndLatDirection);
            RemovePropertyValidation(() => EndLatitudeDeg);
            RemovePropertyValidation(() => EndLatitudeMin);
            RemovePropertyValidation(() => EndLongDirection);
            RemovePropertyValidation(() => EndLongitudeDeg);
            RemovePropertyValidation(() => EndLongitudeMin);
            RemovePropertyValidation(() => StartLatDirection);
            RemovePropertyValidation(() => StartLatitudeDeg);
            RemovePropertyValidation(() => StartLatitudeMin);
            RemovePropertyValidation(() => StartLongDirection);
            RemovePropertyValidation(() => StartLongitudeDeg);
            RemovePropertyValidation(() => StartLongitudeMin);
        }

        /// <summary>
        /// This removes only the date, time and port rules and a Remarks rule. The quantity, speed,
        /// special area and other rules stay registered.
        /// </summary>
        public void RemoveValidations()
        {
            RemovePropertyValidation(() => StartOnlyDate);
            RemovePropertyValidation(() => StartOnlyTime);
            RemovePropertyValidation(() => EndOnlyDate);
            RemovePropertyValidation(() => EndOnlyTime);
            RemovePropertyValidation(() => PrtId);
            RemovePropertyValidation(() => Remarks);
        }

        /// <summary>
        /// Adds one rule for each of the twelve coordinate properties. A direction must be non-null
        /// at sea. Degrees must lie from 0 to 90 for latitude and from 0 to 180 for longitude, both
        /// inclusive. Minutes fail once their value rounded to one decimal reaches 60.
        /// </summary>
        public void AddLatLongValidations()
        {
            AddPropertyValidation(() => EndLatitudeDeg, () =>
            {
                int degree = 90;
                // Both this check and the one below require an end latitude from 0 to 90 inclusive
                // when at sea. For a null value, the comparisons against 0 and 90 evaluate to
                // false.
                if (this.DischargeMethod == DischargeMethod.AtSea && !this.EndLatitudeDeg.HasValue)
                {
                    return "Degree value should be between 0 to 90.";
                }
                else if (this.DischargeMethod == DischargeMethod.AtSea && (this.EndLatitudeDeg < 0 || this.EndLatitudeDeg > degree))
                {
                    return "Degree value should be between 0 to 90.";
                }
                else if (this.EndLatitudeDeg.HasValue && this.DischargeMethod == DischargeMethod.AtSea && (this.EndLatitudeDeg < 0 || this.EndLatitudeDeg > degree))
                {
                    return "Degree value should be between 0 to 90.";
                }
                return null;
            });

            AddPropertyValidation(() => EndLatitudeMin, () =>
            {
                if (this.DischargeMethod == DischargeMethod.AtSea && !this.EndLatitudeMin.HasValue)
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }
                else if (this.DischargeMethod == DischargeMethod.AtSea && (this.EndLatitudeMin < 0 || Math.Round(this.EndLatitudeMin.Value, 1) >= 60))
                {
                    // The null branch comes first, so .Value in the range test is never read with
                    // a null value at sea. Rounding to one decimal means 59.94 becomes 59.9 and
                    // passes, while 59.96 becomes 60.0 and fails.
                    return "Minutes value should be between 0.0 to 59.9";
                }
                else if (this.EndLatitudeMin.HasValue && this.DischargeMethod == DischargeMethod.AtSea && (this.EndLatitudeMin < 0 || Math.Round(this.EndLatitudeMin.Value, 1) >= 60))
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }
                return null;
            });

            AddPropertyValidation(() => EndLatDirection, () =>
            {
                // A null direction fails, but an empty string passes, because the test is only a
                // null check.
                if (this.DischargeMethod == DischargeMethod.AtSea && this.EndLatDirection == null)
                {
                    return "End latitude direction cannot be blank.";
                }
                return null;
            });

            AddPropertyValidation(() => EndLongDirection, () =>
            {
                if (this.DischargeMethod == DischargeMethod.AtSea && this.EndLongDirection == null)
                {
                    return "End longitude direction cannot be blank.";
                }
                return null;
            });

            AddPropertyValidation(() => EndLongitudeDeg, () =>
            {
                // Here 180 passes and 180.1 fails. Negative degrees fail too, so the sign cannot
                // carry east or west; EndLongDirection holds that separately.
                int degree = 180;
                if (this.DischargeMethod == DischargeMethod.AtSea && !this.EndLongitudeDeg.HasValue)
                {
                    return "Degree value should be between 0 to 180.";
                }
                else if (this.DischargeMethod == DischargeMethod.AtSea && (this.EndLongitudeDeg < 0 || this.EndLongitudeDeg > degree))
                {
                    return "Degree value should be between 0 to 180.";
                }
                else if (this.EndLongitudeDeg.HasValue && this.DischargeMethod == DischargeMethod.AtSea && (this.EndLongitudeDeg < 0 || this.EndLongitudeDeg > degree))
                {
                    return "Degree value should be between 0 to 180.";
                }
                return null;
            });

            AddPropertyValidation(() => EndLongitudeMin, () =>
            {
                if (this.DischargeMethod == DischargeMethod.AtSea && !this.EndLongitudeMin.HasValue)
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }
                else if (this.DischargeMethod == DischargeMethod.AtSea && (this.EndLongitudeMin < 0 || Math.Round(this.EndLongitudeMin.Value, 1) >= 60))
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }
                else if (this.EndLongitudeMin.HasValue && this.DischargeMethod == DischargeMethod.AtSea && (this.EndLongitudeMin < 0 || Math.Round(this.EndLongitudeMin.Value, 1) >= 60))
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }
                return null;
            });

            AddPropertyValidation(() => StartLatDirection, () =>
            {
                if (this.DischargeMethod == DischargeMethod.AtSea && this.StartLatDirection == null)
                {
                    return "Start latitude direction cannot be blank.";
                }
                return null;
            });

            AddPropertyValidation(() => StartLatitudeDeg, () =>
            {
                int degree = 90;
                if (this.DischargeMethod == DischargeMethod.AtSea && !this.StartLatitudeDeg.HasValue)
                {
                    return "Degree value should be between 0 to 90.";
                }
                else if (this.StartLatitudeDeg.HasValue && (this.StartLatitudeDeg < 0 || this.StartLatitudeDeg > degree))
                {
                    // Unlike the end latitude rule, this range test is not limited to sea. A start
                    // latitude outside 0 to 90 fails even at port, although ResetFields nulls it
                    // when switching there.
                    return "Degree value should be between 0 to 90.";
                }
                return null;
            });

            AddPropertyValidation(() => StartLatitudeMin, () =>
            {
                if (this.DischargeMethod == DischargeMethod.AtSea && !this.StartLatitudeMin.HasValue)
                {
                    // The null case is handled before the range test, which keeps the .Value read
                    // safe. A minute value of 60 or -0.1 fails at sea.
                    return "Minutes value should be between 0.0 to 59.9";
                }
                else if (this.DischargeMethod == DischargeMethod.AtSea && (this.StartLatitudeMin < 0 || Math.Round(this.StartLatitudeMin.Value, 1) >= 60))
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }
                return null;
            });

            AddPropertyValidation(() => StartLongDirection, () =>
            {
                if (this.DischargeMethod == DischargeMethod.AtSea && this.StartLongDirection == null)
                {
                    return "Start longitude direction cannot be blank.";
                }
                return null;
            });

            AddPropertyValidation(() => StartLongitudeDeg, () =>
            {
                int degree = 180;
                if (this.DischargeMethod == DischargeMethod.AtSea && !this.StartLongitudeDeg.HasValue)
                {
                    return "Degree value should be between 0 to 180.";
                }
                else if (this.DischargeMethod == DischargeMethod.AtSea && (this.StartLongitudeDeg < 0 || this.StartLongitudeDeg > degree))
                {
                    // Here 180 passes and 180.1 fails, and at port any value passes because both
                    // branches require the sea method.
                    return "Degree value should be between 0 to 180.";
                }
                return null;
            });

            AddPropertyValidation(() => StartLongitudeMin, () =>
            {
                if (this.DischargeMethod == DischargeMethod.AtSea && !this.StartLongitudeMin.HasValue)
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }
                else if (this.DischargeMethod == DischargeMethod.AtSea && (this.StartLongitudeMin < 0 || Math.Round(this.StartLongitudeMin.Value, 1) >= 60))
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }
                return null;
            });
        }

        /// <summary>
        /// Only the IsDischargeAtPort and IsDischargeAtSea setters call this, after DischargeMethod
        /// has been set. Every field is cleared through its public setter. A value that was set
        /// therefore marks the record dirty and raises its notification. Clearing ToDate runs
        /// OnToDateChanged, and at port clearing the special area or distance invokes their
        /// callbacks.
        /// </summary>
        private void ResetFields(DischargeMethod method)
        {
            // These fields are cleared for either method, so switching between sea and port always
            // discards the end time, remarks, receiver, sewage type, quantity and valve. The start
            // date and the lat/long validations are kept.
            this.ToDate = null;
            this.Remarks = null;
            this.Receiver = null;
            // This clears only the view flag. The entity's IsApproveDischargeRate keeps whatever
            // value it held.
            this.IsApproveDischargeRateYes = false;
            this.EalIdSewageType = null;
            this.DischargeQuantity = null;
            this.ValveNumber = null;
            // A method value that matches neither case clears only the fields above, and the
            // subscriber is still notified.
            switch (method)
            {
                case DischargeMethod.AtSea:
                    // Clearing the selection is expected to reach
                    // PortLookupControlOnSelectedItemChanged, which nulls PrtId and PortName. This
                    // relies on PortLookupControl having been built by BindLookups, which happens
                    // during construction.
                    PortLookupControl.SelectedItem = null;
                    // When discharging at sea, "directly overboard: yes" becomes the default again
                    // after every switch.
                    IsDirectlyOverboardYes = true;
                    break;

                case DischargeMethod.AtPort:
                    // The coordinate, special area, distance and speed fields cleared here are the
                    // ones whose rules apply only at sea, so leaving them set at port would keep
                    // stale data on the record.
                    this.StartLatDirection = null;
                    this.EndLatDirection = null;
                    this.StartLatitudeDeg = null;
                    this.EndLatitudeDeg = null;
                    this.StartLatitudeMin = null;
                    this.EndLatitudeMin = null;
                    this.StartLongitudeDeg = null;
                    this.EndLongitudeDeg = null;
                    this.StartLongitudeMin = null;
                    this.EndLongitudeMin = null;
                    this.StartLongDirection = null;
                    this.EndLongDirection = null;
                    this.EalIdSpecialArea = null;
                    this.DistanceFromNearestCoast = null;
                    // Both radio flags are cleared, so at port the overboard question shows no
                    // answer. IsDirectlyOverboard itself is not reset here.
                    this.IsDirectlyOverboardYes = false;
                    IsDirectlyOverboardNo = false;
                    this.ShipSpeed = null;
                    break;
            }
            // Subscribers are notified only after every field has been reset, so they see a
            // consistent state for the new method.
            if (OnSewageDischargeMethodChanged != null)
            {
                OnSewageDischargeMethodChanged();
            }
        }

        private void BindLookups()
        {
            // A lookup item is built only when a port id is stored. Otherwise the control starts
            // with no selection. The callback keeps PrtId and PortName in step with the selection.
            PortLookupWrapper port = !string.IsNullOrWhiteSpace(this.PrtId) ? new PortLookupWrapper(new PortDetail { PortIdentifier = this.PrtId, PortName = this.PortName }) : null;
            PortLookupControl = new PortLookupControlViewModel(NavigationContext, port, null, PortLookupControlOnSelectedItemChanged);
        }

        private void PortLookupControlOnSelectedItemChanged(PortLookupWrapper port)
        {
            // When the selected port has an empty identifier, the current port values are left
            // unchanged. They are cleared only when the selection itself is null or has no entity.
            if (port != null && port.Entity != null)
            {
                if (!string.IsNullOrWhiteSpace(port.Entity.PortIdentifier))
                {
                    this.PrtId = port.Entity.PortIdentifier;
                    this.PortName = port.Entity.PortName;
                }
            }
            else
            {
                // The clearing goes through the setters, so a stored port marks the record dirty.
                // At port, the PrtId rule then returns its blank message.
                this.PrtId = null;
                this.PortName = null;
            }
        }

        private void RaiseStartOnlyDateChange()
        {
            // The null-conditional invoke skips the raise when no handler is attached. The sender
            // is this instance and the arguments are EventArgs.Empty.
            StartOnlyDateChange?.Invoke(this, EventArgs.Empty);
        }

        #endregion Private Methods
        /// <summary>
        /// This is a partial method returning void, so FromDate's setter can call it whether or not
        /// an implementing part exists; without one, the call has no effect.
        /// </summary>
        partial void OnFromDateChanged();

        /// <summary>
        /// This is held on the view model, not the entity. The setter raises its notification on
        /// every assignment and never marks the record dirty.
        /// </summary>
        public string SewageTypeLabel
        {
            get { return _sewageTypeLabel; }
            set
            {
                _sewageTypeLabel = value;
                RaisePropertyChanged(() => SewageTypeLabel);
            }
        }

        /// <summary>
        /// Plain view flags. Neither setter touches the entity or updates the opposite flag, so
        /// keeping Yes and No opposite depends on the bound radio group and on the callers, as
        /// ResetFields does.
        /// </summary>
        public bool IsDirectlyOverboardYes
        {
            get { return _isDirectlyOverboardYes; }
            set
            {
                _isDirectlyOverboardYes = value;
                RaisePropertyChanged(() => IsDirectlyOverboardYes);
            }
        }

        public bool IsApproveDischargeRateYes
        {
            get { return _isApproveDischargeRateYes; }
            set
            {
                _isApproveDischargeRateYes = value;
                RaisePropertyChanged(() => IsApproveDischargeRateYes);
            }
        }

        public bool IsDirectlyOverboardNo
        {
            get { return _isDirectlyOverboardNo; }
            set
            {
                _isDirectlyOverboardNo = value;
                RaisePropertyChanged(() => IsDirectlyOverboardNo);
            }
        }

        /// <summary>
        /// Not stored on the entity. The special area rule reads it when it runs, so for a
        /// passenger vessel it must be set before validation for the field to become required.
        /// </summary>
        public bool IsPassengerVessel
        {
            get { return _isPassengerVessel; }
            set
            {
                _isPassengerVessel = value;
                RaisePropertyChanged(() => IsPassengerVessel);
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

        public string ValidEvent
        {
            get { return _validEvent; }
            set
            {
                _validEvent = value;
                RaisePropertyChanged(() => ValidEvent);
            }
        }

        public int MonthsBackCountForStartDateValidation
        {
            get { return _monthsBackCountForStartDateValidation; }
            set
            {
                _monthsBackCountForStartDateValidation = value;
                RaisePropertyChanged(() => MonthsBackCountForStartDateValidation);
            }
        }

        public PortLookupControlViewModel PortLookupControl
        {
            get { return _portLookupControl; }
            set
            {
                _portLookupControl = value;
                RaisePropertyChanged(() => PortLookupControl);
            }
        }

        /// <summary>
        /// After initialisation, every set is forwarded to FromDate, so the start pickers edit the
        /// entity through this property; before it, only the cache is filled. Assigning FromDate
        /// directly does not flow back into this value.
        /// </summary>
        public DateTime? StartDateTime
        {
            get { return _startDateTime; }
            set
            {
                _startDateTime = value;
                if (_isInitialised)
                {
                    FromDate = value;
                }
                // FromDate is written before the notifications, so handlers of StartOnlyDateChange
                // and bindings see the entity already updated.
                OnStartDateTimeChanged();
                RaisePropertyChanged(() => StartDateTime);
            }
        }

        /// <summary>
        /// Shares StartDateTime with StartOnlyDate, so the date and time pickers edit one value.
        /// </summary>
        public DateTime? StartOnlyTime
        {
            get { return StartDateTime; }
            set { StartDateTime = value; }
        }

        /// <summary>
        /// Shares ToDate with EndOnlyDate, so the date and time pickers edit one value.
        /// </summary>
        public DateTime? EndOnlyTime
        {
            get { return ToDate; }
            set { ToDate = value; }
        }
        /// <summary>
        /// Uses object.Equals on the stored object. Two boxed values of the same type and value
        /// therefore compare equal and do not mark the record dirty.
        /// </summary>
        public object DischargedType
        {
            get { return Entity == null ? default(object) : Entity.DischargedType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DischargedType, value))
                    {
                        Entity.DischargedType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DischargedType);
                }
            }
        }

        /// <summary>
        /// Follows the plain entity-backed pattern; a missing entity reads as false.
        /// </summary>
        public bool IsSewageTreatmentFlagApproved
        {
            get { return Entity == null ? default(bool) : Entity.IsSewageTreatmentFlagApproved; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsSewageTreatmentFlagApproved, value))
                    {
                        Entity.IsSewageTreatmentFlagApproved = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSewageTreatmentFlagApproved);
                }
            }
        }
    }
}
