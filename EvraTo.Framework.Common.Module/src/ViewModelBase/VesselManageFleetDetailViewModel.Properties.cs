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
    public partial class VesselManageFleetDetailViewModel : BaseEntityWrapper<VesselManageFleetDetail>
    {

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

        #endregion
        #region "Private Methods"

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
