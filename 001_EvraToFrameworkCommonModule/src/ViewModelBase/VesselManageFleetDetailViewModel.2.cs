using GalaSoft.MvvmLight;
using System;
using System.Linq;
using System.Reflection;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a vessel's fleet assignment. It validates FromDate and ToDate against each other and
    /// against the management service period, and reports ToDate edits through
    /// OnFleetToDateChanged.
    /// </summary>
    public class VesselManageFleetDetailViewModel : BaseEntityWrapper<VesselManageFleetDetail>
    {
        /// <summary>
        /// Invoked with the new ToDate only after the entity's ToDate changes. Cleanup sets it to
        /// null.
        /// </summary>
        public Action<DateTime?> OnFleetToDateChanged;
        private bool _isToDateMandatory;
        private DateTime? _serviceStartDate;
        private DateTime? _serviceEndDate;
        private bool _isCurrentFleet;

        private string _startDateValidationMessage;
        private string _endDateValidationMessage;
        private bool _isStartDateEnabled;

        #region "Properties"

        /// <summary>
        /// Fleet Id
        /// </summary>
        public string FltId { get { return Entity != null ? Entity.FltId : null; } set { if (Entity != null) { if (!object.Equals(Entity.FltId, value)) { Entity.FltId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => FltId); } } }
        /// <summary>
        /// As with FltId, these setters mark the wrapper dirty only when the value differs, but
        /// always raise PropertyChanged. With no Entity they do nothing.
        /// </summary>
        public string FlvId { get { return Entity != null ? Entity.FlvId : null; } set { if (Entity != null) { if (!object.Equals(Entity.FlvId, value)) { Entity.FlvId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => FlvId); } } }
        public string FleetName { get { return Entity != null ? Entity.FleetName : null; } set { if (Entity != null) { if (!object.Equals(Entity.FleetName, value)) { Entity.FleetName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => FleetName); } } }
        public string FleetOffice { get { return Entity != null ? Entity.FleetOffice : null; } set { if (Entity != null) { if (!object.Equals(Entity.FleetOffice, value)) { Entity.FleetOffice = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => FleetOffice); } } }
        public bool FltDeleted { get { return Entity != null ? Entity.FltDeleted : false; } set { if (Entity != null) { if (!object.Equals(Entity.FltDeleted, value)) { Entity.FltDeleted = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => FltDeleted); } } }
        /// <summary>
        /// Vessel mangement detail Id
        /// </summary>
        public string WelnerenId { get { return Entity != null ? Entity.WelnerenId : null; } set { if (Entity != null) { if (!object.Equals(Entity.WelnerenId, value)) { Entity.WelnerenId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => WelnerenId); } } }
        public string VesId { get { return Entity != null ? Entity.VesId : null; } set { if (Entity != null) { if (!object.Equals(Entity.VesId, value)) { Entity.VesId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VesId); } } }
        public string CoyId { get { return Entity != null ? Entity.CoyId : null; } set { if (Entity != null) { if (!object.Equals(Entity.CoyId, value)) { Entity.CoyId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CoyId); } } }
        public DateTime? FromDate { get { return Entity != null ? Entity.FromDate : (DateTime?)null; } set { if (Entity != null) { if (!object.Equals(Entity.FromDate, value)) { Entity.FromDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => FromDate); } } }
        /// <summary>
        /// OnToDateChanged runs only when the stored value differs. The property notification is
        /// raised on every assignment while Entity is set.
        /// </summary>
        public DateTime? ToDate { get { return Entity != null ? Entity.ToDate : (DateTime?)null; } set { if (Entity != null) { if (!object.Equals(Entity.ToDate, value)) { Entity.ToDate = value; AddConditionalIsDirty(); OnToDateChanged(); } RaisePropertyChanged(() => ToDate); } } }
        #endregion

        #region "Constructors"

        /// <summary>
        /// Creates a new wrapper for the specified entity. When the parameter markAsDirty is set to <see langword="true"/> the entity is immediately marked 
        /// as dirty.
        /// </summary>
        /// <param name="entity">The <see cref="T:VesselManageFleetDetail"/>.</param>
        /// <param name="context">The <see cref="INavigationContext"/>.</param>        
        public VesselManageFleetDetailViewModel(VesselManageFleetDetail entity, INavigationContext context) : this(entity, context, true) { }


        /// <summary>
        /// Creates a new wrapper for the specified entity. When the parameter markAsDirty is set to <see langword="true"/> the entity is immediately marked 
        /// as dirty.
        /// </summary>
        /// <param name="entity">The <see cref="T:VesselManageFleetDetail"/>.</param>
        /// <param name="context">The <see cref="INavigationContext"/>.</param>
        /// <param name="isStartMarkingDirty">When the parameter markAsDirty is set to <see langword="true"/> the entity is immediately marked 
        /// as dirty.</param>
        public VesselManageFleetDetailViewModel(VesselManageFleetDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // The parameterless constructor skips this step, so an instance built that way has no
            // date validation rules.
            OnInitialised();
        }

        /// <summary>
        /// Creates a new wrapper for an entity that does not yet exist and has to be added to the database. By default, the entity
        /// is marked as dirty, since it does not exist.
        /// </summary>
        /// <param name="context">The <see cref="INavigationContext"/>.</param>
        public VesselManageFleetDetailViewModel(INavigationContext context) : this(context, true) { }

        /// <summary>
        /// Creates a new wrapper for an entity that does not yet exist and has to be added to the database. By default, the entity
        /// is marked as dirty, since it does not exist.
        /// </summary>
        /// <param name="context">The <see cref="INavigationContext"/></param>
        /// <param name="isStartMarkingDirty">When the parameter markAsDirty is set to <see langword="true"/> the entity is immediately marked 
        /// as dirty.</param>
        public VesselManageFleetDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesselManageFleetDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates a new wrapper for an entity that does not yet exist and has to be added to the database. By default, the entity
        /// is marked as dirty, since it does not exist.
        /// </summary>
        public VesselManageFleetDetailViewModel()
        {

        }

        #endregion

        #region "Private Methods"
        private void OnInitialised()
        {
            CreateValidationRules();
            // Initialize IsStartDateEnabled based on FromDate
            UpdateIsStartDateEnabled();
        }


        private void OnToDateChanged()
        {
            RaiseOnFleetToDateChanged();
        }
        #endregion

        #region "Public Properties"
        public bool IsToDateMandatory
        {
            get { return _isToDateMandatory; }
            set
            {
                Set(() => IsToDateMandatory, ref _isToDateMandatory, value);
            }
        }

        public DateTime? ServiceStartDate
        {
            get { return _serviceStartDate; }
            set
            {
                // FromDate follows the service start only when the value actually changed.
                // Clearing the service start also clears FromDate.
                if (Set(() => ServiceStartDate, ref _serviceStartDate, value))
                    FromDate = ServiceStartDate;
            }
        }

        public DateTime? ServiceEndDate
        {
            get { return _serviceEndDate; }
            set
            {
                // ToDate follows the service end only on a real change. This goes through the
                // ToDate setter, so OnFleetToDateChanged fires as well.
                if (Set(() => ServiceEndDate, ref _serviceEndDate, value))
                    ToDate = ServiceEndDate;
            }
        }

        public bool IsCurrentFleet
        {
            get { return _isCurrentFleet; }
            set
            {
                Set(() => IsCurrentFleet, ref _isCurrentFleet, value);
            }
        }

        public string StartDateValidationMessage
        {
            get { return _startDateValidationMessage; }
            set
            {
                Set(() => StartDateValidationMessage, ref _startDateValidationMessage, value);
            }
        }

        public string EndDateValidationMessage
        {
            get { return _endDateValidationMessage; }
            set
            {
                Set(() => EndDateValidationMessage, ref _endDateValidationMessage, value);
            }
        }

        public bool IsStartDateEnabled
        {
            get { return _isStartDateEnabled; }
            set
            {
                Set(() => IsStartDateEnabled, ref _isStartDateEnabled, value);
            }
        }

        /// <summary>
        /// Editing the start date is allowed only while FromDate is empty. This runs once during
        /// initialisation.
        /// </summary>
        private void UpdateIsStartDateEnabled()
        {
            IsStartDateEnabled = !FromDate.HasValue;
        }

        /// <summary>
        /// Sets the backing fields directly, so FromDate and ToDate are not overwritten and nothing
        /// is marked dirty. Only the bound service-date properties refresh.
        /// </summary>
        public void SetServiceDates(DateTime? serviceStartDate, DateTime? serviceEndDate)
        {
            _serviceStartDate = serviceStartDate;
            _serviceEndDate = serviceEndDate;
            RaisePropertyChanged(() => ServiceStartDate);
            RaisePropertyChanged(() => ServiceEndDate);
        }
        #endregion

        #region "Private Methods"
        /// <summary>
        /// Copying the delegate to a local keeps the null check and the call on the same reference.
        /// </summary>
        private void RaiseOnFleetToDateChanged()
        {
            var handler = OnFleetToDateChanged;
            if (handler != null)
            {
                handler(ToDate);
            }
        }

        private void CreateValidationRules()
        {
            AddPropertyValidation(() => FromDate, () => ValidateValidFromDate());
            AddPropertyValidation(() => ToDate, () => ValidateValidToDate());
        }

        /// <summary>
        /// Rules run in a fixed order and only the first failure is returned. An empty string means
        /// the date is valid. Equal dates fail, so a same-day from/to pair is rejected by both this
        /// rule and the ToDate rule.
        /// </summary>
        private string ValidateValidFromDate()
        {
            if (FromDate == null)
            {
                return "Valid from date cannot be blank.";
            }
            // The comparison uses the full DateTime, time of day included. Two values on the same
            // calendar day but at different times can therefore pass.
            if (ToDate != null && FromDate >= ToDate)
            {
                return "Valid from date cannot be greater than or equal to valid to date.";
            }
            // The custom message is used only when it is not null or whitespace. Otherwise the
            // default text is returned.
            if (ServiceStartDate != null && FromDate < ServiceStartDate)
            {
                // Use the custom message if set; otherwise fall back to the default message.
                return string.IsNullOrWhiteSpace(_startDateValidationMessage)
                    ? "Valid from date cannot be less than management start date."
                    : _startDateValidationMessage;
            }
            return string.Empty;
        }


        private string ValidateValidToDate()
        {
            // ToDate may be left empty unless IsToDateMandatory is set. The ordering and
            // service-end checks then skip it.
            if (IsToDateMandatory && ToDate == null)
            {
                return "Valid To date cannot be blank.";
            }
            if (ToDate != null && FromDate != null && ToDate <= FromDate)
            {
                return "Valid to date cannot be less than or equal to valid from date.";
            }
            // ToDate may equal ServiceEndDate. Only a ToDate later than the service end fails.
            if (ServiceEndDate != null && ToDate != null && ServiceEndDate < ToDate)
            {
                // Use the custom message if set; otherwise fall back to the default message.
                return string.IsNullOrWhiteSpace(_endDateValidationMessage)
                    ? "Valid to date cannot be greater than management end date."
                    : _endDateValidationMessage;
            }
            return string.Empty;
        }

        /// <summary>
        /// Compares calendar days only, inclusive at both ends. A fleet starting today or ending
        /// today counts as current. If FromDate is empty, IsCurrentFleet keeps its previous value.
        /// </summary>
        private void UpdateIsCurrentFleet()
        {
            if (FromDate != null && ToDate != null)
            {
                IsCurrentFleet = FromDate.Value.Date <= DateTime.Now.Date && ToDate.Value.Date >= DateTime.Now.Date;
            }
            else if (FromDate != null)
            {
                IsCurrentFleet = FromDate.Value.Date <= DateTime.Now.Date;
            }
        }

        #endregion

        /// <summary>
        /// Dropping the delegate releases the subscriber before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            // Unsubscribe from events
            OnFleetToDateChanged = null;

            // Call the base Cleanup method
            base.Cleanup();
        }

    }
}
