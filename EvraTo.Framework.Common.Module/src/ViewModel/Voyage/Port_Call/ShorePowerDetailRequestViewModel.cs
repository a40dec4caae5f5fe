/*
 * Wraps a ShorePowerDetailRequest entity for editing. Each property reads and writes the entity
 * field, marks the wrapper dirty when the value changes, and raises a change notification; partial
 * Changing and Changed hooks can adjust or react to values. With no entity, reads give null and
 * writes are ignored. Validation rules check the start and end dates and meter readings; the end
 * date rule also uses an external limit set through FaopOrMaxDate and FaopValidationMessage.
 * Helpers compute energy used from the meter readings and set the incomplete flag from the end
 * date. OnRaiseCommandChanges lets an owner react whenever the dirty state changes.
 */
using GalaSoft.MvvmLight;
using System;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;


namespace EvraTo.Framework.Common.Module.ViewModel.Voyage.Port_Call
{
    public partial class ShorePowerDetailRequestViewModel : BaseEntityWrapper<ShorePowerDetailRequest>
    {
        /// <summary>
        /// Called on every dirty-state change so the owner can refresh its commands; Cleanup nulls
        /// it to drop the owner reference.
        /// </summary>
        public Action OnRaiseCommandChanges;
        /// <summary>
        /// Upper limit for the end date. While it is null, the comparison in EndDateValidation is
        /// false, so no limit applies.
        /// </summary>
        private DateTime? _faopOrMaxDate;
        public DateTime? FaopOrMaxDate
        {
            get { return _faopOrMaxDate; }
            set { Set(() => FaopOrMaxDate, ref _faopOrMaxDate, value); }
        }

        /// <summary>
        /// Inserted into the end date message to name what the limit represents.
        /// </summary>
        private string _faopValidationMessage;
        public string FaopValidationMessage
        {
            get { return _faopValidationMessage; }
            set { Set(() => FaopValidationMessage, ref _faopValidationMessage, value); }
        }

        /// <summary>
        /// Pattern shared by every entity property below. The Changing hook may replace the value
        /// through ref before comparing. Dirty marking and the Changed hook run only when the value
        /// differs, but the notification is raised on every assignment while an entity exists.
        /// </summary>
        public string PsfId
        {
            get
            {
                return Entity != null ? Entity.PsfId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnPsfIdChanging(ref value);
                    if (!Equals(Entity.PsfId, value))
                    {
                        Entity.PsfId = value;
                        AddConditionalIsDirty();
                        OnPsfIdChanged();
                    }
                    RaisePropertyChanged(() => PsfId);
                }
            }
        }

        public string PpfId
        {
            get
            {
                return Entity != null ? Entity.PpfId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnPpfIdChanging(ref value);
                    if (!Equals(Entity.PpfId, value))
                    {
                        Entity.PpfId = value;
                        AddConditionalIsDirty();
                        OnPpfIdChanged();
                    }
                    RaisePropertyChanged(() => PpfId);
                }
            }
        }

        public string PosId
        {
            get
            {
                return Entity != null ? Entity.PosId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnPosIdChanging(ref value);
                    if (!Equals(Entity.PosId, value))
                    {
                        Entity.PosId = value;
                        AddConditionalIsDirty();
                        OnPosIdChanged();
                    }
                    RaisePropertyChanged(() => PosId);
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
                    OnVesselIdChanging(ref value);
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Feeds EndDateValidation, both as the lower bound and as the base of the one-year limit.
        /// </summary>
        public DateTime? StartDate
        {
            get
            {
                return Entity == null ? null : Entity.StartDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnStartDateChanging(ref value);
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

        public DateTime? EndDate
        {
            get
            {
                return Entity == null ? null : Entity.EndDate;
            }
            set
            {
                if (Entity != null)
                {
                    OnEndDateChanging(ref value);
                    if (!Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                        OnEndDateChanged();
                    }
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }

        /// <summary>
        /// Feeds the blank check, the end meter comparison and CalculateEnergyUsed.
        /// </summary>
        public decimal? StartMeterReading
        {
            get
            {
                return Entity == null ? null : Entity.StartMeterReading;
            }
            set
            {
                if (Entity != null)
                {
                    OnStartMeterReadingChanging(ref value);
                    if (!Equals(Entity.StartMeterReading, value))
                    {
                        Entity.StartMeterReading = value;
                        AddConditionalIsDirty();
                        OnStartMeterReadingChanged();
                    }
                    RaisePropertyChanged(() => StartMeterReading);
                }
            }
        }

        public decimal? EndMeterReading
        {
            get
            {
                return Entity == null ? null : Entity.EndMeterReading;
            }
            set
            {
                if (Entity != null)
                {
                    OnEndMeterReadingChanging(ref value);
                    if (!Equals(Entity.EndMeterReading, value))
                    {
                        Entity.EndMeterReading = value;
                        AddConditionalIsDirty();
                        OnEndMeterReadingChanged();
                    }
                    RaisePropertyChanged(() => EndMeterReading);
                }
            }
        }

        /// <summary>
        /// Set by CalculateEnergyUsed; a direct assignment also goes through dirty marking.
        /// </summary>
        public decimal? EnergyUsed
        {
            get
            {
                return Entity == null ? null : Entity.EnergyUsed;
            }
            set
            {
                if (Entity != null)
                {
                    OnEnergyUsedChanging(ref value);
                    if (!Equals(Entity.EnergyUsed, value))
                    {
                        Entity.EnergyUsed = value;
                        AddConditionalIsDirty();
                        OnEnergyUsedChanged();
                    }
                    RaisePropertyChanged(() => EnergyUsed);
                }
            }
        }

        /// <summary>
        /// Nullable flag that SetIsIncompleteFlag sets to true while EndDate is missing.
        /// </summary>
        public bool? PsfIsIncompleteEvent
        {
            get
            {
                return Entity == null ? null : Entity.PsfIsIncompleteEvent;
            }
            set
            {
                if (Entity != null)
                {
                    OnPsfIsIncompleteEventChanging(ref value);
                    if (!Equals(Entity.PsfIsIncompleteEvent, value))
                    {
                        Entity.PsfIsIncompleteEvent = value;
                        AddConditionalIsDirty();
                        OnPsfIsIncompleteEventChanged();
                    }
                    RaisePropertyChanged(() => PsfIsIncompleteEvent);
                }
            }
        }

        /// <summary>
        /// Starts from a new, empty entity and passes isStartMarkingDirty to the base; the
        /// OnCreated and OnInitialised hooks run after the base wrapper is set up.
        /// </summary>
        public ShorePowerDetailRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ShorePowerDetailRequest(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        private void CreateValidation()
        {
            // Each rule returns an empty string when valid and a message otherwise; only start
            // date and start meter reading are required outright.
            AddPropertyValidation(() => StartDate, () => StartDate == null ? "Start date cannot be blank." : string.Empty);
            AddPropertyValidation(() => StartMeterReading, () => StartMeterReading == null ? "Start meter reading cannot be blank." : string.Empty);
            AddPropertyValidation(() => EndDate, () => EndDateValidation());
            AddPropertyValidation(() => EndMeterReading, () => EndMeterValidation());
        }

        /// <summary>
        /// Rules are checked in order and the first failure wins. When either date is null, the
        /// comparisons are false, so a missing end date passes. The year limit starts from midnight
        /// of the start day: a start at 15:00 on day D allows an end no later than 00:00 on day D a
        /// year later, so 00:01 that day fails.
        /// </summary>
        private string EndDateValidation()
        {
            if (EndDate != null && StartDate != null && EndDate <= StartDate)
            {
                return "End date cannot be less than or equal to Start date.";
            }
            else if (StartDate != null && EndDate > StartDate.Value.Date.AddYears(1))
            {
                return "From and to date time difference cannot be greater than a year.";
            }
            else if (StartDate != null && EndDate > FaopOrMaxDate)
            {
                // Reaching here means FaopOrMaxDate is not null, since the comparison above is
                // false for null, so reading Value is guarded.
                return String.Format("To date and time cannot be greater than {0} date & time {1}.", FaopValidationMessage, FaopOrMaxDate.Value.ToString(Constants.ApplicationLongDateTimeFormat));
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// An end meter reading is required once an end date is set. A reading equal to the start
        /// reading passes; only a lower one fails.
        /// </summary>
        private string EndMeterValidation()
        {
            if (EndDate != null && EndMeterReading == null)
            {
                return "End meter reading cannot be blank.";
            }
            else if (EndMeterReading != null && StartMeterReading != null && EndMeterReading < StartMeterReading)
            {
                return "End meter reading cannot be less than start meter reading";
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// With both readings set, the difference is stored: 1200.5 to 1350 gives 149.5. With only
        /// one set, it stores 0. With neither set, EnergyUsed is left as it was. The difference can
        /// be negative; EndMeterValidation reports that case separately.
        /// </summary>
        private void CalculateEnergyUsed()
        {
            if (StartMeterReading != null && EndMeterReading != null)
            {
                decimal? energy = (EndMeterReading - StartMeterReading);
                EnergyUsed = energy;
            }
            else if (StartMeterReading != null && EndMeterReading == null)
            {
                EnergyUsed = 0;
            }
            else if (StartMeterReading == null && EndMeterReading != null)
            {
                EnergyUsed = 0;
            }
        }

        /// <summary>
        /// Notifies the owner before the base handling runs.
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            if (OnRaiseCommandChanges != null)
            {
                OnRaiseCommandChanges();
            }
            base.OnIsDirtyChanged();
        }

        /// <summary>
        /// True while EndDate is null, false once it has a value.
        /// </summary>
        public void SetIsIncompleteFlag()
        {
            PsfIsIncompleteEvent = EndDate == null ? true : false;
        }

        /// <summary>
        /// Drops the owner callback so this wrapper no longer reaches back into its owner.
        /// </summary>
        public override void Cleanup()
        {
            if (OnRaiseCommandChanges != null)
            {
                OnRaiseCommandChanges = null;
            }

            base.Cleanup();
        }
        /// <summary>
        /// Hook declarations for the property setters; where no part of the class implements one,
        /// the language removes its calls.
        /// </summary>
        partial void OnPsfIdChanging(ref string value);
        partial void OnPsfIdChanged();
        partial void OnPpfIdChanging(ref string value);
        partial void OnPpfIdChanged();
        partial void OnPosIdChanging(ref string value);
        partial void OnPosIdChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnStartDateChanging(ref DateTime? value);
        partial void OnStartDateChanged();
        partial void OnEndDateChanging(ref DateTime? value);
        partial void OnEndDateChanged();
        partial void OnStartMeterReadingChanging(ref decimal? value);
        partial void OnStartMeterReadingChanged();
        partial void OnEndMeterReadingChanging(ref decimal? value);
        partial void OnEndMeterReadingChanged();
        partial void OnEnergyUsedChanging(ref decimal? value);
        partial void OnEnergyUsedChanged();
        partial void OnPsfIsIncompleteEventChanging(ref bool? value);
        partial void OnPsfIsIncompleteEventChanged();
    }
}
