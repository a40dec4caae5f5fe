/*
 * Wraps a CleanBallastTankDetail entity for editing one discharge record: its start and end date
 * and time, a discharge method, and either start and end positions at sea (degrees, minutes and
 * direction) or a port picked from a lookup. Most property setters write through to Entity only
 * when an entity exists, call AddConditionalIsDirty only when the value really changes, and raise
 * a change notification even when it does not. A real StartDate change runs through the partial
 * OnStartDateChanged into StartDateTime, the date-only and time-only notifications, the
 * StartOnlyDateChange event and the OnStartDateValueChanged callback. The constructors that take a
 * navigation context call OnInitialised, which registers the property validations and builds the
 * port lookup; the parameterless constructor does neither. Cleanup releases the lookup and drops
 * the start-date callback.
 */
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CleanBallastTankDetailViewModel: BaseEntityWrapper<CleanBallastTankDetail>
    {
        #region Attributes        
        /// <summary>
        /// Last StartDateTime seen by OnStartDateTimeChanged, so the date-only notifications and
        /// StartOnlyDateChange fire only when the start value differs from it.
        /// </summary>
        private DateTime? _selectedStartDate;
        /// <summary>
        /// Backing store for StartDateTime, which OnStartDateChanged copies from StartDate on each
        /// real StartDate change.
        /// </summary>
        private DateTime? _startDateTime;

        /// <summary>
        /// Invoked by OnDischargeMethodChanged after the IsDischargeAtSea and IsDischargeAtPort
        /// notifications. Because it is a plain field, assigning a new delegate replaces the
        /// earlier one.
        /// </summary>
        public Action DischargeMethodChanged;
        /// <summary>
        /// Raised through RaiseStartOnlyDateChange when OnStartDateTimeChanged finds the start
        /// value differs from _selectedStartDate.
        /// </summary>
        public event EventHandler StartOnlyDateChange;
        /// <summary>
        /// Created by InitialisePortLookupControl during OnInitialised; Cleanup calls its Cleanup
        /// and sets it to null, so it stays null after cleanup and under the parameterless
        /// constructor.
        /// </summary>
        private PortLookupControlViewModel _portLookupControl;
        /// <summary>
        /// Backing store for MaxValidDate, the lower bound that the StartOnlyDate and StartOnlyTime
        /// rules check against; null turns those two checks off.
        /// </summary>
        private DateTime? _maxValidDate;
        /// <summary>
        /// Backing store for ValidEvent, the event name put into the lower-bound validation
        /// messages.
        /// </summary>
        private string _validEvent;               
        /// <summary>
        /// Invoked by OnStartDateChanged after every real StartDate change; Cleanup sets it to
        /// null.
        /// </summary>
        public Action OnStartDateValueChanged;
        #endregion

        #region Properties

        /// <summary>
        /// Reads null when there is no Entity, and the setter ignores writes in that case. The same
        /// write-through, dirty-on-change, always-notify pattern holds for each entity-backed
        /// property below.
        /// </summary>
        public string PortName
        {
            get => Entity?.PortName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortName);
                }
            }
        }

        /// <summary>
        /// Set together with PortName by the port lookup callback; the PortId rule requires it only
        /// when DischargeMethod is Port.
        /// </summary>
        public string PortId
        {
            get => Entity?.PortId;
            set
            {
                if (Entity != null)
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
        /// The end and start coordinate properties below are required and range-checked by
        /// CreateValidations only while DischargeMethod is AtSea. ResetFields sets all twelve to
        /// null for Port.
        /// </summary>
        public string EndLongDirection
        {
            get => Entity?.EndLongDirection;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndLongDirection, value))
                    {
                        Entity.EndLongDirection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndLongDirection);
                }
            }
        }

        public decimal? EndLongitudeMin
        {
            get => Entity?.EndLongitudeMin;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndLongitudeMin, value))
                    {
                        Entity.EndLongitudeMin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndLongitudeMin);
                }
            }
        }

        public decimal? EndLongitudeDeg
        {
            get => Entity?.EndLongitudeDeg;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndLongitudeDeg, value))
                    {
                        Entity.EndLongitudeDeg = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndLongitudeDeg);
                }
            }
        }

        public string StartLongDirection
        {
            get => Entity?.StartLongDirection;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartLongDirection, value))
                    {
                        Entity.StartLongDirection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartLongDirection);
                }
            }
        }

        public decimal? StartLongitudeMin
        {
            get => Entity?.StartLongitudeMin;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartLongitudeMin, value))
                    {
                        Entity.StartLongitudeMin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartLongitudeMin);
                }
            }
        }

        public decimal? StartLongitudeDeg
        {
            get => Entity?.StartLongitudeDeg;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartLongitudeDeg, value))
                    {
                        Entity.StartLongitudeDeg = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartLongitudeDeg);
                }
            }
        }

        public string EndLatDirection
        {
            get => Entity?.EndLatDirection;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndLatDirection, value))
                    {
                        Entity.EndLatDirection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndLatDirection);
                }
            }
        }

        public decimal? EndLatitudeMin
        {
            get => Entity?.EndLatitudeMin;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndLatitudeMin, value))
                    {
                        Entity.EndLatitudeMin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndLatitudeMin);
                }
            }
        }

        public decimal? EndLatitudeDeg
        {
            get => Entity?.EndLatitudeDeg;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EndLatitudeDeg, value))
                    {
                        Entity.EndLatitudeDeg = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndLatitudeDeg);
                }
            }
        }

        public string StartLatDirection
        {
            get => Entity?.StartLatDirection;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartLatDirection, value))
                    {
                        Entity.StartLatDirection = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartLatDirection);
                }
            }
        }

        public decimal? StartLatitudeMin
        {
            get => Entity?.StartLatitudeMin;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartLatitudeMin, value))
                    {
                        Entity.StartLatitudeMin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartLatitudeMin);
                }
            }
        }

        public decimal? StartLatitudeDeg
        {
            get => Entity?.StartLatitudeDeg;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartLatitudeDeg, value))
                    {
                        Entity.StartLatitudeDeg = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartLatitudeDeg);
                }
            }
        }

        /// <summary>
        /// Also exposed as EndOnlyDate and EndOnlyTime. This setter notifies only EndDate; the
        /// notifications for those two views are raised from OnStartDateTimeChanged.
        /// </summary>
        public DateTime? EndDate
        {
            get => Entity?.EndDate;
            set
            {
                if (Entity != null)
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
        /// On a real change it marks dirty and then runs OnStartDateChanged, so StartDateTime, the
        /// derived notifications and the callbacks all fire before the StartDate notification
        /// itself.
        /// </summary>
        public DateTime? StartDate
        {
            get => Entity?.StartDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                        OnStartDateChanged();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }

        /// <summary>
        /// Reads AtSea when there is no Entity. A real change runs OnDischargeMethodChanged, which
        /// refreshes the two IsDischarge flags and invokes DischargeMethodChanged.
        /// </summary>
        public DischargeMethod DischargeMethod
        {
            get => Entity?.DischargeMethod ?? DischargeMethod.AtSea;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DischargeMethod, value))
                    {
                        Entity.DischargeMethod = value;
                        AddConditionalIsDirty();
                        OnDischargeMethodChanged();
                    }
                    RaisePropertyChanged(() => DischargeMethod);
                }
            }
        }

        public string SourceTypeId
        {
            get => Entity?.SourceTypeId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SourceTypeId, value))
                    {
                        Entity.SourceTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SourceTypeId);
                }
            }
        }

        public string SourceId
        {
            get => Entity?.SourceId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SourceId, value))
                    {
                        Entity.SourceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SourceId);
                }
            }
        }

        public string EidId
        {
            get => Entity?.EidId;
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

        public string BerthName
        {
            get => Entity?.BerthName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BerthName, value))
                    {
                        Entity.BerthName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BerthName);
                }
            }
        }

        /// <summary>
        /// Reads false when there is no Entity. A real change calls the partial hook
        /// OnIsAttributeCheckedChanged after marking dirty.
        /// </summary>
        public bool IsAttributeChecked
        {
            get => Entity?.IsAttributeChecked ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsAttributeChecked, value))
                    {
                        Entity.IsAttributeChecked = value;
                        AddConditionalIsDirty();
                        OnIsAttributeCheckedChanged();
                    }
                    RaisePropertyChanged(() => IsAttributeChecked);
                }
            }
        }

        /// <summary>
        /// The getter drops the time of day, so a start at 14:30 reads back as midnight of that
        /// day. The setter passes the full value to StartDate, so a picker value carrying 00:00
        /// also resets the stored time.
        /// </summary>
        public DateTime? StartOnlyDate
        {
            get => StartDate?.Date;
            set => StartDate = value;
        }

        /// <summary>
        /// Same as StartOnlyDate but for EndDate. Its notifications are raised only from
        /// OnStartDateTimeChanged.
        /// </summary>
        public DateTime? EndOnlyDate
        {
            get => EndDate?.Date;
            set => EndDate = value;
        }

        /// <summary>
        /// Shares StartDate with StartOnlyDate, so the date and time pickers edit one value.
        /// </summary>
        public DateTime? StartOnlyTime
        {
            get => StartDate;
            set => StartDate = value;
        }

        /// <summary>
        /// Shares EndDate with EndOnlyDate, so the date and time pickers edit one value.
        /// </summary>
        public DateTime? EndOnlyTime
        {
            get => EndDate;
            set => EndDate = value;
        }

        /// <summary>
        /// Derived flag. Its notifications come from OnDischargeMethodChanged and ResetFields.
        /// </summary>
        public bool IsDischargeAtSea => DischargeMethod == DischargeMethod.AtSea;

        public bool IsDischargeAtPort => DischargeMethod == DischargeMethod.Port;

        /// <summary>
        /// The electronic logbook lock date becomes the earliest valid date, and the event it
        /// belongs to is named in the date validation messages.
        /// </summary>
        public void SetElectronicLogbookDates(DateTime? electronicLockDate, string validEvent)
        {
            MaxValidDate = electronicLockDate;
            ValidEvent = validEvent;
        }

        /// <summary>
        /// The setter always notifies, with no equality check.
        /// </summary>
        public string ValidEvent
        {
            get
            {
                return _validEvent;
            }
            set
            {
                _validEvent = value;
                RaisePropertyChanged(() => ValidEvent);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Called only from OnStartDateChanged after StartDateTime has been set. When the start
        /// value differs from _selectedStartDate, it records the new value, refreshes the date-only
        /// views of both start and end, and raises StartOnlyDateChange. The time views are
        /// refreshed every time.
        /// </summary>
        private void OnStartDateTimeChanged()
        {
            if (_selectedStartDate != StartDateTime || _selectedStartDate.HasValue != StartDateTime.HasValue)
            {
                _selectedStartDate = StartDateTime;
                RaisePropertyChanged(() => StartOnlyDate);
                RaisePropertyChanged(() => EndOnlyDate);
                RaiseStartOnlyDateChange();
            }
            RaisePropertyChanged(() => StartOnlyTime);
            RaisePropertyChanged(() => EndOnlyTime);
        }

        /// <summary>
        /// The flags are refreshed before the external callback, so a listener reading
        /// IsDischargeAtSea or IsDischargeAtPort sees the new method.
        /// </summary>
        private void OnDischargeMethodChanged()
        {
            RaisePropertyChanged(() => IsDischargeAtSea);
            RaisePropertyChanged(() => IsDischargeAtPort);
            if (DischargeMethodChanged != null)
            {
                DischargeMethodChanged();
            }
        }

        private void RaiseStartOnlyDateChange()
        {
            if (StartOnlyDateChange != null) StartOnlyDateChange(this, EventArgs.Empty);
        }

        /// <summary>
        /// Validations are registered before the port lookup is built. Both constructor families
        /// call this after the base constructor has attached the entity, so PortId and PortName are
        /// already readable.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
            InitialisePortLookupControl();
        }

        /// <summary>
        /// Each rule returns the first failing message, or null when the value is valid. The rules
        /// read other properties, so their results depend on the current StartDate, EndDate,
        /// MaxValidDate and DischargeMethod.
        /// </summary>
        protected virtual void CreateValidations()
        {
            AddPropertyValidation(() => StartOnlyDate, () =>
            {
                if (StartOnlyDate == null)
                {
                    return "Start date cannot be blank.";
                }
                // Only whole days are compared here, so a start on the same day as MaxValidDate
                // passes. For example, with MaxValidDate on day D at 10:00 and a start on D at
                // 09:00, this check passes and the StartOnlyTime rule rejects it.
                if (MaxValidDate.HasValue && MaxValidDate.Value.Date > StartOnlyDate.Value.Date)
                {
                    return $"Date & Time cannot be less than equal to {ValidEvent} date {MaxValidDate.Value.ToLongDateString()}";
                }
                if (EndOnlyDate != null && StartOnlyDate > EndOnlyDate)
                {
                    return "From date cannot be greater than end date.";
                }
                return null;
            });

            AddPropertyValidation(() => StartOnlyTime, () =>
            {

                if (StartOnlyTime == null)
                {
                    return "Start time cannot be blank";
                }
                // Fires when the start day is on or before MaxValidDate's day and the start time
                // of day is at or before MaxValidDate's time of day. A start at 11:00 the day
                // before a 10:00 lock passes here but fails the StartOnlyDate rule, because there
                // the lock day is later.
                if (StartOnlyDate != null && MaxValidDate!=null && MaxValidDate.Value.Date >= StartOnlyDate.Value.Date && StartOnlyTime.Value.TimeOfDay <= MaxValidDate.Value.TimeOfDay)
                {
                    return $"Date & Time cannot be less than equal to {ValidEvent} date {MaxValidDate.Value.ToLongDateString()}";
                }
                // A start time later than the current clock is rejected only when the start date
                // is today. DateTime.Now is read on each evaluation, so the result can change as
                // time passes.
                if (StartOnlyDate != null && StartOnlyDate.Value.Date == DateTime.Today.Date && StartOnlyTime.Value.TimeOfDay > DateTime.Now.TimeOfDay)
                {
                    return $"Time cannot be greater than {"current date & time " + DateTime.Now.ToLongDateString()}";
                }
                // Compares full date-time values, not just time of day.
                if (EndOnlyTime != null && StartOnlyTime > EndOnlyTime)
                {
                    return "From time cannot be greater than end time.";
                }

                return null;
            });

            AddPropertyValidation(() => EndOnlyDate, () =>
            {
                if (EndOnlyDate == null)
                {
                    return "End date cannot be blank.";
                }
                // Compares date-only values, so an end later on the same day as the start passes
                // this rule. Ordering within the day is left to the time rules.
                if (EndOnlyDate != null && StartOnlyDate != null)
                {
                    if (EndOnlyDate < StartOnlyDate)
                    {
                        return "End date cannot be less than start date.";
                    }
                }
                return null;
            });

            AddPropertyValidation(() => EndOnlyTime, () =>
            {
                if (EndOnlyTime == null)
                {
                    return "End time cannot be blank";
                }
                // Same rule as for the start: no future time of day when the end date is today.
                if (EndOnlyDate != null && EndOnlyDate.Value.Date == DateTime.Today.Date && EndOnlyTime.Value.TimeOfDay > DateTime.Now.TimeOfDay)
                {
                    return $"Time cannot be greater than {"current date & time " + DateTime.Now.ToLongDateString()}";
                }
                if (EndOnlyTime != null && StartOnlyTime != null)
                {
                    // Compares full date-time values. An end exactly equal to the start is not
                    // less, so this check passes it.
                    if (EndOnlyTime < StartOnlyTime)
                    {
                        return "End time cannot be less than or equal to start time.";
                    }
                }
                return null;
            });

            // Port is required only for the Port method; AtSea leaves it unchecked.
            AddPropertyValidation(() => PortId, () =>
            {
                if (DischargeMethod == DischargeMethod.Port)
                {
                    if (string.IsNullOrWhiteSpace(PortId))
                    {
                        return "From port cannot be blank.";
                    }
                }

                return null;
            });

            // When the method is AtSea, a value is required and must lie between 0 and 90
            // inclusive. For any other method, every value passes.
            AddPropertyValidation(() => EndLatitudeDeg, () =>
            {
                var degreeMax = 90;

                if (DischargeMethod == DischargeMethod.AtSea && EndLatitudeDeg == null)
                {
                    return "Degree value should be between 0 to 90.";
                }

                if (DischargeMethod == DischargeMethod.AtSea &&
                    (EndLatitudeDeg < 0 || EndLatitudeDeg > degreeMax))
                {
                    return "Degree value should be between 0 to 90.";
                }

                if (EndLatitudeDeg != null &&
                    (DischargeMethod == DischargeMethod.AtSea) &&
                    (EndLatitudeDeg < 0 || EndLatitudeDeg > degreeMax))
                {
                    return "Degree value should be between 0 to 90.";
                }

                return null;
            });

            AddPropertyValidation(() => EndLatitudeMin, () =>
            {
                // Minutes are rounded to one decimal before the comparison with 60. With decimal
                // Math.Round, 59.94 becomes 59.9 and passes, while 59.95 becomes 60.0 and fails,
                // as does any negative value.
                var minutesMax = (decimal)60;

                if ((DischargeMethod == DischargeMethod.AtSea && EndLatitudeMin == null))
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }

                if (DischargeMethod == DischargeMethod.AtSea &&
                    (EndLatitudeMin < 0 || Math.Round((decimal)EndLatitudeMin, 1) >= minutesMax))
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }

                if (EndLatitudeMin != null &&
                    (DischargeMethod == DischargeMethod.AtSea) &&
                    (EndLatitudeMin < 0 || Math.Round((decimal)EndLatitudeMin, 1) >= minutesMax))
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }

                return null;
            });

            AddPropertyValidation(() => EndLatDirection, () =>
            {
                if (DischargeMethod == DischargeMethod.AtSea && EndLatDirection == null)
                {
                    return "End latitude direction cannot be blank.";
                }
                return null;
            });

            AddPropertyValidation(() => EndLongDirection, () =>
            {
                if (DischargeMethod == DischargeMethod.AtSea && EndLongDirection == null)
                {
                    return "End longitude direction cannot be blank.";
                }

                return null;
            });

            // Same pattern as the latitude degrees, but with the range 0 to 180.
            AddPropertyValidation(() => EndLongitudeDeg, () =>
            {
                var degreeMax = 180;

                if (DischargeMethod == DischargeMethod.AtSea && EndLongitudeDeg == null)
                {
                    return "Degree value should be between 0 to 180.";
                }

                if (DischargeMethod == DischargeMethod.AtSea &&
                    (EndLongitudeDeg < 0 || EndLongitudeDeg > degreeMax))
                {
                    return "Degree value should be between 0 to 180.";
                }

                if (EndLongitudeDeg != null &&
                    (DischargeMethod == DischargeMethod.AtSea) &&
                    (EndLongitudeDeg < 0 || EndLongitudeDeg > degreeMax))
                {
                    return "Degree value should be between 0 to 180.";
                }

                return null;
            });

            AddPropertyValidation(() => EndLongitudeMin, () =>
            {
                var minutesMax = (decimal)60;

                if ((DischargeMethod == DischargeMethod.AtSea &&
                        EndLongitudeMin == null))
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }

                if (DischargeMethod == DischargeMethod.AtSea &&
                    (EndLongitudeMin < 0 || Math.Round((decimal)EndLongitudeMin, 1) >= minutesMax))
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }

                if (EndLongitudeMin != null &&
                    (DischargeMethod == DischargeMethod.AtSea) &&
                    (EndLongitudeMin < 0 || Math.Round((decimal)EndLongitudeMin, 1) >= minutesMax))
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }

                return null;
            });

            AddPropertyValidation(() => StartLatDirection, () =>
            {
                if (DischargeMethod == DischargeMethod.AtSea && StartLatDirection == null)
                {
                    return "Start latitude direction cannot be blank.";
                }
                return null;
            });

            AddPropertyValidation(() => StartLatitudeDeg, () =>
            {

                var degreeMax = 90;

                if (DischargeMethod == DischargeMethod.AtSea && StartLatitudeDeg == null)
                {
                    return "Degree value should be between 0 to 90.";

                }

                // Unlike the other coordinate rules, this range check runs for any discharge
                // method whenever a value is present. Only the required check depends on AtSea.
                if (StartLatitudeDeg != null &&
                    (StartLatitudeDeg < 0 || StartLatitudeDeg > degreeMax))
                {
                    return "Degree value should be between 0 to 90.";
                }

                return null;
            });

            AddPropertyValidation(() => StartLatitudeMin, () =>
            {
                var minutesMax = (decimal)60;

                if ((DischargeMethod == DischargeMethod.AtSea && StartLatitudeMin == null))
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }

                if (DischargeMethod == DischargeMethod.AtSea &&
                    (StartLatitudeMin < 0 || Math.Round((decimal)StartLatitudeMin, 1) >= minutesMax))
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }

                return null;
            });

            AddPropertyValidation(() => StartLongDirection, () =>
            {
                if (DischargeMethod == DischargeMethod.AtSea && StartLongDirection == null)
                {
                    return "Start longitude direction cannot be blank.";
                }
                return null;
            });

            AddPropertyValidation(() => StartLongitudeDeg, () =>
            {
                var degreeMax = 180;

                if (DischargeMethod == DischargeMethod.AtSea && StartLongitudeDeg == null)
                {
                    return "Degree value should be between 0 to 180.";
                }

                if (DischargeMethod == DischargeMethod.AtSea &&
                    (StartLongitudeDeg < 0 || StartLongitudeDeg > degreeMax))
                {
                    return "Degree value should be between 0 to 180.";
                }

                return null;
            });

            AddPropertyValidation(() => StartLongitudeMin, () =>
            {
                var minutesMax = (decimal)60;

                if ((DischargeMethod == DischargeMethod.AtSea && StartLongitudeMin == null))
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }

                if (DischargeMethod == DischargeMethod.AtSea &&
                    (StartLongitudeMin < 0 || Math.Round((decimal)StartLongitudeMin, 1) >= minutesMax))
                {
                    return "Minutes value should be between 0.0 to 59.9";
                }

                return null;
            });
        }

        /// <summary>
        /// The lookup starts with a selection only when PortId is not blank. It is seeded with a
        /// PortDetail built from the stored identifier and name, and selection changes are routed
        /// to PortLookupControlOnSelectedItemChanged.
        /// </summary>
        private void InitialisePortLookupControl()
        {
            var lookupWrapper = !string.IsNullOrWhiteSpace(PortId)
                ? new PortLookupWrapper(
                    new PortDetail()
                    {
                        PortIdentifier = PortId,
                        PortName = PortName
                    })
                : null;

            PortLookupControl = new PortLookupControlViewModel(NavigationContext, lookupWrapper, null,
                PortLookupControlOnSelectedItemChanged);
        }

        /// <summary>
        /// A selection whose entity has a blank identifier leaves PortId and PortName as they were.
        /// A null selection, or one with no entity, clears both. Because these go through the
        /// property setters, dirty marking and notifications apply.
        /// </summary>
        private void PortLookupControlOnSelectedItemChanged(PortLookupWrapper port)
        {
            if (port != null && port.Entity != null)
            {
                if (!string.IsNullOrWhiteSpace(port.Entity.PortIdentifier))
                {
                    PortId = port.Entity.PortIdentifier;
                    PortName = port.Entity.PortName;
                }                
            }
            else
            {
                PortId = null;
                PortName = null;
            }            
        }

        /// <summary>
        /// Clears EndDate and then the fields that belong only to the other method: AtSea clears
        /// the port selection, and Port sets all twelve coordinate fields to null through their
        /// setters, so each one marks dirty only if it held a value.
        /// </summary>
        private void ResetFields(DischargeMethod method)
        {            
            EndDate = null;
            RaisePropertyChanged(()=>IsDischargeAtPort);
            RaisePropertyChanged(() => IsDischargeAtSea);
            switch (method)
            {
                case DischargeMethod.AtSea:
                    // Checks the backing field because the lookup is absent after Cleanup and
                    // under the parameterless constructor.
                    if (_portLookupControl != null)
                    {
                        PortLookupControl.SelectedItem = null;
                    }
                    break;
                case DischargeMethod.Port:

                    StartLatDirection = null;
                    EndLatDirection = null;
                    StartLatitudeDeg = null;
                    EndLatitudeDeg = null;
                    StartLatitudeMin = null;
                    EndLatitudeMin = null;
                    StartLongitudeDeg = null;
                    EndLongitudeDeg = null;
                    StartLongitudeMin = null;
                    EndLongitudeMin = null;
                    StartLongDirection = null;
                    EndLongDirection = null;
                    break;
            }
        }

        private void RaiseOnStartDateValueChanged()
        {
            if (OnStartDateValueChanged != null)
            {
                OnStartDateValueChanged();
            }
        }

        /// <summary>
        /// Cleans up the port lookup before the base cleanup. Setting OnStartDateValueChanged to
        /// null means later StartDate changes no longer reach that listener.
        /// </summary>
        public override void Cleanup()
        {
            if (_portLookupControl != null)
            {
                _portLookupControl.Cleanup();
                _portLookupControl = null;
            }
            OnStartDateValueChanged = null;
            base.Cleanup();
        }
        #endregion
        /// <summary>
        /// Partial hooks called from the StartDate and IsAttributeChecked setters after a real
        /// change.
        /// </summary>
        partial void OnStartDateChanged();
        partial void OnIsAttributeCheckedChanged();

        /// <summary>
        /// StartDateTime must be set before OnStartDateTimeChanged runs, because that method
        /// compares _selectedStartDate against it. The external callback runs last, so it sees
        /// every derived value already updated.
        /// </summary>
        partial void OnStartDateChanged()
        {
            StartDateTime = StartDate;
            OnStartDateTimeChanged();
            RaiseOnStartDateValueChanged();
        }

        /// <summary>
        /// Mirrors StartDate after each real change. The setter always notifies, with no equality
        /// check.
        /// </summary>
        public DateTime? StartDateTime
        {
            get { return _startDateTime; }
            set
            {
                _startDateTime = value;
                RaisePropertyChanged(() => StartDateTime);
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
        /// Usually set through SetElectronicLogbookDates along with ValidEvent. Both date and time
        /// of day are used by the start validation rules.
        /// </summary>
        public DateTime? MaxValidDate
        {
            get { return _maxValidDate; }
            set
            {
                _maxValidDate = value;
                RaisePropertyChanged(() => MaxValidDate);
            }
        }

        /// <summary>
        /// Starts marking dirty by default.
        /// </summary>
        public CleanBallastTankDetailViewModel(CleanBallastTankDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the given entity. OnInitialised then registers validations and seeds the port
        /// lookup from that entity's PortId and PortName.
        /// </summary>
        public CleanBallastTankDetailViewModel(CleanBallastTankDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public CleanBallastTankDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Creates a new empty CleanBallastTankDetail, so the port lookup starts with no selection.
        /// </summary>
        public CleanBallastTankDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CleanBallastTankDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Leaves out OnInitialised, so no validations are registered and PortLookupControl stays
        /// null.
        /// </summary>
        public CleanBallastTankDetailViewModel()
        {
        }
    }
}
