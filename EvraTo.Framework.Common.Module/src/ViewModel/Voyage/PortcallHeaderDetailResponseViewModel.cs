/*
 * Exposes one port-call detail record to data binding by wrapping a PortcallHeaderDetailResponse.
 * Each record field is reached through a property that writes to the entity, marks the wrapper
 * dirty and raises change notification. OnInitialised runs during construction: it derives the
 * defect and component link flags, builds a child view model for a linked defect and wraps any
 * break-in-passage attributes, and these derived values are not refreshed by later setter calls.
 * One command opens the port event view, using a voyage parameter that is either passed to the
 * constructor or built once from the entity's ids and then reused. A second command opens the
 * component editor, and Cleanup drops the cached delay command and parameter before the base
 * cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using LinkedDefectWorkOrderDetail = EvraTo.Contracts.Custom.Common.LinkedDefectWorkOrderDetail;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage
{
    public partial class PortcallHeaderDetailResponseViewModel : BaseEntityWrapper<PortcallHeaderDetailResponse>
    {
        #region Current Adaptive Code
        public Action OnDeletedChanged;
        public Action<bool> OnUnmapped;
        /// <summary>
        /// Navigation parameter for the port event view. It is either passed to the constructor
        /// that takes it or created on first use in NavigateToDelayData, and then reused for every
        /// later navigation until Cleanup clears it.
        /// </summary>
        private VoyageListParameter _param;
        #region Actual Adaptive Code
        /// <summary>
        /// Child view model over the entity's linked defect work order; it stays null when the
        /// entity has none at construction.
        /// </summary>
        private LinkedDefectWorkOrderDetailViewModel _linkedDefectDetail;
        /// <summary>
        /// These flags and the tag text live only on the wrapper, not on the entity, so changing
        /// them never marks the record dirty.
        /// </summary>
        private bool _isDeleted;
        private bool _showUnlinkButton;
        private bool _showLinkTypeTag;
        private bool _isFinalDelete;
        private string _tagText;
        /// <summary>
        /// Stays null unless the entity arrived with at least one attribute; OnInitialised is the
        /// only method here that fills it.
        /// </summary>
        private SpecialisedObservableCollection<POSSeaBreakAttributeData> _breakInPassageAttributes;
        /// <summary>
        /// Both link flags are written once in OnInitialised and exposed through read-only
        /// properties with no setters.
        /// </summary>
        private bool _hasComponentLinked;
        private bool _hasDefectLinked;

        /// <summary>
        /// Every entity-backed property below follows this pattern. With no entity, the getter
        /// returns the type default and the setter does nothing at all, not even notify. Otherwise
        /// the Changing hook may rewrite the incoming value by ref, and the entity is written and
        /// marked dirty only when that value differs. Change notification is raised in either case,
        /// so bound controls re-read the value.
        /// </summary>
        public string EventName {
            get
            {
                return Entity == null ? null : Entity.EventName;
            }
            set
            {
                if(Entity != null) {
                    // The hook runs before the comparison, so a hook that normalises the value
                    // decides whether the set counts as a change.
                    OnEventNameChanging(ref value);

                    // Object.Equals compares strings by content, so assigning an equal string from
                    // another source leaves the entity untouched and the wrapper clean.
                    if(!Object.Equals(Entity.EventName, value)) {
                        Entity.EventName = value;
                        AddConditionalIsDirty();
                        OnEventNameChanged();
                    }

                    RaisePropertyChanged(() => EventName);
                }
            }
        }
        
        /// <summary>
        /// Object.Equals on DateTime compares ticks and ignores Kind, so a local and a UTC value
        /// with the same ticks count as equal and are not written.
        /// </summary>
        public DateTime StartDate {
            get
            {
                // A missing entity reads as DateTime.MinValue, not as null.
                return Entity == null ? default(DateTime) : Entity.StartDate;
            }
            set
            {
                if(Entity != null) {
                    OnStartDateChanging(ref value);

                    if(!Object.Equals(Entity.StartDate, value)) {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                        OnStartDateChanged();
                    }

                    RaisePropertyChanged(() => StartDate);
                }
            }
        }
        
        public DateTime EndDate {
            get
            {
                return Entity == null ? default(DateTime) : Entity.EndDate;
            }
            set
            {
                if(Entity != null) {
                    OnEndDateChanging(ref value);

                    if(!Object.Equals(Entity.EndDate, value)) {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                        OnEndDateChanged();
                    }

                    RaisePropertyChanged(() => EndDate);
                }
            }
        }
        
        public string OffHireType {
            get
            {
                return Entity == null ? null : Entity.OffHireType;
            }
            set
            {
                if(Entity != null) {
                    OnOffHireTypeChanging(ref value);

                    if(!Object.Equals(Entity.OffHireType, value)) {
                        Entity.OffHireType = value;
                        AddConditionalIsDirty();
                        OnOffHireTypeChanged();
                    }

                    RaisePropertyChanged(() => OffHireType);
                }
            }
        }
        
        /// <summary>
        /// Decimal equality ignores scale. Setting 2.50 when the entity holds 2.5 compares equal,
        /// so the entity keeps 2.5 and nothing is marked dirty.
        /// </summary>
        public decimal DelayHrs {
            get
            {
                // Reads as 0 without an entity, so a bound field cannot tell a missing record from
                // zero hours.
                return Entity == null ? default(decimal) : Entity.DelayHrs;
            }
            set
            {
                if(Entity != null) {
                    OnDelayHrsChanging(ref value);

                    if(!Object.Equals(Entity.DelayHrs, value)) {
                        Entity.DelayHrs = value;
                        AddConditionalIsDirty();
                        OnDelayHrsChanged();
                    }

                    RaisePropertyChanged(() => DelayHrs);
                }
            }
        }
        
        /// <summary>
        /// NavigateToDelayData does nothing while this is null, empty or whitespace, and otherwise
        /// passes it as the name of the view to open.
        /// </summary>
        public string EventViewName {
            get
            {
                return Entity == null ? null : Entity.EventViewName;
            }
            set
            {
                if(Entity != null) {
                    OnEventViewNameChanging(ref value);

                    if(!Object.Equals(Entity.EventViewName, value)) {
                        Entity.EventViewName = value;
                        AddConditionalIsDirty();
                        OnEventViewNameChanged();
                    }

                    RaisePropertyChanged(() => EventViewName);
                }
            }
        }
        
        public string OffHireTypeId {
            get
            {
                return Entity == null ? null : Entity.OffHireTypeId;
            }
            set
            {
                if(Entity != null) {
                    OnOffHireTypeIdChanging(ref value);

                    if(!Object.Equals(Entity.OffHireTypeId, value)) {
                        Entity.OffHireTypeId = value;
                        AddConditionalIsDirty();
                        OnOffHireTypeIdChanged();
                    }

                    RaisePropertyChanged(() => OffHireTypeId);
                }
            }
        }
        
        public string VmaId {
            get
            {
                return Entity == null ? null : Entity.VmaId;
            }
            set
            {
                if(Entity != null) {
                    OnVmaIdChanging(ref value);

                    if(!Object.Equals(Entity.VmaId, value)) {
                        Entity.VmaId = value;
                        AddConditionalIsDirty();
                        OnVmaIdChanged();
                    }

                    RaisePropertyChanged(() => VmaId);
                }
            }
        }
        
        public string WorkOrderId {
            get
            {
                return Entity == null ? null : Entity.WorkOrderId;
            }
            set
            {
                if(Entity != null) {
                    OnWorkOrderIdChanging(ref value);

                    if(!Object.Equals(Entity.WorkOrderId, value)) {
                        Entity.WorkOrderId = value;
                        AddConditionalIsDirty();
                        OnWorkOrderIdChanged();
                    }

                    RaisePropertyChanged(() => WorkOrderId);
                }
            }
        }
        
        /// <summary>
        /// Used as the vessel for the linked defect's child view model, as the vessel id in a built
        /// navigation parameter and as the identifier of the ship handed to the component editor.
        /// </summary>
        public string VesId {
            get
            {
                return Entity == null ? null : Entity.VesId;
            }
            set
            {
                if(Entity != null) {
                    OnVesIdChanging(ref value);

                    if(!Object.Equals(Entity.VesId, value)) {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }

                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        
        public string PosId {
            get
            {
                return Entity == null ? null : Entity.PosId;
            }
            set
            {
                if(Entity != null) {
                    OnPosIdChanging(ref value);

                    if(!Object.Equals(Entity.PosId, value)) {
                        Entity.PosId = value;
                        AddConditionalIsDirty();
                        OnPosIdChanged();
                    }

                    RaisePropertyChanged(() => PosId);
                }
            }
        }
        
        /// <summary>
        /// PsfId, PosId and PpfId are copied into the navigation parameter that NavigateToDelayData
        /// builds when none was supplied.
        /// </summary>
        public string PsfId {
            get
            {
                return Entity == null ? null : Entity.PsfId;
            }
            set
            {
                if(Entity != null) {
                    OnPsfIdChanging(ref value);

                    if(!Object.Equals(Entity.PsfId, value)) {
                        Entity.PsfId = value;
                        AddConditionalIsDirty();
                        OnPsfIdChanged();
                    }

                    RaisePropertyChanged(() => PsfId);
                }
            }
        }
        
        /// <summary>
        /// Uses the same scale-blind decimal comparison as DelayHrs: 10 and 10.0 count as equal.
        /// </summary>
        public decimal Distance {
            get
            {
                return Entity == null ? default(decimal) : Entity.Distance;
            }
            set
            {
                if(Entity != null) {
                    OnDistanceChanging(ref value);

                    if(!Object.Equals(Entity.Distance, value)) {
                        Entity.Distance = value;
                        AddConditionalIsDirty();
                        OnDistanceChanged();
                    }

                    RaisePropertyChanged(() => Distance);
                }
            }
        }
        
        /// <summary>
        /// HasComponentLinked is derived from this value only in OnInitialised, so assigning a new
        /// ComponentId here does not change that flag.
        /// </summary>
        public string ComponentId {
            get
            {
                return Entity == null ? null : Entity.ComponentId;
            }
            set
            {
                if(Entity != null) {
                    OnComponentIdChanging(ref value);

                    if(!Object.Equals(Entity.ComponentId, value)) {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                        OnComponentIdChanged();
                    }

                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }
        
        /// <summary>
        /// Passed together with ComponentId to the component editor by NavigateToViewComponent.
        /// </summary>
        public string PgrId {
            get
            {
                return Entity == null ? null : Entity.PgrId;
            }
            set
            {
                if(Entity != null) {
                    OnPgrIdChanging(ref value);

                    if(!Object.Equals(Entity.PgrId, value)) {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                        OnPgrIdChanged();
                    }

                    RaisePropertyChanged(() => PgrId);
                }
            }
        }
        
        public string ComponentName {
            get
            {
                return Entity == null ? null : Entity.ComponentName;
            }
            set
            {
                if(Entity != null) {
                    OnComponentNameChanging(ref value);

                    if(!Object.Equals(Entity.ComponentName, value)) {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                        OnComponentNameChanged();
                    }

                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }
        
        public string PpfId {
            get
            {
                return Entity == null ? null : Entity.PpfId;
            }
            set
            {
                if(Entity != null) {
                    OnPpfIdChanging(ref value);

                    if(!Object.Equals(Entity.PpfId, value)) {
                        Entity.PpfId = value;
                        AddConditionalIsDirty();
                        OnPpfIdChanged();
                    }

                    RaisePropertyChanged(() => PpfId);
                }
            }
        }
        
        public string PpbId {
            get
            {
                return Entity == null ? null : Entity.PpbId;
            }
            set
            {
                if(Entity != null) {
                    OnPpbIdChanging(ref value);

                    if(!Object.Equals(Entity.PpbId, value)) {
                        Entity.PpbId = value;
                        AddConditionalIsDirty();
                        OnPpbIdChanged();
                    }

                    RaisePropertyChanged(() => PpbId);
                }
            }
        }
        
        public string ActivityTypeName {
            get
            {
                return Entity == null ? null : Entity.ActivityTypeName;
            }
            set
            {
                if(Entity != null) {
                    OnActivityTypeNameChanging(ref value);

                    if(!Object.Equals(Entity.ActivityTypeName, value)) {
                        Entity.ActivityTypeName = value;
                        AddConditionalIsDirty();
                        OnActivityTypeNameChanged();
                    }

                    RaisePropertyChanged(() => ActivityTypeName);
                }
            }
        }
        
        public string ActivityTypeNameId {
            get
            {
                return Entity == null ? null : Entity.ActivityTypeNameId;
            }
            set
            {
                if(Entity != null) {
                    OnActivityTypeNameIdChanging(ref value);

                    if(!Object.Equals(Entity.ActivityTypeNameId, value)) {
                        Entity.ActivityTypeNameId = value;
                        AddConditionalIsDirty();
                        OnActivityTypeNameIdChanged();
                    }

                    RaisePropertyChanged(() => ActivityTypeNameId);
                }
            }
        }
        
        public string ActivityTypeNameType {
            get
            {
                return Entity == null ? null : Entity.ActivityTypeNameType;
            }
            set
            {
                if(Entity != null) {
                    OnActivityTypeNameTypeChanging(ref value);

                    if(!Object.Equals(Entity.ActivityTypeNameType, value)) {
                        Entity.ActivityTypeNameType = value;
                        AddConditionalIsDirty();
                        OnActivityTypeNameTypeChanged();
                    }

                    RaisePropertyChanged(() => ActivityTypeNameType);
                }
            }
        }
        
        public string BreakInPassageTypeId {
            get
            {
                return Entity == null ? null : Entity.BreakInPassageTypeId;
            }
            set
            {
                if(Entity != null) {
                    OnBreakInPassageTypeIdChanging(ref value);

                    if(!Object.Equals(Entity.BreakInPassageTypeId, value)) {
                        Entity.BreakInPassageTypeId = value;
                        AddConditionalIsDirty();
                        OnBreakInPassageTypeIdChanged();
                    }

                    RaisePropertyChanged(() => BreakInPassageTypeId);
                }
            }
        }
        
        public string BreakInPassageType {
            get
            {
                return Entity == null ? null : Entity.BreakInPassageType;
            }
            set
            {
                if(Entity != null) {
                    OnBreakInPassageTypeChanging(ref value);

                    if(!Object.Equals(Entity.BreakInPassageType, value)) {
                        Entity.BreakInPassageType = value;
                        AddConditionalIsDirty();
                        OnBreakInPassageTypeChanged();
                    }

                    RaisePropertyChanged(() => BreakInPassageType);
                }
            }
        }
        
        /// <summary>
        /// The fully qualified type name keeps the contract type distinct from this property, which
        /// has the same name as the alias.
        /// </summary>
        public EvraTo.Contracts.Custom.Common.LinkedDefectWorkOrderDetail LinkedDefectWorkOrderDetail {
            get
            {
                return Entity == null ? null : Entity.LinkedDefectWorkOrderDetail;
            }
            set
            {
                if(Entity != null) {
                    OnLinkedDefectWorkOrderDetailChanging(ref value);

                    // LinkedDefectDetail and HasDefectLinked are built from this value only in
                    // OnInitialised, so replacing it through this setter leaves both as they were.
                    if(!Object.Equals(Entity.LinkedDefectWorkOrderDetail, value)) {
                        Entity.LinkedDefectWorkOrderDetail = value;
                        AddConditionalIsDirty();
                        OnLinkedDefectWorkOrderDetailChanged();
                    }

                    RaisePropertyChanged(() => LinkedDefectWorkOrderDetail);
                }
            }
        }
        
        /// <summary>
        /// IsDeleted and the other wrapper-only properties use the MvvmLight Set helper, which
        /// stores the value and raises notification only when it differs from the current field.
        /// </summary>
        public bool IsDeleted {
            get
            {
                return _isDeleted;
            }
            set
            {
                Set(() => IsDeleted, ref _isDeleted, value);
            }
        }
        public bool ShowUnlinkButton {
            get
            {
                return _showUnlinkButton;
            }
            set
            {
                Set(() => ShowUnlinkButton, ref _showUnlinkButton, value);
            }
        }
        public bool ShowLinkTypeTag{
            get
            {
                return _showLinkTypeTag;
            }
            set
            {
                Set(() => ShowLinkTypeTag, ref _showLinkTypeTag, value);
            }
        }
        public bool IsFinalDelete {
            get
            {
                return _isFinalDelete;
            }
            set
            {
                Set(() => IsFinalDelete, ref _isFinalDelete, value);
            }
        }       
        public string TagText {
            get
            {
                return _tagText;
            }
            set
            {
                Set(() => TagText, ref _tagText, value);
            }
        }

        /// <summary>
        /// Set by OnInitialised when a linked defect exists; replacing it also notifies bindings.
        /// </summary>
        public LinkedDefectWorkOrderDetailViewModel LinkedDefectDetail
        {
            get
            {
                return _linkedDefectDetail;
            }
            set
            {
                Set(() => LinkedDefectDetail, ref _linkedDefectDetail, value);
            }
        }

        /// <summary>
        /// The setter stores the collection only on the wrapper; it does not write
        /// Entity.Attributes.
        /// </summary>
        public SpecialisedObservableCollection<POSSeaBreakAttributeData> BreakInPassageAttributes {
            get
            {
                return _breakInPassageAttributes;
            }
            set
            {
                Set(() => BreakInPassageAttributes, ref _breakInPassageAttributes, value);
            }
        }

        /// <summary>
        /// Has no setter, so OnInitialised raises notification for it explicitly after writing the
        /// field.
        /// </summary>
        public bool HasComponentLinked
        {
            get
            {
                return _hasComponentLinked;
            }
        }

        public bool HasDefectLinked
        {
            get
            {
                return _hasDefectLinked;
            }
        }

        private RelayCommand _delayDateClickCommand;
        /// <summary>
        /// Created on first read and cached. After Cleanup clears the field, the next read creates
        /// a fresh command.
        /// </summary>
        public RelayCommand DelayDateClickCommand
        {
            get
            {
                return _delayDateClickCommand ?? (_delayDateClickCommand = new RelayCommand(NavigateToDelayData));
            }
        }
        #endregion

        /// <summary>
        /// Chains to the three-argument constructor with isStartMarkingDirty set to true.
        /// </summary>
        public PortcallHeaderDetailResponseViewModel(PortcallHeaderDetailResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity. OnInitialised runs after the base constructor, so Entity is
        /// already set when the link flags are derived.
        /// </summary>
        public PortcallHeaderDetailResponseViewModel(PortcallHeaderDetailResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps a port call whose voyage navigation parameter is already known, so its links open
        /// with <paramref name="voyageListParameter"/>.
        /// </summary>
        public PortcallHeaderDetailResponseViewModel(PortcallHeaderDetailResponse entity, INavigationContext context, VoyageListParameter voyageListParameter) : this(entity, context, true)
        {
            // Assigned after the chained constructor has already run OnInitialised. The field is
            // read only when the delay command executes, so NavigateToDelayData uses this
            // parameter instead of building its own.
            _param = voyageListParameter;
        }

        /// <summary>
        /// Creates a wrapper over a new, empty entity. OnCreated runs before OnInitialised, so
        /// anything it puts on the entity is seen when the flags are derived. Unless a linked
        /// defect, attributes or a component id are set by then, both link flags come out false.
        /// </summary>
        public PortcallHeaderDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PortcallHeaderDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        #region Actual Adaptive Code
        /// <summary>
        /// Called from the constructors. The values it derives are not recomputed when the
        /// underlying properties change later.
        /// </summary>
        private void OnInitialised()
        {
            if (LinkedDefectWorkOrderDetail != null)
            {
                // Wraps the same contract object in a child view model that shares this wrapper's
                // navigation context.
                LinkedDefectDetail = new LinkedDefectWorkOrderDetailViewModel(LinkedDefectWorkOrderDetail, NavigationContext);
                LinkedDefectDetail.VesselId = VesId; //Need to assign the Vessel For Drill down gradeview query
                _hasDefectLinked = true;
            }
            else
            {
                _hasDefectLinked = false;
            }

            // HasDefectLinked has no setter, so the change must be announced by hand after the
            // field is written.
            RaisePropertyChanged(() => HasDefectLinked);

            // When there are no attributes, the null and Any checks leave BreakInPassageAttributes
            // untouched, which is null on a new wrapper. Bindings must therefore cope with a null
            // collection rather than an empty one.
            if(Entity != null && Entity.Attributes != null && Entity.Attributes.Any())
            {
                // Built from the entity's attribute sequence together with the navigation context
                // from the base class.
                BreakInPassageAttributes = new SpecialisedObservableCollection<POSSeaBreakAttributeData>(base.NavigationContext, Entity.Attributes);
            }

            // A component id that is null, empty or only whitespace counts as no link; for example
            // "  " gives false.
            _hasComponentLinked = !string.IsNullOrWhiteSpace(ComponentId);
            RaisePropertyChanged(() => HasComponentLinked);
        }

        /// <summary>
        /// Opens the port event view named by EventViewName, passing a voyage parameter in view
        /// mode unless one was supplied.
        /// </summary>
        private void NavigateToDelayData()
        {
            if (!string.IsNullOrWhiteSpace(EventViewName))
            {
                // The parameter is built only once. The ids are copied at the first navigation and
                // later navigations reuse this object, so ids changed after that point are not
                // picked up until Cleanup clears it.
                if (_param == null)
                {
                    // IsViewMode is always true for a parameter built here; a parameter passed to
                    // the constructor is used exactly as given.
                    _param = new VoyageListParameter()
                    {
                        PsfId = this.PsfId,
                        VesselId = this.VesId,
                        PosId = this.PosId,
                        EventViewName = EventViewName,
                        EventName = EventName,
                        PpfId = this.PpfId,
                        IsViewMode = true
                    };
                }
                // Navigation goes through the shared module navigation service with this wrapper's
                // navigation context.
                VMService.ModuleNavigationService.VoyageReporting.NavigateToPortEventView(NavigationContext, EventViewName, _param);
            }
        }
        #endregion

        /// <summary>
        /// Created on first read and cached in the field declared just below.
        /// </summary>
        public RelayCommand NavigateToViewComponentCommand
        {
            get
            {
                return _navigateToViewComponentCommand ?? (_navigateToViewComponentCommand = new RelayCommand(NavigateToViewComponent));
            }
        }

        #region Actual Adaptive Code
        private RelayCommand _navigateToViewComponentCommand;
        /// <summary>
        /// Opens the planned-maintenance component editor for this record's component. The vessel
        /// is passed as a UserMenuItem whose Identifier is VesId, and ID, PgrId and ComponentId
        /// identify the record. The remaining literal arguments are the same on every call.
        /// </summary>
        private void NavigateToViewComponent()
        {
            var currentShip = new UserMenuItem();
            currentShip.Identifier = VesId;
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, PgrId, ComponentId, null, currentShip, null, true, false,false , null, false);
        }
        #endregion

        /// <summary>
        /// Releases the cached delay command and navigation parameter, then runs the base cleanup.
        /// A later read of DelayDateClickCommand or a later delay navigation recreates them.
        /// </summary>
        public override void Cleanup()
        {
            if (_delayDateClickCommand != null)
            {
                _delayDateClickCommand = null;
            }
            if(_param!=null)
            {
                _param = null;
            }

            base.Cleanup();
        }

        #endregion
        /// <summary>
        /// Optional hooks for each entity-backed property. Changing receives the incoming value by
        /// ref before the comparison, and Changed runs only after a real change has been written
        /// and marked dirty. A hook with no implementing declaration is removed from the setters
        /// together with its call.
        /// </summary>
        partial void OnEventNameChanging(ref string value);
        partial void OnEventNameChanged();
        partial void OnStartDateChanging(ref DateTime value);
        partial void OnStartDateChanged();
        partial void OnEndDateChanging(ref DateTime value);
        partial void OnEndDateChanged();
        partial void OnOffHireTypeChanging(ref string value);
        partial void OnOffHireTypeChanged();
        partial void OnDelayHrsChanging(ref decimal value);
        partial void OnDelayHrsChanged();
        partial void OnEventViewNameChanging(ref string value);
        partial void OnEventViewNameChanged();
        partial void OnOffHireTypeIdChanging(ref string value);
        partial void OnOffHireTypeIdChanged();
        partial void OnVmaIdChanging(ref string value);
        partial void OnVmaIdChanged();
        partial void OnWorkOrderIdChanging(ref string value);
        partial void OnWorkOrderIdChanged();
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnPosIdChanging(ref string value);
        partial void OnPosIdChanged();
        partial void OnPsfIdChanging(ref string value);
        partial void OnPsfIdChanged();
        partial void OnDistanceChanging(ref decimal value);
        partial void OnDistanceChanged();
        partial void OnComponentIdChanging(ref string value);
        partial void OnComponentIdChanged();
        partial void OnPgrIdChanging(ref string value);
        partial void OnPgrIdChanged();
        partial void OnComponentNameChanging(ref string value);
        partial void OnComponentNameChanged();
        partial void OnPpfIdChanging(ref string value);
        partial void OnPpfIdChanged();
        partial void OnPpbIdChanging(ref string value);
        partial void OnPpbIdChanged();
        partial void OnActivityTypeNameChanging(ref string value);
        partial void OnActivityTypeNameChanged();
        partial void OnActivityTypeNameIdChanging(ref string value);
        partial void OnActivityTypeNameIdChanged();
        partial void OnActivityTypeNameTypeChanging(ref string value);
        partial void OnActivityTypeNameTypeChanged();
        partial void OnBreakInPassageTypeIdChanging(ref string value);
        partial void OnBreakInPassageTypeIdChanged();
        partial void OnBreakInPassageTypeChanging(ref string value);
        partial void OnBreakInPassageTypeChanged();
        partial void OnLinkedDefectWorkOrderDetailChanging(ref EvraTo.Contracts.Custom.Common.LinkedDefectWorkOrderDetail value);
        partial void OnLinkedDefectWorkOrderDetailChanged();

        /// <summary>
        /// Creates a wrapper over a new, empty entity with isStartMarkingDirty set to true.
        /// </summary>
        public PortcallHeaderDetailResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }
    }
}
