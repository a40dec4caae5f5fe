/*
 * Wraps one EquipmentMaintenanceLogDetail entity for editing: each wrapper property reads from and
 * writes to the entity, records a real change through AddConditionalIsDirty and raises a property
 * change, and does nothing when no entity is set. The start lives in a cached field that the start
 * date and time properties share, and it is copied into FromDate only after initialisation
 * finishes. The end date and time properties write ToDate directly, and both entity dates are
 * trimmed to whole minutes on the way in. The discharge method picks which fields matter: Port
 * asks for a port chosen through a lookup control whose callback writes the port id and name, and
 * Sea asks for start and end coordinates. Constructors run OnInitialised, which loads the start,
 * registers the date, time and port rules and builds the lookup; coordinate rules exist only after
 * a caller invokes AddLatLongValidations, and Cleanup releases the lookup and drops the
 * start-change listeners.
 */
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EquipmentMaintenanceLogDetailViewModel : BaseEntityWrapper<EquipmentMaintenanceLogDetail>
    {
        private DateTime? _maxValidDate;
        /// <summary>
        /// Invoked from OnStartDateTimeChanged right after StartOnlyDateChange whenever the start
        /// differs from the last value seen. As a public field it can be replaced outright by any
        /// caller, and Cleanup sets it to null.
        /// </summary>
        public Action StartDateChanged;
		private bool _isNew;
        /// <summary>
        /// Stays false while OnInitialised loads the start, so during construction the
        /// StartDateTime setter does not push the loaded value back through the FromDate setter.
        /// </summary>
        private bool _isInitialised = false;
        /// <summary>
        /// Backing store for StartDateTime. It keeps the value exactly as assigned, while the
        /// entity's FromDate receives the minute-trimmed copy, so the two can differ in seconds.
        /// </summary>
        private DateTime? _startDateTime;
        private PortLookupControlViewModel _portLookupControl;        
        /// <summary>
        /// Last start seen by OnStartDateTimeChanged, compared as a full date and time. It starts
        /// null, so loading an entity that has a FromDate already counts as a change.
        /// </summary>
        private DateTime? _selectedStartDate = null;
        /// <summary>
        /// Last end compared in OnToDateChanged. OnInitialised seeds it with the loaded ToDate
        /// including its time of day, whereas later updates store only the date part.
        /// </summary>
        private DateTime? _selectedEndDate = null;
        private int _monthsBackCountForStartDateValidation;
        /// <summary>
        /// Raised through RaiseStartOnlyDateChange with this instance as sender and empty
        /// arguments; Cleanup removes every subscriber.
        /// </summary>
        public event EventHandler StartOnlyDateChange;
		#region -- Wrapper Properties --
		
		/// <summary>
		/// The getter gives the date part of the cached start, or null. The setter hands the whole
		/// assigned value to StartDateTime without keeping the previous time of day, so a value at
		/// midnight also replaces the earlier start time.
		/// </summary>
		public DateTime? StartOnlyDate
        {
            get { return StartDateTime == null ? null : StartDateTime.Value.Date; }
            set { StartDateTime = value; }
        }        

        /// <summary>
        /// Reading compares DischargeMethod with Port and gives false without an entity. Assigning
        /// false is ignored. Assigning true sets Port and then runs ResetFields even when Port was
        /// already selected, which clears ToDate and Remarks again.
        /// </summary>
        public bool IsDischargeAtPort
        {
            get
            {
                if (Entity != null)
                    return DischargeMethod == DischargeMethod.Port;
                return false;
            }
            set
            {
                if (Entity != null)
                {
                    if (value)
                    {
                        DischargeMethod = DischargeMethod.Port;
                        // ResetFields gets the method just chosen, so the Port branch runs and
                        // nulls every coordinate field.
                        ResetFields(DischargeMethod);
                    }
                }
            }
        }


        /// <summary>
        /// Sea counterpart of IsDischargeAtPort. Assigning true selects Sea and runs ResetFields,
        /// which clears ToDate, Remarks and the lookup's selected port. Assigning false is ignored.
        /// </summary>
        public bool IsDischargeAtSea
        {
            get
            {
                if (Entity != null)
                    return DischargeMethod == DischargeMethod.Sea;
                return false;
            }
            set
            {
                if (Entity != null)
                {
                    if (value)
                    {
                        DischargeMethod = DischargeMethod.Sea;
                        ResetFields(DischargeMethod);
                    }
                }
            }
        }

        /// <summary>
        /// Date part of ToDate. The setter assigns the whole value to ToDate, where seconds are
        /// trimmed and the date and time bindings are raised.
        /// </summary>
        public DateTime? EndOnlyDate
        {
            get { return ToDate == null ? null : ToDate.Value.Date; }
            set { ToDate = value; }
        }

        /// <summary>
        /// Copies the six start coordinate fields onto the end fields through their setters, so
        /// each copy is dirty-tracked and raised. For example, a start of 12° 30.5' N, 45° 10.0' E
        /// becomes the end position too. With copyDateTime true, ToDate also takes FromDate and
        /// passes through the same trimming and refresh as any other end assignment.
        /// </summary>
        public void CopyLatLongDetails(bool copyDateTime)
        {
            if (copyDateTime)
            {
                // This copies the entity's FromDate, which is already minute-trimmed, rather than
                // the cached StartDateTime.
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
		
        #region - Overrides - 

        /// <summary>
        /// Hands the entity, the fixed true argument and the token to
        /// SaveEquipmentMaintenanceLogDetail on VesselEnvManService, and returns that task
        /// unchanged as the base save result.
        /// </summary>
        protected override  Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<EquipmentMaintenanceLogDetail>> ExecuteSave(EquipmentMaintenanceLogDetail entity, CancellationToken token)
        {
            return VMService.DataService.VesselEnvManService.SaveEquipmentMaintenanceLogDetail(entity, true, token);
        }

        /// <summary>
        /// Registers one rule per property; each rule returns an error message, or null when valid.
        /// The date rules compare date parts only, while the time rules compare StartOnlyTime and
        /// EndOnlyTime, which are the full start and end date-times. OnInitialised calls this once
        /// per instance.
        /// </summary>
        private void AddValidations()
        {
            
            // Cut-off check on the date alone. With MaxValidDate at 10 Mar 14:00, a start on 9 Mar
            // fails here, and a start on 10 Mar passes on to the time rule.
            AddPropertyValidation(() => StartOnlyDate, () =>
            {
                if (!StartOnlyDate.HasValue)
                {
                    return "Start date cannot be blank.";
                }
                else if (MaxValidDate != null && MaxValidDate.Value.Date > StartOnlyDate.Value.Date)
                { 
					return string.Format("Date & Time cannot be less than equal to {0} date {1}", "Cut Off", MaxValidDate.Value.ToLongDateString());
                }
                else if (EndOnlyDate != null && StartOnlyDate.Value.Date > EndOnlyDate.Value.Date)
                {
                    return "Start date cannot be greater than end date.";
                }
                return null;
            });


            // StartOnlyDate has a value in the later branches because it derives from the same
            // StartDateTime that the blank check has just tested.
            AddPropertyValidation(() => StartOnlyTime, () =>
            {

                if (!StartOnlyTime.HasValue) //empty
                {
                    return "Start time cannot be blank";
                }
                else if (MaxValidDate != null
                    && MaxValidDate.Value.Date >= StartOnlyDate.Value.Date
                    && StartOnlyTime.Value.TimeOfDay <= MaxValidDate.Value.TimeOfDay)
                {
                    return string.Format("Date & Time cannot be less than equal to {0} date {1}", "Cut Off", MaxValidDate.Value.ToLongDateString());
                }
                else if (StartOnlyDate.HasValue
                    && StartOnlyDate.Value.Date == DateTime.Today.Date
                    && StartOnlyTime.Value.TimeOfDay > DateTime.Now.TimeOfDay)
                {
                    return string.Format("Time cannot be greater than {0}", "current date & time " + DateTime.Now.ToLongDateString());
                }
                else if (EndOnlyTime != null && StartOnlyTime > EndOnlyTime)
                {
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
                else if (EndOnlyDate != null && StartOnlyDate != null && EndOnlyDate < StartOnlyDate)
                {
                    return "End date cannot be less than start date.";
                }
                return null;
            });


            AddPropertyValidation(() => EndOnlyTime, () =>
            {
                if (!EndOnlyTime.HasValue) //empty
                {
                    return "End time cannot be blank";
                }
                else if (EndOnlyTime != null && StartOnlyTime != null && EndOnlyTime < StartOnlyTime)
                {
                    return "End time cannot be less than start time.";
                }
                else if (EndOnlyDate.HasValue
                    && EndOnlyDate.Value.Date == DateTime.Today.Date
                    && EndOnlyTime.Value.TimeOfDay > DateTime.Now.TimeOfDay)
                {
                    return string.Format("Time cannot be greater than {0}", "current date & time " + DateTime.Now.ToLongDateString());
                }
                return null;
            });

            // The port id is required only when Port is selected. Under Sea, a blank PrtId is
            // accepted.
            AddPropertyValidation(() => PrtId, () =>
            {
                if (DischargeMethod == DischargeMethod.Port)
                {
                    if (string.IsNullOrWhiteSpace(PrtId))
                    {
                        return "From port cannot be blank.";
                    }
                }
                return null;
            });

        }

        /// <summary>
        /// Not called by the constructors, so coordinate checks exist only after a caller invokes
        /// this. Every rule applies only while DischargeMethod is Sea and returns null otherwise,
        /// so switching to Port silences them without removing them.
        /// </summary>
        public void AddLatLongValidations()
        {            

            // Latitude degrees must be present and between 0 and 90 inclusive: 90 passes, 90.5 and
            // -1 fail.
            AddPropertyValidation(() => EndLatitudeDeg, () =>
            {
                const int maxDegValue = 90;
                if (DischargeMethod == DischargeMethod.Sea)
                {
                    if (EndLatitudeDeg == null || EndLatitudeDeg < 0 || EndLatitudeDeg > maxDegValue)
                        return String.Format("Degree value should be between 0 to {0}.", maxDegValue);
                }
                return null;
            });


            AddPropertyValidation(() => EndLatitudeMin, () =>
            {
                if (DischargeMethod == DischargeMethod.Sea)
                {
                    // Minutes are rounded to one decimal place before the upper test, so 59.94
                    // becomes 59.9 and passes while 59.96 becomes 60.0 and fails. Null and
                    // negative values fail as well.
                    if (EndLatitudeMin == null || EndLatitudeMin < 0 || Math.Round(EndLatitudeMin.Value, 1) >= 60)
                        return "Minutes value should be between 0.0 to 59.9";
                }
                return null;
            });

            AddPropertyValidation(() => EndLatDirection, () =>
            {
                // Only null counts as blank here; an empty string passes this rule.
                if (DischargeMethod == DischargeMethod.Sea && EndLatDirection == null)
                    return "End latitude direction cannot be blank.";
                return null;
            });

            AddPropertyValidation(() => EndLongDirection, () =>
            {
                if (DischargeMethod == DischargeMethod.Sea && EndLongDirection == null)
                    return "End longitude direction cannot be blank.";
                return null;
            });
            
            AddPropertyValidation(() => EndLongitudeDeg, () =>
            {
                // Longitude degrees must be present and between 0 and 180 inclusive, twice the
                // latitude limit.
                const int maxDegValue = 180;
                if (DischargeMethod == DischargeMethod.Sea)
                {
                    if (EndLongitudeDeg == null || EndLongitudeDeg < 0 || EndLongitudeDeg > maxDegValue)
                        return String.Format("Degree value should be between 0 to {0}.", maxDegValue);
                }
                return null;
            });


            AddPropertyValidation(() => EndLongitudeMin, () =>
            {
                if (DischargeMethod == DischargeMethod.Sea)
                {
                    if (EndLongitudeMin == null || EndLongitudeMin < 0 || Math.Round(EndLongitudeMin.Value, 1) >= 60)
                        return "Minutes value should be between 0.0 to 59.9";
                }
                return null;
            });
            
            // The start coordinate rules from here on repeat the end rules with the same limits
            // and the same Sea-only condition.
            AddPropertyValidation(() => StartLatDirection, () =>
            {
                if (DischargeMethod == DischargeMethod.Sea && StartLatDirection == null)
                    return "Start latitude direction cannot be blank.";
                return null;
            });

            AddPropertyValidation(() => StartLatitudeDeg, () =>
            {
                const int maxDegValue = 90;
                if (DischargeMethod == DischargeMethod.Sea)
                {
                    if (StartLatitudeDeg == null || StartLatitudeDeg < 0 || StartLatitudeDeg > maxDegValue)
                        return String.Format("Degree value should be between 0 to {0}.", maxDegValue);
                }
                return null;
            });


            AddPropertyValidation(() => StartLatitudeMin, () =>
            {
                if (DischargeMethod == DischargeMethod.Sea)
                {
                    if (StartLatitudeMin == null || StartLatitudeMin < 0 || Math.Round(StartLatitudeMin.Value, 1) >= 60)
                        return "Minutes value should be between 0.0 to 59.9";
                }
                return null;
            });

            AddPropertyValidation(() => StartLongDirection, () =>
            {
                if (DischargeMethod == DischargeMethod.Sea && StartLongDirection == null)
                    return "Start longitude direction cannot be blank.";
                return null;
            });

            AddPropertyValidation(() => StartLongitudeDeg, () =>
            {
                const int maxDegValue = 180;
                if (DischargeMethod == DischargeMethod.Sea)
                {
                    if (StartLongitudeDeg == null || StartLongitudeDeg < 0 || StartLongitudeDeg > maxDegValue)
                        return String.Format("Degree value should be between 0 to {0}.", maxDegValue);
                }
                return null;
            });

            AddPropertyValidation(() => StartLongitudeMin, () =>
            {
                if (DischargeMethod == DischargeMethod.Sea)
                {
                    if (StartLongitudeMin == null || StartLongitudeMin < 0 || Math.Round(StartLongitudeMin.Value, 1) >= 60)
                        return "Minutes value should be between 0.0 to 59.9";
                }
                return null;
            });
        }
		
        private void OnStartDateTimeChanged()
        {
            // When the start really changes, both date properties are raised again because the
            // start and end date validations refer to each other. Listeners then get
            // StartOnlyDateChange and StartDateChanged; setting the same start again fires
            // neither.
            if (_selectedStartDate != StartDateTime)
            {
                // The comparison covers the full value, so a time-only edit from 10:00 to 11:00 on
                // the same day also gets here and fires both start notifications.
                _selectedStartDate = StartDateTime;
                RaisePropertyChanged(() => StartOnlyDate);
                RaisePropertyChanged(() => EndOnlyDate);
                RaiseStartOnlyDateChange();

                if (StartDateChanged != null)
                {
                    StartDateChanged.Invoke();
                }
            }
            // The two time properties are raised on every assignment, whether or not the start
            // differs from the last value seen.
            RaisePropertyChanged(() => StartOnlyTime);
            RaisePropertyChanged(() => EndOnlyTime);
        }

        /// <summary>
        /// Clears ToDate and Remarks for either method, then the group that belongs to the other
        /// method: Sea drops the lookup's port selection, and Port nulls all twelve coordinate
        /// fields. FromDate and the cached start are kept. Every assignment goes through the
        /// wrapper setters, so the cleared values are dirty-tracked and raised.
        /// </summary>
        private void ResetFields(DischargeMethod method)
        {
            ToDate = null;
            Remarks = null;
            switch (method)
            {
                case DischargeMethod.Sea:
                    PortLookupControl.SelectedItem = null;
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

        
        /// <summary>
        /// Seeds the lookup with a wrapper built from the stored PrtId and PortName, so an existing
        /// record shows its port, and starts it empty when PrtId is blank. The callback passed in
        /// keeps the entity in step with later selections.
        /// </summary>
        private void BindLookups()
        {
            var selectedPort = !string.IsNullOrWhiteSpace(PrtId) ? new PortLookupWrapper(new PortDetail { PortIdentifier = PrtId, PortName = PortName }) : null;
            PortLookupControl = new PortLookupControlViewModel(NavigationContext, selectedPort, null, PortLookupControlOnSelectedItemChanged);
        }

        /// <summary>
        /// A selected port copies its identifier and name onto the entity. A port whose identifier
        /// is blank leaves the previous PrtId and PortName in place. A null port, or one with no
        /// entity, nulls both.
        /// </summary>
        private void PortLookupControlOnSelectedItemChanged(PortLookupWrapper port)
        {
            if (port != null && port.Entity != null)
            {
                if (!string.IsNullOrWhiteSpace(port.Entity.PortIdentifier))
                {
                    PrtId = port.Entity.PortIdentifier;
                    PortName = port.Entity.PortName;                   
                }
            }
            else
            {
                PrtId = null;
                PortName = null;
            }

        }

        private void RaiseStartOnlyDateChange()
        {
            if (StartOnlyDateChange != null) StartOnlyDateChange(this, EventArgs.Empty);
        }

        /// <summary>
        /// Cleans up and drops the lookup control, then clears both start-change notifications so
        /// the listeners they hold are released, and only then runs the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (PortLookupControl != null)
            {
                PortLookupControl.Cleanup();
                PortLookupControl = null;
            }
            this.StartDateChanged = null;
            this.StartOnlyDateChange = null;           
            base.Cleanup();
        }

        #endregion        
        /// <summary>
        /// This and the wrapper properties below share one pattern. The getter falls back to null
        /// or a default when there is no entity. The setter is ignored without an entity, writes
        /// and calls AddConditionalIsDirty only on a real change, and raises the property change
        /// even when the value is equal.
        /// </summary>
        public string DischargeId
        {
            get { return Entity != null ? Entity.DischargeId : null; }
            set
            {
                if (Entity != null)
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

        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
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
        /// Gives the enum's default value without an entity. A real change also refreshes
        /// IsDischargeAtSea and IsDischargeAtPort through OnDischargeMethodChanged. This setter
        /// never calls ResetFields; only the two flag setters do.
        /// </summary>
        public DischargeMethod DischargeMethod
        {
            get { return Entity != null ? Entity.DischargeMethod : default(DischargeMethod); }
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

        public DateTime? FromDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.FromDate; }
            set
            {
                if (Entity != null)
                {
                    // Trimming runs before the equality test, so assigning 10:15:42 when the
                    // entity holds 10:15:00 counts as no change and is not marked dirty.
                    OnFromDateChanging(ref value);
                    if (!Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                        OnFromDateChanged();
                    }
                    RaisePropertyChanged(() => FromDate);
                }
            }
        }

        public DateTime? ToDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.ToDate; }
            set
            {
                if (Entity != null)
                {
                    // Trims seconds before comparing, as for FromDate. A real change then runs
                    // OnToDateChanged to refresh the date and time bindings.
                    OnToDateChanging(ref value);
                    if (!Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                        OnToDateChanged();
                    }
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }

        public string PrtId
        {
            get { return Entity != null ? Entity.PrtId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PrtId, value))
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
            get { return Entity != null ? Entity.PortName : null; }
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

        public string BerthName
        {
            get { return Entity != null ? Entity.BerthName : null; }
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

        public string EntId
        {
            get { return Entity != null ? Entity.EntId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EntId, value))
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
            // Without an entity this reads as 0, not null.
            get { return Entity != null ? Entity.EntCode : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EntCode, value))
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
            get { return Entity != null ? Entity.Remarks : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Remarks, value))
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
            get { return Entity != null ? Entity.PtrId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        public string PwhId
        {
            get { return Entity != null ? Entity.PwhId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PwhId, value))
                    {
                        Entity.PwhId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PwhId);
                }
            }
        }

        public decimal? StartLatitudeDeg
        {
            get { return Entity == null ? default(decimal?) : Entity.StartLatitudeDeg; }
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

        public decimal? StartLatitudeMin
        {
            get { return Entity == null ? default(decimal?) : Entity.StartLatitudeMin; }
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

        public string StartLatDirection
        {
            get { return Entity != null ? Entity.StartLatDirection : null; }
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

        public decimal? EndLatitudeDeg
        {
            get { return Entity == null ? default(decimal?) : Entity.EndLatitudeDeg; }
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

        public decimal? EndLatitudeMin
        {
            get { return Entity == null ? default(decimal?) : Entity.EndLatitudeMin; }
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

        public string EndLatDirection
        {
            get { return Entity != null ? Entity.EndLatDirection : null; }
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

        public decimal? StartLongitudeDeg
        {
            get { return Entity == null ? default(decimal?) : Entity.StartLongitudeDeg; }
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

        public decimal? StartLongitudeMin
        {
            get { return Entity == null ? default(decimal?) : Entity.StartLongitudeMin; }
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

        public string StartLongDirection
        {
            get { return Entity != null ? Entity.StartLongDirection : null; }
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

        public decimal? EndLongitudeDeg
        {
            get { return Entity == null ? default(decimal?) : Entity.EndLongitudeDeg; }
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

        public decimal? EndLongitudeMin
        {
            get { return Entity == null ? default(decimal?) : Entity.EndLongitudeMin; }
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

        public string EndLongDirection
        {
            get { return Entity != null ? Entity.EndLongDirection : null; }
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

        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : default(bool); }
            set
            {
                if (Entity != null)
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
        /// <summary>
        /// Wraps an existing entity using the base class's two-argument constructor, then runs
        /// OnInitialised.
        /// </summary>
        public EquipmentMaintenanceLogDetailViewModel(EquipmentMaintenanceLogDetail entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();            
        }

        /// <summary>
        /// Passes isStartMarkingDirty to the base class along with fixed flags, then runs
        /// OnInitialised.
        /// </summary>
        public EquipmentMaintenanceLogDetailViewModel(EquipmentMaintenanceLogDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();            
        }

        /// <summary>
        /// Wraps a newly created, empty entity; isStartMarkingDirty defaults to true when omitted.
        /// </summary>
        public EquipmentMaintenanceLogDetailViewModel(INavigationContext context, bool isStartMarkingDirty = true)
            : base(new EquipmentMaintenanceLogDetail(), context, true, isStartMarkingDirty, true)
        {                 
            OnInitialised();            
        }

        /// <summary>
        /// Order matters here. The start is loaded while _isInitialised is still false, so it is
        /// not written back through FromDate. Validations and the lookup come next. The flag is set
        /// last, and from then on every StartDateTime assignment also updates FromDate. Loading a
        /// non-null FromDate already runs the start-change path once.
        /// </summary>
        private void OnInitialised()
        {
            _monthsBackCountForStartDateValidation = 6;
            // With no entity or no FromDate, the start is left null.
            StartDateTime = Entity?.FromDate;            
            // Seeded with the full loaded ToDate, time included.
            _selectedEndDate = Entity?.ToDate;            
            AddValidations();
            BindLookups();
            _isInitialised = true;
        }

        /// <summary>
        /// Both flags derive from DischargeMethod, so they are raised together whenever it really
        /// changes.
        /// </summary>
        private void OnDischargeMethodChanged()
        {
            RaisePropertyChanged(() => IsDischargeAtSea);
            RaisePropertyChanged(() => IsDischargeAtPort);
        }

        /// <summary>
        /// Rebuilds the value without seconds when its seconds field is non-zero, for example
        /// 14:37:52.300 becomes 14:37:00.000. The rebuilt value has DateTimeKind.Unspecified. A
        /// value with zero seconds is left as it is, milliseconds and kind included.
        /// </summary>
        private void OnFromDateChanging(ref DateTime? value)
        {
            if (value.HasValue && value.Value.Second != 0)
            {
                value = new DateTime(value.Value.Year, value.Value.Month, value.Value.Day,
                    value.Value.Hour, value.Value.Minute, 0);
            }
        }

        /// <summary>
        /// Same minute trimming as OnFromDateChanging, applied to the end before it is compared and
        /// stored.
        /// </summary>
        private void OnToDateChanging(ref DateTime? value)
        {
            if (value.HasValue && value.Value.Second != 0)
            {
                value = new DateTime(value.Value.Year, value.Value.Month, value.Value.Day,
                    value.Value.Hour, value.Value.Minute, 0);
            }
        }

        /// <summary>
        /// Raises both date properties again only when the end's date part differs from
        /// _selectedEndDate, and always raises both time properties. Unlike the start path, it
        /// fires no event for outside listeners.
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
        partial void OnFromDateChanged();

        /// <summary>
        /// Replaced in BindLookups and set to null in Cleanup; each assignment is raised so bound
        /// views pick up the new control.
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

        /// <summary>
        /// The setter stores the value in the cache, copies it to FromDate once initialised, raises
        /// StartDateTime and then runs OnStartDateTimeChanged. All of this happens even when the
        /// value is unchanged. StartOnlyDate and StartOnlyTime both write through here.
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
        /// The electronic lock (cut-off) date set by the owner; a start before it is invalid.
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
        /// Shares StartDateTime with StartOnlyDate, so the date and time pickers edit one value.
        /// </summary>
        public DateTime? StartOnlyTime
        {
            // Returns the full start date-time, not only its time of day, so the time rules in
            // AddValidations compare complete timestamps.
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
    }
}
