/*
 * Drives the details tab for adding or editing a hotel defect work order. The user picks values in
 * a cascade: cabin, then area (section), then component, then defect type. Each pick loads the
 * next list from the data services and writes its ids into the shared work order object. The
 * _isInitialised flag is true while OnInitialised restores the lookups and any saved selections,
 * and the selection setters skip their cascades during that time. Outside it, choosing a priority
 * recomputes the due date, and choosing a defect type looks up a department to assign
 * automatically. Changing the department clears the chosen crew member. Validate combines the
 * attachment items, the shared object and the base property rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.HDM;
using EvraTo.Framework.Common.Model.VesselHDM;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Vessel;
using static EvraTo.Framework.HotelDefectManager.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddHotelDefect
{
    /// <summary>
    /// Tab item for the DETAILS tab of a work order. Nearly all user choices are copied straight
    /// into SharedObject, so every tab holding that same object sees them at once.
    /// </summary>
    public class AddEditHotelDefectDetailsTabViewModel : TabItemViewModel<HotelDefectWorkOrderViewModel>
    {
        #region Private Variables
        /// <summary>
        /// Department id returned by the last auto-assign lookup. GetDepartmentLookupById reads it
        /// later, including when the confirmation dialog closes, so it must stay set until that
        /// dialog is answered.
        /// </summary>
        private string _defaultDeptId;
        /// <summary>
        /// True only while OnInitialised is restoring state. The constructor's fire-and-forget call
        /// sets it, and it goes back to false only when SharedObject is not null. While it is true,
        /// the cascades in the selection setters do not run.
        /// </summary>
        private bool _isInitialised;
        /// <summary>
        /// Vessel id taken from the shared object in the constructor and sent in every lookup
        /// request.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Component id taken from the hierarchy node with Index 1. Used only to preselect a
        /// component for a new defect.
        /// </summary>
        private string _componentId;
        /// <summary>
        /// Cabin component id taken from the hierarchy. Used only to preselect a cabin for a new
        /// defect.
        /// </summary>
        private string _parentComponentId;
        /// <summary>
        /// Area (PgrId) taken from the first hierarchy node that has a name but no PtrId. Used only
        /// to preselect an area for a new defect.
        /// </summary>
        private string _systemAreaId;
        /// <summary>
        /// Last hierarchy element passed in. In edit mode it supplies a fallback component entry
        /// when the saved component is not in the loaded list.
        /// </summary>
        private ComponentHierarchyResponse _componentHierarchyLastElement;
        #endregion

        #region Events
        /// <summary>
        /// Invoked through RaiseExternalChanges whenever the attachment collection changes. Cleanup
        /// sets it to null.
        /// </summary>
        public Action ExternalChanges;
        #endregion

        #region Public Objects

        /// <summary>
        /// Looked up from the module service on every read, so a change in rights shows up the next
        /// time the binding re-reads the value.
        /// </summary>
        public bool HasApprovalRequiredRights
        {
            get
            {
                return this.VMService.ModuleService.GetSecurityKey("HotelDefectManager", "8F82884C-AEF8-47BE-A56F-C286EFB64E64").Permission;
            }
        }

        #region DepartmentList
        /// <summary>
        /// Field for DepartmentList
        /// </summary>
        private List<Lookup> _departmentList;

        /// <summary>
        /// Property for DepartmentList
        /// </summary>
        public List<Lookup> DepartmentList
        {
            get
            {
                return _departmentList;
            }
            set
            {
                Set(() => DepartmentList, ref _departmentList, value);
            }
        }
        #endregion

        #region SelectedDepartment
        /// <summary>
        /// Field for SelectedDepartment
        /// </summary>
        private Lookup _selectedDepartment;

        /// <summary>
        /// Property for SelectedDepartment
        /// </summary>
        public Lookup SelectedDepartment
        {
            get
            {
                return _selectedDepartment;
            }
            set
            {
                // Set returns true only when the value actually differs. Assigning the same
                // department again therefore does not clear the crew member.
                if (Set(() => SelectedDepartment, ref _selectedDepartment, value))
                {
                    OnSelectedDepartmentChanged();
                }
            }
        }
        #endregion

        #region SectionList
        /// <summary>
        /// Field for SectionList
        /// </summary>
        private List<Lookup> _sectionList;

        /// <summary>
        /// Property for SectionList
        /// </summary>
        public List<Lookup> SectionList
        {
            get
            {
                return _sectionList;
            }
            set
            {
                Set(() => SectionList, ref _sectionList, value);
            }
        }
        #endregion

        #region CabinLookup
        /// <summary>
        /// Field for CabinLookup
        /// </summary>
        private List<HDMComponentDetailResponseViewModel> _cabinLookup;

        /// <summary>
        /// Property for CabinLookup
        /// </summary>
        public List<HDMComponentDetailResponseViewModel> CabinLookup
        {
            get
            {
                return _cabinLookup;
            }
            set
            {
                Set(() => CabinLookup, ref _cabinLookup, value);
            }
        }
        #endregion

        #region SelectedSection
        /// <summary>
        /// Field for SelectedSection
        /// </summary>
        private Lookup _selectedSection;

        /// <summary>
        /// Property for SelectedSection
        /// </summary>
        public Lookup SelectedSection
        {
            get
            {
                return _selectedSection;
            }
            set
            {
                if (Set(() => SelectedSection, ref _selectedSection, value))
                {
                    // During a user change, picking a non-blank area stores it as PgrId, clears
                    // the component and reloads the components for this cabin and area.
                    if (!_isInitialised && SelectedSection != null && !string.IsNullOrWhiteSpace(SelectedSection.Identifier))
                    {
                        SharedObject.PgrId = SelectedSection.Identifier;
                        SelectedComponent = null;
                        // The task is not awaited, so the setter returns before ComponentList is
                        // filled.
                        var task = GetComponents();
                    }
                    else if (!_isInitialised)
                    {
                        // Clearing the area clears PgrId and empties the components. CleanupItems
                        // runs before Clear so the item view models are released. Setting
                        // SelectedComponent to null then runs the component cascade, which clears
                        // the defect type.
                        SharedObject.PgrId = null;
                        if (ComponentList != null && ComponentList.Any())
                        {
                            ComponentList.CleanupItems();
                            ComponentList.Clear();
                        }
                        SelectedComponent = null;
                    }
                }
            }
        }
        #endregion

        #region SelectedCabin
        /// <summary>
        /// Field for SelectedCabin
        /// </summary>
        private HDMComponentDetailResponseViewModel _selectedCabin;

        /// <summary>
        /// Property for SelectedCabin
        /// </summary>
        public HDMComponentDetailResponseViewModel SelectedCabin
        {
            get
            {
                return _selectedCabin;
            }
            set
            {
                if (Set(() => SelectedCabin, ref _selectedCabin, value))
                {
                    // Picking a cabin stores it as ParentComponentId, clears the area and reloads
                    // the areas. Clearing the area then cascades down to the component and the
                    // defect type.
                    if (!_isInitialised && SelectedCabin != null && !string.IsNullOrWhiteSpace(SelectedCabin.ComponentId))
                    {
                        SharedObject.ParentComponentId = SelectedCabin.ComponentId;
                        SelectedSection = null;
                        // Not awaited, so SectionList is null until GetSectionList finishes.
                        var task = GetSectionList();
                    }
                    else if (!_isInitialised)
                    {
                        SharedObject.ParentComponentId = null;
                        // SectionList is set to null rather than left empty. GetSectionList does
                        // the same when a cabin has no areas, so bindings see one state for "no
                        // areas".
                        if (SectionList != null)
                        {
                            SectionList.Clear();
                            SectionList = null;
                        }
                        SelectedSection = null;
                    }
                }
            }
        }
        #endregion

        #region ComponentList
        /// <summary>
        /// Field for ComponentList
        /// </summary>
        private SpecialisedObservableCollection<HotelDefectComponentDetailResponseViewModel> _componentList;

        /// <summary>
        /// Property for ComponentList
        /// </summary>
        public SpecialisedObservableCollection<HotelDefectComponentDetailResponseViewModel> ComponentList
        {
            get
            {
                return _componentList;
            }
            set
            {
                Set(() => ComponentList, ref _componentList, value);
            }
        }
        #endregion

        #region SelectedComponent
        /// <summary>
        /// Field for SelectedComponent
        /// </summary>
        private HotelDefectComponentDetailResponseViewModel _selectedComponent;

        /// <summary>
        /// Property for SelectedComponent
        /// </summary>
        public HotelDefectComponentDetailResponseViewModel SelectedComponent
        {
            get
            {
                return _selectedComponent;
            }
            set
            {
                if (Set(() => SelectedComponent, ref _selectedComponent, value))
                {
                    // Choosing a component stores its id and its linked PMS component id, then
                    // loads the defect types mapped to that component.
                    if (!_isInitialised && SelectedComponent != null)
                    {
                        SharedObject.PtrId = SelectedComponent.ComponentId;
                        SharedObject.PmsPtrId = SelectedComponent.LinkedPMSComponentId;
                        // A technical defect flag survives only if the component is linked to a
                        // PMS component. For example, a flag of true with an empty
                        // LinkedPMSComponentId becomes false. A flag of false stays false either
                        // way.
                        SharedObject.IsTechicalDefect = !string.IsNullOrWhiteSpace(SelectedComponent.LinkedPMSComponentId) && SharedObject.IsTechicalDefect;

                        var task = GetDefectTypeListAsync();
                    }
                    else if (!_isInitialised)
                    {
                        // Clearing the component resets the PMS link, the technical flag, the
                        // defect type list, the selected defect type and DefectTypeId. This way no
                        // defect type stays attached to a missing component.
                        SharedObject.PtrId = null;
                        SharedObject.PmsPtrId = null;
                        SharedObject.IsTechicalDefect = false;
                        if (HotelDefectTypeList != null)
                        {
                            HotelDefectTypeList.Clear();
                            HotelDefectTypeList = null;
                        }
                        SelectedHotelDefectType = null;
                        SharedObject.DefectTypeId = null;
                    }
                }
            }
        }
        #endregion

        #region HotelDefectTypeList
        /// <summary>
        /// Field for HotelDefectTypeList
        /// </summary>
        private List<MapDefectTypeToComponent> _hotelDefectTypeList;

        /// <summary>
        /// Property for HotelDefectTypeList
        /// </summary>
        public List<MapDefectTypeToComponent> HotelDefectTypeList
        {
            get
            {
                return _hotelDefectTypeList;
            }
            set
            {
                Set(() => HotelDefectTypeList, ref _hotelDefectTypeList, value);
            }
        }
        #endregion

        #region SelectedHotelDefectType
        /// <summary>
        /// Field for SelectedHotelDefectType
        /// </summary>
        private MapDefectTypeToComponent _selectedHotelDefectType;

        /// <summary>
        /// Property for SelectedHotelDefectType
        /// </summary>
        public MapDefectTypeToComponent SelectedHotelDefectType
        {
            get
            {
                return _selectedHotelDefectType;
            }
            set
            {
                if (Set(() => SelectedHotelDefectType, ref _selectedHotelDefectType, value))
                {
                    OnSelectedHotelDefectTypeChanged();
                }
            }
        }
        #endregion

        #region CrewLookup
        /// <summary>
        /// Field for CrewLookup
        /// </summary>
        private HDMCrewLookupControlViewModel _crewLookup;

        /// <summary>
        /// Property for CrewLookup
        /// </summary>
        public HDMCrewLookupControlViewModel CrewLookup
        {
            get
            {
                return _crewLookup;
            }
            set
            {
                Set(() => CrewLookup, ref _crewLookup, value);
            }
        }
        #endregion

        #region HotelDefectPriorityList
        /// <summary>
        /// Field for HotelDefectPriorityList
        /// </summary>
        private List<HotelDefectAttributeDetail> _hotelDefectPriorityList;

        /// <summary>
        /// Property for HotelDefectPriorityList
        /// </summary>
        public List<HotelDefectAttributeDetail> HotelDefectPriorityList
        {
            get
            {
                return _hotelDefectPriorityList;
            }
            set
            {
                Set(() => HotelDefectPriorityList, ref _hotelDefectPriorityList, value);
            }
        }
        #endregion

        #region SelectedHotelDefectPriority
        /// <summary>
        /// Field for SelectedHotelDefectPriority
        /// </summary>
        private HotelDefectAttributeDetail _selectedHotelDefectPriority;

        /// <summary>
        /// Property for SelectedHotelDefectPriority
        /// </summary>
        public HotelDefectAttributeDetail SelectedHotelDefectPriority
        {
            get
            {
                return _selectedHotelDefectPriority;
            }
            set
            {
                if (Set(() => SelectedHotelDefectPriority, ref _selectedHotelDefectPriority, value))
                {
                    // User changes recompute the due date from the new priority. While restoring
                    // state, the stored due date is left as it is.
                    SetDueDate(!_isInitialised);
                }
            }
        }
        #endregion

        #region SharedObject
        /// <summary>
        /// Field for SharedObject
        /// </summary>
        private HotelDefectWorkOrderViewModel _sharedObject;

        /// <summary>
        /// Property for SharedObject
        /// </summary>
        public HotelDefectWorkOrderViewModel SharedObject
        {
            get
            {
                return _sharedObject;
            }
            set
            {

                Set(() => SharedObject, ref _sharedObject, value);

            }
        }
        #endregion

        #region Files

        /// <summary>
        /// Property for files
        /// </summary>
        private DocumentDetailCollectionViewModel _items;
        /// <summary>
        /// Attachment list for the work order. InitialiseFileAttachments creates it only once, and
        /// Cleanup releases it.
        /// </summary>
        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        #endregion

        #region Control-Flow

        /// <summary>
        /// Property for IsViewMode
        /// </summary>
        private bool _isViewMode;
        /// <summary>
        /// Taken straight from the constructor argument. This class does not change it afterwards.
        /// </summary>
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }

        /// <summary>
        /// Property for IsEditMode
        /// </summary>
        private bool _isEditMode;
        /// <summary>
        /// True when the shared object already has an HdwId, meaning an existing work order.
        /// CreateValidations reads it to decide whether the required-field rules apply.
        /// </summary>
        public bool IsEditMode
        {
            get { return _isEditMode; }
            set { Set(() => IsEditMode, ref _isEditMode, value); }
        }

        #endregion
        #endregion


        #region Constructors/Finaliser

        /// <summary>
        /// The order of steps matters here. ExtractHierarchy fills the ids that SetAddCabinDetails
        /// needs. SharedObject must be set before IsEditMode is worked out, and IsEditMode before
        /// CreateValidations. OnInitialised is started but not awaited, so the constructor returns
        /// while the lookups are still loading.
        /// </summary>
        public AddEditHotelDefectDetailsTabViewModel(INavigationContext navigationContext, HotelDefectWorkOrderViewModel sharedObject, List<ComponentHierarchyResponse> hierarchy, bool isViewMode, ComponentHierarchyResponse componentHierarchyLastElement)
            : base(navigationContext, "DETAILS", true, false)
        {

            ExtractHierarchy(hierarchy);
            // ComponentList is created here, before any loading, so later code can call AddRange,
            // FirstOrDefault or Add on it without null checks.
            ComponentList = new SpecialisedObservableCollection<HotelDefectComponentDetailResponseViewModel>(NavigationContext);

            if (sharedObject != null)
            {
                SharedObject = sharedObject;
                _vesselId = sharedObject.VesId;
            }
            _componentHierarchyLastElement = componentHierarchyLastElement;
            IsViewMode = isViewMode;
            IsEditMode = SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.HdwId);
            CreateValidations();
            // The returned task is discarded. Any lookups that are not finished stay in progress
            // after construction.
            OnInitialised();

           

        }

        /// <summary>
        /// Same as the main constructor but also sets the tab title. The title is assigned after
        /// the base constructor has run with "DETAILS".
        /// </summary>
        public AddEditHotelDefectDetailsTabViewModel(INavigationContext navigationContext, HotelDefectWorkOrderViewModel sharedObject, List<ComponentHierarchyResponse> hierarchy, bool isViewMode, ComponentHierarchyResponse componentHierarchyLastElement, string title)
            :this(navigationContext, sharedObject, hierarchy, isViewMode, componentHierarchyLastElement)
        {
            Title = title;

        }

        /// <summary>
        /// This constructor is used for design time context only
        /// </summary>
        public AddEditHotelDefectDetailsTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "DETAILS", true)
        {
            // Fills the view model with sample data for the designer only. Nothing is loaded from
            // services.
            if (IsInDesignMode)
            {
                var navigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                // Set Shared Object
                SharedObject = new HotelDefectWorkOrderViewModel(navigationContext);
                SharedObject.DefectTitle = "A/C is not working properly";
                SharedObject.ReportedDate = DateTime.Now;
                SharedObject.DefectDescription = "Hotel defect manger description";             
                
                HotelDefectTypeList = new List<MapDefectTypeToComponent>();

                //Priority Lookup
                HotelDefectPriorityList = new List<HotelDefectAttributeDetail>();
                SelectedHotelDefectPriority = HotelDefectPriorityList.FirstOrDefault();

                Items = new DocumentDetailCollectionViewModel();
            }
        }

        #endregion
       
        #region Public Methods

        /// <summary>
        /// Every attachment item is validated. item.Validate() is written before &amp;&amp; isValid
        /// so each item's Validate still runs after an earlier item fails, letting each one show
        /// its own errors. A null SharedObject counts as valid. IsTabValid leaves out the base
        /// property rules, but the returned value includes them.
        /// </summary>
        public override bool Validate()
        {
            var isValid = true;
            if (Items != null && Items.Any())
                Items.ToList().ForEach(item => isValid = item.Validate() && isValid);

            IsTabValid = (SharedObject == null || SharedObject.Validate()) && isValid;
           
            return base.Validate() && IsTabValid;
        }
       
        #endregion

        #region Private Methods
        //Due date calculation
        private void SetDueDate(bool canChangeDueDate)
        {
            // Does nothing unless recalculation is allowed and a priority whose AttributeDetail is
            // not blank is selected. AttributeDetail holds a number of days as text.
            if (canChangeDueDate && SharedObject != null && SelectedHotelDefectPriority != null && !string.IsNullOrWhiteSpace(SelectedHotelDefectPriority.AttributeDetail))
            {
                int dueDays;
                // For example, "3" gives DateTime.Now plus 3 days, including the current time of
                // day. Text that is not a number leaves DueDate unchanged.
                if (int.TryParse(SelectedHotelDefectPriority.AttributeDetail, out dueDays))
                {
                    var dueDate = DateTime.Now.AddDays(dueDays);
                    SharedObject.DueDate = dueDate;
                }
            }
        }

        /// <summary>
        /// Reads the preselection ids from the hierarchy. A null or empty list leaves all three ids
        /// null.
        /// </summary>
        private void ExtractHierarchy(List<ComponentHierarchyResponse> hierarchy)
        {
            if (hierarchy != null && hierarchy.Any())
            {
                if (hierarchy.Count() != 1)
                {
                    // With several nodes, the node with Index 1 gives the component, the first
                    // other node that has a PtrId gives the cabin, and the first node with a name
                    // but no PtrId gives the area's PgrId. For example, [Index 1 PtrId A, Index 2
                    // PtrId B, a node with no PtrId but Name and PgrId G] gives component A, cabin
                    // B and area G.
                    _componentId = hierarchy.FirstOrDefault(node => node.Index == 1)?.PtrId;
                    _parentComponentId = hierarchy.FirstOrDefault(node => node.Index != 1 && !string.IsNullOrWhiteSpace(node.PtrId))?.PtrId;
                    _systemAreaId = hierarchy.Where(node => string.IsNullOrWhiteSpace(node.PtrId) && !string.IsNullOrWhiteSpace(node.Name)).FirstOrDefault()?.PgrId;
                }
                else
                {
                    // With a single node only the cabin can be taken. No cabin is taken if that
                    // node has no PtrId.
                    _parentComponentId = hierarchy.Where(node => !string.IsNullOrWhiteSpace(node.PtrId)).FirstOrDefault()?.PtrId;
                }
            }
        }

        /// <summary>
        /// Required-field rules are added only for new defects. In edit mode, blank cabin, area,
        /// component or defect type selections are not reported by these rules.
        /// </summary>
        private void CreateValidations()
        {
            if (!IsEditMode)
            {
                AddPropertyValidation(() => SelectedCabin, () => SelectedCabin == null ? "Cabin cannot be blank. " : string.Empty);
                AddPropertyValidation(() => SelectedSection, () => SelectedSection == null ? "Area cannot be blank. " : string.Empty);
                AddPropertyValidation(() => SelectedComponent, () => SelectedComponent == null ? "Component cannot be blank. " : string.Empty);
                AddPropertyValidation(() => SelectedHotelDefectType, () => SelectedHotelDefectType == null ? "Defect type cannot be blank." : string.Empty);
            }

        }

        /// <summary>
        /// Clears the existing list in place first, so the bound list empties before the request
        /// runs. Nothing is requested without a selected component. If the request is cancelled,
        /// the list stays cleared.
        /// </summary>
        private async Task GetDefectTypeListAsync()
        {
            if (HotelDefectTypeList != null && HotelDefectTypeList.Any())
            {
                HotelDefectTypeList.Clear();
            }

            if (SelectedComponent != null)
            {
                AddIsBusy();

                try
                {
                    IVesselHDMServiceCoreAPI vesselHdmService = VMService.DataService.VesselHDMService;
                    GetMappedComponentDefectTypeRequest request = new GetMappedComponentDefectTypeRequest
                    {
                        VesselId = _vesselId,
                        PtrId = SelectedComponent.ComponentId
                    };
                    // The service result replaces the list, so HotelDefectTypeList may end up null
                    // or empty if the service returns nothing.
                    HotelDefectTypeList = await vesselHdmService.GetMappedComponentDefectType(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Always empties the current components first. New components are loaded only when both a
        /// cabin and an area are selected, so the request has its cabin and section ids.
        /// </summary>
        private async Task GetComponents()
        {
            if (ComponentList != null && ComponentList.Any())
            {
                ComponentList.CleanupItems();
                ComponentList.Clear();
            }

            if (SelectedCabin != null && SelectedSection != null)
            {
                List<HotelDefectComponentDetailResponse> componentList = null;
                AddIsBusy();
                try
                {
                    var request = new HotelDefectComponentDetailRequest()
                    {
                        CabinId = SelectedCabin.ComponentId,
                        SectionId = SelectedSection.Identifier,
                        VesselId = _vesselId
                    };
                    // The current cancellation token is released before a token is taken for this
                    // request.
                    ReleaseCurrentCancelationToken();
                    componentList = await VMService.DataService.SSMarineAPI.GetComponentsBySection(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (componentList != null && componentList.Any())
                {
                    // Wraps each response in a view model. The existing collection instance is
                    // kept, so bindings to it stay valid.
                    ComponentList.AddRange(componentList.Select(x => new HotelDefectComponentDetailResponseViewModel(x, NavigationContext)));
                }
                else
                {
                    // When nothing is returned, including after a cancelled request, a new empty
                    // collection replaces the old one.
                    ComponentList = new SpecialisedObservableCollection<HotelDefectComponentDetailResponseViewModel>(NavigationContext);
                }
            }
        }

        /// <summary>
        /// Called from the attachment collection's change event so a listener outside the tab
        /// learns about changes to the attachments.
        /// </summary>
        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        #region Event Handlers
        /// <summary>
        /// During user changes, the defect type id is written to the work order. The description is
        /// filled with the defect type's name unless the type is the "other" type, in which case it
        /// is left empty for the user to fill in.
        /// </summary>
        private void OnSelectedHotelDefectTypeChanged()
        {
            if (!_isInitialised)
            {
                SharedObject.DefectTypeId = SelectedHotelDefectType?.HdaIdDefectType;
                SharedObject.DefectDescription = SelectedHotelDefectType != null && SelectedHotelDefectType.HdaIdDefectType != EnumsHelper.GetKeyValue(HotelDefectOtherType.OtherType) ? SelectedHotelDefectType.DefectType : "";
            }

            // Auto-assignment needs an area. With no defect type or no area, the department is
            // cleared instead, which also clears the crew member.
            if (_selectedHotelDefectType != null && SelectedSection != null && !_isInitialised)
            {
                // The area's LookupCode is sent as the area id and its Identifier as the group id.
                // The task is not awaited.
                Task task = AutoAssignDepartmentAsync(SelectedSection.LookupCode, SelectedSection.Identifier, SelectedHotelDefectType.HdaIdDefectType, _vesselId);
            }
            else if (!_isInitialised)
            {
                SelectedDepartment = null;
            }
        }

        /// <summary>
        /// The crew lookup is filtered by department, so a department change clears any chosen crew
        /// member in both the work order and the lookup, then refilters the lookup.
        /// </summary>
        private void OnSelectedDepartmentChanged()
        {
            if (SharedObject != null)
            {
                SharedObject.DepId = _selectedDepartment?.Identifier;
                SharedObject.CrwId = null;
                SharedObject.CrewFirstName = null;
                SharedObject.CrewSurname = null;
                SharedObject.RnkId = null;
            }

            if (CrewLookup != null)
            {
                CrewLookup.SelectedItem = null;
                CrewLookup.DepartmentId = _selectedDepartment?.Identifier;
            }
        }
        #endregion
        #endregion

        #region Private Loaders

        /// <summary>
        /// Restores the tab. It creates the crew lookup and the attachments first, then loads
        /// priorities, cabins and departments in parallel with one token. Next it selects a
        /// priority and restores the cabin, area and component chain. The cascades are switched
        /// back on only at the very end.
        /// </summary>
        private async Task OnInitialised()
        {
            _isInitialised = true;
            BindLookUps();
            InitialiseFileAttachments();

            CancellationToken token = GetCurrentCancellationToken();
            // The three loads are independent, so they run together. Each one catches its own
            // cancellation, so WhenAll completes even when some are cancelled.
            await Task.WhenAll(new []
            {
                GetAttributeList(token), GetCabinList(token), GetDepartments(token)
            });

            if(SharedObject != null)
            {
                if (HotelDefectPriorityList != null && HotelDefectPriorityList.Any())
                {
                    if (!string.IsNullOrWhiteSpace(SharedObject.HdwId))
                    {
                        // The priority is written to the field with the notification raised by
                        // hand. This shows the saved priority without going through the setter, so
                        // the stored due date is not recomputed.
                        _selectedHotelDefectPriority = HotelDefectPriorityList.FirstOrDefault(x => x.HdaId == SharedObject.DefectPriorityId);
                        RaisePropertyChanged(() => SelectedHotelDefectPriority);
                    }
                    else
                    {
                        // A new defect defaults to the NORMAL priority. SetDueDate is then forced
                        // with true because the setter would skip it while _isInitialised is true.
                        _selectedHotelDefectPriority = HotelDefectPriorityList.FirstOrDefault(x => x.HdaId == EnumsHelper.GetKeyValue(HotelDefectWorkOrderPriority.NORMAL));
                        RaisePropertyChanged(() => SelectedHotelDefectPriority);
                        SetDueDate(true);
                    }
                }

                if (!string.IsNullOrWhiteSpace(SharedObject.HdwId))
                {
                    // An existing work order restores the cabin, area, component and defect type
                    // from its saved ids.
                    await SetCabinDetails(token);
                }
                // New Case
                else
                {
                    // A new work order preselects values from the hierarchy passed to the
                    // constructor.
                    await SetAddCabinDetails();
                }
                // Subscribed only after the restore, so changes to self-assignment clear the crew
                // member only after loading is done.
                SharedObject.OnSelfAssignedChanged += SelfAssignedChanged;
                // Called after all restored values have been written to the shared object.
                SharedObject.SetStartMarkDirty();
                // From here on, the setters run their cascades for user changes.
                _isInitialised = false;
            }
        }

        /// <summary>
        /// Preselection for a new defect. Each level is written to its backing field with a manual
        /// notification to bypass the setter cascades. Each list is awaited before the next
        /// selection is looked up. An area is chosen only if a cabin id exists, and a component
        /// only if an area id also exists.
        /// </summary>
        private async Task SetAddCabinDetails()
        {
            if (!string.IsNullOrWhiteSpace(_parentComponentId))
            {
                // CabinLookup is not null here because GetCabinList always assigns a list, even an
                // empty one, and it finished inside the WhenAll. An unknown cabin id leaves the
                // selection null.
                _selectedCabin = CabinLookup.FirstOrDefault(x => x.ComponentId == _parentComponentId);
                RaisePropertyChanged(() => SelectedCabin);
                if (_selectedCabin != null && _sharedObject != null)
                {
                    _sharedObject.ParentComponentId = _selectedCabin.ComponentId;
                }

                await GetSectionList();
                if (!string.IsNullOrWhiteSpace(_systemAreaId))
                {
                    // SectionList is null when the cabin has no areas, and no area is then
                    // selected.
                    _selectedSection = SectionList?.FirstOrDefault(section => section.Identifier == _systemAreaId);
                    RaisePropertyChanged(() => SelectedSection);
                    if (_selectedSection != null && _sharedObject != null)
                    {
                        SharedObject.PgrId = _selectedSection.Identifier;
                    }

                    // GetComponents loads nothing if the cabin or area was not found, leaving
                    // ComponentList empty.
                    await GetComponents();
                    if (!string.IsNullOrWhiteSpace(_componentId))
                    {
                        // ComponentList is never null here because the constructor creates it and
                        // GetComponents only replaces it with a new collection.
                        _selectedComponent = ComponentList.FirstOrDefault(component => component.ComponentId == _componentId);
                        RaisePropertyChanged(() => SelectedComponent);
                        if (_selectedComponent != null && _sharedObject != null)
                        {
                            SharedObject.PtrId = SelectedComponent.ComponentId;
                        }
                        // Not awaited, so the defect types may still be loading when OnInitialised
                        // finishes and sets _isInitialised back to false.
                        var task = GetDefectTypeListAsync();
                    }
                }
            }
        }

        /// <summary>
        /// Restore for an existing defect. The public setters are used, but _isInitialised is true,
        /// so none of them cascades. Each list is therefore loaded by an explicit await before its
        /// saved value is selected.
        /// </summary>
        private async Task SetCabinDetails(CancellationToken token)
        {
            if (CabinLookup != null && CabinLookup.Any())
            {
                if (!string.IsNullOrWhiteSpace(SharedObject.ParentComponentId))
                {
                    SelectedCabin = CabinLookup.Where(x => x.ComponentId == SharedObject.ParentComponentId).FirstOrDefault();


                    await GetSectionList();
                    if (SectionList != null && SectionList.Any())
                    {
                        // A saved PgrId that is not among the cabin's areas leaves the area null.
                        // GetComponents then loads nothing.
                        SelectedSection = SectionList.Where(x => x.Identifier == SharedObject.PgrId).ToList().FirstOrDefault();

                        await GetComponents();

                        if (ComponentList != null && ComponentList.Any())
                        {
                            if (SharedObject != null)
                            {
                                // The same component id can appear both with and without a PMS
                                // link. The saved PmsPtrId decides which entry matches: a linked
                                // entry with the same PMS id, or otherwise an unlinked one.
                                if (!string.IsNullOrWhiteSpace(SharedObject.PmsPtrId))
                                {
                                    SelectedComponent = ComponentList.Where(x =>
                                    x.ComponentId == SharedObject.PtrId
                                    && x.LinkedPMSComponentId == SharedObject.PmsPtrId).FirstOrDefault();
                                }
                                else
                                {
                                    SelectedComponent = ComponentList.Where(x =>
                                    x.ComponentId == SharedObject.PtrId
                                    && string.IsNullOrWhiteSpace(x.LinkedPMSComponentId)).FirstOrDefault();
                                }

                                // If the saved component is not in the loaded list, an entry built
                                // from the last hierarchy element, with no PMS link, is added and
                                // selected. This keeps the saved component visible.
                                if (!string.IsNullOrWhiteSpace(SharedObject.HdwId) && SelectedComponent == null && ComponentList != null && _componentHierarchyLastElement != null)
                                {
                                    ComponentList.Add(new HotelDefectComponentDetailResponseViewModel(new HotelDefectComponentDetailResponse
                                    {
                                        ComponentId = _componentHierarchyLastElement.PtrId,
                                        ComponentName = _componentHierarchyLastElement.Name
                                    }, NavigationContext));
                                    SelectedComponent = ComponentList.FirstOrDefault(x => x.ComponentId == _componentHierarchyLastElement.PtrId && string.IsNullOrWhiteSpace(x.LinkedPMSComponentId));
                                }
                            }

                            // Awaited here, unlike in the user cascade, so the saved defect type
                            // can be selected from the loaded list.
                            await GetDefectTypeListAsync();
                            if (HotelDefectTypeList != null && HotelDefectTypeList.Any())
                            {
                                // Going through the setter while _isInitialised is true skips the
                                // writes to DefectTypeId and description and the department
                                // auto-assignment.
                                SelectedHotelDefectType = HotelDefectTypeList.Where(x => x.HdaIdDefectType == SharedObject.DefectTypeId).ToList().FirstOrDefault();


                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Always assigns CabinLookup, and uses an empty list when the request is cancelled or
        /// returns nothing. Later code can rely on it not being null.
        /// </summary>
        private async Task GetCabinList(CancellationToken token)
        {
            HDMComponentDetailRequest request = new HDMComponentDetailRequest
            {
                VesselId = _vesselId
            };
            List<HDMComponentDetailResponse> result = null;
            AddIsBusy();

            try
            {
                result = await this.VMService.DataService.VesselHDMService.GetCabins(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                CabinLookup = new List<HDMComponentDetailResponseViewModel>(result.Select(x => new HDMComponentDetailResponseViewModel(x, NavigationContext, false)));
            }
            else
            {
                CabinLookup = new List<HDMComponentDetailResponseViewModel>();
            }
        }

        /// <summary>
        /// Loads only hotel maintenance departments and shows no busy indicator. If the work
        /// order's saved DepId is in the list, it is selected through the field, so the crew reset
        /// in OnSelectedDepartmentChanged does not run.
        /// </summary>
        private async Task GetDepartments(CancellationToken cancelToken)
        {
            List<Lookup> departments = null;
            DepartmentFilter deptFilter = new DepartmentFilter
            {
                IsHotelMaintenance = true
            };
            try
            {
                departments = await VMService.DataService.SSSharedAPI.GetDepartmentList(deptFilter, true, cancelToken);
            }
            catch (OperationCanceledException) { }

            if (departments != null && departments.Any())
            {
                DepartmentList = new List<Lookup>(departments);
                if (_sharedObject != null && !string.IsNullOrWhiteSpace(_sharedObject.DepId) && _departmentList != null &&
                    _departmentList.Any(department => department.Identifier == _sharedObject.DepId))
                {
                    _selectedDepartment = _departmentList.FirstOrDefault(department => department.Identifier == _sharedObject.DepId);
                    RaisePropertyChanged(() => SelectedDepartment);
                }
            }
        }

        /// <summary>
        /// Discards the old areas first. Areas are requested only when a cabin is selected.
        /// </summary>
        private async Task GetSectionList()
        {
            if (SectionList != null)
            {
                SectionList.Clear();
                SectionList = null;
            }

            AddIsBusy();

            List<Lookup> response = null;
            try
            {
                if (_selectedCabin != null)
                {
                    response = await VMService.DataService.VesselHDMService.GetHierarchyByCabinId(new GetHierarchyByCabinIdRequest
                    {
                        VesselId = _vesselId,
                        CabinId = SelectedCabin.ComponentId,
                    }, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                // Areas are sorted by Description for display. An empty or missing response leaves
                // SectionList null.
                SectionList = new List<Lookup>(response.ToList().OrderBy(r => r.Description));
            }
        }

        /// <summary>
        /// Runs when the work order's self-assigned state changes, and clears any chosen crew
        /// member in both the work order and the lookup.
        /// </summary>
        private void SelfAssignedChanged()
        {
            if (SharedObject != null)
            {
                SharedObject.CrwId = null;
                SharedObject.CrewFirstName = null;
                SharedObject.CrewSurname = null;
                SharedObject.RnkId = null;
            }

            if (CrewLookup != null)
            {
                CrewLookup.SelectedItem = null;
            }
        }

        /// <summary>
        /// The crew lookup is created with SelectedCrewChanged as its callback and filtered by
        /// vessel and the saved department.
        /// </summary>
        private void BindLookUps()
        {
            // Lookups
            CrewLookup = new HDMCrewLookupControlViewModel(NavigationContext, SelectedCrewChanged) { VesselId = _vesselId, DepartmentId = _sharedObject?.DepId };

            // For an existing work order with a crew member, the lookup's selected item is built
            // from the saved crew fields. This shows the crew member without running a search.
            if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.HdwId) && !string.IsNullOrWhiteSpace(SharedObject.CrwId))
            {
                CrewLookup.SelectedItem = new BaseScrollItem<OnboardCrewSearchResponseViewModel>
                {
                    Entity = new OnboardCrewSearchResponseViewModel(new OnboardCrewSearchResponse
                    {
                        CrewId = SharedObject.CrwId,
                        FirstName = SharedObject.CrewFirstName,
                        LastName = SharedObject.CrewSurname,
                        Rank = SharedObject.RnkId,
                        VesselId = _vesselId
                    }, NavigationContext)
                };
            }
        }

        /// <summary>
        /// Copies the chosen crew member's id, names and rank into the work order. A null item or
        /// entity clears all four fields.
        /// </summary>
        private void SelectedCrewChanged(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrew)
        {
            if (SharedObject != null)
            {
                if(selectedCrew != null && selectedCrew.Entity != null)
                {
                    SharedObject.CrwId = selectedCrew.Entity.CrewId;
                    SharedObject.CrewFirstName = selectedCrew.Entity.FirstName;
                    SharedObject.CrewSurname = selectedCrew.Entity.LastName;
                    SharedObject.RnkId = selectedCrew.Entity.Rank;
                }
                else
                {
                    SharedObject.CrwId = null;
                    SharedObject.CrewFirstName = null;
                    SharedObject.CrewSurname = null;
                    SharedObject.RnkId = null;
                }
            }
        }

        /// <summary>
        /// Requests only the defect priority attributes. If the request is cancelled,
        /// HotelDefectPriorityList keeps its earlier value, which is null on first load.
        /// OnInitialised then selects no priority.
        /// </summary>
        private async Task GetAttributeList(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                ISSMarineAPI marineApi = VMService.DataService.SSMarineAPI;
                HotelDefectPriorityList = await marineApi.GetHotelDefectAttribute(new List<string>
                         {
                             EnumsHelper.GetKeyValue(HotelDefectAttribute.DEFECT_PRIORITY)
                         }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Creating the collection only when Items is null means repeated calls reuse it, and the
        /// change handler is subscribed once. Refresh runs on every call.
        /// </summary>
        private void InitialiseFileAttachments()
        {
            //This is used to avoid the inappropriate initialisation and referencing on WorkOrder save, which displays incorrect attachments
            //in some cases
            if (Items == null)
            {
                // SourceId is null for a new defect, so the attachments are not yet tied to a work
                // order.
                Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters
                {
                    SourceId = (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.HdwId)) ? SharedObject.HdwId : null,
                    IsFinalSave = false,
                    VesselId = _vesselId,
                    DocumentSubModule = SubModule.HotelDefectManager,
                    Category = DocumentCategory.HOTEL_DEFECT_MANAGER,
                    DctId = EnumsHelper.GetKeyValue(DocumentCategoryType.VESSEL),
                    EtxId = "GLAS00000103",
                });
                // Attachment changes are passed on to ExternalChanges.
                Items.OnDocumentCollectionChanged += RaiseExternalChanges;
            }
            Items.Refresh();
        }
        #endregion
       
        #region DepartmentAutoAssignment

        /// <summary>
        /// Looks up the department mapped to an area, group, defect type and vessel. If any input
        /// is blank, the method returns without changing the department.
        /// </summary>
        private async Task AutoAssignDepartmentAsync(string areaId, string groupId, string defectTypeId, string vesselId)
        {
            if (string.IsNullOrWhiteSpace(areaId) || string.IsNullOrWhiteSpace(groupId)
                || string.IsNullOrWhiteSpace(defectTypeId) || string.IsNullOrWhiteSpace(vesselId))
            {
                return;
            }

            _defaultDeptId = await GetAutoAssignDepartmentAsync(GetAutoAssignRequest(areaId, groupId, defectTypeId, vesselId));

            // When no mapping exists, the department is cleared, which also clears the crew
            // member.
            if (string.IsNullOrWhiteSpace(_defaultDeptId))
            {
                SelectedDepartment = null;
                return;
            }

            // An existing work order whose department differs from the mapped one asks the user
            // first. For example, saved D1 and mapped D2 show the dialog, and Yes switches to D2.
            // New work orders, or a matching or empty department, take the mapped department
            // directly.
            if (!string.IsNullOrWhiteSpace(SharedObject.HdwId) 
                && !string.IsNullOrWhiteSpace(SharedObject.DepId) && !Equals(SharedObject.DepId, _defaultDeptId))
            {
                // The user's answer is handled in OnAutoAssignDeptConfirmationClosed, which reads
                // _defaultDeptId.
                VMService.DialogService.Confirm(GetAutoAssignmentConfirmationDialogParameters());
            }
            else
            {
                SelectedDepartment = GetDepartmentLookupById();
            }
        }

        private DialogParameters GetAutoAssignmentConfirmationDialogParameters()
        {
            return new DialogParameters
            {
                Content = "A new department is assigned for this combination of area, group and defect type." +
                          "\nWould you like to change the department?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = OnAutoAssignDeptConfirmationClosed
            };
        }

        /// <summary>
        /// Only an explicit Yes changes the department. No, or closing the dialog (null), keeps the
        /// current one.
        /// </summary>
        private void OnAutoAssignDeptConfirmationClosed(bool? isYes)
        {
            if (isYes == true)
            {
                SelectedDepartment = GetDepartmentLookupById();
            }
        }

        private HotelDefectAutoAssignDepartmentRequest GetAutoAssignRequest(string areaId, string groupId, string defectTypeId, string vesselId)
        {
            return new HotelDefectAutoAssignDepartmentRequest
            {
                AreaId = areaId,
                DefectTypeId = defectTypeId,
                GroupId = groupId,
                VesselId = vesselId
            };
        }

        /// <summary>
        /// Returns null when the department list is empty or the mapped id is not in it. The
        /// department is then cleared.
        /// </summary>
        private Lookup GetDepartmentLookupById()
        {
            if (DepartmentList != null && DepartmentList.Any())
            {
                return DepartmentList.FirstOrDefault(obj => Equals(obj.Identifier, _defaultDeptId));
            }
            return null;
        }

        /// <summary>
        /// Releases the current token and creates a new one for this request. The call is made only
        /// for a non-null request, and a cancelled call returns null.
        /// </summary>
        private async Task<string> GetAutoAssignDepartmentAsync(HotelDefectAutoAssignDepartmentRequest request)
        {
            string mappedDeptId = null;
            if (request != null)
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                try
                {
                    mappedDeptId = await VMService.DataService.VesselHDMService.GetAutoAssignDepartment(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            return mappedDeptId;
        }
        #endregion

        #region Finalizater
        /// <summary>
        /// Releases the lookups, the shared object, the attachments, the crew lookup and the
        /// selected component. Backing fields are cleared directly so no setter cascades or
        /// notifications run. The crew lookup is the exception and goes through its property.
        /// ExternalChanges is detached before the base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            // Clear lookups
            if (_hotelDefectTypeList != null)
            {
                _hotelDefectTypeList.Clear();
                _hotelDefectTypeList = null;
            }

            if (_hotelDefectPriorityList != null)
            {
                _hotelDefectPriorityList.Clear();
                _hotelDefectPriorityList = null;
            }

            // Cleanup shared object
            if (_sharedObject != null)
            {
                _sharedObject.Cleanup();
                _sharedObject = null;
            }

            if (_items != null)
            {
                _items.Cleanup();
                _items = null;
            }

            // Cleanup Data Elements
            if (CrewLookup != null)
            {
                CrewLookup.Cleanup();
                CrewLookup = null;
            }
           
            if(_selectedComponent != null)
            {
                _selectedComponent.Cleanup();
                _selectedComponent = null;
            }
            if (_componentHierarchyLastElement != null)
            {
                _componentHierarchyLastElement = null;
            }
            // Cleanup Actions
            ExternalChanges = null;

            // Base call
            base.Cleanup();
        }
        #endregion
    }
}
