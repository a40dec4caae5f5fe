/*
 * Lets a user map vessel components to the sections of an inspection template, and exclude or
 * include sections for that vessel. Refresh picks the vessel and opens template selection. The
 * chosen template comes back through the messenger to GetHierarchy, which loads the vessel
 * position, the header detail, the section tree and the component list in that order. Ticking
 * components for the selected section builds a pending batch in _mappedComponents and on the
 * section entities. Save sends that batch and Cancel rolls it back. Exclude and include send the
 * selected section together with all its descendants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.InspectionComponent;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using static EvraTo.Framework.Inspection.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Inspection.ViewModel.Start.InspectionComponent
{
    public class InspectionComponentStartViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Id of the vessel being edited. Refresh sets it from the module's vessel details in
        /// vessel view, and GetVesselComponentAsync sets it from the side filter's menu item. It is
        /// copied into every mapping, section-hierarchy request and exclude/include request.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Filter parameters shared with SideListFilter. Refresh nulls it, then either creates a
        /// new one to build the side filter or takes the side filter's existing Filter object. The
        /// chosen menu item is stored on it.
        /// </summary>
        private InspectionsStartParameters _param;
        /// <summary>
        /// Set from the TplId of the template received in GetHierarchy. GetSectionHierarchy calls
        /// the service only when this and _vesselId are both non-blank.
        /// </summary>
        private string _templateId;
        /// <summary>
        /// Set from the VrpId of the template received in GetHierarchy; stamped onto every mapping
        /// and exclude/include request.
        /// </summary>
        private string _inspectionTypeId;
        /// <summary>
        /// Pending mapping changes since the last successful save or cancel; null means nothing is
        /// pending. MapSectionComponent appends both new mappings and soft-deleted ones, save sends
        /// the whole list, and RevertPendingMappings uses it to tell pending entries from loaded
        /// ones.
        /// </summary>
        private List<InspectionComponentMapping> _mappedComponents;
        /// <summary>
        /// Request list rebuilt by each exclude or include call: the selected section first, then
        /// its descendants.
        /// </summary>
        private List<InspectionComponentMapping> _selectedSectionsToExcludeOrInclude;

        private string _classCode;

        public string ClassCode
        {
            get { return this._classCode; }
            set
            {
                this.Set(() => this.ClassCode, ref this._classCode, value);
            }
        }

        private bool _isAdvancedFilterApplied;

        /// <summary>
        /// A change re-evaluates command states. The flag also decides whether
        /// GetSearchRequestForComponent sends the lookup, criticality and alternative-number values
        /// or neutral ones, and whether ClearSearch and ResetListing reset those fields.
        /// </summary>
        public bool IsAdvancedFilterApplied
        {
            get { return this._isAdvancedFilterApplied; }
            set
            {
                if (this.Set(() => this.IsAdvancedFilterApplied, ref this._isAdvancedFilterApplied, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private InspectionComponentSideFilterViewModel _sideListFilter;

        public InspectionComponentSideFilterViewModel SideListFilter
        {
            get { return this._sideListFilter; }
            set
            {
                this.Set(() => this.SideListFilter, ref this._sideListFilter, value);
            }
        }

        private UserMenuItem _selectedVessel;

        /// <summary>
        /// Only an actual change runs OnSelectedVesselChanged, which clears the search fields.
        /// Refresh writes _selectedVessel directly in vessel view, which bypasses this setter and
        /// its handler.
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            get { return this._selectedVessel; }
            set
            {
                if (this.Set(() => this.SelectedVessel, ref this._selectedVessel, value))
                {
                    OnSelectedVesselChanged();
                }
            }
        }

        private SpecialisedObservableCollection<VesInspectionTemplateSectionViewModel> _sections;

        public SpecialisedObservableCollection<VesInspectionTemplateSectionViewModel> Sections
        {
            get { return this._sections; }
            set
            {
                this.Set(() => this.Sections, ref this._sections, value);
            }
        }

        private VesInspectionTemplateSectionViewModel _selectedSection;

        /// <summary>
        /// A real change clears the search fields and reloads the component list for the newly
        /// selected section (see OnSelectedSectionChange).
        /// </summary>
        public VesInspectionTemplateSectionViewModel SelectedSection
        {
            get { return this._selectedSection; }
            set
            {
                if (this.Set(() => SelectedSection, ref _selectedSection, value))
                {
                    this.OnSelectedSectionChange();
                }
            }
        }

        /// <summary>
        /// Set by LocateSection: false while it walks down the hierarchy path, true once the last
        /// section on the path has been selected.
        /// </summary>
        private bool _isLocated = true;
        private bool _isExpanded = false;

        private InspectionComponentScrollCollection _componentList;

        public InspectionComponentScrollCollection ComponentList
        {
            get { return _componentList; }
            set
            {
                this.Set(() => this.ComponentList, ref this._componentList, value);
            }
        }

        private DesignerLookupControlViewModel _designerLookup;

        public DesignerLookupControlViewModel DesignerLookup
        {
            get { return this._designerLookup; }
            set
            {
                this.Set(() => this.DesignerLookup, ref this._designerLookup, value);
            }
        }

        private MakerLookupControlViewModel _makerLookup;

        public MakerLookupControlViewModel MakerLookup
        {
            get { return this._makerLookup; }
            set
            {
                this.Set(() => this.MakerLookup, ref this._makerLookup, value);
            }
        }

        private ModelLookupControlViewModel _typeLookup;

        public ModelLookupControlViewModel TypeLookup
        {
            get { return this._typeLookup; }
            set
            {
                this.Set(() => this.TypeLookup, ref this._typeLookup, value);
            }
        }

        private VesselPostionViewModel _vesselNextPosition;

        /// <summary>
        /// RemainingDaysStatus is derived from this value, so its change is raised here too.
        /// </summary>
        public VesselPostionViewModel VesselNextPosition
        {
            get { return _vesselNextPosition; }
            set
            {
                if (this.Set(() => VesselNextPosition, ref this._vesselNextPosition, value))
                {
                    RaisePropertyChanged(() => RemainingDaysStatus);
                }
            }
        }

        /// <summary>
        /// Text for the arrival countdown, read from RemainingDaysforArrival. For example, 0 or -2
        /// gives "Arrived", 1 gives "1 Day to go" and 5 gives "5 Days to go". It returns an empty
        /// string when there is no position or no entity.
        /// </summary>
        public string RemainingDaysStatus
        {

            get
            {
                if (this.VesselNextPosition != null && this.VesselNextPosition.Entity != null)
                {
                    return this.VesselNextPosition.Entity.RemainingDaysforArrival <= 0 ? "Arrived" : this.VesselNextPosition.Entity.RemainingDaysforArrival == 1 ? string.Format("{0} Day to go", this.VesselNextPosition.Entity.RemainingDaysforArrival) : string.Format("{0} Days to go", this.VesselNextPosition.Entity.RemainingDaysforArrival);
                }
                else
                {
                    return "";
                }
            }
        }

        private bool _onlyWithClassCode;

        public bool OnlyWithClassCode
        {
            get { return this._onlyWithClassCode; }
            set
            {
                this.Set(() => this.OnlyWithClassCode, ref this._onlyWithClassCode, value);
            }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return this._vesselHeaderDetail; }
            set
            {
                this.Set(() => this.VesselHeaderDetail, ref this._vesselHeaderDetail, value);
            }
        }

        private string _alternativeNumber;

        public string AlternativeNumber
        {
            get { return this._alternativeNumber; }
            set
            {
                this.Set(() => this.AlternativeNumber, ref this._alternativeNumber, value);
            }
        }

        private SpecialisedObservableCollection<Criticality> _criticality;

        public SpecialisedObservableCollection<Criticality> Criticality
        {
            get { return this._criticality; }
            set
            {
                this.Set(() => this.Criticality, ref this._criticality, value);
            }
        }

        private Criticality? _selectedCriticality;

        public Criticality? SelectedCriticality
        {
            get { return this._selectedCriticality; }
            set
            {
                this.Set(() => this.SelectedCriticality, ref this._selectedCriticality, value);
            }
        }

        private string _componentName;

        public string ComponentName
        {
            get { return this._componentName; }
            set
            {
                this.Set(() => this.ComponentName, ref this._componentName, value);
            }
        }

        /// <summary>
        /// A change walks the whole section tree through AutoExpandCollapseSections and sets every
        /// node to the same state. Assigning the current value does nothing, because Set reports no
        /// change.
        /// </summary>
        public bool IsExpanded
        {
            get { return this._isExpanded; }
            set
            {
                if (this.Set(() => this.IsExpanded, ref this._isExpanded, value))
                {
                    if (this.Sections != null && this.Sections.Any())
                    {
                        this.AutoExpandCollapseSections(this.Sections.ToList(), value);
                    }
                }
            }
        }

        private InspectionTemplateResponseViewModel _selectedInspectionTemplate;

        public InspectionTemplateResponseViewModel SelectedInspectionTemplate
        {
            get { return this._selectedInspectionTemplate; }
            set
            {
                this.Set(() => SelectedInspectionTemplate, ref this._selectedInspectionTemplate, value);
            }
        }

        private bool _isSelectAll;

        /// <summary>
        /// Only a change made through this setter runs SelectAllAction, which ticks or unticks
        /// every loaded component. SelectionChangeAction writes the backing field directly, so a
        /// recomputed value does not loop back into selecting everything.
        /// </summary>
        public bool IsSelectAll
        {
            get { return this._isSelectAll; }
            set
            {
                if (this.Set(() => IsSelectAll, ref this._isSelectAll, value))
                {
                    SelectAllAction();
                }
            }
        }

        /// <summary>
        /// Ancestor path of the selected section, filled by GetSectionHierarchyList. LocateSection
        /// consumes entries from it as it descends.
        /// </summary>
        private List<SectionHierarchyResponseViewModel> _sectionHierarchy;

        public List<SectionHierarchyResponseViewModel> SectionHierarchy
        {
            get { return this._sectionHierarchy; }
            set
            {
                this.Set(() => this.SectionHierarchy, ref this._sectionHierarchy, value);
            }
        }

        private bool _searchAcrossVessel;

        public bool SearchAcrossVessel
        {
            get { return this._searchAcrossVessel; }
            set
            {
                this.Set(() => this.SearchAcrossVessel, ref this._searchAcrossVessel, value);
            }
        }


        private SpecialisedObservableCollection<MenuItem> _contextOperations;

        public SpecialisedObservableCollection<MenuItem> ContextOperations
        {
            get { return this._contextOperations; }
            set
            {
                this.Set(() => this.ContextOperations, ref this._contextOperations, value);
            }
        }

        private RelayCommand _clearCommand;

        /// <summary>
        /// Each command is created on first access and then reused. ClearCommand has no can-execute
        /// predicate, so it is always enabled. The other commands' predicates are re-queried by
        /// RaiseCommandChanges.
        /// </summary>
        public RelayCommand ClearCommand
        {
            get
            {
                return this._clearCommand ?? (this._clearCommand = new RelayCommand(() => ClearSearch()));
            }
        }

        private RelayCommand _searchCommand;

        public RelayCommand SearchCommand
        {
            get
            {
                return this._searchCommand ?? (this._searchCommand = new RelayCommand(() => SearchComponent(), () => this.CanSearchComponent()));
            }
        }

        private RelayCommand _agreedStdScaleCommand;

        public RelayCommand AgreedStdScaleCommand
        {
            get
            {
                return this._agreedStdScaleCommand ?? (this._agreedStdScaleCommand = new RelayCommand(() => AgreedStdScale(), () => this.CanAgreedStdScale()));
            }
        }

        private RelayCommand _saveCommand;

        public RelayCommand SaveCommand
        {
            get
            {
                return this._saveCommand ?? (this._saveCommand = new RelayCommand(() => SaveSectionComponentMapping(), () => this.CanSaveSectionComponentMapping()));
            }
        }

        private RelayCommand _cancelCommand;

        public RelayCommand CancelCommand
        {
            get
            {
                return this._cancelCommand ?? (this._cancelCommand = new RelayCommand(() => Cancel(), () => this.CanCancel()));
            }
        }

        private RelayCommand _selectTemplateCommand;

        public RelayCommand SelectTemplateCommand
        {
            get
            {
                return this._selectTemplateCommand ?? (this._selectTemplateCommand = new RelayCommand(() => SelectTemplate()));
            }
        }

        private RelayCommand _excludeCommand;

        public RelayCommand ExcludeCommand
        {
            get
            {
                return this._excludeCommand ?? (this._excludeCommand = new RelayCommand(() => ExcludeFromInspection(), () => this.CanExclude()));
            }
        }

        private RelayCommand _includeCommand;

        public RelayCommand IncludeCommand
        {
            get
            {
                return this._includeCommand ?? (this._includeCommand = new RelayCommand(() => IncludeInInspection(), () => this.CanInclude()));
            }
        }

        private RelayCommand _viewDetailsCommand;

        public RelayCommand ViewDetailsCommand
        {
            get
            {
                return this._viewDetailsCommand ?? (this._viewDetailsCommand = new RelayCommand(() => ViewSectionDetails(), () => this.CanViewDetails()));
            }
        }

        /// <summary>
        /// Registers GetHierarchy for InspectionTemplateResponse messages using this.ID as the
        /// token, so only messages sent with this view model's id reach it. Cleanup unregisters
        /// with the same token and handler.
        /// </summary>
        public InspectionComponentStartViewModel() : base("Inspection Setup", "Inspection Setup", new ResourceIcon("InspectionGeometry"))
        {
            Messenger.Default.Register<InspectionTemplateResponse>(this, this.ID, GetHierarchy);
            if (this.IsInDesignMode)
            {
                var designContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
            }
        }

        /// <summary>
        /// Chooses the vessel: in vessel view from the module's vessel details, otherwise from the
        /// "UserMenuItemParam" entry of a dictionary parameter. The side filter is built and hooked
        /// only once; later refreshes reuse its Filter. With a vessel known, it goes straight to
        /// template selection; without one, it opens the vessel list unless this is vessel view.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            // The reset means a brand new parameter object is made whenever the side filter is
            // built below.
            _param = null;
            UserMenuItem menuItem = null;

            var p = parameter as Dictionary<string, object>;

            if (this.IsVesselView)
            {
                if (this.VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(this.VMService.ModuleService.VesselDetails.VesselId))
                {
                    _vesselId = this.VMService.ModuleService.VesselDetails.VesselId;
                    // Writes the backing field so OnSelectedVesselChanged does not run;
                    // ClearSearch is called explicitly further down instead.
                    this._selectedVessel = new UserMenuItem() { Identifier = _vesselId, UserMenuItemType = UserMenuItemType.Vessel };
                    menuItem = this.SelectedVessel;
                }
            }
            else
            {
                if (p != null)
                {
                    // A missing key, or a value that is not a UserMenuItem, leaves menuItem null,
                    // which leads to the vessel-list branch below.
                    menuItem = p.ContainsKey("UserMenuItemParam") ? p["UserMenuItemParam"] as UserMenuItem : null;
                }
            }

            if (this.SideListFilter == null)
            {
                if (this._param == null)
                {
                    this._param = new InspectionsStartParameters();
                }

                this.SideListFilter = new InspectionComponentSideFilterViewModel(this._param, this.NavigationContext);
                // GetVesselComponent becomes the side filter's apply action, so applying a vessel
                // filter opens template selection.
                this.SideListFilter.ApplyFilterAction += GetVesselComponent;
            }
            else
            {
                // Reusing the filter's own parameters keeps the user's filter state across
                // refreshes.
                this._param = this.SideListFilter.Filter;
            }

            if (this._param != null)
            {
                this._param.MenuItem = menuItem;
            }
            ClearSearch();

            if (menuItem != null)
            {
                this.GetVesselComponent(null);
            }
            else
            {
                if (this.SideListFilter != null)
                {
                    // With no vessel chosen, open the vessel panel so the user can pick one. In
                    // vessel view it stays closed.
                    this.SideListFilter.IsVesselsOpen = !this.IsVesselView;
                }
            }

            this.SideListFilter.Refresh(_param);
        }

        /// <summary>
        /// Asks each command to re-query its can-execute predicate. Apart from the agreed-scale
        /// command, each is reached through its property getter, which creates the command if
        /// needed, so those null checks always pass. The agreed-scale command is read from its
        /// field and is skipped until first accessed.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (this._agreedStdScaleCommand != null)
            {
                this._agreedStdScaleCommand.RaiseCanExecuteChanged();
            }
            if (this.SearchCommand != null)
            {
                this.SearchCommand.RaiseCanExecuteChanged();
            }
            if (this.SaveCommand != null)
            {
                this.SaveCommand.RaiseCanExecuteChanged();
            }
            if (this.CancelCommand != null)
            {
                this.CancelCommand.RaiseCanExecuteChanged();
            }
            if (this.ExcludeCommand != null)
            {
                this.ExcludeCommand.RaiseCanExecuteChanged();
            }
            if (this.IncludeCommand != null)
            {
                this.IncludeCommand.RaiseCanExecuteChanged();
            }
            if (this.ViewDetailsCommand != null)
            {
                this.ViewDetailsCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #region Side List Events

        /// <summary>
        /// Handler for the side filter's apply action; Refresh also calls it once a vessel is
        /// known. The parameter is ignored. It opens template selection with ParentId set to
        /// this.ID, and the chosen template arrives later in GetHierarchy through the messenger.
        /// </summary>
        private void GetVesselComponent(InspectionsStartParameters parameter)
        {
            InspectionNavigationParameter navigationParameter = new InspectionNavigationParameter
            {
                ParentId = this.ID
            };
            this.VMService.ModuleNavigationService.Inspection.NavigateSelectInspectionTemplate(this.NavigationContext, navigationParameter);
        }

        #endregion
        #region Load Data

        /// <summary>
        /// Collapses the tree, then records the template's view model and ids. A null template
        /// keeps the previous ids. The load is started without being awaited, so the messenger
        /// callback returns at once.
        /// </summary>
        private void GetHierarchy(InspectionTemplateResponse selectedTemplate)
        {
            this.IsExpanded = false;
            if (selectedTemplate != null)
            {
                this.SelectedInspectionTemplate = new InspectionTemplateResponseViewModel(selectedTemplate, this.NavigationContext);
                this._templateId = selectedTemplate.TplId;
                this._inspectionTypeId = selectedTemplate.VrpId;
            }

            this.SetSectionHierarchyContextMenu();
            var call = this.GetVesselComponentAsync(this._param);
        }

        /// <summary>
        /// Builds the section tree's right-click menu with three entries. They are enabled or
        /// disabled by CanExclude, CanInclude and CanViewDetails for the current SelectedSection.
        /// </summary>
        private void SetSectionHierarchyContextMenu()
        {
            var contextMenuItems = new SpecialisedObservableCollection<MenuItem>(this.NavigationContext);

            contextMenuItems.Add(new MenuItem() { Label = "Exclude from Inspection", Command = this.ExcludeCommand, Icon = new ResourceIcon("MarkAsIgnoredGeometry") });
            contextMenuItems.Add(new MenuItem() { Label = "Include in Inspection", Command = this.IncludeCommand, Icon = new ResourceIcon("AuthorisedGeometry") });
            contextMenuItems.Add(new MenuItem() { Label = "View Details", Command = this.ViewDetailsCommand, Icon = new ResourceIcon("ViewGeometry") });

            this.ContextOperations = contextMenuItems;
        }

        /// <summary>
        /// Runs only when the side filter has a vessel list. Order matters: the vessel is taken
        /// from the filter first, then the position and header detail load (the header may fill the
        /// display name), then the section tree loads using _vesselId and _templateId. Lookups and
        /// the criticality list are bound even when the vessel block is skipped.
        /// </summary>
        private async Task GetVesselComponentAsync(InspectionsStartParameters parameter)
        {
            if (this.SideListFilter != null && this.SideListFilter.Vessels != null)
            {
                this.SideListFilter.IsVesselsOpen = false;

                if (this.SideListFilter.Filter != null)
                {
                    // Assigning through the property runs OnSelectedVesselChanged when the vessel
                    // differs, clearing the search fields.
                    this.SelectedVessel = this.SideListFilter.Filter.MenuItem;
                    this._vesselId = this.SelectedVessel != null ? this.SelectedVessel.Identifier : null;
                }
                this.IsExpanded = false;
                await this.GetVesselPosition();
                await this.GetVesselHeaderDetail();
                await this.GetSectionHierarchy();
                if (this.VesselHeaderDetail != null && this.SelectedVessel != null)
                {
                    if (this.SelectedVessel != null && !string.IsNullOrWhiteSpace(this.SelectedVessel.Identifier))
                    {
                        // A fresh list is built whenever the vessel has an identifier. Its
                        // completion callback forwards to OnAllDataLoaded.
                        this.ComponentList = new InspectionComponentScrollCollection(this.NavigationContext, null) { OnRefreshComplete = OnAllDataLoaded };
                    }

                    this.ComponentList.OnComponentSelectionChange = this.MapSectionComponent;
                    
                    // A vessel that differs from the list's current VesselId marks an initial load
                    // and resets the advanced fields. When it matches and is non-blank, the
                    // existing list is refreshed instead.
                    if (!object.Equals(this.ComponentList.VesselId, this.SelectedVessel.Identifier) )
                    {
                        this.ComponentList.IsInitialLoad = true;
                        this.ComponentList.VesselId = this.SelectedVessel.Identifier;
                        ResetListing();
                    }
                    else if (!string.IsNullOrWhiteSpace(this.ComponentList.VesselId))
                    {
                        this.ComponentList.Refresh();
                    }
                }

            }
            BindLookups();
            GetCriticalityList();
        }

        /// <summary>
        /// Forwards the list's completion callback to whichever list is current. The check matters
        /// because Cleanup sets the list to null.
        /// </summary>
        private void OnAllDataLoaded()
        {
            if (this.ComponentList != null)
                this.ComponentList.OnAllDataLoaded();
        }

        /// <summary>
        /// Called by the component list when a component's tick changes. Select-all is recomputed
        /// first. With a section selected, ticking adds one mapping to both the section entity and
        /// the pending batch; unticking soft-deletes instead. The visible count is then recomputed
        /// from the entity's mappings.
        /// </summary>
        private void MapSectionComponent(InspectionComponentSearchResponseViewModel selectedComponent)
        {
            this.SelectionChangeAction();
            if (this.SelectedSection != null && this.SelectedSection.Entity != null)
            {
                if (this.SelectedSection.Entity.MappedComponents == null)
                {
                    this.SelectedSection.Entity.MappedComponents = new List<InspectionComponentMapping>();
                }

                if (this._mappedComponents == null)
                {
                    this._mappedComponents = new List<InspectionComponentMapping>();
                }
                if (selectedComponent.IsSelected)
                {
                    // The mapping combines the current vessel, template, section and inspection
                    // type ids with the component's id and its system area id.
                    var mapping = new InspectionComponentMapping()
                    {
                        VesselId = this._vesselId,
                        TemplateId = this._templateId,
                        SectionId = this.SelectedSection.SecId,
                        InspectionTypeId = this._inspectionTypeId,
                        PtrId = selectedComponent.ComponentId,
                        PgrId = selectedComponent.SystemAreaId
                    };
                    this.SelectedSection.Entity.MappedComponents.Add(mapping);
                    this._mappedComponents.Add(mapping);
                }
                else
                {
                    // Deselection soft-deletes by setting IsDeleted, so the save call can send the
                    // removal. Only the first live mapping with a matching component id is flagged.
                    var item = this.SelectedSection.Entity.MappedComponents.FirstOrDefault(x => x.PtrId == selectedComponent.ComponentId && !x.IsDeleted);
                    if (item != null)
                    {
                        item.IsDeleted = true;
                    }
                    // If a mapping is added and then unticked within the same batch, it appears
                    // twice in _mappedComponents. RevertPendingMappings relies on that count to
                    // remove it rather than restore it.
                    this._mappedComponents.Add(item);
                }

                // All() is true for an empty list, so a section with no live mappings shows no
                // count rather than 0. For example, three mappings with one deleted give a count
                // of 2.
                if (this.SelectedSection.Entity.MappedComponents.All(x => x.IsDeleted))
                {
                    this.SelectedSection.MappedComponentCount = null;
                }
                else
                {
                    this.SelectedSection.MappedComponentCount = this.SelectedSection.Entity.MappedComponents.Count(x => !x.IsDeleted);
                }
            }
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Replaces the token, then cleans up and drops the old position first. It asks for the
        /// selected vessel's current positions and keeps the one with the earliest DateOfArrival.
        /// If none come back, or the call is cancelled, a placeholder built from the vessel's id
        /// and display text is used. With no vessel, the position is null.
        /// </summary>
        private async Task GetVesselPosition()
        {
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();
            List<VesselPosition> vesselPositions = null;
            VesselPosition nextPosition = null;
            if (this.VesselNextPosition != null)
            {
                this.VesselNextPosition.Cleanup();
                this.VesselNextPosition = null;
            }

            try
            {
                if (this.SelectedVessel != null && !string.IsNullOrWhiteSpace(this.SelectedVessel.Identifier))
                {
                    vesselPositions = await VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new string[1] { this.SelectedVessel.Identifier }, this.GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException) { }

            // For example, positions arriving on two different dates give the earlier one.
            if (vesselPositions != null && vesselPositions.Any())
                nextPosition = vesselPositions.OrderBy(x => x.DateOfArrival).FirstOrDefault();



            this.VesselNextPosition = nextPosition != null ? new VesselPostionViewModel(nextPosition, this.NavigationContext) :
                                                               this.SelectedVessel != null ? new VesselPostionViewModel(this.NavigationContext, this.SelectedVessel.Identifier, this.SelectedVessel.DisplayText) : null;
        }

        /// <summary>
        /// The header view model is created once and reused; only its VesselId changes. After the
        /// refresh, a blank vessel display name is filled from the header's vessel name, or an
        /// empty string when there is no detail.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (this.VesselHeaderDetail == null)
            {
                this.VesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, this.ID);
            }
            this.VesselHeaderDetail.VesselId = this.SelectedVessel != null ? this.SelectedVessel.Identifier : null;
            this.AddIsBusy();

            await this.VesselHeaderDetail.RefreshDetail();

            if (this.SelectedVessel != null && string.IsNullOrWhiteSpace(this.SelectedVessel.DisplayText))
            {
                this.SelectedVessel.DisplayText = this.VesselHeaderDetail.VesselDetail != null ? this.VesselHeaderDetail.VesselDetail.Name : "";
            }

            this.RemoveIsBusy();
        }

        /// <summary>
        /// Requests the template's sections for this vessel, with their existing mapped components
        /// included. Cancellation is swallowed and the busy counter is always released. Sections is
        /// replaced only when something is returned, so an empty result leaves the previous tree in
        /// place.
        /// </summary>
        private async Task GetSectionHierarchy()
        {
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();
            List<VesInspectionTemplateSection> sections = null;
            InspectionTemplateSectionRequest request = new InspectionTemplateSectionRequest
            {
                TemplateId = this._templateId,
                VesselId = this._vesselId,
                GetMappedComponents = true,
            };
            try
            {
                if (!string.IsNullOrWhiteSpace(this._templateId) && !string.IsNullOrWhiteSpace(this._vesselId))
                {
                    sections = await VMService.DataService.VesselServiceCoreAPI.GetInspectionTemplateSectionHierarchyForVessel(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            if (sections != null && sections.Any())
            {
                this.Sections = new SpecialisedObservableCollection<VesInspectionTemplateSectionViewModel>(this.NavigationContext);
                // A single synthetic "INSPECTION AREA" header becomes the tree's only root, and
                // every returned section goes under it as a child.
                VesInspectionTemplateSectionViewModel topSection = new VesInspectionTemplateSectionViewModel(new VesInspectionTemplateSection() { SectionName = "INSPECTION AREA" }, this.NavigationContext) { IsTopSectionHeader = true };
                topSection.ChildSections = new SpecialisedObservableCollection<VesInspectionTemplateSectionViewModel>(this.NavigationContext, sections.Select(x => new VesInspectionTemplateSectionViewModel(x, this.NavigationContext, false)));

                this.Sections.Add(topSection);
            }
        }

        #endregion

        #region Search Components

        /// <summary>
        /// Searching needs a loaded tree and a selected section.
        /// </summary>
        private bool CanSearchComponent()
        {
            return this.Sections != null && this.SelectedSection != null;
        }

        /// <summary>
        /// The request is built before the list is touched. The list is created on demand for
        /// _vesselId, emptied, given the section and selection callback, and then reloaded. It also
        /// runs after a successful save to show the saved state.
        /// </summary>
        private void SearchComponent()
        {
            InspectionComponentSearchRequest request = this.GetSearchRequestForComponent();

            if (this.ComponentList == null)
            {
                this.ComponentList = new InspectionComponentScrollCollection(this.NavigationContext, this._vesselId) { OnRefreshComplete = OnAllDataLoaded };
            }
            this.ComponentList.Clear();
            this.ComponentList.SelectedSection = this.SelectedSection;
            this.ComponentList.OnComponentSelectionChange = this.MapSectionComponent;
            this.ComponentList.RefreshComponentDetails(request);
        }

        /// <summary>
        /// Vessel, section, name, class code and the across-vessel flag are always sent. Advanced
        /// fields are sent only when the advanced filter is on, with -1 and null as the neutral
        /// values otherwise. For example, no criticality gives -1 and a selected one gives its key
        /// value as Int16. OnlyWithClassCode true gives 1, false gives -1. A lookup missing at any
        /// level gives null.
        /// </summary>
        private InspectionComponentSearchRequest GetSearchRequestForComponent()
        {
            InspectionComponentSearchRequest request = new InspectionComponentSearchRequest() { VesselId = this.SelectedVessel != null ? this.SelectedVessel.Identifier : null };

            if (this.SelectedSection != null)
            {
                request.SectionId = this.SelectedSection.SecId;
            }
            request.ComponentName = this.ComponentName;
            request.ClassCode = this.ClassCode;
            request.SearchAcrossVessel = this.SearchAcrossVessel;
            if (this._isAdvancedFilterApplied)
            {
                request.DesignerId = (this.DesignerLookup != null && this.DesignerLookup.SelectedItem != null) ? (this.DesignerLookup.SelectedItem.Entity != null ? this.DesignerLookup.SelectedItem.Entity.Identifier : null) : null;
                request.MakerId = (this.MakerLookup != null && this.MakerLookup.SelectedItem != null) ? (this.MakerLookup.SelectedItem.Entity != null ? this.MakerLookup.SelectedItem.Entity.Identifier : null) : null;
                request.ModelId = (this.TypeLookup != null && this.TypeLookup.SelectedItem != null) ? (this.TypeLookup.SelectedItem.Entity != null ? this.TypeLookup.SelectedItem.Entity.Identifier : null) : null;
                request.IsCritical = this.SelectedCriticality.HasValue ? Convert.ToInt16(this.SelectedCriticality.Value.GetKeyValue()) : -1;
                request.AlternativeNumber = !string.IsNullOrWhiteSpace(this.AlternativeNumber) ? this.AlternativeNumber : null;
                request.OnlyWithClassCode = this.OnlyWithClassCode ? 1 : -1;
            }
            else
            {
                request.DesignerId = null;
                request.MakerId = null;
                request.ModelId = null;
                request.IsCritical = -1;
                request.AlternativeNumber = null;
                request.OnlyWithClassCode = -1;
            }

            return request;
        }

        /// <summary>
        /// Called when the component list switches to another vessel. With the advanced filter on,
        /// it clears the designer and maker selections, sets criticality to All, blanks the
        /// alternative number and turns off the class-code and across-vessel flags.
        /// </summary>
        private void ResetListing()
        {
            this.ComponentName = this.ComponentName;
            this.ClassCode = this.ClassCode;
            if (this._isAdvancedFilterApplied)
            {
                if (this.DesignerLookup != null)
                {
                    this.DesignerLookup.SelectedItem = null;
                }
                if (this.MakerLookup != null)
                {
                    this.MakerLookup.SelectedItem = null;
                }
                this.SelectedCriticality = EvraTo.Framework.Inspection.ViewModel.Data.Enumerations.Criticality.All;
                this.AlternativeNumber = null;
                this.OnlyWithClassCode = false;
                this.SearchAcrossVessel = false;
            }
        }

        /// <summary>
        /// New lookup view models are created every time a tree exists, discarding any previous
        /// selection in them. When Sections is null, the existing lookups stay.
        /// </summary>
        private void BindLookups()
        {
            if (this.Sections != null)
            {
                this.DesignerLookup = new DesignerLookupControlViewModel(this.NavigationContext, null, null);
                this.MakerLookup = new MakerLookupControlViewModel(this.NavigationContext, null);
                this.TypeLookup = new ModelLookupControlViewModel(this.NavigationContext, null, null);
            }
        }

        /// <summary>
        /// Name, class code and the across-vessel flag are always reset; the advanced fields are
        /// reset only when the advanced filter is on. Criticality returns to the first listed value
        /// only if one was selected, and to null if the list is empty. The alternative number
        /// becomes an empty string, not null.
        /// </summary>
        private void ClearSearch()
        {
            this.ComponentName = null;
            this.ClassCode = null;
            this.SearchAcrossVessel = false;
            if (this.IsAdvancedFilterApplied)
            {
                if (this.DesignerLookup != null)
                {
                    this.DesignerLookup.Clear();
                }
                if (this.MakerLookup != null)
                {
                    this.MakerLookup.Clear();
                }
                if (this.TypeLookup != null)
                {
                    this.TypeLookup.Clear();
                }

                this.AlternativeNumber = string.Empty;
                this.OnlyWithClassCode = false;

                if (this.SelectedCriticality != null)
                {
                    if (this.Criticality != null && this.Criticality.Any())
                    {
                        this.SelectedCriticality = this.Criticality.FirstOrDefault();
                    }
                    else
                    {
                        this.SelectedCriticality = null;
                    }

                }
            }

        }

        /// <summary>
        /// Rebuilt on every load from all Criticality values, in the order Enum.GetValues returns
        /// them (by underlying value). The first value becomes the selection.
        /// </summary>
        private void GetCriticalityList()
        {
            this.Criticality = new SpecialisedObservableCollection<Criticality>(Enum.GetValues(typeof(Criticality)).OfType<Criticality>().ToList());

            if (this.Criticality != null && this.Criticality.Any())
            {
                this.SelectedCriticality = this.Criticality.FirstOrDefault();
            }
        }
        #endregion

        #region Other events

        private void OnSelectedVesselChanged()
        {
            ClearSearch();
            RaiseCommandChanges();
        }

        /// <summary>
        /// ClearSearch runs before the request is built, so the reload uses empty search fields.
        /// Select-all is recomputed right after the list is cleared, so it comes out false (the
        /// list is empty).
        /// </summary>
        private void OnSelectedSectionChange()
        {
            ClearSearch();
            RaiseCommandChanges();
            if (this.ComponentList == null)
            {
                this.ComponentList = new InspectionComponentScrollCollection(this.NavigationContext, this._vesselId) { OnRefreshComplete = OnAllDataLoaded };
            }
            this.ComponentList.Clear();
            this.ComponentList.SelectedSection = this.SelectedSection;
            this.ComponentList.OnComponentSelectionChange = MapSectionComponent;

            this.SelectionChangeAction();
            this.ComponentList.RefreshComponentDetails(this.GetSearchRequestForComponent());
        }

        /// <summary>
        /// Depth-first walk that sets every node, and every descendant below it, to the same
        /// expanded state. Each child collection is copied to a list before the recursive call.
        /// </summary>
        private void AutoExpandCollapseSections(List<VesInspectionTemplateSectionViewModel> sections, bool expandNode)
        {
            if (sections != null && sections.Any())
            {
                sections.ForEach(section =>
                {
                    section.IsExpanded = expandNode;
                    if (section.ChildSections != null && section.ChildSections.Any())
                    {
                        this.AutoExpandCollapseSections(section.ChildSections.ToList(), expandNode);
                    }
                });
            }
        }

        #endregion

        #region Save
        /// <summary>
        /// Save is enabled while any loaded component is dirty; CanCancel uses the same rule.
        /// </summary>
        private bool CanSaveSectionComponentMapping()
        {
            return this.ComponentList != null && this.ComponentList.Any(x => x.IsDirty);
        }
        /// <summary>
        /// The agreed-scale dialog needs a vessel with a non-blank identifier.
        /// </summary>
        private bool CanAgreedStdScale()
        {
            return this.SelectedVessel != null && !string.IsNullOrWhiteSpace(this.SelectedVessel.Identifier);
        }
        private void AgreedStdScale()
        {
            this.VMService.ModuleNavigationService.Inspection.NavigateToAgreedStdScaleDialog(this.NavigationContext, GetStandardScaleParameters());
        }
        /// <summary>
        /// Dialog parameters: the vessel id (null when no vessel) and this view model's id as
        /// "ParentId".
        /// </summary>
        private Dictionary<string, object> GetStandardScaleParameters()
        {
            return new Dictionary<string, object>()
            {
                { "VesselId", this.SelectedVessel != null ?  this.SelectedVessel.Identifier: null},
                { "ParentId", this.ID },
            };
        }
        /// <summary>
        /// Starts the save without awaiting it, so the command returns at once.
        /// </summary>
        private void SaveSectionComponentMapping()
        {
            var call = SaveSectionComponentMappingAsync();
        }

        /// <summary>
        /// Sends the whole pending batch; when there is none, no call is made and nothing changes.
        /// On success, the returned mappings are applied to the tree, the batch is dropped, the
        /// dirty flags on this view model and the navigation context are cleared, and the
        /// components are searched again. On failure or cancellation, the batch is kept for a retry
        /// or a cancel.
        /// </summary>
        private async Task SaveSectionComponentMappingAsync()
        {
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();
            UpdateResponse<List<InspectionComponentMapping>> response = null;
            try
            {
                if (_mappedComponents != null)
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.SaveInspectionComponentMapping(_mappedComponents, true, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            if (response != null && response.OperationSuccess)
            {
                this.SetMappedComponentsForSections(this.Sections.ToList(), response.Result);

                if (_mappedComponents != null)
                {
                    this._mappedComponents.Clear();
                    this._mappedComponents = null;
                }
                VMService.DialogService.AlertOnUI(MessageType.Success, "The Inspection Component mapping saved successfully.");
                this.ClearIsDirty();

                if (this.NavigationContext != null)
                {
                    this.NavigationContext.ClearIsDirty();
                }

                this.SearchComponent();
            }

            this.RaiseCommandChanges();

        }

        /// <summary>
        /// For each node, it picks the returned mappings whose SectionId matches and replaces the
        /// entity's list with them, counting only non-deleted ones. For example, two returned for a
        /// section with one deleted gives a count of 1. A node with no match keeps its list if it
        /// shows a count, and drops it otherwise. Children are visited with the full result list.
        /// </summary>
        private void SetMappedComponentsForSections(List<VesInspectionTemplateSectionViewModel> sections, List<InspectionComponentMapping> mappedComponents)
        {
            if (sections != null && sections.Any())
            {
                sections.ForEach(section =>
                {
                    var mappedComponent = mappedComponents != null && mappedComponents.Any() ? mappedComponents.Where(x => x.SectionId == section.SecId) : null;
                    if (mappedComponent != null && mappedComponent.Any())
                    {
                        section.Entity.MappedComponents = mappedComponent.ToList();
                        section.MappedComponentCount = section.Entity.MappedComponents.Count(x => !x.IsDeleted);
                    }
                    else
                    {
                        if (!section.MappedComponentCount.HasValue)
                        {
                            section.Entity.MappedComponents = null;
                        }
                    }

                    if (section.ChildSections != null && section.ChildSections.Any())
                    {
                        this.SetMappedComponentsForSections(section.ChildSections.ToList(), mappedComponents);
                    }
                });
            }
        }
        #endregion

        #region Cancel

        private bool CanCancel()
        {
            return this.ComponentList != null && this.ComponentList.Any(x => x.IsDirty);
        }

        /// <summary>
        /// Reverts the pending mappings on the section entities, discards the pending batch,
        /// clears the dirty flags and reloads the section path.
        /// </summary>
        private void Cancel()
        {
            // Must run before the batch is nulled below, because RevertPendingMappings returns at
            // once when there is no pending batch.
            this.RevertPendingMappings(this.Sections);
            this._mappedComponents = null;
            this.ClearIsDirty();

            if (this.NavigationContext != null)
            {
                this.NavigationContext.ClearIsDirty();
            }
            // The reload is started without awaiting, so Cancel returns immediately.
            var refreshCall = RefreshListing();
        }

        /// <summary>
        /// Walks the whole tree, including children, and recomputes each section's count the same
        /// way MapSectionComponent does: null when no live mapping remains. For example, a loaded
        /// mapping that was unticked appears once in the batch and is deleted, so it is kept and
        /// then undeleted by the following ForEach.
        /// </summary>
        private void RevertPendingMappings(IEnumerable<VesInspectionTemplateSectionViewModel> sections)
        {
            if (sections == null || this._mappedComponents == null)
            {
                return;
            }
            foreach (var section in sections)
            {
                if (section.Entity != null && section.Entity.MappedComponents != null)
                {
                    // Mappings added in this batch are removed; existing ones flagged deleted are restored.
                    section.Entity.MappedComponents.RemoveAll(x => this._mappedComponents.Contains(x) && (!x.IsDeleted || this._mappedComponents.Count(y => y == x) > 1));
                    section.Entity.MappedComponents.ForEach(x => { if (this._mappedComponents.Contains(x)) { x.IsDeleted = false; } });
                    if (section.Entity.MappedComponents.All(x => x.IsDeleted))
                    {
                        section.MappedComponentCount = null;
                    }
                    else
                    {
                        section.MappedComponentCount = section.Entity.MappedComponents.Count(x => !x.IsDeleted);
                    }
                }
                this.RevertPendingMappings(section.ChildSections);
            }
        }

        #endregion

        /// <summary>
        /// Same navigation as GetVesselComponent. The chosen template arrives through the messenger
        /// into GetHierarchy.
        /// </summary>
        private void SelectTemplate()
        {
            InspectionNavigationParameter navigationParameter = new InspectionNavigationParameter
            {
                ParentId = this.ID
            };
            this.VMService.ModuleNavigationService.Inspection.NavigateSelectInspectionTemplate(this.NavigationContext, navigationParameter);
        }
        /// <summary>
        /// True only when the list has items and every one is ticked. For example, 3 of 3 ticked
        /// gives true, 2 of 3 gives false, and an empty list gives false. Writing the field skips
        /// SelectAllAction; the raised change still updates the binding. It expects ComponentList
        /// to exist.
        /// </summary>
        public void SelectionChangeAction()
        {
            this._isSelectAll = this.ComponentList.Any() ? this.ComponentList.All(x => x.IsSelected) : false;
            this.RaisePropertyChanged(() => IsSelectAll);
        }

        /// <summary>
        /// Copies the list before changing each item's tick. Command states are re-evaluated
        /// afterwards because ticks can change dirty state.
        /// </summary>
        private void SelectAllAction()
        {
            if (this.IsSelectAll)
            {
                this.ComponentList.ToList().ForEach(x => x.IsSelected = true);
                this.IsSelectAll = true;
            }
            else
            {
                this.ComponentList.ToList().ForEach(x => x.IsSelected = false);
            }
            this.RaisePropertyChanged(() => IsSelectAll);
            this.RaiseCommandChanges();
        }

        #region COMPONENT ACTIONS

        /// <summary>
        /// Used by Cancel. It makes sure a list exists, clears the search, collapses the tree and
        /// reloads the hierarchy path for the selected section.
        /// </summary>
        private async Task RefreshListing()
        {
            if (this.ComponentList == null)
            {
                this.ComponentList = new InspectionComponentScrollCollection(this.NavigationContext, this._vesselId) { OnRefreshComplete = OnAllDataLoaded };
            }
            this.ClearSearch();
            this.IsExpanded = false;
            await this.GetSectionHierarchyList();
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// SectionHierarchy is always non-null afterwards. It is empty when no section is selected,
        /// the id is blank, the call is cancelled or nothing is returned.
        /// </summary>
        private async Task GetSectionHierarchyList()
        {
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();
            List<SectionHierarchyResponse> sectionHierarchy = null;
            try
            {
                if (this.SelectedSection != null && !string.IsNullOrWhiteSpace(this.SelectedSection.SecId))
                {
                    sectionHierarchy = await VMService.DataService.MaintainerService.GetSectionHierarchyPath(this.SelectedSection.SecId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            if (sectionHierarchy != null && sectionHierarchy.Any())
            {
                this.SectionHierarchy = new List<SectionHierarchyResponseViewModel>();
                this.SectionHierarchy.AddRange(sectionHierarchy.Select(x => new SectionHierarchyResponseViewModel(x, this.NavigationContext)));
            }
            else
            {
                this.SectionHierarchy = new List<SectionHierarchyResponseViewModel>();
            }
        }

        /// <summary>
        /// Expands the tree, then steps down from SelectedSection along SectionHierarchy. Each step
        /// removes the matching child's id from the path and selects that child, which triggers
        /// OnSelectedSectionChange. For example, with path X and Y, where X is a child of the
        /// selection and Y a child of X: X is removed and selected, then Y is removed, the path is
        /// empty, Y is selected and _isLocated becomes true.
        /// </summary>
        private void LocateSection(List<VesInspectionTemplateSectionViewModel> childNodes)
        {
            this.IsExpanded = true;
            this._isLocated = false;
            if (childNodes != null && childNodes.Any())
            {
                if (this._sectionHierarchy != null && this._sectionHierarchy.Any())
                {
                    var sectionIds = this._sectionHierarchy.Select(x => x.SectionId).ToList();
                    if (this.SelectedSection.ChildSections != null && this.SelectedSection.ChildSections.Any())
                    {
                        var section = this.SelectedSection.ChildSections.FirstOrDefault(x => sectionIds.Contains(x.SecId));
                        if (section != null)
                        {
                            var hierarchy = this._sectionHierarchy.FirstOrDefault(x => x.SectionId == section.SecId);
                            if (hierarchy != null)
                            {
                                this._sectionHierarchy.Remove(hierarchy);
                            }

                            if (this._sectionHierarchy.Any())
                            {
                                this.SelectedSection = section;
                                if (section.ChildSections != null && section.ChildSections.Any())
                                {
                                    this.LocateSection(section.ChildSections.ToList());
                                }
                            }
                            else
                            {
                                this._isLocated = true;
                                this.SelectedSection = section;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Exclusion is offered only for sections marked as not applicable for the vessel and not
        /// already excluded.
        /// </summary>
        private bool CanExclude()
        {
            return this.SelectedSection != null && this.SelectedSection.IsNotApplicableForVessel && !this.SelectedSection.IsExcludedFromInspection;
        }

        /// <summary>
        /// The prompt mentions child sections when any exist. The exclusion runs only if the
        /// dialog's result converts to true.
        /// </summary>
        private void ExcludeFromInspection()
        {
            string confirmationMessage = (this.SelectedSection.ChildSections != null && this.SelectedSection.ChildSections.Any()) ? "The selected section and its child section will be excluded from inspection.\nAre you sure you want to exclude this section from the inspection?" :
                                                                                                                                     "Are you sure you want to exclude this section from the inspection?";
            this.VMService.DialogService.Confirm(confirmationMessage, exclude =>
            {
                if (Convert.ToBoolean(exclude))
                {
                    var call = this.ExcludeSectionAsync();
                }
            });
        }

        /// <summary>
        /// Sends the selected section followed by every descendant, each with its ItcId and
        /// IsApplicableForVessel false. The call is skipped when the vessel id is blank. On
        /// success, only the selected section's flag is set through
        /// SetExcludeFromInspectionFlag(true). Cancellation is swallowed and the busy counter is
        /// always released.
        /// </summary>
        private async Task ExcludeSectionAsync()
        {
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();
            UpdateResponse<bool> response = null;
            this._selectedSectionsToExcludeOrInclude = new List<InspectionComponentMapping>() { new InspectionComponentMapping() { TemplateId = this._templateId, SectionId = this.SelectedSection.SecId , InspectionTypeId= this._inspectionTypeId , IsApplicableForVessel=false,
                ItcId = this.SelectedSection.ItcId } };

            if (this.SelectedSection.ChildSections != null && this.SelectedSection.ChildSections.Any())
            {
                this._selectedSectionsToExcludeOrInclude.AddRange(GetExcludeOrIncludeSectionRequest(this.SelectedSection.ChildSections.ToList()));
            }
            try
            {
                if (this._selectedSectionsToExcludeOrInclude != null && this._selectedSectionsToExcludeOrInclude.Any() && !string.IsNullOrWhiteSpace(this._vesselId))
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.ExcludeSectionFromInspection(
                                                                                    new ExcludeSectionFromInspectionRequest()
                                                                                    {
                                                                                        VesselId = this._vesselId,
                                                                                        Request = this._selectedSectionsToExcludeOrInclude
                                                                                    }, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            if (response != null && response.OperationSuccess)
            {
                this.SelectedSection.SetExcludeFromInspectionFlag(true);
                VMService.DialogService.AlertOnUI(MessageType.Success, "Section excluded from inspection successfully.");
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Inclusion is offered only for a section that is currently excluded.
        /// </summary>
        private bool CanInclude()
        {
            return this.SelectedSection != null && this.SelectedSection.IsExcludedFromInspection;
        }

        /// <summary>
        /// Only the direct parent is checked: if it is excluded, an alert is shown and no request
        /// is made.
        /// </summary>
        private void IncludeInInspection()
        {
            if (this.SelectedSection.ParentSection != null && this.SelectedSection.ParentSection.IsExcludedFromInspection)
            {
                VMService.DialogService.Alert("Child section and sub section cannot be included if parent section excluded from inspection.");
            }
            else
            {
                this.VMService.DialogService.Confirm("Are you sure you want to include  this section in the inspection?", include =>
                {
                    if (Convert.ToBoolean(include))
                    {
                        var call = this.IncludeSectionAsync();
                    }
                });
            }
        }

        /// <summary>
        /// Builds the same section-and-descendants request list as ExcludeSectionAsync and sends it
        /// to the include endpoint. On success, the selected section's excluded flag is cleared.
        /// </summary>
        private async Task IncludeSectionAsync()
        {
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();
            UpdateResponse<bool> response = null;
            this._selectedSectionsToExcludeOrInclude = new List<InspectionComponentMapping>() { new InspectionComponentMapping() { TemplateId = this._templateId, SectionId = this.SelectedSection.SecId, InspectionTypeId = this._inspectionTypeId, IsApplicableForVessel = false, ItcId = this.SelectedSection.ItcId } };

            if (this.SelectedSection.ChildSections != null && this.SelectedSection.ChildSections.Any())
            {
                this._selectedSectionsToExcludeOrInclude.AddRange(GetExcludeOrIncludeSectionRequest(this.SelectedSection.ChildSections.ToList()));
            }
            try
            {
                if (this._selectedSectionsToExcludeOrInclude != null && this._selectedSectionsToExcludeOrInclude.Any() && !string.IsNullOrWhiteSpace(this._vesselId))
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.IncludeSectionForInspection(
                                                                                    new IncludeSectionForInspectionRequest()
                                                                                    {
                                                                                        VesselId = this._vesselId,
                                                                                        Request = this._selectedSectionsToExcludeOrInclude
                                                                                    }, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            if (response != null && response.OperationSuccess)
            {
                this.SelectedSection.SetExcludeFromInspectionFlag(false);
                VMService.DialogService.AlertOnUI(MessageType.Success, "Section included for inspection successfully.");
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Details need a selected section with a non-blank id.
        /// </summary>
        private bool CanViewDetails()
        {
            return this.SelectedSection != null && !string.IsNullOrWhiteSpace(this.SelectedSection.SecId);
        }

        /// <summary>
        /// Opens the section details view for the selected section and vessel, with this view model
        /// as parent.
        /// </summary>
        private void ViewSectionDetails()
        {
            InspectionNavigationParameter navigationParameter = new InspectionNavigationParameter
            {
                SectionId = this.SelectedSection.SecId,
                VesselId = this._vesselId,
                ParentId = this.ID
            };
            this.VMService.ModuleNavigationService.Inspection.NavigateViewSectionDetails(this.NavigationContext, navigationParameter);
        }

        /// <summary>
        /// Lazy iterator that yields one request per section in the list, carrying the same
        /// template, inspection type and applicability as the top request. For sections with
        /// children, it recurses and adds those requests straight to
        /// _selectedSectionsToExcludeOrInclude as the parent is reached.
        /// </summary>
        private IEnumerable<InspectionComponentMapping> GetExcludeOrIncludeSectionRequest(List<VesInspectionTemplateSectionViewModel> sections)
        {
            foreach (VesInspectionTemplateSectionViewModel section in sections)
            {
                InspectionComponentMapping request = new InspectionComponentMapping() { TemplateId = this._templateId, SectionId = section.SecId, InspectionTypeId = this._inspectionTypeId, IsApplicableForVessel = false,
                    ItcId = section.ItcId };

                if (section.ChildSections != null && section.ChildSections.Any())
                {
                    if (this._selectedSectionsToExcludeOrInclude != null)
                    {
                        this._selectedSectionsToExcludeOrInclude.AddRange(GetExcludeOrIncludeSectionRequest(section.ChildSections.ToList()));
                    }
                }

                yield return request;
            }

        }
        #endregion

        /// <summary>
        /// Unregisters the messenger handler with the same token and handler used at registration.
        /// Each child view model is cleaned up and released, and the selection callback is detached
        /// from the component list. The cached commands are dropped, so the next access would
        /// create new ones. base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<InspectionTemplateResponse>(this, this.ID, GetHierarchy);
            if (this._sideListFilter != null)
            {
                this._sideListFilter.Cleanup();
                this._sideListFilter = null;
            }

            if (this._selectedVessel != null)
            {
                this._selectedVessel = null;
            }


            if (this._sections != null)
            {
                this._sections.Cleanup();

                this._sections = null;
            }

            if (this._selectedSection != null)
            {
                this._selectedSection.Cleanup();
                this._selectedSection = null;
            }

            if (this._componentList != null)
            {
                this._componentList.OnComponentSelectionChange -= MapSectionComponent;
                this._componentList.Cleanup();
                this._componentList = null;
            }

            if (this._vesselHeaderDetail != null)
            {
                this._vesselHeaderDetail.Cleanup();
                this._vesselHeaderDetail = null;
            }

            if (this._makerLookup != null)
            {
                this._makerLookup.Cleanup();
                this._makerLookup = null;
            }
            if (this._designerLookup != null)
            {
                this._designerLookup.Cleanup();
                this._designerLookup = null;
            }
            if (this._typeLookup != null)
            {
                this._typeLookup.Cleanup();
                this._typeLookup = null;
            }

            if (this._vesselNextPosition != null)
            {
                this._vesselNextPosition.Cleanup();
                this._vesselNextPosition = null;
            }

            if (this._criticality != null)
            {
                this._criticality.Cleanup();
                this._criticality = null;
            }

            if (this._selectedCriticality != null)
            {
                this._selectedCriticality = null;
            }

            if (this._selectedInspectionTemplate != null)
            {
                this._selectedInspectionTemplate.Cleanup();
                this._selectedInspectionTemplate = null;
            }

            if (this._contextOperations != null)
            {
                this._contextOperations.Cleanup();
                this._contextOperations = null;
            }
            if (this._selectedSectionsToExcludeOrInclude != null)
            {
                this._selectedSectionsToExcludeOrInclude.Clear();
                this._selectedSectionsToExcludeOrInclude = null;
            }
            this._searchCommand = null;
            this._clearCommand = null;
            this._saveCommand = null;
            this._cancelCommand = null;
            this._selectTemplateCommand = null;
            this._excludeCommand = null;
            this._includeCommand = null;
            this._viewDetailsCommand = null;
            this._agreedStdScaleCommand = null;
            base.Cleanup();
        }
    }
}
