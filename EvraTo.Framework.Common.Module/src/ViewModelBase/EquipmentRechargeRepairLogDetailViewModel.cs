/*
 * Wraps an EquipmentRechargeRepairLogDetail entity for editing. Most properties read from and
 * write to the entity, mark the wrapper dirty only when a value really changes, and raise
 * PropertyChanged on every write. The start of the log is kept in StartDateTime, which
 * StartOnlyDate and StartOnlyTime both edit; it is copied into FromDate only once initialisation
 * has finished. The end lives directly in ToDate, behind EndOnlyDate and EndOnlyTime. Every
 * constructor runs OnInitialised, which loads the start and end, registers the validation rules
 * and builds the port lookup whose selection fills PrtId and PortName. Choosing at-sea or at-port
 * discharge clears the end and the remarks, the port is required only at port, and saving goes
 * through the vessel environmental-management data service.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EquipmentRechargeRepairLogDetailViewModel : BaseEntityWrapper<EquipmentRechargeRepairLogDetail>
    {
        /// <summary>
        /// Backing field for MaxValidDate. The start date and start time rules read it to reject
        /// starts on or before the cut-off.
        /// </summary>
        private DateTime? _maxValidDate;
        #region Fields

        /// <summary>
        /// Invoked by OnStartDateTimeChanged only when the start value differs from the last one
        /// seen. Cleanup sets it to null, so subscribers are not called after teardown.
        /// </summary>
        public Action StartDateChanged;

        /// <summary>
        /// Holds the start as the editors last set it, separate from Entity.FromDate. FromDate gets
        /// the same value with its seconds dropped, so the two can differ by up to 59 seconds.
        /// </summary>
        DateTime? _startDateTime;
        private PortLookupControlViewModel _portLookupControl;
        /// <summary>
        /// Stays false while OnInitialised loads the start from the entity. This keeps the
        /// StartDateTime setter from writing back into FromDate, which would otherwise mark a
        /// freshly opened record dirty.
        /// </summary>
        private bool _isInitialised = false;

        /// <summary>
        /// Last start value seen by OnStartDateTimeChanged. It is compared as a full date and time,
        /// so a change of time alone also counts as a change.
        /// </summary>
        private DateTime? _selectedStartDate;

        /// <summary>
        /// Last end date seen by OnToDateChanged. The date properties are re-raised only when this
        /// value differs from the end's date part.
        /// </summary>
        private DateTime? _selectedEndDate = default(DateTime?);
        private int _monthsBackCountForStartDateValidation;

        #endregion

        #region Properties

        #region Editors


        /// <summary>
        /// The getter strips the time from the start. The setter passes the whole value to
        /// StartDateTime, so a picker that sends a full DateTime also sets the time.
        /// </summary>
        public DateTime? StartOnlyDate
        {
            get { return StartDateTime?.Date; }
            set { StartDateTime = value; }
        }

        /// <summary>
        /// Radio-button style flag. Only a true assignment acts, because the paired
        /// IsDischargeAtSea flag handles the other choice. With no entity it always reads false.
        /// </summary>
        public bool IsDischargeAtPort

        {
            get
            {
                if (Entity != null)
                    return DischargeMethod == DischargeMethod.AtPort;
                return false;
            }

            set
            {
                // ResetFields runs even when AtPort was already selected, so re-picking the same
                // option still clears ToDate and Remarks.
                if (Entity != null && value)
                {
                    DischargeMethod = DischargeMethod.AtPort;
                    ResetFields(DischargeMethod);
                }
            }
        }


        /// <summary>
        /// Mirror of IsDischargeAtPort for at-sea discharge. A true assignment switches the method
        /// and then clears the end, the remarks and the port selection.
        /// </summary>
        public bool IsDischargeAtSea
        {
            get
            {
                if (Entity != null)
                    return DischargeMethod == DischargeMethod.AtSea;
                return false;
            }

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
        /// Raised with this wrapper as sender and empty args whenever OnStartDateTimeChanged sees a
        /// new start value. Cleanup removes all handlers.
        /// </summary>
        public event EventHandler StartOnlyDateChange;

        /// <summary>
        /// Date-only view of ToDate. The setter writes the full value into ToDate, so it passes
        /// through the seconds trimming in OnToDateChanging.
        /// </summary>
        public DateTime? EndOnlyDate
        {
            get { return ToDate?.Date; }
            set { ToDate = value; }
        }

        #endregion


        #region Entity Property Definition

        /// <summary>
        /// Entity-backed property, in the pattern the later entity properties share. With no
        /// entity, reads return the type default and writes are ignored. AddConditionalIsDirty runs
        /// only when the value really changes, while PropertyChanged is raised on every write.
        /// </summary>
        public string VoyId
        {
            get { return Entity != null ? Entity.VoyId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VoyId, value))
                    {
                        Entity.VoyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VoyId);
                }
            }
        }

        #endregion

        #endregion

        #region Methods
        #region Protected(override) Methods

        



        /// <summary>
        /// Hands the entity and the cancellation token to the vessel environmental-management
        /// service's SaveEquipmentRechargeRepairLogDetail. The task's UpdateResponse is returned to
        /// the base class as is.
        /// </summary>
        protected override Task<UpdateResponse<EquipmentRechargeRepairLogDetail>> ExecuteSave(EquipmentRechargeRepairLogDetail entity, CancellationToken token)
        {
            return VMService.DataService.VesselEnvManService.SaveEquipmentRechargeRepairLogDetail(entity, true, token);
        }
        #endregion
        #region Validations
        /// <summary>
        /// Registers one rule per edited property. Each delegate returns an error message string,
        /// or null when the value is acceptable.
        /// </summary>
        private void AddValidations()
        {
           

            // Checks in order: blank start, start day before the cut-off day, then start day after
            // the end day. A start on the cut-off day itself passes here and is left to the start
            // time rule.
            AddPropertyValidation(() => StartOnlyDate, validationFunc: delegate
            {
                if (!StartOnlyDate.HasValue)
                    return "Start date cannot be blank.";

                if (MaxValidDate.HasValue && MaxValidDate.Value.Date > StartOnlyDate.Value.Date)
                    return $"Date & Time cannot be less than equal to {"Cut Off"} date {MaxValidDate.Value.ToLongDateString()}";

                if (EndOnlyDate.HasValue && StartOnlyDate.Value.Date > EndOnlyDate.Value.Date)
                    return $"Start date cannot be greater than end date.";
                return null;
            });

            // StartOnlyTime and StartOnlyDate both read StartDateTime. A non-null time therefore
            // guarantees StartOnlyDate.Value below.
            AddPropertyValidation(() => StartOnlyTime, validationFunc: delegate
            {
                if (!StartOnlyTime.HasValue) return "Start time cannot be blank";

                // Example: with a cut-off of 5 Mar 14:00, a start of 5 Mar 13:30 fails here and 5
                // Mar 14:30 passes. Only the times of day are compared once the cut-off day is on
                // or after the start day.
                if (MaxValidDate.HasValue && MaxValidDate.Value.Date >= StartOnlyDate.Value.Date && StartOnlyTime.Value.TimeOfDay <= MaxValidDate.Value.TimeOfDay)
                {
                    return $"Date & Time cannot be less than equal to {"Cut Off"} date {MaxValidDate.Value.ToLongDateString()}";
                }
                // Blocks a start later than the current clock time when the start is today. A
                // start of 10:00 today fails if it is now 09:45.
                if (StartOnlyDate.HasValue && StartOnlyDate.Value.Date == DateTime.Today.Date && StartOnlyTime.Value.TimeOfDay > (System.DateTime.Now).TimeOfDay)
                {
                    return $"Time cannot be greater than {$"current date & time {System.DateTime.Now.ToLongDateString()}"}";
                }

                // Both sides are full date-times, StartDateTime and ToDate, so this compares whole
                // moments rather than times of day.
                if (EndOnlyTime.HasValue && StartOnlyTime > EndOnlyTime)
                    return $"Start time cannot be greater than end time.";
                 
                return null;

            });
           
            // Requires an end. Both sides are date-only, so an end on the same day as the start
            // passes regardless of the times.
            AddPropertyValidation(() => EndOnlyDate, validationFunc: delegate
            {
                if (!EndOnlyDate.HasValue)
                    return "End date cannot be blank.";
                if (EndOnlyDate.HasValue && StartOnlyDate.HasValue && EndOnlyDate < StartOnlyDate)
                    return $"End date cannot be less than start date.";
                return null;
            });

            AddPropertyValidation(() => EndOnlyTime, validationFunc: delegate
            {
                if (!EndOnlyTime.HasValue) return "End time cannot be blank";
                // EndOnlyTime is ToDate and StartOnlyTime is StartDateTime, so this catches an end
                // earlier than the start on the same day, such as 09:00 against 10:00.
                if (EndOnlyTime.HasValue && StartOnlyTime.HasValue && EndOnlyTime.Value < StartOnlyTime.Value)
                    return $"End time cannot be less than start time.";



                // Same future-time guard as the start: an end today cannot be later than the
                // current clock time.
                if (EndOnlyDate.HasValue && EndOnlyDate.Value.Date == DateTime.Today.Date && EndOnlyTime.Value.TimeOfDay > (System.DateTime.Now).TimeOfDay)
                {
                    return $"Time cannot be greater than {$"current date & time {System.DateTime.Now.ToLongDateString()}"}";
                }


                return null;
            });

            // The port is required only for at-port discharge. At sea, a blank PrtId is valid.
            AddPropertyValidation(() => PrtId, validationFunc: delegate
            {
                if (DischargeMethod == DischargeMethod.AtPort)
                {
                    if (string.IsNullOrWhiteSpace(PrtId))
                    {
                        return "From port cannot be blank.";
                    }
                }
                return null;
            });

            // Requires an activity identifier. Blank or whitespace-only values fail.
            AddPropertyValidation(() => ActivityId, validationFunc: delegate
            {
                if (string.IsNullOrWhiteSpace(ActivityId))
                {
                    return $"{"Activity"} cannot be blank";
                }
                return null;
            });

            // Requires an equipment identifier in PtrId. Blank or whitespace-only values fail.
            AddPropertyValidation(() => PtrId, validationFunc: delegate
            {
                if (string.IsNullOrWhiteSpace(PtrId))
                {
                    return $"{"Equipment"} cannot be blank";
                }
                return null;
            });
        }
        #endregion
        #region Private Methods

       
        #region On Event Changed

        /// <summary>
        /// Raises the date properties, StartOnlyDateChange and StartDateChanged only when the
        /// start value really changed. The time properties are raised on every call.
        /// </summary>
        private void OnStartDateTimeChanged()
        {
            // StartDateTime calls this on every set, so this guard stops repeated identical values
            // from re-raising the date notifications and the events.
            if (_selectedStartDate != StartDateTime)
            {
                _selectedStartDate = StartDateTime;

                RaisePropertyChanged(() => StartOnlyDate);

                // EndOnlyDate is re-raised along with the start so that its start-versus-end rule
                // is notified again after the start moves.
                RaisePropertyChanged(() => EndOnlyDate);

                RaiseStartOnlyDateChange();

                if (StartDateChanged != null)
                {
                    this.StartDateChanged();
                }
            }

            // The time properties are raised even when nothing changed, so time pickers stay in
            // step with StartDateTime and ToDate.
            RaisePropertyChanged(() => StartOnlyTime);
            RaisePropertyChanged(() => EndOnlyTime);
        }

        

       


        public string DischargeId
        {
            get { return Entity != null ? Entity.DischargeId : default(string); }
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
            get { return Entity != null ? Entity.VesselId : default(string); }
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
        /// With no entity, this reads as AtSea. A real change also re-raises both radio flags
        /// through OnDischargeMethodChanged.
        /// </summary>
        public DischargeMethod DischargeMethod
        {
            get { return Entity != null ? Entity.DischargeMethod : DischargeMethod.AtSea; }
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

        /// <summary>
        /// OnFromDateChanging trims the seconds before the comparison, so 10:15:42 is stored as
        /// 10:15:00. Setting a value that differs only in its seconds then counts as no change.
        /// </summary>
        public DateTime? FromDate
        {
            get { return Entity != null ? Entity.FromDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    // Runs before the equality check, so the trimmed value is the one compared and
                    // stored.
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

        /// <summary>
        /// Same seconds trimming as FromDate. A real change also runs OnToDateChanged so the end
        /// date and time views refresh.
        /// </summary>
        public DateTime? ToDate
        {
            get { return Entity != null ? Entity.ToDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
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


        /// <summary>
        /// Normally set from the port lookup's selection through
        /// PortLookupControlOnSelectedItemChanged. It is validated only for at-port discharge.
        /// </summary>
        public string PrtId
        {
            get { return Entity != null ? Entity.PrtId : default(string); }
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


        /// <summary>
        /// Display name kept with PrtId. BindLookups reads it to rebuild the lookup's initial
        /// selection.
        /// </summary>
        public string PortName
        {
            get { return Entity != null ? Entity.PortName : default(string); }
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
            get { return Entity != null ? Entity.BerthName : default(string); }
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
            get { return Entity != null ? Entity.EntId : default(string); }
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
            get { return Entity != null ? Entity.EntCode : default(int); }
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
            get { return Entity != null ? Entity.Remarks : default(string); }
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
            get { return Entity != null ? Entity.PtrId : default(string); }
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


        public string ActivityId
        {
            get { return Entity != null ? Entity.ActivityId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActivityId, value))
                    {
                        Entity.ActivityId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ActivityId);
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


        public string ComponentName
        {
            get { return Entity != null ? Entity.ComponentName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }


        public string Activity
        {
            get { return Entity != null ? Entity.Activity : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Activity, value))
                    {
                        Entity.Activity = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Activity);
                }
            }
        }

        #endregion
        #region Private Methods



        #region Commands

        #endregion


        #endregion



        #region Business Logic

        

        

       
        #endregion

        #endregion

        #region Public Methods

        #endregion



        #endregion
        /// <summary>
        /// Uses the base defaults for dirty marking and validation. The other two constructors turn
        /// on validateOnPropertyChanged explicitly.
        /// </summary>
        public EquipmentRechargeRepairLogDetailViewModel(EquipmentRechargeRepairLogDetail entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        public EquipmentRechargeRepairLogDetailViewModel(EquipmentRechargeRepairLogDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Starts from a new empty entity flagged isNew. FromDate and ToDate are therefore null,
        /// and the blank start and end rules apply at once.
        /// </summary>
        public EquipmentRechargeRepairLogDetailViewModel(INavigationContext context, bool isStartMarkingDirty = true)
            : base(new EquipmentRechargeRepairLogDetail(), context: context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            OnInitialised();
        }

        private void OnInitialised()
        {
            // Set here and not read by the shown methods.
            _monthsBackCountForStartDateValidation = 6;

            // A missing FromDate leaves the start null, so the start date rule's blank check
            // fires for a new entry.
            StartDateTime = Entity?.FromDate;

            // Stores the full end value. OnToDateChanged compares against and stores the date part
            // only.
            _selectedEndDate = Entity?.ToDate;

            // Rules are added after the start is loaded and before _isInitialised becomes true.
            // The first start load therefore never writes back to the entity.
            AddValidations();

            BindLookups();

            // From here on, every StartDateTime set also writes FromDate and can mark the wrapper
            // dirty.
            this._isInitialised = true;
        }

        

        

        

        /// <summary>
        /// Keeps both radio flags in step, since switching the method flips one flag on and the
        /// other off.
        /// </summary>
        private void OnDischargeMethodChanged()
        {
            RaisePropertyChanged(() => IsDischargeAtSea);
            RaisePropertyChanged(() => IsDischargeAtPort);
        }

        /// <summary>
        /// Drops the seconds but keeps the sub-second part whenever the seconds are non-zero. A
        /// value with zero seconds is left untouched, milliseconds included.
        /// </summary>
        private void OnFromDateChanging(ref DateTime? value)
        {
            if (value != null && value.Value.Second != 0)
            {
                value = new DateTime(value.Value.Year, value.Value.Month, value.Value.Day, value.Value.Hour, value.Value.Minute, second: 0);
            }
        }

        private void OnToDateChanging(ref DateTime? value)
        {
            if (value != null && value.Value.Second != 0)
            {
                value = new DateTime(value.Value.Year, value.Value.Month, value.Value.Day, value.Value.Hour, value.Value.Minute, second: 0);
            }
        }

        /// <summary>
        /// Mirrors OnStartDateTimeChanged for the end. The date views are raised only when the
        /// end's day changes, and the time views on every change.
        /// </summary>
        private void OnToDateChanged()
        {
            if (_selectedEndDate != EndOnlyDate)
            {
                _selectedEndDate = EndOnlyDate;

                RaisePropertyChanged(() => StartOnlyDate);

                RaisePropertyChanged(() => EndOnlyDate);
            }

            RaisePropertyChanged(() => StartOnlyTime);
            RaisePropertyChanged(() => EndOnlyTime);
        }

        #region Methods
        /// <summary>
        /// Called from both radio setters. It always clears the end and remarks, and for at-sea it
        /// also clears the port lookup's selection. At port, the existing port is kept.
        /// </summary>
        private void ResetFields(DischargeMethod method)
        {
            ToDate = null;
            Remarks = null;
            switch (method)
            {
                case DischargeMethod.AtSea:
                    PortLookupControl.SelectedItem = null;
                    break;
                case DischargeMethod.AtPort:
                    break;
                default:
                    break;
            }
        }

        

        /// <summary>
        /// With an existing port, the lookup is seeded with a wrapper built from PrtId and PortName
        /// so it shows the saved port. Otherwise it starts empty. Either way, its selection changes
        /// come back to PortLookupControlOnSelectedItemChanged.
        /// </summary>
        private void BindLookups()
        { 
            if (!String.IsNullOrWhiteSpace(PrtId))
            {
                var existingPort = new PortLookupWrapper(new PortDetail
                {
                    PortIdentifier = PrtId,
                    PortName = PortName
                });

                PortLookupControl = new PortLookupControlViewModel(NavigationContext, existingPort, onSelectedItemChanged: PortLookupControlOnSelectedItemChanged);
            }

            else
            {
                PortLookupControl = new PortLookupControlViewModel(NavigationContext,onSelectedItemChanged: PortLookupControlOnSelectedItemChanged);
            }
               
        }

        #endregion


        #region IDisposable + INotifyPropertyChanged + ITaskEntityWrapper

        /// <summary>
        /// Cleans up and drops the port lookup, then clears both start-change notifications so
        /// outside subscribers are not kept alive. It finishes with the base cleanup.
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

        #endregion

        #region Helpers

        

        
        

        /// <summary>
        /// A null port, or one without an entity, clears both PrtId and PortName. A port whose
        /// identifier is blank leaves the current values as they are.
        /// </summary>
        private void PortLookupControlOnSelectedItemChanged(PortLookupWrapper port)
        {
            if (port != null && port.Entity != null)
            {
                if (!String.IsNullOrWhiteSpace(port.Entity.PortIdentifier))
                {
                  
                        PrtId = port.Entity.PortIdentifier;
                        PortName = port.Entity.PortName;
                    
                }
                else
                {
                    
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
        #endregion
        /// <summary>
        /// Partial hook that FromDate calls after a real change. When no declaration implements it,
        /// C# drops the call.
        /// </summary>
        partial void OnFromDateChanged();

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
        /// Order of steps: store, write through to FromDate once initialised, notify, then run the
        /// change handling. The handlers therefore see the new value.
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
            // Setting it only raises PropertyChanged for MaxValidDate. The start rules see the new
            // cut-off the next time they are evaluated.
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
            // Returns the full start, date and time. A time picker that sends a new time with a
            // different date part therefore changes the date too.
            get { return StartDateTime; }
            set { StartDateTime = value; }
        }

        /// <summary>
        /// Shares ToDate with EndOnlyDate, so the date and time pickers edit one value.
        /// </summary>
        public DateTime? EndOnlyTime
        {
            // Reads and writes ToDate directly, so the seconds trimming and OnToDateChanged apply
            // to time edits as well.
            get { return ToDate; }
            set { ToDate = value; }
        }
    }
}
