/*
 * Wraps a DischargeToAtmosphereDetail entity so a view can edit and validate one discharge record
 * before it is saved. Each entity-backed property reads from Entity and writes back only when an
 * entity exists, marking the record dirty only on a real change. The start moment lives in its own
 * StartDateTime field, which copies into FromDate once initialisation has finished; the end moment
 * is stored straight in ToDate. Both moments are also shown as date-only and time-only views.
 * OnInitialised seeds the start, registers the validation rules and builds the port lookup, and
 * DischargeMethod decides which rules apply: at sea the positions, at port the port.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel.DataAnnotations;
using EvraTo.DataServices.Shared.Constant;
using EvraTo.DataServices.Shared;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DischargeToAtmosphereDetailViewModel : BaseEntityWrapper<DischargeToAtmosphereDetail>
    {        
        /// <summary>
        /// Wraps an existing entity and leaves the base class's remaining options at their
        /// defaults.
        /// </summary>
        public DischargeToAtmosphereDetailViewModel(DischargeToAtmosphereDetail entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Same as the first constructor, but forwards isStartMarkingDirty to the base with the
        /// other two flags fixed as false and true.
        /// </summary>
        public DischargeToAtmosphereDetailViewModel(DischargeToAtmosphereDetail entity, INavigationContext context
         , bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Builds a fresh, empty DischargeToAtmosphereDetail and passes true as the base's third
        /// flag, unlike the two wrapping constructors.
        /// </summary>
        public DischargeToAtmosphereDetailViewModel(INavigationContext context, bool isStartMarkingDirty = true)
            : base(new DischargeToAtmosphereDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// The order of these steps matters. _isInitialised is still false while StartDateTime is
        /// seeded, so the seed does not write back into FromDate or mark the record dirty. The flag
        /// is set last so that only later edits flow through to the entity.
        /// </summary>
        private void OnInitialised()
        {
            _monthsBackCountForStartDateValidation = 6;
            // When there is no FromDate, StartDateTime is left null.
            StartDateTime = Entity != null && Entity.FromDate != null ? Entity.FromDate : null;
            // Seeded with the full ToDate, time included. OnToDateChanged later compares this
            // field against the date-only EndOnlyDate.
            _selectedEndDate = Entity?.ToDate;
            // Rules are registered before BindLookups. BindLookups only reads PrtId and PortName,
            // so the two steps do not depend on each other's results.
            AddValidations();
            BindLookups();
            _isInitialised = true;
        }

        #region Properties

        /// <summary>
        /// Reading gives the start with its time cut off. Writing replaces the whole StartDateTime,
        /// time included, so a start of 14:30 set from a value at midnight becomes 00:00.
        /// </summary>
        public DateTime? StartOnlyDate
        {
            get { return StartDateTime?.Date; }
            set { StartDateTime = value; }
        }
      
        #endregion

        #region Delegates
        /// <summary>
        /// Called from OnStartDateTimeChanged only when StartDateTime equals the last recorded
        /// _selectedStartDate, i.e. when the start is set to the value it already held.
        /// </summary>
        public Action StartDateChanged;

        /// <summary>
        /// Raised through RaiseStartOnlyDateChange whenever StartDateTime differs from the last
        /// recorded _selectedStartDate.
        /// </summary>
        public event EventHandler StartOnlyDateChange;                

        /// <summary>
        /// Writing false does nothing. Writing true switches to AtPort and then runs ResetFields,
        /// even when the method was already AtPort, so ToDate and Remarks are cleared every time.
        /// </summary>
        public bool IsDischargeAtPort
        {
            get { return Entity != null && DischargeMethod == DischargeMethod.AtPort; }            
            set
            {
                if (Entity != null && value)
                {
                    DischargeMethod = DischargeMethod.AtPort;
                    ResetFields(DischargeMethod);
                }
            }
        }

        /// <summary>
        /// Mirror of IsDischargeAtPort: writing true always switches to AtSea and runs ResetFields,
        /// which clears the port selection instead of the positions.
        /// </summary>
        public bool IsDischargeAtSea
        {
            get { return Entity != null && DischargeMethod == DischargeMethod.AtSea; }            
            set
            {
                if (Entity != null && value)
                {
                    DischargeMethod = DischargeMethod.AtSea;
                    ResetFields(DischargeMethod);
                }
            }

        }
        
        /// <summary>
        /// Reading drops the end time. Writing replaces the whole ToDate, so any time carried by
        /// the assigned value becomes the end time.
        /// </summary>
        public DateTime? EndOnlyDate
        {
            get { return ToDate?.Date; }
            set { ToDate = value; }
        }

        /// <summary>
        /// Time-only view of the start. Setting it keeps the chosen start date and takes only the
        /// time of day from the value.
        /// </summary>
        public DateTime? StartOnlyTime
        {
            get { return StartDateTime; }
            set
            {
                // Example: with a start date chosen and a picker value whose time is 09:45, the
                // result is the chosen date at 09:45 and the picker's own date is ignored. With no
                // start date yet, the value is stored exactly as given, its date included.
                StartDateTime = StartOnlyDate.HasValue && value.HasValue ? StartOnlyDate.Value.Date + value.Value.TimeOfDay : value;
                RaisePropertyChanged(() => StartOnlyTime);
            }
        }

        /// <summary>
        /// Time-only view of ToDate, combined with the chosen end date in the same way.
        /// </summary>
        public DateTime? EndOnlyTime
        {
            get { return ToDate; }
            set
            {
                // The result passes through the ToDate setter, which drops nonzero seconds. A
                // combined 18:20:35 is therefore stored as 18:20:00.
                ToDate = EndOnlyDate.HasValue && value.HasValue ? EndOnlyDate.Value.Date + value.Value.TimeOfDay : value;
                RaisePropertyChanged(() => EndOnlyTime);
            }
        }

        /// <summary>
        /// Nothing in this class assigns this. While it stays null, the start date and start time
        /// rules skip their cut-off checks.
        /// </summary>
        private DateTime? _maxValidDate;
        /// <summary>
        /// The cut-off date: a start on or before it is refused.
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
        /// Called with the new DischargeFromId after the entity value has changed, from
        /// OnDischargeFromIdChanged.
        /// </summary>
        public Action<string> DischargeFromIdChanged;
        #endregion

        #region Methods

        /// <summary>
        /// Copies the start position onto the end position through the public setters, so each
        /// changed field marks the record dirty and notifies. Passing true also makes ToDate equal
        /// to FromDate, which goes through the ToDate setter and OnToDateChanged. Note that this
        /// reads FromDate, not StartDateTime.
        /// </summary>
        public void CopyLatLongDetails(bool copyDateTime)
        {
            if (copyDateTime)
            {
                ToDate = FromDate;
            }

            EndLongDirection = StartLongDirection;
            EndLongitudeMin = StartLongitudeMin;
            EndLongitudeDeg = StartLongitudeDeg;
            EndLatitudeDeg = StartLatitudeDeg;
            EndLatitudeMin = StartLatitudeMin;
            EndLatDirection = StartLatDirection;
        }
        #endregion

        #region Service Call
        /// <summary>
        /// Invoked by the base save flow. It hands the entity and the cancellation token to the
        /// environmental management service, passing a fixed true flag whose meaning belongs to
        /// that service.
        /// </summary>
        protected override Task<UpdateResponse<DischargeToAtmosphereDetail>> ExecuteSave(
            DischargeToAtmosphereDetail entity, CancellationToken token)
        {
            return VMService.DataService.VesselEnvManService.SaveDischargeToAtmosphereDetail(entity, true, token);
        }
        #endregion

        #region Private Methods
       
        // this method is used to set validation for use fields, as stack panels used in the view cannot highlight the error automatically.
        private void AddValidations()
        {
            // Position rules are registered first. Each rule registered with AddPropertyValidation
            // returns a message for its property, or null when the rule passes.
            AddLatLongValidations();              

            #region From Date
            // The checks run in order and the first match wins. The cut-off check compares dates
            // only, so a start on the cut-off day passes here and is left to the time rule, while
            // a start the day before is refused here.
            AddPropertyValidation(() => StartOnlyDate, () =>
            {
                if (!StartOnlyDate.HasValue)
                    return string.Format("Start date cannot be blank.");
                else if (MaxValidDate!= null && MaxValidDate.Value.Date > StartOnlyDate.Value.Date)
                    return "Date & Time cannot be less than equal to " + "Cut Off" + " date " + MaxValidDate.Value.ToLongDateString();
                else if (EndOnlyDate != null && StartOnlyDate.Value.Date > EndOnlyDate.Value.Date)
                    return "Start date cannot be greater than end date.";                               
                else
                    return null;
            });
            #endregion From Date

            #region From Time
            // StartOnlyTime and StartOnlyDate both come from StartDateTime, so once the first
            // check passes StartOnlyDate.Value cannot be null. Example: with a cut-off at 12:00 on
            // some day, a start that day at 11:00 is refused, but one at 13:00 passes. The
            // future-time check applies only when the start date is today. The end comparison uses
            // full date-and-time values.
            AddPropertyValidation(() => StartOnlyTime, () =>
            {
                if (!StartOnlyTime.HasValue)
                    return "Start time cannot be blank";
                else if (MaxValidDate!=null && MaxValidDate.Value.Date >= StartOnlyDate.Value.Date &&
                        StartOnlyTime.Value.TimeOfDay <= MaxValidDate.Value.TimeOfDay)
                    return "Date & Time cannot be less than equal to " + "Cut Off" + " date " + MaxValidDate.Value.ToLongDateString();
                else if (StartOnlyDate != null && StartOnlyDate.Value.Date == DateTime.Today.Date
                    && StartOnlyTime.Value.TimeOfDay > DateTime.Now.TimeOfDay)
                    return string.Format("Time cannot be greater than {0}", "current date & time " + DateTime.Now.ToLongDateString());
                else if (EndOnlyTime != null && StartOnlyTime > EndOnlyTime)
                    return "Start time cannot be greater than end time.";
                else
                    return null;
            });
            #endregion From Time

            #region To date
            // Both sides are date-only views, so this compares calendar days. An end later on the
            // same day as the start always passes here.
            AddPropertyValidation(() => EndOnlyDate, () =>
            {
                if (!EndOnlyDate.HasValue)
                    return "End date cannot be blank.";	                
                else if (EndOnlyDate.HasValue && StartOnlyDate.HasValue
                        && EndOnlyDate.Value < StartOnlyDate.Value)
                    return "End date cannot be less than start date.";
                else
                    return null;
            });
            #endregion To date

            #region To time
            // Compares full date-and-time values, so an end earlier on the same day as the start
            // is refused. The future-time check only applies when the end date is today.
            AddPropertyValidation(() => EndOnlyTime, () =>
            {
                if (!EndOnlyTime.HasValue)
                    return "End time cannot be blank";	                
              
                else if (EndOnlyTime.HasValue && StartOnlyTime.HasValue
                   && EndOnlyTime < StartOnlyTime)
                    return "End time cannot be less than start time.";                
                else if (EndOnlyDate != null && EndOnlyDate.Value.Date == DateTime.Today.Date
                    && EndOnlyTime.Value.TimeOfDay > DateTime.Now.TimeOfDay)
                    return string.Format("Time cannot be greater than {0}", "current date & time " + DateTime.Now.ToLongDateString());              
                else
                    return null;
            });
            #endregion To time

            #region Discharge Port            

            // A port is required only for AtPort discharges. At sea, PrtId may stay blank.
            AddPropertyValidation(() => PrtId, () =>
            {
                if (DischargeMethod == DischargeMethod.AtPort)
                {
                    if (string.IsNullOrWhiteSpace(PrtId))
                    {
                        return string.Format("{0} cannot be blank", "Port");
                    }
                }

                return null;
            });
            #endregion

            #region Discharge From
            // Required whatever the discharge method. Whitespace-only input counts as blank.
            AddPropertyValidation(() => DischargeFromId, () =>
            {
                if (string.IsNullOrWhiteSpace(DischargeFromId))
                {
                    return string.Format("{0} cannot be blank", "Discharge from");
                }

                return null;
            });
            #endregion

            #region Category
            // Required in every case. Whitespace alone is treated as blank.
            AddPropertyValidation(() => EalIdCategory, () =>
            {
                if (string.IsNullOrWhiteSpace(EalIdCategory))
                {
                    return string.Format("{0} cannot be blank", "Category");
                }

                return null;
            });
            #endregion

            #region Qty
            // Quantity is checked only when DischargeFromId equals the key of
            // DischargeSource.Tanks. In that case it must be present, and zero as well as negative
            // values are refused. Any other source accepts a blank quantity.
            AddPropertyValidation(() => DischargeQuantity, () =>
            {
                if (!string.IsNullOrWhiteSpace(DischargeFromId) && DischargeFromId==EnumsHelper.GetKeyValue(DischargeSource.Tanks))
                { 
                    if (!DischargeQuantity.HasValue)
                    {
                        return string.Format("{0} cannot be blank", "Discharge Qty");
                    }

                    if (DischargeQuantity <= 0)
                    {
                        return string.Format("{0} cannot be less than {1}.", "Discharge Qty", "0");
                    }
                }
                return null;
            });
            #endregion

            #region Reason
            // Remarks carries the reason and is always required.
            AddPropertyValidation(() => Remarks, () =>
            {
                if (string.IsNullOrWhiteSpace(Remarks))
                {
                    return string.Format("{0} cannot be blank", "Reason");
                }

                return null;
            });
            #endregion

            // Voyage must be filled in for every discharge method.
            AddPropertyValidation(() => VoyId, () =>
            {
                if (string.IsNullOrWhiteSpace(VoyId))
                {
                    return "Voyage number cannot be blank";
                }

                return null;
            });

        }

        /// <summary>
        /// Every rule here applies only when DischargeMethod is AtSea, so at port the positions may
        /// stay empty. Degrees are inclusive ranges of 0 to 90 for latitude and 0 to 180 for
        /// longitude.
        /// </summary>
        public void AddLatLongValidations()
        {
            AddPropertyValidation(() => EndLatitudeDeg, () =>
            {
                // A missing value is refused together with values outside 0..90, so an at-sea
                // record cannot leave the end latitude degrees empty.
                int latDegreeMaxValue = 90;

                if (DischargeMethod == DischargeMethod.AtSea)
                {
                    if (!EndLatitudeDeg.HasValue || EndLatitudeDeg < 0 || EndLatitudeDeg > latDegreeMaxValue)
                    {
                        return "Degree value should be between 0 to 90.";
                    }
                }

                return null;
            }
            );

            AddPropertyValidation(() => EndLatitudeMin, () =>
            {
                if (DischargeMethod == DischargeMethod.AtSea)
                {
                    // Minutes are rounded to one decimal before the limit check, using
                    // Math.Round's default to-even rounding. 59.94 becomes 59.9 and passes; 59.95
                    // becomes 60.0 and is refused.
                    if (!EndLatitudeMin.HasValue || EndLatitudeMin < 0 || Math.Round(EndLatitudeMin.Value, 1) >= 60)
                    {
                        return "Minutes value should be between 0.0 to 59.9";
                    }
                }

                return null;
            }
            );

            AddPropertyValidation(() => EndLatDirection, () =>
            {
                // Only null is refused here. An empty string set on the direction passes this
                // rule.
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

            // Same shape as the latitude rule, but with a 180-degree limit.
            AddPropertyValidation(() => EndLongitudeDeg, () =>
            {
                int longitudeDegreeMaxValue = 180;

                if (DischargeMethod == DischargeMethod.AtSea)
                {
                    if (!EndLongitudeDeg.HasValue || EndLongitudeDeg < 0 || EndLongitudeDeg > longitudeDegreeMaxValue)
                    {
                        return "Degree value should be between 0 to 180.";
                    }
                }

                return null;
            }
            );

            AddPropertyValidation(() => EndLongitudeMin, () =>
            {
                if (DischargeMethod == DischargeMethod.AtSea)
                {
                    if (!EndLongitudeMin.HasValue || EndLongitudeMin < 0 || Math.Round(EndLongitudeMin.Value, 1) >= 60)
                    {
                        return "Minutes value should be between 0.0 to 59.9";
                    }
                }

                return null;
            }
            );

            // Start directions follow the same null-only rule as the end directions.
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
                int latDegreeMaxValue = 90;

                if (DischargeMethod == DischargeMethod.AtSea)
                {
                    if (!StartLatitudeDeg.HasValue || StartLatitudeDeg < 0 || StartLatitudeDeg > latDegreeMaxValue)
                    {
                        return "Degree value should be between 0 to 90.";
                    }
                }

                return null;
            }
            );

            // Same one-decimal rounding as the other minutes rules, so 59.96 rounds to 60.0 and is
            // refused.
            AddPropertyValidation(() => StartLatitudeMin, () =>
            {
                if (DischargeMethod == DischargeMethod.AtSea)
                {
                    if (!StartLatitudeMin.HasValue || StartLatitudeMin < 0 || Math.Round(StartLatitudeMin.Value, 1) >= 60)
                    {
                        return "Minutes value should be between 0.0 to 59.9";
                    }
                }

                return null;
            }
            );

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
                int longitudeDegreeMaxValue = 180;

                if (DischargeMethod == DischargeMethod.AtSea)
                {
                    if (!StartLongitudeDeg.HasValue || StartLongitudeDeg < 0 || StartLongitudeDeg > longitudeDegreeMaxValue)
                    {
                        return "Degree value should be between 0 to 180.";
                    }
                }

                return null;
            }
            );

            AddPropertyValidation(() => StartLongitudeMin, () =>
            {
                if (DischargeMethod == DischargeMethod.AtSea)
                {
                    if (!StartLongitudeMin.HasValue || StartLongitudeMin < 0 || Math.Round(StartLongitudeMin.Value, 1) >= 60)
                    {
                        return "Minutes value should be between 0.0 to 59.9";
                    }
                }

                return null;
            }
            );
        }
      
        /// <summary>
        /// Compares the full start value with the last one recorded. On a difference it records the
        /// new value, refreshes both date views and raises StartOnlyDateChange. Otherwise it calls
        /// StartDateChanged. The time views are refreshed in both cases.
        /// </summary>
        private void OnStartDateTimeChanged()
        {
            if (_selectedStartDate != StartDateTime || _selectedStartDate != StartDateTime)
            {
                _selectedStartDate = StartDateTime;               
                RaisePropertyChanged(() => StartOnlyDate);
                RaisePropertyChanged(() => EndOnlyDate);
                RaiseStartOnlyDateChange();
            }
            else
            {
                if (StartDateChanged != null)
                {
                    StartDateChanged();
                }
            }

            RaisePropertyChanged(() => StartOnlyTime);
            RaisePropertyChanged(() => EndOnlyTime);
        }
       

        /// <summary>
        /// Clears ToDate and Remarks for both methods. At sea only the lookup's selection is
        /// cleared here; PrtId and PortName change through PortLookupControlOnSelectedItemChanged.
        /// At port all twelve position fields are nulled, which also empties the values the at-sea
        /// rules check. The start moment is left untouched.
        /// </summary>
        private void ResetFields(DischargeMethod method)
        {
            // Goes through the ToDate setter, so the record is marked dirty and the end views are
            // refreshed.
            ToDate = null;
            Remarks = null;
            switch (method)
            {
                case DischargeMethod.AtSea:
                    // At sea the port lookup is cleared rather than PrtId. The port rule does not
                    // apply at sea anyway.
                    PortLookupControl.SelectedItem = null;
                    break;
                case DischargeMethod.AtPort:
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

        /// <summary>
        /// A lookup wrapper is built from the saved PrtId and PortName only when PrtId is not
        /// blank; otherwise the lookup starts with no selection.
        /// PortLookupControlOnSelectedItemChanged is passed in as the selection callback.
        /// </summary>
        private void BindLookups()
        {
            var portLookup = !string.IsNullOrWhiteSpace(PrtId) ?
                        new PortLookupWrapper(new PortDetail() { PortIdentifier = PrtId, PortName = PortName })
                        : null;

            PortLookupControl = new PortLookupControlViewModel(NavigationContext, portLookup, null,
                                        PortLookupControlOnSelectedItemChanged);

        }

        /// <summary>
        /// A null selection or a selection without an entity clears both PrtId and PortName. A
        /// selection whose PortIdentifier is blank is ignored, so the previous port stays in place.
        /// </summary>
        private void PortLookupControlOnSelectedItemChanged(PortLookupWrapper port)
        {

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
                this.PrtId = null;
                this.PortName = null;
            }          
           
        }           

        private void RaiseStartOnlyDateChange()
        {
            if (StartOnlyDateChange != null) StartOnlyDateChange(this, EventArgs.Empty);
        }

        /// <summary>
        /// Both boolean views are derived from DischargeMethod, so both are refreshed after any
        /// change to it.
        /// </summary>
        private void OnDischargeMethodChanged()
        {
            RaisePropertyChanged(() => IsDischargeAtSea);
            RaisePropertyChanged(() => IsDischargeAtPort);
        }

        /// <summary>
        /// Drops the seconds and anything finer, so 10:15:42 becomes 10:15:00. A value whose
        /// seconds are already zero passes through unchanged. Because this runs before the equality
        /// check, a write that differs only in seconds does not count as a change.
        /// </summary>
        private void OnFromDateChanging(ref DateTime? value)
        {
            if (value.HasValue && value.Value.Second != 0)
            {
                value = new DateTime(value.Value.Year, value.Value.Month, value.Value.Day, value.Value.Hour, value.Value.Minute, 0);
            }
        }

        /// <summary>
        /// Same truncation for the end moment, applied before ToDate compares the new value with
        /// the entity.
        /// </summary>
        private void OnToDateChanging(ref DateTime? value)
        {
            if (value.HasValue && value.Value.Second != 0)
            {
                value = new DateTime(value.Value.Year, value.Value.Month, value.Value.Day, value.Value.Hour, value.Value.Minute, 0);
            }
        }

        /// <summary>
        /// Compares the date-only end with the last recorded value. The date views are refreshed
        /// only when the day changes; the time views are refreshed every time.
        /// </summary>
        private void OnToDateChanged()
        {            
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
        /// Forwards the new id to the DischargeFromIdChanged delegate when one is set.
        /// </summary>
        private void OnDischargeFromIdChanged()
        {
            if (DischargeFromIdChanged != null)
            {
                DischargeFromIdChanged(DischargeFromId);
            }
        }


        #endregion

        /// <summary>
        /// Cleans up and drops the port lookup, then clears the StartDateChanged and
        /// StartOnlyDateChange subscribers before the base class cleans up.
        /// </summary>
        public override void Cleanup()
        {
            if (PortLookupControl != null)
            {
                PortLookupControl.Cleanup();
                PortLookupControl = null;
            }

            StartDateChanged = null;
            StartOnlyDateChange = null;
            base.Cleanup();
        }

        /// <summary>
        /// Every entity-backed property below follows one pattern. Without an entity, the getter
        /// returns the type's default and the setter does nothing. Otherwise the entity is updated
        /// and AddConditionalIsDirty is called only when the value really differs, while the change
        /// notification is raised on every write.
        /// </summary>
        public string DischargeId
        {
            get { return Entity == null ? default(string) : Entity.DischargeId; }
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
            get { return Entity == null ? default(string) : Entity.VesselId; }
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
        public string VoyId
        {
            get { return Entity == null ? default(string) : Entity.VoyId; }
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
        /// <summary>
        /// A real change also refreshes IsDischargeAtSea and IsDischargeAtPort. Which validation
        /// rules apply also depends on this value.
        /// </summary>
        public DischargeMethod DischargeMethod
        {
            get { return Entity == null ? default(DischargeMethod) : Entity.DischargeMethod; }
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
        /// Setting FromDate directly does not update StartDateTime, so the start views keep showing
        /// the old start until StartDateTime itself is set. The value is normalised before the
        /// comparison, then the OnFromDateChanged partial hook is called.
        /// </summary>
        public DateTime? FromDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.FromDate; }
            set
            {
                if (Entity != null)
                {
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
        /// Normalised like FromDate. A real change then runs OnToDateChanged, which keeps the end
        /// date and time views in step.
        /// </summary>
        public DateTime? ToDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.ToDate; }
            set
            {
                if (Entity != null)
                {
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
        public Decimal? StartLatitudeDeg
        {
            get { return Entity == null ? default(Decimal?) : Entity.StartLatitudeDeg; }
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
        public Decimal? StartLatitudeMin
        {
            get { return Entity == null ? default(Decimal?) : Entity.StartLatitudeMin; }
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
            get { return Entity == null ? default(string) : Entity.StartLatDirection; }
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
        public Decimal? EndLatitudeDeg
        {
            get { return Entity == null ? default(Decimal?) : Entity.EndLatitudeDeg; }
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
        public Decimal? EndLatitudeMin
        {
            get { return Entity == null ? default(Decimal?) : Entity.EndLatitudeMin; }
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
            get { return Entity == null ? default(string) : Entity.EndLatDirection; }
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
        public Decimal? StartLongitudeDeg
        {
            get { return Entity == null ? default(Decimal?) : Entity.StartLongitudeDeg; }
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
        public Decimal? StartLongitudeMin
        {
            get { return Entity == null ? default(Decimal?) : Entity.StartLongitudeMin; }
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
            get { return Entity == null ? default(string) : Entity.StartLongDirection; }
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
        public Decimal? EndLongitudeDeg
        {
            get { return Entity == null ? default(Decimal?) : Entity.EndLongitudeDeg; }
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
        public Decimal? EndLongitudeMin
        {
            get { return Entity == null ? default(Decimal?) : Entity.EndLongitudeMin; }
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
            get { return Entity == null ? default(string) : Entity.EndLongDirection; }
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
        public string PrtId
        {
            get { return Entity == null ? default(string) : Entity.PrtId; }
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
        public string PortName
        {
            get { return Entity == null ? default(string) : Entity.PortName; }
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
            get { return Entity == null ? default(string) : Entity.BerthName; }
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
            get { return Entity == null ? default(string) : Entity.EntId; }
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
        /// <summary>
        /// Returns 0 when there is no entity.
        /// </summary>
        public Int32 EntCode
        {
            get { return Entity == null ? default(Int32) : Entity.EntCode; }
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
            get { return Entity == null ? default(string) : Entity.Remarks; }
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
        public string PtrId
        {
            get { return Entity == null ? default(string) : Entity.PtrId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PtrId);
                }
            }
        }
        /// <summary>
        /// A real change also calls the DischargeFromIdChanged delegate. The quantity rule also
        /// reads this id to decide whether a quantity is required.
        /// </summary>
        public string DischargeFromId
        {
            get { return Entity == null ? default(string) : Entity.DischargeFromId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DischargeFromId, value))
                    {
                        Entity.DischargeFromId = value;
                        AddConditionalIsDirty();
                        OnDischargeFromIdChanged();
                    }

                    RaisePropertyChanged(() => DischargeFromId);
                }
            }
        }
        public Boolean IsDeleted
        {
            get { return Entity == null ? default(Boolean) : Entity.IsDeleted; }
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
        /// Only required and checked for a positive value when the source is the tanks.
        /// </summary>
        public Decimal? DischargeQuantity
        {
            get { return Entity == null ? default(Decimal?) : Entity.DischargeQuantity; }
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
        public String EalIdCategory
        {
            get { return Entity == null ? default(String) : Entity.EalIdCategory; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EalIdCategory, value))
                    {
                        Entity.EalIdCategory = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EalIdCategory);
                }
            }
        }
        public String Category
        {
            get { return Entity == null ? default(String) : Entity.Category; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Category, value))
                    {
                        Entity.Category = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Category);
                }
            }
        }
        public String DischargeFrom
        {
            get { return Entity == null ? default(String) : Entity.DischargeFrom; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DischargeFrom, value))
                    {
                        Entity.DischargeFrom = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DischargeFrom);
                }
            }
        }
        #region Members
        /// <summary>
        /// Gates the write-through from StartDateTime to FromDate. It stays false during
        /// construction.
        /// </summary>
        private bool _isInitialised = false;       
        /// <summary>
        /// Last full start value seen by OnStartDateTimeChanged, used to detect a change.
        /// </summary>
        private DateTime? _selectedStartDate;
        private DateTime? _startDateTime;
        /// <summary>
        /// Last date-only end value seen by OnToDateChanged.
        /// </summary>
        private DateTime? _selectedEndDate = default(DateTime?);
        private PortLookupControlViewModel _portLookupControl;
        private int _monthsBackCountForStartDateValidation;

       
        #endregion

        /// <summary>
        /// Declared without a body here. Called from the FromDate setter after each real change.
        /// </summary>
        partial void OnFromDateChanged();

        /// <summary>
        /// The backing field keeps the value as given, while FromDate receives a copy with the
        /// seconds dropped. A start of 10:15:42 therefore reads back as 10:15:42 here but is stored
        /// as 10:15:00 on the entity. Notifications and OnStartDateTimeChanged run on every write,
        /// even an equal one.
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
                RaisePropertyChanged(() => StartDateTime);
                OnStartDateTimeChanged();
            }
        }

        /// <summary>
        /// Replaced by BindLookups, and set to null by Cleanup after its own Cleanup has run.
        /// </summary>
        public PortLookupControlViewModel PortLookupControl
        {
            get { return _portLookupControl; }
            set
            {
                _portLookupControl = value;
                RaisePropertyChanged(() => PortLookupControl);
            }
        }
    }
}
