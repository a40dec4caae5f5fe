/*
 * Backs the general tab for adding, editing or viewing a hotel defect component, editing an
 * HDMComponentDetailsViewModel handed in by the caller. The constructor and each Refresh load the
 * alternative-number and icon attributes, departments and defect types concurrently, then set up
 * the attachment list. Refresh also rebuilds the hierarchy explorer that holds linked PMS
 * components. Lookup and list selections are written straight back into the shared object, and the
 * owner hears of edits through the ValuesChanged callback. The system area is chosen in a
 * navigated tree whose answer comes back over the Messenger under this tab's ID token. SetSave
 * must run before saving, after at least one Refresh, to fold defect-type ticks and linked
 * components into the entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.HierarchyExplorer;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using DefectTypeKind = EvraTo.Framework.HotelDefectManager.ViewModel.Data.Enumerations.DefectTypes;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditComponent
{
    /// <summary>
    /// Tab view model titled "GENERAL", whose Refresh receives the component details object.
    /// </summary>
    public class AddEditComponentGeneralTabViewModel : TabItemViewModel<HDMComponentDetailsViewModel>
    {
        /// <summary>
        /// Invoked through RaiseValuesChanged after maker, defect-type, system-area and attachment
        /// changes. InitialiseHierarchyExplorer copies the delegate as it stands at that moment
        /// into the explorer's OnComponentChanged, so handlers added later do not reach the
        /// explorer until the next Refresh.
        /// </summary>
        public Action ValuesChanged;

        #region Members

        /// <summary>
        /// When true, GetDefectTypeListAsync forces the "Other" defect type ticked and disabled.
        /// </summary>
        private bool _isChildSystemArea;
        /// <summary>
        /// When true, every Refresh opens the system area tree at once.
        /// </summary>
        private bool _isFromComponentsView;
        private string _componentId;
        private string _vesselId;
        /// <summary>
        /// Both start as the constructor's category id. Only SetSelectedSystemAreaDetails moves the
        /// current one, so SetSave can tell whether the user picked a new area.
        /// </summary>
        private string _selectedSystemAreaId, _previousSelectedSystemAreaId;
        private UserMenuItem _selectedVessel;
        /// <summary>
        /// Same pairing as the system area ids, applied to the parent component id.
        /// </summary>
        private string _parentPtrId, _previousParentPtrId;
        private string _vesselName;

        /// <summary>
        /// Set by SetCount, true when at least one defect type is ticked.
        /// </summary>
        private bool _isMultiSelected;
        private int _selectedTypeItemCount;
        /// <summary>
        /// Comma-separated names of the types ticked when the list loads, for example "A, B". It is
        /// built only in GetDefectTypeListAsync.
        /// </summary>
        private string _selectedDefectTypes;
        /// <summary>
        /// Every defect type, each wrapped with IsSelected and IsEnabled flags and a selection
        /// callback.
        /// </summary>
        private SpecialisedObservableCollection<SymptomsWrapper<HotelDefectAttributeDetail>> _defectTypes;
        /// <summary>
        /// The ticked subset, refilled in place by SetCount and read by SetSave.
        /// </summary>
        private SpecialisedObservableCollection<HotelDefectAttributeDetail> _selectedTypes;
        private bool _isInViewMode;
        private DocumentDetailCollectionViewModel _items;

        /// <summary>
        /// Caller-owned component details that the setters and SetSave write into. Cleanup also
        /// cleans it up.
        /// </summary>
        private HDMComponentDetailsViewModel _sharedObject;
        /// <summary>
        /// Recreated by each BindLookups call.
        /// </summary>
        private MakerLookupControlViewModel _makerLookup;
        private BaseScrollItem<Lookup> _selectedMaker;
        private ModelLookupControlViewModel _modelLookup;

        /// <summary>
        /// Filled by GetMaintenanceAttributeData from the same service call as ComponentIconList.
        /// </summary>
        private List<MaintenanceAttributeLookupViewModel> _alternativeTypeList;
        private List<MaintenanceAttributeLookupViewModel> _componentIconList;
        private MaintenanceAttributeLookupViewModel _selectedAlternativeNumber;
        private MaintenanceAttributeLookupViewModel _selectedComponentIcon;
        private List<Lookup> _departmentList;

        private string _barcodeText;
        /// <summary>
        /// Recreated on every Refresh. SetSave reads its ComponentList without a null check, so
        /// Refresh must have run first.
        /// </summary>
        private HierarchyExplorerControlViewModel _hierarchyExplorer;
        /// <summary>
        /// Created lazily on first access to ChangeSystemAreaCommand.
        /// </summary>
        private RelayCommand _changeSystemAreaCommand;
        #endregion
        #region HDM Component Wrapper

        /// <summary>
        /// False with no component loaded or in view mode. It gates the change-system-area command.
        /// </summary>
        public bool HasTabRights => SharedObject != null && !IsInViewMode;

        public bool IsMultiSelected
        {
            get { return _isMultiSelected; }
            set { Set(() => IsMultiSelected, ref _isMultiSelected, value); }
        }

        public int SelectedTypeItemCount
        {
            get { return _selectedTypeItemCount; }
            set { Set(() => SelectedTypeItemCount, ref _selectedTypeItemCount, value); }
        }

        public string SelectedDefectTypes
        {
            get { return _selectedDefectTypes; }
            set { Set(() => SelectedDefectTypes, ref _selectedDefectTypes, value); }
        }
        public SpecialisedObservableCollection<SymptomsWrapper<HotelDefectAttributeDetail>> DefectTypes
        {
            get { return _defectTypes; }
            set { Set(() => DefectTypes, ref _defectTypes, value); }
        }

        public SpecialisedObservableCollection<HotelDefectAttributeDetail> SelectedTypes
        {
            get { return _selectedTypes; }
            set { Set(() => SelectedTypes, ref _selectedTypes, value); }
        }

        public bool IsInViewMode
        {
            get { return _isInViewMode; }
            set
            {
                Set(() => IsInViewMode, ref _isInViewMode, value);
            }
        }

        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        public HDMComponentDetailsViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }
        public MakerLookupControlViewModel MakerLookup
        {
            get { return _makerLookup; }
            set
            {
                Set(() => MakerLookup, ref _makerLookup, value);
            }
        }
        /// <summary>
        /// OnSelectedMakerChanged, which marks the tab dirty, runs only when Set reports a real
        /// change. BindLookups seeds the backing field directly so that loading an existing maker
        /// does not count as an edit.
        /// </summary>
        public BaseScrollItem<Lookup> SelectedMaker
        {
            get => _selectedMaker;

            set
            {
                if (Set(() => SelectedMaker, ref _selectedMaker, value))
                {
                    OnSelectedMakerChanged();
                }
            }
        }
        public ModelLookupControlViewModel ModelLookup
        {
            get { return _modelLookup; }
            set
            {
                Set(() => ModelLookup, ref _modelLookup, value);
            }
        }
        public List<MaintenanceAttributeLookupViewModel> AlternativeTypeList
        {
            get { return _alternativeTypeList; }
            set { Set(() => AlternativeTypeList, ref _alternativeTypeList, value); }
        }
        public List<MaintenanceAttributeLookupViewModel> ComponentIconList
        {
            get { return _componentIconList; }
            set { Set(() => ComponentIconList, ref _componentIconList, value); }
        }
        /// <summary>
        /// A non-null choice copies its AttributeId into AlternativeNumberId. Clearing it blanks
        /// both the id and the AlternativeNumber text on the shared object.
        /// </summary>
        public MaintenanceAttributeLookupViewModel SelectedAlternativeNumber
        {
            get
            {
                return _selectedAlternativeNumber;
            }
            set
            {
                if (Set(() => SelectedAlternativeNumber, ref _selectedAlternativeNumber, value))
                {
                    if (SharedObject != null)
                    {
                        if (value != null)
                        {
                            SharedObject.AlternativeNumberId = SelectedAlternativeNumber.AttributeId;
                        }
                        else
                        {
                            SharedObject.AlternativeNumberId = null;
                            SharedObject.AlternativeNumber = null;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Mirrors the choice's AttributeId into MlaIdIconType, or null when cleared.
        /// </summary>
        public MaintenanceAttributeLookupViewModel SelectedComponentIcon
        {
            get
            {
                return _selectedComponentIcon;
            }
            set
            {
                if (Set(() => SelectedComponentIcon, ref _selectedComponentIcon, value))
                {
                    if (SharedObject != null)
                    {
                        if (value != null)
                        {
                            SharedObject.MlaIdIconType = SelectedComponentIcon.AttributeId;
                        }
                        else
                        {
                            SharedObject.MlaIdIconType = null;
                        }
                    }
                }
            }
        }
        public List<Lookup> DepartmentList
        {
            get { return _departmentList; }
            set { Set(() => DepartmentList, ref _departmentList, value); }
        }
       
        public string BarCodeText
        {
            get { return _barcodeText; }
            set { Set(() => BarCodeText, ref _barcodeText, value); }
        }

        public HierarchyExplorerControlViewModel HierarchyExplorer
        {
            get { return _hierarchyExplorer; }
            set
            {
                Set(() => HierarchyExplorer, ref _hierarchyExplorer, value);
            }
        }
        /// <summary>
        /// Can execute only with tab rights and the module security key's permission. Refresh calls
        /// RaiseCanExecuteChanged so the bound button re-checks both.
        /// </summary>
        public RelayCommand ChangeSystemAreaCommand
        {
            get
            {
                return _changeSystemAreaCommand ?? (_changeSystemAreaCommand = new RelayCommand(NavigateSystemArea, () => HasTabRights && VMService.ModuleService.GetSecurityKey("HotelDefectManager", "709C1A1F-E1F0-486F-95A0-B264742BA651").Permission));
            }
        }
        #endregion

        /// <summary>
        /// True when the shared object already carries a PtrId, meaning an existing component. It
        /// picks the area id that NavigateSystemArea starts from and whether
        /// InitialiseHierarchyExplorer loads stored links. It is reset to false once a new system
        /// area arrives.
        /// </summary>
        bool _isInEdit = false;

        #region Constructors

        /// <summary>
        /// Fills sample data only under the designer. Outside it, no shared object or attachments
        /// are set.
        /// </summary>
        public AddEditComponentGeneralTabViewModel() : base()
        {
            if (IsInDesignMode) // Render the model view for VS Designer.
            {
                SharedObject = new HDMComponentDetailsViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
                {
                    PtrId = "GLAS00008745",
                    ComponentName = "Main Engine",
                    SerialNumber = "AA4626",
                    Position = "Port",
                    IsActive = true,
                    IsCritical = true,
                    IsRunningHoursCounter = true,
                    Remarks = "Remarks"
                };

                if (!string.IsNullOrWhiteSpace(SharedObject.PtrId))
                {
                    Dictionary<string, string> barValues = new Dictionary<string, string>
                    {
                        {"Component Id:", SharedObject.PtrId},
                        {"Component Name:", SharedObject.ComponentName},
                        {"Position:", SharedObject.Position},
                        {"Maker:", SharedObject.MakerName},
                        {"Model:", SharedObject.ModelType},
                        { "Class Code:", null},
                        {"Alternative Number:", SharedObject.AlternativeNumber},
                        
                        {"Warranty Date:", SharedObject.WarrantyEndDate.HasValue ? SharedObject.WarrantyEndDate.Value.ToString("dd MMM yyyy"): null}
                    };
                    foreach (var barValue in barValues)
                    {
                        // Each entry becomes key, value and newline, for example "Component
                        // Id:GLAS00008745". A null value leaves just the label.
                        BarCodeText += barValue.Key + barValue.Value + Environment.NewLine;
                    }
                }
                Items = new DocumentDetailCollectionViewModel();
            }
        }

        /// <summary>
        /// Call order matters. The Messenger registration comes before any navigation can answer.
        /// SelectedTypes exists before the data load so SetCount can fill it. BindLookups reads
        /// SharedObject without a null check, so sharedObject must not be null here.
        /// </summary>
        public AddEditComponentGeneralTabViewModel(INavigationContext context, UserMenuItem selectedVessel, string componentCategoryId, string componentId, HDMComponentDetailsViewModel sharedObject, string parentComponentId, bool isInViewMode, bool isChildSystemArea, bool isFromComponentsView) : base(context, "GENERAL", true, true)
        {
            SharedObject = sharedObject;
            _selectedVessel = selectedVessel;
            // A null vessel leaves both id and name null instead of throwing.
            _vesselId = selectedVessel?.Identifier;
            _vesselName = selectedVessel?.DisplayText;

            _selectedSystemAreaId = componentCategoryId;
            _previousSelectedSystemAreaId = componentCategoryId;

            _parentPtrId = _previousParentPtrId = parentComponentId;
            _componentId = componentId;
            // Needs SharedObject assigned first, which is why it follows that assignment.
            _isInEdit = SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.PtrId);

            IsInViewMode = isInViewMode;
            _isChildSystemArea = isChildSystemArea;
            _isFromComponentsView = isFromComponentsView;

            // The token ID limits delivery to tree answers addressed to this tab. Other tabs that
            // use the same message type are not affected.
            Messenger.Default.Register<ComponentCategoryTreeResponseViewModel>(this, ID, SetSelectedSystemAreaDetails);

            SelectedTypes = new SpecialisedObservableCollection<HotelDefectAttributeDetail>();
            BindLookups();

            CreateValidations();
            // The load is not awaited, so the constructor returns before the lists are filled.
            // Their setters raise property changes when the data arrives.
            _ = BindDropdownsAndGetAttachments();

            // The barcode text is built only for existing components, with one "Label:value" line
            // per field.
            if (_isInEdit)
            {
                Dictionary<string, string> barValues = new Dictionary<string, string>
                {
                    {"Component Id:", SharedObject.PtrId},
                    {"Component Name:", SharedObject.ComponentName},
                    {"Position:", SharedObject.Position},
                    {"Maker:", SharedObject.MakerName},
                    {"Model:", SharedObject.ModelType},
                    {"Alternative Number:", SharedObject.AlternativeNumber},
                    {"Warranty Date:", SharedObject.WarrantyEndDate.HasValue ? SharedObject.WarrantyEndDate.Value.ToString("dd MMM yyyy"): null}
                };
                foreach (var barValue in barValues)
                {
                    BarCodeText += barValue.Key + barValue.Value + Environment.NewLine;
                }

                if (!string.IsNullOrWhiteSpace(BarCodeText))
                {
                    // Trim drops the trailing newline added after the last entry.
                    BarCodeText = BarCodeText.Trim();
                }
            }
        }
        #endregion Constructors

        #region Overrides

        /// <summary>
        /// Lookups and data reload only when a parameter is passed. The parameter is not otherwise
        /// read. The hierarchy explorer is rebuilt on every call.
        /// </summary>
        public override void Refresh(HDMComponentDetailsViewModel parameter)
        {
            if (parameter != null)
            {
                BindLookups();
                _ = BindDropdownsAndGetAttachments();
                ChangeSystemAreaCommand?.RaiseCanExecuteChanged();
            }

            if (_isFromComponentsView)
            {
                NavigateSystemArea();
            }
            InitialiseHierarchyExplorer();
        }

        /// <summary>
        /// An existing component starts the tree at its stored PgrId, a new one at the area chosen
        /// so far. Passing ID sends the tree's answer back on the Messenger token registered in the
        /// constructor.
        /// </summary>
        private void NavigateSystemArea()
        {
            VMService.ModuleNavigationService.HotelDefectManager.NavigateComponentCategorySystemAreaTree(NavigationContext, _selectedVessel, ID, _isInEdit ? SharedObject.PgrId : _selectedSystemAreaId, SharedObject.PtrId, false, SharedObject.PtrParentId, false, true, false);
        }

        /// <summary>
        /// When counter readings are captured, at least one of the revolution, running-hours or
        /// event counters must be set, or a warning is shown. The non-short-circuit &amp; makes
        /// base.Validate run in every case. For example, capture on with all three counters off
        /// alerts and returns false whatever the base result is.
        /// </summary>
        public override bool Validate()
        {
            var IsValid = true;
            if (SharedObject.IsCaptureCounterReadings)
            {
                IsValid = SharedObject.IsRevolutionCounter || SharedObject.IsRunningHoursCounter || SharedObject.IsEventCounter;
                if (!IsValid)
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Atleast one counter should be filled.");
            }

            return base.Validate() & IsValid;
        }

        /// <summary>
        /// Callback fired by each defect-type wrapper. It marks the tab dirty once, recounts the
        /// ticks and notifies the owner.
        /// </summary>
        private void SetNumberOfTypesSelected()
        {
            if (DefectTypes != null)
            {
                if (!IsDirty)
                {
                    AddIsDirty();
                }
                SetCount();

               
                RaiseValuesChanged();
            }
        }

        /// <summary>
        /// Resets the count, refills SelectedTypes in place so bound views keep the same instance,
        /// then recounts. For example, five types with two ticked gives two SelectedTypes, a count
        /// of two and IsMultiSelected true.
        /// </summary>
        private void SetCount()
        {
            DefectTypes.SelectedItemCount = 0;
            if (SelectedTypes != null)
            {
                SelectedTypes.Clear();
                SelectedTypes.AddRange(DefectTypes.Where(x => x.IsSelected).Select(x => x.Symptom));
            }
            DefectTypes.SelectedItemCount = DefectTypes.Where(x => x.IsSelected).Count();
            IsMultiSelected = DefectTypes.SelectedItemCount > 0;
        }
        #endregion Overrides

        #region Methods
        private void CreateValidations()
        {
        }

        /// <summary>
        /// Folds the tab's choices into the entity before saving. It reads SharedObject before its
        /// null check, so SharedObject must be set.
        /// </summary>
        public void SetSave()
        {
            // An unchanged area puts the original id back into PgrId. A changed one was already
            // written by SetSelectedSystemAreaDetails.
            if (_previousSelectedSystemAreaId == _selectedSystemAreaId)
            {
                SharedObject.PgrId = _previousSelectedSystemAreaId;
            }

            // A blank parent id is never written back, even when unchanged.
            if (!string.IsNullOrWhiteSpace(_parentPtrId) && _previousParentPtrId == _parentPtrId)
            {
                SharedObject.PtrParentId = _previousParentPtrId;
            }
            if (SharedObject != null && SharedObject.Entity != null)
            {
                if (SharedObject.Entity.MapDefectTypeToComponentDetail == null)
                {
                    SharedObject.Entity.MapDefectTypeToComponentDetail = new List<MapDefectTypeToComponent>();
                }

                // Each ticked type either revives its existing mapping by clearing IsDeleted, or
                // adds a new mapping with this vessel's id and no HctId.
                if (SelectedTypes != null && SelectedTypes.Any())
                {
                    SelectedTypes.ToList().ForEach(x =>
                    {
                        var existing = SharedObject.Entity.MapDefectTypeToComponentDetail.FirstOrDefault(detail => detail.HdaIdDefectType == x.HdaId);
                        if (existing != null)
                        {
                            existing.IsDeleted = false;
                        }
                        else
                        {
                            SharedObject.Entity.MapDefectTypeToComponentDetail.Add
                            (new MapDefectTypeToComponent()
                            {
                                HdaIdDefectType = x.HdaId,
                                VesId = _vesselId
                            });
                        }
                    });
                }
                if (SelectedTypes != null)
                {
                    // Unsaved mappings, those with a blank HctId, are dropped outright when their
                    // type is no longer ticked.
                    SharedObject.Entity.MapDefectTypeToComponentDetail.RemoveAll(x => string.IsNullOrWhiteSpace(x.HctId) && !SelectedTypes.Any(y => y.HdaId == x.HdaIdDefectType));
                }
                if (SharedObject.Entity.MapDefectTypeToComponentDetail != null && SharedObject.Entity.MapDefectTypeToComponentDetail.Any())
                {
                    SharedObject.Entity.MapDefectTypeToComponentDetail.ForEach(x =>
                    {
                        // Only mappings that already exist, identified by a set HctId, are flagged
                        // deleted when unticked. Unsaved mappings are removed above when unticked.
                        if (!string.IsNullOrWhiteSpace(x.HctId) && SelectedTypes != null && !SelectedTypes.Any(y => y.HdaId == x.HdaIdDefectType))
                        {
                            x.IsDeleted = true;
                        }
                    });
                }

                // An empty explorer list flags every stored link deleted.
                if ((_hierarchyExplorer.ComponentList == null || !_hierarchyExplorer.ComponentList.Any()) && SharedObject.Entity.LinkedPMSComponents != null && SharedObject.Entity.LinkedPMSComponents.Any())
                {
                    SharedObject.Entity.LinkedPMSComponents.ForEach(x => x.IsDeleted = true);
                }
                else
                if (_hierarchyExplorer.ComponentList != null && _hierarchyExplorer.ComponentList.Any())
                {
                    // The rebuilt list keeps only changes. It holds stored links no longer
                    // assigned, flagged deleted, plus explorer components not yet stored. For
                    // example, stored {A,B} and explorer {B,C} give {A deleted, C}. Unchanged B is
                    // left out, and explorer entries flagged IsDeleted count as unassigned.
                    var linkedComponentList = new List<HierarchyExplorerMappingDetail>();

                    if (SharedObject.Entity.LinkedPMSComponents == null)
                    {
                        SharedObject.Entity.LinkedPMSComponents = new List<HierarchyExplorerMappingDetail>();
                    }

                    SharedObject.Entity.LinkedPMSComponents.ForEach(x =>
                    {
                        var isAssigned = HierarchyExplorer.ComponentList.Where(c => !c.IsDeleted).Any(c => string.Equals(c.PtrId, x.PtrId));
                        if (!isAssigned)
                        {
                            x.IsDeleted = true;
                            linkedComponentList.Add(x);
                        }
                    });

                    HierarchyExplorer.ComponentList.Where(c => !c.IsDeleted).ToList().ForEach(c =>
                    {
                        var hasComponentId = SharedObject.Entity.LinkedPMSComponents.Any(x => string.Equals(c.PtrId, x.PtrId));
                        if (!hasComponentId)
                        {
                            linkedComponentList.Add(c.Entity);
                        }
                    });

                    SharedObject.Entity.LinkedPMSComponents = linkedComponentList;
                }

            }
        }

        /// <summary>
        /// Messenger handler for the tree's answer; a null answer is ignored. It broadcasts the new
        /// category id on ComponentParameterRefreshToken for other listeners. It updates the
        /// current ids, so SetSave no longer restores the old ones, and writes both ids into the
        /// shared object. Clearing _isInEdit makes later navigation start from the new area and
        /// stops the explorer from reloading stored links.
        /// </summary>
        private void SetSelectedSystemAreaDetails(ComponentCategoryTreeResponseViewModel selectedSystemArea)
        {
            if (selectedSystemArea != null)
            {
                Messenger.Default.Send(selectedSystemArea.CategoryId, Constant.ComponentParameterRefreshToken);

                _selectedSystemAreaId = selectedSystemArea.CategoryId;
                _parentPtrId = selectedSystemArea.ParentComponentId;

                SharedObject.PgrId = selectedSystemArea.CategoryId;
                SharedObject.PtrParentId = selectedSystemArea.ParentComponentId;
                _isInEdit = false;
                RaiseValuesChanged();
            }
        }

        /// <summary>
        /// Creates fresh maker and model lookups on each call and seeds them from the shared
        /// object's stored maker and model. The maker goes through the backing field plus a
        /// property-change event, so it is not marked dirty.
        /// </summary>
        private void BindLookups()
        {
            MakerLookup = new MakerLookupControlViewModel(NavigationContext, OnSelectedMakerChange);
            if (!string.IsNullOrWhiteSpace(SharedObject.MakerName))
            {
                _selectedMaker = new BaseScrollItem<Lookup>(new Lookup() { Description = SharedObject.MakerName, Identifier = SharedObject.MakerId });
                RaisePropertyChanged(() => SelectedMaker);
            }

            ModelLookup = new ModelLookupControlViewModel(NavigationContext, null, OnSelectedModelChange);
            if (!string.IsNullOrWhiteSpace(SharedObject.ModelType))
            {
                ModelLookup.SelectedItem = new BaseScrollItem<Lookup>(new Lookup() { Description = SharedObject.ModelType, Identifier = SharedObject.ModelTypeId });
            }
        }

        /// <summary>
        /// Lookup callback. Assigning SelectedMaker runs OnSelectedMakerChanged only on a real
        /// change. The maker fields below are written either way, null when nothing is chosen.
        /// </summary>
        private void OnSelectedMakerChange(BaseScrollItem<Lookup> selectedItem)
        {
            SelectedMaker = selectedItem;
            if (SharedObject != null)
            {
                SharedObject.MakerName = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.Description : null;
                SharedObject.MakerId = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.Identifier : null;
            }
        }

        #region Data Services

        /// <summary>
        /// Cancels any earlier load's token before creating a new one, so a Refresh supersedes a
        /// load still running. The busy flag wraps all three concurrent fetches.
        /// </summary>
        private async Task BindDropdownsAndGetAttachments()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                // An exception other than cancellation in any fetch clears the busy flag, then
                // propagates and skips the attachment setup below.
                await Task.WhenAll(GetMaintenanceAttributeData(cancelToken), GetDepartments(cancelToken), GetDefectTypeListAsync(cancelToken));

            }
            finally
            {
                RemoveIsBusy();
            }

            // The attachment list is created once with fixed parameters. Vessel and source ids are
            // reapplied on every load.
            if (Items == null)
            {
                var parameters = new AttachmentParameters()
                {
                    DocumentSubModule = SubModule.DEFECTCOMPONENT,
                    Category = DocumentCategory.DEFECTMANAGER,
                    SearchTag = DocumentTypeSearchTag.ATTACHMENTS,
                    EtxId = "GLAS00000087"
                };

                Items = new DocumentDetailCollectionViewModel(NavigationContext, parameters);
            }
            if(Items != null && Items.Parameters != null)
            {
                Items.Parameters.VesselId = _vesselId;
                Items.Parameters.SourceId = _componentId;
            }
            Items.Refresh();
            Items.OnRefreshComplete += OnRefreshComplete;
            Items.OnDocumentCollectionChanged += RaiseValuesChanged;
        }

        #region Get DefectTypeList
        /// <summary>
        /// A cancelled call leaves attributeList null, so DefectTypes keeps its previous contents.
        /// Types are sorted by name, and only entries whose LookupCode matches the DefectType key
        /// are kept.
        /// </summary>
        private async Task GetDefectTypeListAsync(CancellationToken cancelToken)
        {
            List<HotelDefectAttributeDetail> attributeList = null;

            try
            {
                attributeList = await VMService.DataService.VesselHDMService.GetHotelDefectAttribute(new List<HotelDefectAttribute> { HotelDefectAttribute.DefectType }, cancelToken);
            }
            catch (OperationCanceledException)
            {
                // No worries
            }

            if (attributeList != null && attributeList.Any())
            {
                DefectTypes = new SpecialisedObservableCollection<SymptomsWrapper<HotelDefectAttributeDetail>>
                                   (NavigationContext);
                SelectedDefectTypes = "";
                foreach (HotelDefectAttributeDetail attribute in attributeList.OrderBy(attribute => attribute.AttributeName))
                {
                    if (attribute.LookupCode == HotelDefectAttribute.DefectType.GetKeyValue())
                    {
                        // && binds tighter than ||, so a type is ticked if it is already mapped,
                        // or if it is "Other" within a child system area. For example, "Other" in
                        // a child area with no mapping comes out ticked and disabled.
                        var defectType = new SymptomsWrapper<HotelDefectAttributeDetail>
                        {
                            IsSelected = HasAttribute(attribute) || attribute.HdaId == DefectTypeKind.Other.GetKeyValue() && _isChildSystemArea,
                            Symptom = attribute,
                            OnSelected = SetNumberOfTypesSelected,
                            IsEnabled = attribute.HdaId != DefectTypeKind.Other.GetKeyValue() || !_isChildSystemArea
                        };
                        if (defectType != null)
                        {
                            if (defectType.IsSelected)
                            {
                                // Names join in sorted order, for example "A" and then "B" give
                                // "A, B".
                                SelectedDefectTypes = string.IsNullOrWhiteSpace(SelectedDefectTypes) ? attribute.AttributeName : SelectedDefectTypes + ", " + attribute.AttributeName;
                            }
                        }

                        DefectTypes.Add(defectType);
                    }
                }
                // Fills SelectedTypes without marking the tab dirty, unlike a user tick.
                SetCount();
            }
        }

        /// <summary>
        /// Matches stored mappings by HdaId, including mappings flagged IsDeleted.
        /// </summary>
        private bool HasAttribute(HotelDefectAttributeDetail attribute)
        {
            if (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.MapDefectTypeToComponentDetail != null)
            {
                return SharedObject.Entity.MapDefectTypeToComponentDetail.Any(x => x.HdaIdDefectType == attribute.HdaId);
            }
            return false;
        }
        #endregion
        /// <summary>
        /// Property-change notifications are wired only after a refresh completes and only outside
        /// view mode, so loading does not count as an edit.
        /// </summary>
        private void OnRefreshComplete()
        {
            if (Items != null && !_isInViewMode)
            {
                Items.OnPropertyValuesChanged += RaiseValuesChanged;
            }
        }

        /// <summary>
        /// One call fetches both attribute kinds, which are split by comparing LookupCode with each
        /// enum value's description. Stored selections are then restored by id.
        /// </summary>
        private async Task GetMaintenanceAttributeData(CancellationToken cancelToken)
        {
            List<MaintenanceAttributeLookup> result = null;
            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(new List<MaintenanceAttributeLookupCode> { MaintenanceAttributeLookupCode.AlternativeNumber, MaintenanceAttributeLookupCode.ComponentIcon }, cancelToken);
            }
            catch (OperationCanceledException)
            {
                // No worries
            }

            if (result != null && result.Any())
            {
                var typeList = result.Where(x => x.LookupCode == MaintenanceAttributeLookupCode.AlternativeNumber.GetDescription()).ToList();
                var uiList = typeList.Select(x => new MaintenanceAttributeLookupViewModel(x, NavigationContext)).ToList();

                AlternativeTypeList = typeList.Where(x => x.LookupCode == MaintenanceAttributeLookupCode.AlternativeNumber.GetDescription()).Select(x => new MaintenanceAttributeLookupViewModel(x, NavigationContext)).ToList();
                ComponentIconList = result.Where(x => x.LookupCode == MaintenanceAttributeLookupCode.ComponentIcon.GetDescription()).Select(x => new MaintenanceAttributeLookupViewModel(x, NavigationContext)).ToList();
                if (!string.IsNullOrWhiteSpace(SharedObject.AlternativeNumberId))
                {
                    if (AlternativeTypeList != null && AlternativeTypeList.Any())
                    {
                        // With no match FirstOrDefault yields null. If that differs from the
                        // current selection, the setter clears the ids on the shared object.
                        SelectedAlternativeNumber = AlternativeTypeList?.Where(x => x.AttributeId == SharedObject.AlternativeNumberId).FirstOrDefault();
                    }
                }

                if (!string.IsNullOrWhiteSpace(SharedObject.MlaIdIconType))
                {
                    if (ComponentIconList != null && ComponentIconList.Any())
                    {
                        SelectedComponentIcon = ComponentIconList?.Where(x => x.AttributeId == SharedObject.MlaIdIconType).FirstOrDefault();
                    }
                }
            }
        }
        /// <summary>
        /// Requests departments filtered with IsValidPO set. Cancellation or an empty result leaves
        /// the previous list in place.
        /// </summary>
        private async Task GetDepartments(CancellationToken cancelToken)
        {
            List<Lookup> departments = null;
            DepartmentFilter deptFilter = new DepartmentFilter() { IsValidPO = true };
            try
            {
                departments = await VMService.DataService.SSSharedAPI.GetDepartmentList(deptFilter, true, cancelToken);
            }
            catch (OperationCanceledException) // an OperationCanceledException here just means that the current screen was deactivated
            {
                // No worries
            }
            if (departments != null && departments.Any())
            {
                DepartmentList = new List<Lookup>(departments);
            }

        }

        #endregion

        /// <summary>
        /// Does nothing when no handler is attached, which is the case after Cleanup.
        /// </summary>
        public void RaiseValuesChanged()
        {
            if (ValuesChanged != null)
            {
                ValuesChanged();
            }
        }
        #endregion
        /// <summary>
        /// Clearing the model stores empty strings, while clearing the maker stores nulls.
        /// </summary>
        private void OnSelectedModelChange(BaseScrollItem<Lookup> selectedItem)
        {
            if (SharedObject != null)
            {
                SharedObject.ModelType = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.Description : string.Empty;
                SharedObject.ModelTypeId = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.Identifier : string.Empty;
            }
        }

        /// <summary>
        /// Marks the tab dirty, notifies the owner, pushes the selection into the lookup control so
        /// it shows the same maker, then writes the maker's name and id into the shared object.
        /// </summary>
        private void OnSelectedMakerChanged()
        {
            AddIsDirty();
            RaiseValuesChanged();

            if (MakerLookup != null)
            {
                MakerLookup.SelectedItem = SelectedMaker;
            }

            if (SharedObject != null)
            {
                SharedObject.MakerName = _selectedMaker != null && _selectedMaker.Entity != null ? _selectedMaker.Entity.Description : null;
                SharedObject.MakerId = _selectedMaker != null && _selectedMaker.Entity != null ? _selectedMaker.Entity.Identifier : null;
            }
        }
        /// <summary>
        /// Refreshes attachments and re-enables the explorer button. IsInViewMode itself is left
        /// unchanged.
        /// </summary>
        public void UpdateViewMode()
        {
            Items?.Refresh();
            if (_hierarchyExplorer != null)
            {
                HierarchyExplorer.IsButtonEnabled = true;
            }
        }
        /// <summary>
        /// Builds a multi-selection explorer for this vessel using this tab's ID. Its button is
        /// enabled only outside view mode.
        /// </summary>
        private void InitialiseHierarchyExplorer()
        {

            HierarchyExplorerParameter parameter = new HierarchyExplorerParameter(_vesselId, _vesselName, ID, HierarchySelection.MultiSelection)
            {
                SourceId = _componentId,
                IsLinkedHDMComponentDisabled = true,
                PopupOriginModule = EnumsHelper.GetKeyValue(VesselModules.Components),
                IsPopupOpen = true,
                IsVcalloutVisible = false,
                SourceReferenceId = HierarchyExplorerMappingSource.COMPONENT.GetKeyValue(),
                SelectedTopSystemAreaId = "SYST00001007"
            };

            HierarchyExplorer = new HierarchyExplorerControlViewModel(NavigationContext, parameter)
            {
                OnComponentChanged = ValuesChanged,
                IsButtonEnabled = !IsInViewMode
            };

            if (_isInEdit || IsInViewMode)
            {
                if (SharedObject != null
                && SharedObject.Entity != null
                && SharedObject.Entity.LinkedPMSComponents != null
                && SharedObject.Entity.LinkedPMSComponents.Any())
                {
                    // Inside this check Count is at least one, so the flag is set to true.
                    HierarchyExplorer.IsMultipleComponents = SharedObject.Entity.LinkedPMSComponents.Count > 0;
                    if (!HierarchyExplorer.IsMultipleComponents)
                    {
                        HierarchyExplorer.SelectedComponent = new HierarchyExplorerMappingDetailViewModel(SharedObject.Entity.LinkedPMSComponents.FirstOrDefault(), NavigationContext);
                    }
                    else
                    {
                        // Stored links are wrapped and sent as one message under the same ID token
                        // given to the explorer's parameter. The cast to object makes the
                        // Messenger deliver it to recipients registered for object.
                        var compList = SharedObject.Entity.LinkedPMSComponents.Select(x => new HierarchyExplorerMappingDetailViewModel(x, NavigationContext)).ToList();
                        Messenger.Default.Send((object)compList, ID);
                    }
                }
            }
        }
        #region Cleanup

        /// <summary>
        /// Clears ValuesChanged first so nothing fires during teardown. Attachment events are
        /// detached before that list is cleaned up. Each owned view model, including the caller's
        /// shared object, is cleaned up before base.Cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            ValuesChanged = null;
            _selectedVessel = null;
            if (_items != null)
            {
                _items.OnDocumentCollectionChanged -= RaiseValuesChanged;
                _items.OnRefreshComplete -= OnRefreshComplete;
                _items.OnPropertyValuesChanged -= RaiseValuesChanged;
                _items.Cleanup();
                _items = null;
            }

            if (_selectedMaker != null)
            {
                _selectedMaker.Cleanup();
                _selectedMaker = null;
            }

            if (_alternativeTypeList != null)
            {
                if (_alternativeTypeList.Any())
                    _alternativeTypeList.ForEach(type => type.Cleanup());

                _alternativeTypeList.Clear();
                _alternativeTypeList = null;
            }

            if (_componentIconList != null)
            {
                if (_componentIconList.Any())
                    _componentIconList.ForEach(icon => icon.Cleanup());

                _componentIconList.Clear();
                _componentIconList = null;
            }

            if (_selectedAlternativeNumber != null)
            {
                _selectedAlternativeNumber.Cleanup();
                _selectedAlternativeNumber = null;
            }

            if (_selectedComponentIcon != null)
            {
                _selectedComponentIcon.Cleanup();
                _selectedComponentIcon = null;
            }

            if (SharedObject != null)
            {
                SharedObject.Cleanup();
                SharedObject = null;
            }

            if (MakerLookup != null)
            {
                MakerLookup.Cleanup();
                MakerLookup = null;
            }

            if (ModelLookup != null)
            {
                ModelLookup.Cleanup();
                ModelLookup = null;
            }

            if (DepartmentList != null)
            {
                DepartmentList.Clear();
                DepartmentList = null;
            }

            if (_hierarchyExplorer != null)
            {
                _hierarchyExplorer.Cleanup();
                _hierarchyExplorer = null;
            }
            
            base.Cleanup();
        }
        #endregion
    }
}
