/*
 * Wraps an off-hire voyage report response entity for binding, exposing its dates, distances and
 * consumption as properties that raise change notifications, and offering commands that open
 * related screens. Each setter writes through to Entity only when one is present, marks the
 * wrapper dirty only on a real change, and raises PropertyChanged either way. Commands are built
 * on first read, cached, and route through the module navigation service using the row's activity,
 * vessel and event ids. OnInitialised derives the linked-component flag from PtrId, and Cleanup
 * drops cached commands, the attribute list and the delete callback before the base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting
{
    public partial class GetOffHireVoyageReportResposeViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.VoyageReporting.GetOffHireVoyageReportRespose>
    {
        private bool _isAlreadyLinked;
        private string _vesselId;        
        private List<POSSeaBreakAttributeData> _breakInPassageAttributes;
        private bool _isDeleted;
        private bool _hasComponentLinked;
        private bool _showUnlinkButton;
        /// <summary>
        /// These four fields cache the commands built by the properties below. A null field means
        /// the command has not been read yet, or was released by Cleanup.
        /// </summary>
        private RelayCommand _navigateVoyageReportingCommand;
        private RelayCommand _navigateToViewNoonReportCommand;
        private RelayCommand _navigateToViewComponentCommand;
        private RelayCommand _unmapCommand;
        /// <summary>
        /// This is a public delegate field, not an event, so any holder can replace or invoke it.
        /// Cleanup sets it to null.
        /// </summary>
        public Action OnDeletedChanged;
        #region Properties
        /// <summary>
        /// All the entity-backed properties below follow one pattern. With no Entity, the getter
        /// returns null and the setter does nothing, not even a notification.
        /// </summary>
        public DateTime? FromDate
        {
            get { return Entity?.FromDate; }
            // The hook gets value by ref, so it can change the value before the comparison.
            // Setting the same date again skips AddConditionalIsDirty and OnFromDateChanged but
            // still raises PropertyChanged for FromDate.
            set { if (Entity != null) { OnFromDateChanging(ref value); if (!Equals(Entity.FromDate, value)) { Entity.FromDate = value; AddConditionalIsDirty(); OnFromDateChanged(); } RaisePropertyChanged(() => FromDate); } }
        }
        public DateTime? ToDate
        {
            get { return Entity?.ToDate; }
            set { if (Entity != null) { OnToDateChanging(ref value); if (!Equals(Entity.ToDate, value)) { Entity.ToDate = value; AddConditionalIsDirty(); OnToDateChanged(); } RaisePropertyChanged(() => ToDate); } }
        }        
        public DateTime? EventDate
        {
            get { return Entity?.EventDate; }
            set { if (Entity != null) { OnEventDateChanging(ref value); if (!Equals(Entity.EventDate, value)) { Entity.EventDate = value; AddConditionalIsDirty(); OnEventDateChanged(); } RaisePropertyChanged(() => EventDate); } }
        }
        public DateTime? BipFromDate
        {
            get { return Entity?.BipFromDate; }
            set { if (Entity != null) { OnBipFromDateChanging(ref value); if (!Equals(Entity.BipFromDate, value)) { Entity.BipFromDate = value; AddConditionalIsDirty(); OnBipFromDateChanged(); } RaisePropertyChanged(() => BipFromDate); } }
        }
        public DateTime? BipToDate
        {
            get { return Entity?.BipToDate; }
            set { if (Entity != null) { OnBipToDateChanging(ref value); if (!Equals(Entity.BipToDate, value)) { Entity.BipToDate = value; AddConditionalIsDirty(); OnBipToDateChanged(); } RaisePropertyChanged(() => BipToDate); } }
        }
        public decimal EventDistance
        {
            // Unlike the nullable properties, this getter returns 0 when there is no Entity, so a
            // missing entity and a zero distance look the same to a binding.
            get { return Entity != null ? Entity.EventDistance : 0; }
            // The comparison uses object.Equals on boxed decimals, which compares numeric value.
            // For example, 1.0m and 1.00m count as equal, so no dirty mark is added.
            set { if (Entity != null) { OnEventDistanceChanging(ref value); if (!Equals(Entity.EventDistance, value)) { Entity.EventDistance = value; AddConditionalIsDirty(); OnEventDistanceChanged(); } RaisePropertyChanged(() => EventDistance); } }
        }
        public decimal? TotalConsumption
        {
            get { return Entity?.TotalConsumption; }
            set { if (Entity != null) { OnTotalConsumptionChanging(ref value); if (!Equals(Entity.TotalConsumption, value)) { Entity.TotalConsumption = value; AddConditionalIsDirty(); OnTotalConsumptionChanged(); } RaisePropertyChanged(() => TotalConsumption); } }
        }
        public float? TotalDistance
        {
            get { return Entity?.TotalDistance; }
            // The comparison uses object.Equals on boxed floats, so replacing null with 0 counts
            // as a change, while setting the same value again does not.
            set { if (Entity != null) { OnTotalDistanceChanging(ref value); if (!Equals(Entity.TotalDistance, value)) { Entity.TotalDistance = value; AddConditionalIsDirty(); OnTotalDistanceChanged(); } RaisePropertyChanged(() => TotalDistance); } }
        }
        public RelayCommand NavigateVoyageReportingCommand
        {
            get
            {
                // The command is built once on first read and reused afterwards. RelayCommand is
                // given no can-execute predicate, so it is always enabled.
                return _navigateVoyageReportingCommand ?? (_navigateVoyageReportingCommand = new RelayCommand(NavigateVoyageReporting));
            }
        }
        public RelayCommand NavigateToViewNoonReportCommand
        {
            get
            {
                return _navigateToViewNoonReportCommand ?? (_navigateToViewNoonReportCommand = new RelayCommand(NavigateToViewNoonReport));
            }
        }
        public RelayCommand NavigateToViewComponentCommand
        {
            get
            {
                return _navigateToViewComponentCommand ?? (_navigateToViewComponentCommand = new RelayCommand(NavigateToViewComponent));
            }
        }
        public RelayCommand UnmapCommand
        {
            get
            {
                return _unmapCommand ?? (_unmapCommand = new RelayCommand(UnMap));
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The attributes are copied only when the entity has at least one. With an empty list, the
        /// field keeps its earlier value.
        /// </summary>
        private void OnInitialised()
        {
            // Entity and its list are both checked for null before Any is called, so a missing
            // entity or a null list cannot throw here.
            if (Entity != null && Entity.BreakInPassageAttributes != null && Entity.BreakInPassageAttributes.Any())
            {
                BreakInPassageAttributes = Entity.BreakInPassageAttributes;
            }
            // A component counts as linked whenever PtrId is not blank. The backing field is set
            // directly, so the change is raised by hand.
            _hasComponentLinked = !string.IsNullOrWhiteSpace(PtrId);
            RaisePropertyChanged(() => HasComponentLinked);
        }
        private void NavigateVoyageReporting()
        {
            // Sea passage rows open the activity details dialogue; all other rows open the port
            // call event editor. Both use the same activity, vessel and event ids.
            if (IsSeapassage)
            {
                // The navigation service takes NavigationContext as its first argument, so both
                // branches open relative to this view model's context.
                VMService.ModuleNavigationService.VoyageReporting.OpenVoyageActivityDetailsDialogue(NavigationContext, new VoyageListParameter { PosId = ActivityId, VesselId = VesselId, EventId = EventId });
            }
            else
            {
                VMService.ModuleNavigationService.VoyageReporting.NavigateToAddEditPortCallEvents(NavigationContext, new VoyageListParameter { PosId = ActivityId, VesselId = VesselId, EventId = EventId });
            }
        }
        private void NavigateToViewNoonReport()
        {
            // The noon report always opens read-only, as a sea passage activity, keyed by
            // ActivityId and ActivityEventId.
            VoyageListParameter voyageListParameter = new VoyageListParameter();
            voyageListParameter.VesselId = VesselId;
            voyageListParameter.PosId = ActivityId;
            // SpaId takes ActivityEventId rather than EventId, unlike the parameters built in
            // NavigateVoyageReporting.
            voyageListParameter.SpaId = ActivityEventId;
            voyageListParameter.VoyageActivity = new VoyageActivityReport() { ActivityId = ActivityId };
            // PlaId is fixed to the SeaPassage key no matter what IsSeapassage says for this row.
            voyageListParameter.PlaId = SeaPassageActivityType.SeaPassage.GetKeyValue();
            voyageListParameter.IsViewMode = true;
            VMService.ModuleNavigationService.VoyageReporting.NavigateToAddEditSeaPassageNoonReport(NavigationContext, voyageListParameter);
        }
        private void NavigateToViewComponent()
        {
            // The ids passed here are ID, PgrId and PtrId from this row. The component link itself
            // is identified by PtrId, the same value OnInitialised tests.
            EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenu = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem()
            {
                Identifier = _vesselId
            };
            // _vesselId goes to the component screen through the menu item's Identifier.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, PgrId, PtrId, null, userMenu, null, true, false, false, null, false);
        }

        /// <summary>
        /// Commands and the delete callback are released so that bound views and owners can be
        /// collected.
        /// </summary>
        public override void Cleanup()
        {
            // Clear empties the list instance itself, so any other holder of this same list also
            // sees it empty, not just this wrapper.
            if (_breakInPassageAttributes != null)
            {
                _breakInPassageAttributes.Clear();
                _breakInPassageAttributes = null;
            }
            if (_navigateVoyageReportingCommand != null)
            {
                // Nulling a cached command means a later read of its property builds a new
                // RelayCommand instead of failing.
                _navigateVoyageReportingCommand = null;
            }
            if (_navigateToViewNoonReportCommand != null)
            {
                _navigateToViewNoonReportCommand = null;
            }
            if (_navigateToViewComponentCommand != null)
            {
                _navigateToViewComponentCommand = null;
            }
            if (_unmapCommand != null)
            {
                _unmapCommand = null;
            }

            if (OnDeletedChanged != null)
            {
                OnDeletedChanged = null;
            }

            // This block repeats the one above. By now the field is already null, so it never
            // runs.
            if (_breakInPassageAttributes != null)
            {
                _breakInPassageAttributes.Clear();
                _breakInPassageAttributes = null;
            }

            // The base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }
        #endregion
    }
}
