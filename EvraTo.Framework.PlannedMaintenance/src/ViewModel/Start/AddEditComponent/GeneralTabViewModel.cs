/*
 * Drives the General tab for adding or editing a component. It edits a ComponentMainViewModel
 * handed in by the constructor, writing simple fields straight onto it and folding list-based
 * choices into its Entity only when SetSave runs. The constructor wires Messenger replies,
 * shared-object events and the alternative-number rows. Each Refresh rebuilds the maker, designer
 * and model lookups and starts GetDataAsync, which loads lookups and statistics in parallel, then
 * vessel-specific attributes, then the image collection. Validate checks counters, fuel types and
 * the copy-to-code alternative number, and Cleanup releases the shared object, lists, tiles and
 * commands.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Controls;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent
{
    public class GeneralTabViewModel : Common.Module.Patterns.Tabs.TabItemViewModel<ComponentMainViewModel>
    {
        #region Fields

        /// <summary>
        /// Owner callback that marks the screen as changed. It is set from the constructor and
        /// invoked through RaiseValuesChanged and SetFuelTypeDetails. It is also handed to every
        /// alternative-number row, so editing a row reports back the same way.
        /// </summary>
        public Action ValuesChanged;
        /// <summary>
        /// Set from the constructor and invoked by NavigateToAttachmentTab. Cleanup sets it to
        /// null, so the command does nothing once the tab is cleaned up.
        /// </summary>
        public Action NavigateToAttachmentAndLinksTab;
        /// <summary>
        /// Set from the constructor and invoked by the open-findings tile after
        /// SharedObject.ViewInspectionFindings is turned on. When it is null, the tile does nothing
        /// at all.
        /// </summary>
        public Action NavigateToInspectionFindingsSection;
        /// <summary>
        /// Invoked by ViewComponentRotationCommand when it has been set. This class never assigns
        /// it, so the command does nothing until an owner assigns it.
        /// </summary>
        public Action OnSelected;
        /// <summary>
        /// Invoked by UpdatePendingComponentCount after an update-name request is saved, before the
        /// pending-count broadcast goes out.
        /// </summary>
        public Action OnComponentRequestSave;
        /// <summary>
        /// Empty for a new component. In that case every statistics tile stays at 0, the work-order
        /// condition defaults to Good, and the vessel-view locks and update-request button do not
        /// apply.
        /// </summary>
        private string _componentId;
        private string _vesselId;
        /// <summary>
        /// DatId of the first document in the image collection. It is passed to the image editor so
        /// that an upload replaces the current image.
        /// </summary>
        private string _docAttachmentId;
        /// <summary>
        /// True when the shared object already had a PtrId at construction.
        /// SetSelectedSystemAreaDetails clears it, and after that NavigateSystemArea opens the tree
        /// on the newly picked area instead of the saved PgrId. It also gates the update-request
        /// button.
        /// </summary>
        private bool _isInEdit = false;
        private bool _isNewComponentImage = true;
        /// <summary>
        /// Set on every Refresh and passed to the image editor as MaxSizeAllowed. It stays 0 until
        /// the first Refresh runs.
        /// </summary>
        private long _componentImageMaxSize;
        /// <summary>
        /// Holds either the file name returned by the cloud download or the local path sent back by
        /// the image editor. EditComponentImage passes it on as FilePath.
        /// </summary>
        private string _filePath;
        /// <summary>
        /// This field and the next both start at the constructor's category id. Only
        /// SetSelectedSystemAreaDetails changes this one, so SetSave can tell whether the picker
        /// was used by comparing the two.
        /// </summary>
        private string _selectedSystemAreaId;
        private string _previousSelectedSystemAreaId;
        private UserMenuItem _selectedVessel;
        /// <summary>
        /// Works the same way as the system-area pair above, but for the parent component id chosen
        /// in the tree.
        /// </summary>
        private string _parentPtrId;
        private string _previousParentPtrId;
        /// <summary>
        /// A non-blank value turns on the SFI code, allows the user-defined alternative-number
        /// watermark and is passed to the system-area tree.
        /// </summary>
        private string _hierarchyTemplateId;
        private bool _isUserDefinedSelected;
        /// <summary>
        /// Top-level component id. Child fuel types are read from this component, so it must be
        /// non-blank for the child list to load.
        /// </summary>
        private string _topLevelComponentId;
        /// <summary>
        /// Dual fuel for the system area. For a saved component it is read from the shared object,
        /// and for a new one it is taken from the caller. Parent fuel types load only when this
        /// flag and the vessel flag are both true.
        /// </summary>
        private bool _isDuelFuelTypeApplicableForSystemArea;
        private bool _isDuelFuelTypeApplicableForVessel;
        /// <summary>
        /// Filters the child fuel types. SetParentMeterId sets it at construction, and
        /// RefreshFuelTypes replaces it when the counter side sends a new meter id.
        /// </summary>
        private string _parentMeterId;
        /// <summary>
        /// When true, every Refresh opens the system-area picker straight away.
        /// </summary>
        private bool _isFromComponentsView;
        /// <summary>
        /// Defect work-order id resolved from the condition history id. A blank value skips the
        /// summary and detail calls.
        /// </summary>
        private string _dwoId;
        /// <summary>
        /// EttId of the first image document. It is used to download the picture and is passed to
        /// the image editor.
        /// </summary>
        private string _componentImageEttId;
        /// <summary>
        /// Dialog filter built from the collection's "Image" extensions. Until GetImageFileFilters
        /// fills it, GetDialogParameters falls back to a fixed list of JPEG, PNG and GIF patterns.
        /// </summary>
        private string _imageFileFilters;
        private bool _isRequestMode;

        #endregion Fields

        #region Properties

        /// <summary>
        /// The tab is editable for a new component, which has no PtrId, or when the user holds the
        /// tab's security key.
        /// </summary>
        public bool HasTabRights => (SharedObject != null && string.IsNullOrWhiteSpace(this.SharedObject.PtrId)) || VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "46F1C42F-464A-49D1-B6FF-4CD27D6799CA").Permission;

        public bool IsRequestMode
        {
            get
            {
                return _isRequestMode;
            }
            set
            {
                Set(() => IsRequestMode, ref _isRequestMode, value);
            }
        }

        private bool _isParameterTabVisible;
        /// <summary>
        /// Only read by NavigateSystemArea, which passes it to the system-area tree. This class
        /// never sets it.
        /// </summary>
        public bool IsParameterTabVisible
        {
            get
            {
                return _isParameterTabVisible;
            }
            set
            {
                Set(() => IsParameterTabVisible, ref _isParameterTabVisible, value);
            }
        }

        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _vesselComponents;
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> VesselComponents
        {
            get
            {
                return _vesselComponents;
            }
            set
            {
                Set(() => this.VesselComponents, ref _vesselComponents, value);
            }
        }

        private ComponentMainViewModel _sharedObject;
        /// <summary>
        /// The component being edited. Most fields bound on this tab write straight into it, while
        /// SetSave copies fuel types, equipment categories and alternative numbers into its Entity.
        /// Many members use it without a null check, and Cleanup nulls it, so nothing on the tab
        /// should run after Cleanup.
        /// </summary>
        public ComponentMainViewModel SharedObject
        {
            get
            {
                return this._sharedObject;
            }

            set
            {
                Set(() => this.SharedObject, ref _sharedObject, value);
            }
        }

        private Framework.Common.Module.ViewModel.Lookups.ModelLookupControlViewModel _modelLookup;
        /// <summary>
        /// Rebuilt by BindLookups on every Refresh. Its selection callback writes ModelType and
        /// PptId onto the shared object.
        /// </summary>
        public Common.Module.ViewModel.Lookups.ModelLookupControlViewModel ModelLookup
        {
            get
            {
                return this._modelLookup;
            }

            set
            {
                Set(() => this.ModelLookup, ref _modelLookup, value);
            }
        }

        private MakerLookupControlViewModel _makerLookup;
        /// <summary>
        /// Rebuilt by BindLookups on every Refresh. Choosing an entry sets MakerName and
        /// PtrManufacturerId on the shared object, and clearing it nulls both.
        /// </summary>
        public MakerLookupControlViewModel MakerLookup
        {
            get
            {
                return this._makerLookup;
            }

            set
            {
                Set(() => this.MakerLookup, ref _makerLookup, value);
            }
        }

        private DesignerLookupControlViewModel _designerLookup;
        /// <summary>
        /// Rebuilt by BindLookups on every Refresh. Choosing an entry copies Designer and EdtId
        /// onto the shared object.
        /// </summary>
        public DesignerLookupControlViewModel DesignerLookup
        {
            get
            {
                return this._designerLookup;
            }

            set
            {
                Set(() => this.DesignerLookup, ref _designerLookup, value);
            }
        }

        private List<MaintenanceAttributeLookupViewModel> _alternativeTypeList;
        /// <summary>
        /// Alternative-number types, filled from the AltNumType entries that
        /// GetMaintenanceAttributesAsync returns. GetVesselSpecificAttributes searches it for the
        /// display name of the type to copy into the component code.
        /// </summary>
        public List<MaintenanceAttributeLookupViewModel> AlternativeTypeList
        {
            get
            {
                return _alternativeTypeList;
            }
            set
            {
                this.Set(() => this.AlternativeTypeList, ref _alternativeTypeList, value);
            }
        }

        private MaintenanceAttributeLookupViewModel _selectedAlternativeNumber;
        /// <summary>
        /// A chosen type copies its id and name onto the shared object but leaves the typed
        /// AlternativeNumber alone. Clearing the choice also clears the typed number.
        /// </summary>
        public MaintenanceAttributeLookupViewModel SelectedAlternativeNumber
        {
            get
            {
                return this._selectedAlternativeNumber;
            }

            set
            {
                // Set returns false when the value is unchanged, so setting the same item again
                // neither touches the shared object nor recomputes the watermark.
                if (Set(() => this.SelectedAlternativeNumber, ref _selectedAlternativeNumber, value))
                {
                    if (SharedObject != null)
                    {
                        if (SelectedAlternativeNumber != null)
                        {
                            SharedObject.AlternativeNumberId = SelectedAlternativeNumber.AttributeId;
                            SharedObject.AlternativeNumberDescription = SelectedAlternativeNumber.AttributeName;
                        }
                        else
                        {
                            SharedObject.AlternativeNumberId = null;
                            SharedObject.AlternativeNumber = null;
                            SharedObject.AlternativeNumberDescription = null;
                        }
                    }

                    // SYST00000003 is the alternative-number type that shows the user-defined
                    // watermark. The watermark appears only when a hierarchy template applies, the
                    // tab is not in view mode and no number has been typed yet.
                    _isUserDefinedSelected = SelectedAlternativeNumber != null ? SelectedAlternativeNumber.AttributeId == "SYST00000003" : false;
                    _showWaterMarkUserDefined = _isUserDefinedSelected && !string.IsNullOrWhiteSpace(_hierarchyTemplateId) && !_isInViewMode && string.IsNullOrWhiteSpace(SharedObject.AlternativeNumber);
                    // ShowWaterMarkUserDefined has no setter, so its change has to be announced by
                    // hand after the backing field is written.
                    RaisePropertyChanged(() => ShowWaterMarkUserDefined);
                }
            }
        }

        private List<Lookup> _departmentList;
        /// <summary>
        /// Departments from GetDepartments. The list is replaced only when the service returns at
        /// least one entry.
        /// </summary>
        public List<Lookup> DepartmentList
        {
            get
            {
                return _departmentList;
            }
            set
            {
                this.Set(() => this.DepartmentList, ref _departmentList, value);
            }
        }

        private QRCodeViewModel _qrCode;
        /// <summary>
        /// Rebuilt by Refresh for saved components from the current name, position, maker, model,
        /// class code, alternative number and warranty date.
        /// </summary>
        public QRCodeViewModel QRCode
        {
            get { return _qrCode; }
            set { Set(() => QRCode, ref _qrCode, value); }
        }

        bool _isInViewMode;
        /// <summary>
        /// Starts false. In this class only SetEditMode sets it, and only to false. It feeds the
        /// enable checks for controls, the ODS section, equipment categories and the update-request
        /// button.
        /// </summary>
        public bool IsInViewMode
        {
            get
            {
                return _isInViewMode;
            }
            set
            {
                Set(() => this.IsInViewMode, ref _isInViewMode, value);
            }
        }

        bool _isControlEnabled;
        /// <summary>
        /// Computed by CheckIsControlEnabled as not in view mode and holding tab rights.
        /// </summary>
        public bool IsControlEnabled
        {
            get
            {
                return _isControlEnabled;
            }
            set
            {
                Set(() => this.IsControlEnabled, ref _isControlEnabled, value);
            }
        }

        bool _isODSSectionEnable;
        /// <summary>
        /// Computed by CheckIsODSSectionEnabled. The check also runs whenever the shared object
        /// reports an ODS-containing change.
        /// </summary>
        public bool IsODSSectionEnable
        {
            get
            {
                return _isODSSectionEnable;
            }
            set
            {
                Set(() => this.IsODSSectionEnable, ref _isODSSectionEnable, value);
            }
        }

        bool _isCriticalEquipmentEnabled;
        /// <summary>
        /// Set by SetControlEnabilities. In vessel view, CheckIsControlEnabled forces it to false
        /// for an existing component.
        /// </summary>
        public bool IsCriticalEquipmentEnabled
        {
            get
            {
                return _isCriticalEquipmentEnabled;
            }
            set
            {
                Set(() => this.IsCriticalEquipmentEnabled, ref _isCriticalEquipmentEnabled, value);
            }
        }

        bool _isCaptureCounterReadingsEnabled;
        /// <summary>
        /// Set by SetControlEnabilities from tab rights and a separate security key.
        /// </summary>
        public bool IsCaptureCounterReadingsEnabled
        {
            get
            {
                return _isCaptureCounterReadingsEnabled;
            }
            set
            {
                Set(() => this.IsCaptureCounterReadingsEnabled, ref _isCaptureCounterReadingsEnabled, value);
            }
        }

        bool _isActiveCheckboxEnabled;
        /// <summary>
        /// Set by SetControlEnabilities. In vessel view, CheckIsControlEnabled locks it for an
        /// existing component.
        /// </summary>
        public bool IsActiveCheckboxEnabled
        {
            get
            {
                return _isActiveCheckboxEnabled;
            }
            set
            {
                Set(() => this.IsActiveCheckboxEnabled, ref _isActiveCheckboxEnabled, value);
            }
        }

        bool _isSetupLubeOilCheckboxEnabled;
        /// <summary>
        /// Follows tab rights alone, with no extra security key.
        /// </summary>
        public bool IsSetupLubeOilCheckboxEnabled
        {
            get
            {
                return _isSetupLubeOilCheckboxEnabled;
            }
            set
            {
                Set(() => this.IsSetupLubeOilCheckboxEnabled, ref _isSetupLubeOilCheckboxEnabled, value);
            }
        }

        private bool _showSFICode;
        /// <summary>
        /// Read-only, and fixed in the constructor by whether a hierarchy template id was given.
        /// </summary>
        public bool ShowSFICode
        {
            get
            {
                return _showSFICode;
            }
        }

        private string _sfiCode;
        public string SFICode
        {
            get
            {
                return _sfiCode;
            }
            set
            {
                Set(() => this.SFICode, ref _sfiCode, value);
            }
        }

        private bool _showWaterMarkUserDefined;
        /// <summary>
        /// Read-only. Only the SelectedAlternativeNumber setter recomputes it, so later changes to
        /// view mode or the typed number do not update it.
        /// </summary>
        public bool ShowWaterMarkUserDefined
        {
            get
            {
                return _showWaterMarkUserDefined;
            }
        }

        private List<CategoriesDetail> _categoryList;
        /// <summary>
        /// Environmental categories loaded by GetEnvironmentCategoryList. They back the ODS
        /// category choice.
        /// </summary>
        public List<CategoriesDetail> CategoryList
        {
            get
            {
                return _categoryList;
            }
            set
            {
                this.Set(() => CategoryList, ref _categoryList, value);
            }
        }

        private CategoriesDetail _selectedODSCategory;
        public CategoriesDetail SelectedODSCategory
        {
            get
            {
                return _selectedODSCategory;
            }
            set
            {
                if (Set(() => SelectedODSCategory, ref _selectedODSCategory, value))
                {
                    // Only the ODS category ENV_MAN00039 shows the substance name. Choosing any
                    // other category clears any substance name already entered.
                    if (SelectedODSCategory != null && SelectedODSCategory.EncId == "ENV_MAN00039")
                    {
                        IsSubstanceNameVisible = true;
                    }
                    else
                    {
                        IsSubstanceNameVisible = false;

                        if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.SubstanceName))
                        {
                            SharedObject.SubstanceName = null;
                        }
                    }
                }
            }
        }

        private bool _isSubstanceNameVisible;
        /// <summary>
        /// Driven by SelectedODSCategory. Only the one ODS category named in that setter makes it
        /// true.
        /// </summary>
        public bool IsSubstanceNameVisible
        {
            get
            {
                return _isSubstanceNameVisible;
            }
            set
            {
                Set(() => IsSubstanceNameVisible, ref _isSubstanceNameVisible, value);
            }
        }

        private bool _isFuelTypeVisible;
        /// <summary>
        /// Read-only. In this class only the two fuel-type loaders write it, and they only ever set
        /// it to true, so once shown the fuel-type section stays visible. Validate and SetSave both
        /// require it before touching fuel types.
        /// </summary>
        public bool IsFuelTypeVisible
        {
            get
            {
                return _isFuelTypeVisible;
            }
        }

        private SpecialisedObservableCollection<ComponentAttributeDetailViewModel> _parentComponentFuelTypes;
        /// <summary>
        /// Fuel-type checkboxes for a top-level component. Each item calls SetFuelTypeDetails when
        /// its value changes, which keeps SharedObject.SelectedFuelModes in step.
        /// </summary>
        public SpecialisedObservableCollection<ComponentAttributeDetailViewModel> ParentComponentFuelTypes
        {
            get
            {
                return _parentComponentFuelTypes;
            }
            set
            {
                Set(() => ParentComponentFuelTypes, ref _parentComponentFuelTypes, value);
            }
        }

        private SpecialisedObservableCollection<ComponentAttributeDetailViewModel> _childComponentFuelTypes;
        /// <summary>
        /// Fuel-type options for a child component. The user picks one of them through
        /// SelectedFuelType.
        /// </summary>
        public SpecialisedObservableCollection<ComponentAttributeDetailViewModel> ChildComponentFuelTypes
        {
            get
            {
                return _childComponentFuelTypes;
            }
            set
            {
                Set(() => ChildComponentFuelTypes, ref _childComponentFuelTypes, value);
            }
        }

        private ComponentAttributeDetailViewModel _selectedFuelType;
        /// <summary>
        /// A chosen option copies its attribute id and name into MlaIdMeterMode and MeterMode.
        /// Clearing the choice leaves the last meter mode on the shared object.
        /// </summary>
        public ComponentAttributeDetailViewModel SelectedFuelType
        {
            get
            {
                return _selectedFuelType;
            }
            set
            {
                if (Set(() => SelectedFuelType, ref _selectedFuelType, value))
                {
                    if (SharedObject != null)
                    {
                        if (SelectedFuelType != null)
                        {
                            SharedObject.MlaIdMeterMode = SelectedFuelType.MlaIdAttribute;
                            SharedObject.MeterMode = SelectedFuelType.AttributeName;
                        }
                    }
                }
            }
        }


        private bool _isFuelTypeRequired;
        /// <summary>
        /// Read-only. RefreshFuelTypes sets it to true when a non-blank parent meter id arrives and
        /// to false otherwise. While true, the property validation in the constructor requires
        /// SelectedFuelType, and the child loader does not pre-select an option.
        /// </summary>
        public bool IsFuelTypeRequired
        {
            get
            {
                return _isFuelTypeRequired;
            }
        }
        private bool _isODSSectionSelected;
        /// <summary>
        /// AttributesSelectCommand sets this false and AttributesUnSelectCommand sets it true.
        /// </summary>
        public bool IsODSSectionSelected
        {
            get
            {
                return _isODSSectionSelected;
            }
            set
            {
                Set(() => IsODSSectionSelected, ref _isODSSectionSelected, value);
            }
        }

        private List<MaintenanceAttributeLookup> _equipmentCategoriesList;
        /// <summary>
        /// Every known equipment-category attribute. SetSave uses it to tell category attributes
        /// apart from other component attributes when flagging deletions.
        /// </summary>
        public List<MaintenanceAttributeLookup> EquipmentCategoriesList
        {
            get
            {
                return _equipmentCategoriesList;
            }
            set
            {
                Set(() => EquipmentCategoriesList, ref _equipmentCategoriesList, value);
            }
        }

        private SpecialisedObservableCollection<MultiSelectItemWrapper<MaintenanceAttributeLookup>> _equipmentCategories;
        /// <summary>
        /// Checkbox wrappers used in multi-select mode. Each wrapper calls
        /// EquipmentCategoriesSelectionChanged when it is ticked or unticked.
        /// </summary>
        public SpecialisedObservableCollection<MultiSelectItemWrapper<MaintenanceAttributeLookup>> EquipmentCategories
        {
            get
            {
                return _equipmentCategories;
            }
            set
            {
                Set(() => EquipmentCategories, ref _equipmentCategories, value);
            }
        }

        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _selectedEquipmentCategories;
        /// <summary>
        /// Created in the constructor and rebuilt from the ticked wrappers by
        /// SetNumberOfEquipmentCategoriesSelected. SetSave reads it in multi-select mode.
        /// </summary>
        public SpecialisedObservableCollection<MaintenanceAttributeLookup> SelectedEquipmentCategories
        {
            get { return _selectedEquipmentCategories; }
            set { Set(() => SelectedEquipmentCategories, ref _selectedEquipmentCategories, value); }
        }

        private MaintenanceAttributeLookup _selectedEquipmentCategory;
        /// <summary>
        /// Used in single-select mode. A real change by the user marks the tab dirty and notifies
        /// the owner. Loading sets the backing field instead, so loading does not mark the tab
        /// dirty.
        /// </summary>
        public MaintenanceAttributeLookup SelectedEquipmentCategory
        {
            get
            {
                return _selectedEquipmentCategory;
            }
            set
            {
                if (Set(() => SelectedEquipmentCategory, ref _selectedEquipmentCategory, value))
                {
                    OnSelectedEquipmentCategoryChanged();
                }
            }
        }

        private bool _allowMultiSelectForEquipmentCategory;
        /// <summary>
        /// Read once from the global settings in the constructor. It decides whether equipment
        /// categories load and save as checkboxes or as a single choice.
        /// </summary>
        public bool AllowMultiSelectForEquipmentCategory
        {
            get { return _allowMultiSelectForEquipmentCategory; }
        }

        private bool _isEquipmentCategoryEnabled;
        /// <summary>
        /// Read-only. SetEquipmentCategoryEnablity computes it from view mode, tab rights and the
        /// equipment-category security key.
        /// </summary>
        public bool IsEquipmentCategoryEnabled
        {
            get { return _isEquipmentCategoryEnabled; }
        }

        private bool _isShowComponentRotation;
        /// <summary>
        /// Set once in the constructor. Later changes to view mode or edit state do not update it.
        /// </summary>
        public bool IsShowComponentRotation
        {
            get { return _isShowComponentRotation; }
            set
            {
                Set(() => IsShowComponentRotation, ref _isShowComponentRotation, value);
            }
        }

        private ComponentAlternateNumberDetailEditableCollection _alternativeNumbersList;
        /// <summary>
        /// Editable copies of the entity's alternative numbers, created in FillAlternativeNumber.
        /// SetSave merges the dirty rows back into the entity.
        /// </summary>
        public ComponentAlternateNumberDetailEditableCollection AlternativeNumbersList
        {
            get
            {
                return _alternativeNumbersList;
            }
            set
            {
                Set(() => AlternativeNumbersList, ref _alternativeNumbersList, value);
            }
        }

        private BitmapImage _componentImage;
        /// <summary>
        /// Picture shown on the tab. It is set from the cloud download or from a local path sent by
        /// the image editor, and nulled when the image is deleted or none exists. The edit and
        /// delete commands depend on it.
        /// </summary>
        public BitmapImage ComponentImage
        {
            get { return this._componentImage; }
            set
            {
                Set(() => ComponentImage, ref _componentImage, value);
            }
        }

        /// <summary>
        /// True while no stored image has been loaded, including after a delete. SetComponentImage
        /// sets it false once a download has been attempted.
        /// </summary>
        public bool IsNewComponentImage
        {
            get { return _isNewComponentImage; }
            set { Set(() => IsNewComponentImage, ref _isNewComponentImage, value); }
        }

        private DocumentDetailCollectionViewModel _imageCollection;
        /// <summary>
        /// Document collection for component images, created once by InitialiseImageCollection. The
        /// first document in it is treated as the component's image.
        /// </summary>
        public DocumentDetailCollectionViewModel ImageCollection
        {
            get
            {
                return _imageCollection;
            }
            set
            {
                Set(() => ImageCollection, ref _imageCollection, value);
            }
        }

        private List<Lookup> _conditionsList;
        /// <summary>
        /// Work-order conditions from GetWorkOrderConditions. SelectedAfterCondition defaults to
        /// Good for a new component.
        /// </summary>
        public List<Lookup> ConditionsList
        {
            get { return _conditionsList; }
            set { Set(() => ConditionsList, ref _conditionsList, value); }
        }

        private Lookup _selectedAfterCondition;
        public Lookup SelectedAfterCondition
        {
            get { return _selectedAfterCondition; }
            set { Set(() => SelectedAfterCondition, ref _selectedAfterCondition, value); }
        }

        private ReportWorkOrderViewModel _reportWorkOrder;
        /// <summary>
        /// Null until the latest-condition callout first loads a work-order history. After that it
        /// is never null again, because an empty view model is assigned when nothing is found.
        /// </summary>
        public ReportWorkOrderViewModel ReportWorkOrder
        {
            get { return _reportWorkOrder; }
            set { Set(() => ReportWorkOrder, ref _reportWorkOrder, value); }
        }

        private DefectReportWorkOrderSummaryViewModel _defectReportWorkOrderSummary;
        /// <summary>
        /// Assigned, even as an empty view model, whenever a defect work-order id was resolved.
        /// ViewDefectWorkOrderDetails does nothing while it is null.
        /// </summary>
        public DefectReportWorkOrderSummaryViewModel DefectReportWorkOrderSummary
        {
            get { return _defectReportWorkOrderSummary; }
            set { Set(() => DefectReportWorkOrderSummary, ref _defectReportWorkOrderSummary, value); }
        }

        private DefectWorkOrderViewModel _dDefectWorkOrderDetail;
        /// <summary>
        /// Assigned only when the service returns a detail. After a failed lookup it stays null, so
        /// the next opening of the callout tries again.
        /// </summary>
        public DefectWorkOrderViewModel DefectWorkOrderDetail
        {
            get { return _dDefectWorkOrderDetail; }
            set { Set(() => DefectWorkOrderDetail, ref _dDefectWorkOrderDetail, value); }
        }

        private bool? _isLatestConditionDefectWorkOrder;
        /// <summary>
        /// Null until the callout has been opened for a recognised condition source. It is false
        /// for work-order history and true for defect work-order history.
        /// </summary>
        public bool? IsLatestConditionDefectWorkOrder
        {
            get { return _isLatestConditionDefectWorkOrder; }
            set { Set(() => IsLatestConditionDefectWorkOrder, ref _isLatestConditionDefectWorkOrder, value); }
        }

        private bool _latesConditionCalloutIsOpen;
        /// <summary>
        /// Closed by both navigation commands before they leave the callout.
        /// </summary>
        public bool LatesConditionCalloutIsOpen
        {
            get { return _latesConditionCalloutIsOpen; }
            set { Set(() => LatesConditionCalloutIsOpen, ref _latesConditionCalloutIsOpen, value); }
        }

        private bool _latestConditionCalloutIsBusy;
        /// <summary>
        /// Toggled by the two callout busy helpers, separately from the tab-wide busy flag.
        /// </summary>
        public bool LatestConditionCalloutIsBusy
        {
            get { return _latestConditionCalloutIsBusy; }
            set { Set(() => LatestConditionCalloutIsBusy, ref _latestConditionCalloutIsBusy, value); }
        }

        private string _defectType;
        /// <summary>
        /// Defect type name matched in GetDefectTypeDetailsAsync. When no attribute matches, it
        /// keeps its earlier value.
        /// </summary>
        public string DefectType
        {
            get { return _defectType; }
            set { Set(() => DefectType, ref _defectType, value); }
        }

        private LandingPageDetails _openDefect;
        /// <summary>
        /// This tile and the four below are rebuilt by GetStatisticsData on every load. Each tile
        /// pairs a count with the navigation method that opens the matching list.
        /// </summary>
        public LandingPageDetails OpenDefect
        {
            get { return _openDefect; }
            set { this.Set(() => OpenDefect, ref _openDefect, value); }
        }

        private LandingPageDetails _defectsClosedInLast30Days;
        public LandingPageDetails DefectsClosedInLast30Days
        {
            get { return _defectsClosedInLast30Days; }
            set { this.Set(() => DefectsClosedInLast30Days, ref _defectsClosedInLast30Days, value); }
        }

        private LandingPageDetails _overdueWO;
        public LandingPageDetails OverdueWO
        {
            get { return _overdueWO; }
            set { this.Set(() => OverdueWO, ref _overdueWO, value); }
        }

        private LandingPageDetails _maintenanceHistoryLast3Months;
        public LandingPageDetails MaintenanceHistoryLast3Months
        {
            get { return _maintenanceHistoryLast3Months; }
            set { this.Set(() => MaintenanceHistoryLast3Months, ref _maintenanceHistoryLast3Months, value); }
        }

        private LandingPageDetails _openFindings;
        public LandingPageDetails OpenFindings
        {
            get { return _openFindings; }
            set { this.Set(() => OpenFindings, ref _openFindings, value); }
        }

        private bool _copyAlternativeNumberToComponentCode;
        /// <summary>
        /// Read-only and loaded from the vessel-specific attributes. When true, Validate requires a
        /// non-deleted alternative number of the configured type.
        /// </summary>
        public bool CopyAlternativeNumberToComponentCode
        {
            get { return _copyAlternativeNumberToComponentCode; }
        }

        private string _alternativeNumberTypeToCopy;
        /// <summary>
        /// Display name of the type to copy, used in the validation warning. It is filled only when
        /// the configured id appears in AlternativeTypeList.
        /// </summary>
        public string AlternativeNumberTypeToCopy
        {
            get { return _alternativeNumberTypeToCopy; }
        }

        private string _alternativeNumberTypeIdToCopy;
        /// <summary>
        /// Id of the alternative-number type to copy. A vessel-specific value takes priority over
        /// the global value.
        /// </summary>
        public string AlternativeNumberTypeIdToCopy
        {
            get { return _alternativeNumberTypeIdToCopy; }
        }

        private bool _isShowUpdateRequestButton;
        /// <summary>
        /// Computed by CheckIsControlEnabled. It is also the CanExecute of
        /// UpdateComponentRequestCommand.
        /// </summary>
        public bool IsShowUpdateRequestButton
        {
            get { return _isShowUpdateRequestButton; }
            set { Set(() => IsShowUpdateRequestButton, ref _isShowUpdateRequestButton, value); }
        }

        private string _updateComponentRequestText;
        /// <summary>
        /// Reads "View Requests" while a request is pending and "Update Requests" otherwise.
        /// </summary>
        public string UpdateComponentRequestText
        {
            get { return _updateComponentRequestText; }
            set { Set(() => UpdateComponentRequestText, ref _updateComponentRequestText, value); }
        }

        private bool _isControlComponentNameEnabled;
        /// <summary>
        /// In vessel view, this is false for an already saved component, and the name is then
        /// changed through an update request.
        /// </summary>
        public bool IsControlComponentNameEnabled
        {
            get { return _isControlComponentNameEnabled; }
            set { Set(() => IsControlComponentNameEnabled, ref _isControlComponentNameEnabled, value); }
        }

        private bool _isComponentPendingApproval;
        /// <summary>
        /// True when the shared object's RequestStatus equals the Pending key value. It also opens
        /// the request dialog in view mode.
        /// </summary>
        public bool IsComponentPendingApproval
        {
            get { return _isComponentPendingApproval; }
            set { Set(() => IsComponentPendingApproval, ref _isComponentPendingApproval, value); }
        }

        #endregion Properties

        #region Commands

        RelayCommand _changeSystemAreaCommand;
        /// <summary>
        /// Needs tab rights and a separate security key. The view only re-checks this when
        /// SetEditMode raises CanExecuteChanged.
        /// </summary>
        public RelayCommand ChangeSystemAreaCommand
        {
            get
            {
                return _changeSystemAreaCommand ?? (_changeSystemAreaCommand = new RelayCommand(NavigateSystemArea,
                       () => { return this.HasTabRights && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "6CD0D825-C909-47C7-AB78-350A0D1434AC").Permission; }));

            }
        }

        RelayCommand _navigateToAssignedComponentsCommand;
        public RelayCommand NavigateToAssignedComponentsCommand
        {
            // CanNavigateToAssignedComponents always returns true, so this command is always
            // enabled.
            get { return _navigateToAssignedComponentsCommand ?? (_navigateToAssignedComponentsCommand = new RelayCommand(NavigateToAssignedComponents, CanNavigateToAssignedComponents)); }
        }

        RelayCommand _attributesSelectCommand;
        public RelayCommand AttributesSelectCommand
        {
            get { return _attributesSelectCommand ?? (_attributesSelectCommand = new RelayCommand(SelectAttributes)); }
        }

        RelayCommand _attributesUnSelectCommand;
        public RelayCommand AttributesUnSelectCommand
        {
            get { return _attributesUnSelectCommand ?? (_attributesUnSelectCommand = new RelayCommand(UnSelectAttributes)); }
        }

        RelayCommand<string> _removeEquipmentCategoryCommand;
        public RelayCommand<string> RemoveEquipmentCategoryCommand
        {
            // The command parameter is the AttributeId of the category to untick. It uses the same
            // security key as SetEquipmentCategoryEnablity.
            get { return _removeEquipmentCategoryCommand ?? (_removeEquipmentCategoryCommand = new RelayCommand<string>(RemoveSelectedEquipmentCategory, CanRemoveSelectedEquipmentCategory)); }
        }

        RelayCommand _showLinkedHDMComponentDetailsCommand;
        public RelayCommand ShowLinkedHDMComponentDetailsCommand
        {
            get { return _showLinkedHDMComponentDetailsCommand ?? (_showLinkedHDMComponentDetailsCommand = new RelayCommand(ShowLinkedHDMComponentDetails)); }
        }

        RelayCommand _viewComponentRotationCommand;
        public RelayCommand ViewComponentRotationCommand
        {
            get { return _viewComponentRotationCommand ?? (_viewComponentRotationCommand = new RelayCommand(ViewComponentRotation)); }
        }

        RelayCommand _addComponentImageCommand;
        public RelayCommand AddComponentImageCommand
        {
            // Enabled whenever a vessel id is present, even before an image exists.
            get { return _addComponentImageCommand ?? (_addComponentImageCommand = new RelayCommand(AddComponentImage, CanAddComponentImage)); }
        }

        RelayCommand _editComponentImageCommand;
        public RelayCommand EditComponentImageCommand
        {
            // Enabled only while an image is being shown.
            get { return _editComponentImageCommand ?? (_editComponentImageCommand = new RelayCommand(EditComponentImage, CanEditComponentImage)); }
        }

        RelayCommand _deleteComponentImageCommand;
        public RelayCommand DeleteComponentImageCommand
        {
            // Enabled only when the collection has a selected item and an image is being shown.
            get { return _deleteComponentImageCommand ?? (_deleteComponentImageCommand = new RelayCommand(DeleteComponentImage, CanDeleteComponentImage)); }
        }

        RelayCommand _navigateToAttachmentTabCommand;
        public RelayCommand NavigateToAttachmentTabCommand
        {
            get { return _navigateToAttachmentTabCommand ?? (_navigateToAttachmentTabCommand = new RelayCommand(NavigateToAttachmentTab)); }
        }

        RelayCommand _viewDefectWorkOrderDetailsCommand;
        public RelayCommand ViewDefectWorkOrderDetailsCommand { get { return _viewDefectWorkOrderDetailsCommand ?? (_viewDefectWorkOrderDetailsCommand = new RelayCommand(ViewDefectWorkOrderDetails)); } }

        RelayCommand _viewWorkOrderDetailsCommand;
        public RelayCommand ViewWorkOrderDetailsCommand { get { return _viewWorkOrderDetailsCommand ?? (_viewWorkOrderDetailsCommand = new RelayCommand(ViewWorkOrderDetails)); } }

        RelayCommand _getLatestConditionsDetailsCommand;
        public RelayCommand GetLatestConditionsDetailsCommand
        {
            get { return _getLatestConditionsDetailsCommand ?? (_getLatestConditionsDetailsCommand = new RelayCommand(GetLatestConditionsDetails)); }
        }

        private RelayCommand _updateComponentRequestCommand;
        public RelayCommand UpdateComponentRequestCommand
        {
            // Enabled from the button's visibility flag. SetEditMode raises CanExecuteChanged so
            // that the view picks up the change.
            get { return _updateComponentRequestCommand ?? (_updateComponentRequestCommand = new RelayCommand(UpdateComponentRequest, CanUpdateComponentRequest)); }
        }

        #endregion Commands

        #region Constructor

        /// <summary>
        /// The dual-fuel flag for an existing component is taken from the saved object. For a new
        /// component it comes from the caller.
        /// </summary>
        public GeneralTabViewModel(INavigationContext context,
           UserMenuItem selectedVessel, string componentCategoryId, string componentId, ComponentMainViewModel sharedObject, Action valuesChanged, string parentComponentId, string alternateHierarchyTemplateId, string topLevelParentId, bool isDuelFuelTypeApplicableForSystemArea, bool isDuelFuelTypeApplicableForVessel, bool isFromComponentsView, Action navigateToAttachmentAndLinksTab, Action navigateToInspectionFindingsSection)
           : base(context, "GENERAL", true, isFormRequired: true)
        {
            // The callbacks and the shared object are stored first, because FillAlternativeNumber
            // and the enablement checks below use them.
            ValuesChanged = valuesChanged;
            NavigateToAttachmentAndLinksTab = navigateToAttachmentAndLinksTab;
            NavigateToInspectionFindingsSection = navigateToInspectionFindingsSection;
            SharedObject = sharedObject;

            this._selectedVessel = selectedVessel;
            // selectedVessel is dereferenced here, so it must not be null.
            this._vesselId = selectedVessel.Identifier;

            this._selectedSystemAreaId = componentCategoryId;
            // Both ids start equal. SetSave treats them as still equal when the picker was never
            // used and puts the original category back.
            this._previousSelectedSystemAreaId = componentCategoryId;

            this._parentPtrId = this._previousParentPtrId = parentComponentId;
            this._componentId = componentId;

            // For a new component this is false, so NavigateSystemArea starts from the category
            // passed in.
            this._isInEdit = SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.PtrId);

            this._hierarchyTemplateId = alternateHierarchyTemplateId;
            this._topLevelComponentId = topLevelParentId;
            this._isDuelFuelTypeApplicableForSystemArea = _isInEdit ? SharedObject.IsDuelFuelTypesApplicableForSystemArea : isDuelFuelTypeApplicableForSystemArea;
            this._isDuelFuelTypeApplicableForVessel = isDuelFuelTypeApplicableForVessel;
            this._showSFICode = !string.IsNullOrWhiteSpace(_hierarchyTemplateId);
            RaisePropertyChanged(() => SFICode);

            this._isFromComponentsView = isFromComponentsView;
            // These handlers keep the ODS section and fuel-type checkboxes in step with changes
            // made on the shared object.
            this.SharedObject.OnODSContainingSelectionChanged += CheckIsODSSectionEnabled;
            this.SharedObject.OnIsDuelFuelApplicableChanged += UncheckFuelTypes;
            // This is computed once. Later changes to view mode or edit state do not update it.
            IsShowComponentRotation = IsInViewMode || _isInEdit;

            // The list is created before any load so that SetNumberOfEquipmentCategoriesSelected
            // and SetSave always have a list to fill or read.
            SelectedEquipmentCategories = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext);
            // The mode is fixed here. Every later load and save of equipment categories follows
            // it.
            _allowMultiSelectForEquipmentCategory = VMService.ModuleService.GlobalSettings.AllowMultiSelectForEquipmentCategory;
            RaisePropertyChanged(() => AllowMultiSelectForEquipmentCategory);

            // This runs only in the constructor and not on Refresh, so refreshing the tab does not
            // add duplicate rows.
            FillAlternativeNumber();

            // HasTabRights reads SharedObject, so this has to come after SharedObject is assigned.
            SetControlEnabilities();
            // The parent meter id has to be known before the first Refresh, because the child
            // fuel-type request uses it as a filter.
            SetParentMeterId();
            //
            // Messages
            //
            Messenger.Default.Register<ComponentCategoryTreeResponseViewModel>(this, ID, SetSelectedSystemAreaDetails);
            // The image editor's local file path arrives on the ID-prefixed token and is shown by
            // RefreshComponentImageDetail.
            Messenger.Default.Register<string>(this, ID + "RefreshImageDetail", RefreshComponentImageDetail);
            // This token carries no ID, so every live instance of this tab that has registered
            // receives the meter id.
            Messenger.Default.Register<string>(this, "Refresh Child Component Fuel Types Token", RefreshFuelTypes);
            // Updated document items arrive on an ID-prefixed token. SetImageAttachment selects
            // the new one.
            Messenger.Default.Register<DocumentDetailCollectionViewModel>(this, ID + "RefreshItemsDetail", SetImageAttachment);

            // Fuel type is required only after RefreshFuelTypes has received a parent meter id.
            AddPropertyValidation(() => SelectedFuelType, () =>
            {
                return IsFuelTypeRequired && SelectedFuelType == null ? "Fuel type cannot be blank." : string.Empty;
            });
        }

        /// <summary>
        /// Design-time constructor. It fills sample values and a sample QR code only when running
        /// in the designer.
        /// </summary>
        public GeneralTabViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "GENERAL", false)
        {
            if (IsInDesignMode)
            {
                SharedObject =
                    new
                    Framework.Common.Module.ViewModelBase.ComponentMainViewModel(Common.Services.Default.NavigationContext.DesignContext())

                    {
                        PtrId = "GLAS00008745",
                        ComponentName = "Main Engine",
                        SerialNumber = "AA4626",
                        ClassCode = "\u00A0Nippon Kaiji Kyokai (ClassNK)",
                        Position = "Port",
                        IsActive = true,
                        IsCritical = true,
                        IsRunningHoursCounter = true,
                        Remarks = "Remarks"
                    };

                if (!string.IsNullOrWhiteSpace(SharedObject.PtrId))
                {
                    var data = new Dictionary<string, string>
                {
                    { "Component Id:", SharedObject.PtrId},
                    { "Component Name:", SharedObject.ComponentName},
                    { "Position:", SharedObject.Position},
                    { "Maker:", SharedObject.MakerName},
                    { "Model:", SharedObject.ModelType},
                    { "Class Code:", SharedObject.ClassCode},
                    { "Alternative Number:", SharedObject.AlternativeNumber},
                    { "Warranty Date:", SharedObject.WarrantyEndDate.HasValue ? SharedObject.WarrantyEndDate.Value.ToString("dd MMM yyyy"): null}
                };

                    QRCode = new QRCodeViewModel(Common.Services.Default.NavigationContext.DesignContext(), data);
                }
            }
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// A null parameter skips the lookup rebuild and the data load, but the QR code, the
        /// system-area picker, the image size limit and the command refresh still run.
        /// </summary>
        public override void Refresh(ComponentMainViewModel parameter)
        {
            if (parameter != null)
            {
                // New lookup view models replace the old ones on every Refresh, each pre-selected
                // from the shared object.
                BindLookups();

                // The busy flag only covers starting GetDataAsync, because the task is not
                // awaited. GetDataAsync sets its own busy flag for the whole load.
                AddIsBusy();

                try
                {
                    // Any previous load is cancelled before a new token is issued, so results from
                    // an earlier Refresh are not applied after a newer one.
                    ReleaseCurrentCancelationToken();

                    CancellationToken cancelation = GetCurrentCancellationToken();

                    Task task = GetDataAsync(cancelation);
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // The QR code is rebuilt on every Refresh, even when parameter is null, so it reflects
            // the current name, maker, model and warranty. It is only created for a component that
            // is already saved and so has a PtrId.
            if (!string.IsNullOrWhiteSpace(SharedObject.PtrId))
            {
                var qrCodeData = new Dictionary<string, string>
                {
                    { "Component Id:", SharedObject.PtrId},
                    { "Component Name:", SharedObject.ComponentName},
                    { "Position:", SharedObject.Position},
                    { "Maker:", SharedObject.MakerName},
                    { "Model:", SharedObject.ModelType},
                    { "Class Code:", SharedObject.ClassCode},
                    { "Alternative Number:", SharedObject.AlternativeNumber},
                    { "Warranty Date:", SharedObject.WarrantyEndDate.HasValue ? SharedObject.WarrantyEndDate.Value.ToString("dd MMM yyyy"): null}
                };

                // A new QR view model replaces the old one on each Refresh. The old one is not
                // cleaned up here.
                QRCode = new QRCodeViewModel(this.NavigationContext, qrCodeData);
            }

            // When opened from the components view, the system-area picker opens straight away.
            if (_isFromComponentsView)
            {
                NavigateSystemArea();
            }

            // The image size limit comes from the global settings. When the settings are
            // unavailable or give zero, it falls back to 51200.
            _componentImageMaxSize = (VMService.ModuleService != null && VMService.ModuleService.GlobalSettings != null && VMService.ModuleService.GlobalSettings.VesselImageMaxSize != 0) ? VMService.ModuleService.GlobalSettings.VesselImageMaxSize : 51200;

            // The image commands depend on the vessel id and the shown image, so their enabled
            // state is refreshed here.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Validation shows one warning dialog per rule that fails. The fuel-type check is skipped
        /// when the counter check has already failed, so at most one of those two warnings appears.
        /// </summary>
        public override bool Validate()
        {
            //Capture counter Readings
            bool counterReadingsValidated = true;

            // Counter checks apply only when counter readings are to be captured. For example,
            // with capture on and all three counter flags null, the check fails and a warning is
            // shown.
            if (SharedObject.IsCaptureCounterReadings)
            {
                // When counter readings are to be captured, at least one of the revolution,
                // running-hours or event counters must be on. A null flag counts as off.
                counterReadingsValidated = SharedObject.IsRevolutionCounter.GetValueOrDefault() || SharedObject.IsRunningHoursCounter.GetValueOrDefault() || SharedObject.IsEventCounter.GetValueOrDefault();

                if (!counterReadingsValidated)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Atleast one counter should be filled.");
                }
            }


            // This starts from the counter result. A counter failure therefore also fails the fuel
            // check, which feeds both IsTabValid and the return value.
            bool fuelTypeValidated = counterReadingsValidated;

            // If Fuel Type is applicable, then Fuel Type Selection is mandatory for duel fule Component Fuel Type 
            if (counterReadingsValidated && IsFuelTypeVisible && string.IsNullOrWhiteSpace(SharedObject.PtrParentId) && SharedObject.IsDuelFuelTypesApplicable)
            {
                // At least one parent fuel type must carry a value. For example, two fuel types
                // with one ticked passes, and two with neither ticked fails.
                fuelTypeValidated = ParentComponentFuelTypes != null && ParentComponentFuelTypes.Any(x => !string.IsNullOrWhiteSpace(x.AttributeValue));
                if (!fuelTypeValidated)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Atleast one fuel type should be selected.");
                }
            }

            bool validatedAlternativeNumber = true;

            //Mandatory validation for specified alternative number to be copied to equipment code
            if (_copyAlternativeNumberToComponentCode)
            {
                // When the vessel is set to copy an alternative number into the component code, a
                // non-deleted alternative number of the configured type must exist.
                if (AlternativeNumbersList == null
                    || (AlternativeNumbersList != null && !AlternativeNumbersList.Any(x => !x.Deleted && x.AlternateNumberId == _alternativeNumberTypeIdToCopy)))
                {
                    validatedAlternativeNumber = false;
                    VMService.DialogService.AlertOnUI(MessageType.Warning, string.Format("Entering a {0} alternative number is mandatory to copy it into the equipment code.", _alternativeNumberTypeToCopy));
                }
            }

            // IsTabValid is updated only when a fuel type is required. In that case the
            // alternative-number check does not count towards it, although it does count towards
            // the return value.
            if (IsFuelTypeRequired)
            {
                // base.Validate runs the property rules, including the fuel-type rule added in the
                // constructor.
                this.IsTabValid = base.Validate() && fuelTypeValidated;
            }

            // All three checks must pass. Each failed custom check has already shown its own
            // warning above.
            return base.Validate() && fuelTypeValidated && validatedAlternativeNumber;
        }

        /// <summary>
        /// Adds a copy of each of the entity's alternative numbers to the editable list. Each copy
        /// reports edits through RaiseValuesChanged. Items already in the list are kept, so calling
        /// this again would add duplicates.
        /// </summary>
        private void FillAlternativeNumber()
        {
            if (AlternativeNumbersList == null)
            {
                // The collection is created lazily. Each row it holds reports edits through
                // RaiseValuesChanged.
                AlternativeNumbersList = new ComponentAlternateNumberDetailEditableCollection(NavigationContext, RaiseValuesChanged);
            }

            if (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.AlternateNumberDetails != null && SharedObject.Entity.AlternateNumberDetails.Any())
            {
                foreach (var item in SharedObject.Entity.AlternateNumberDetails)
                {
                    // New detail objects are built from the entity's values, so edits in the list
                    // stay off the entity until SetSave merges them back.
                    this.AlternativeNumbersList.Add(new ComponentAlternateNumberDetailViewModel(new Contracts.Custom.PlannedMaintenance.ComponentAlternateNumberDetail()
                    {
                        AlternateNumber = item.AlternateNumber,
                        AlternateNumberId = item.AlternateNumberId,
                        PtrId = item.PtrId,
                        VadId = item.VadId,
                        Deleted = item.Deleted
                    }, NavigationContext, RaiseValuesChanged));
                }
            }
        }

        /// <summary>
        /// Handles the system area chosen in the tree dialog. The new category and parent are
        /// written straight onto the shared object, and the parameter tab is told about the new
        /// category.
        /// </summary>
        private void SetSelectedSystemAreaDetails(ComponentCategoryTreeResponseViewModel selectedSystemArea)
        {
            if (selectedSystemArea != null)
            {
                string categoryId = selectedSystemArea.CategoryId;
                // The category id is sent on the parameter-refresh token before this tab updates
                // its own fields.
                Messenger.Default.Send(categoryId, Constant.ComponentParameterRefreshToken);

                this._selectedSystemAreaId = selectedSystemArea.CategoryId;
                // These fields now differ from their previous values, so SetSave keeps the picked
                // area and parent instead of restoring the originals.
                this._parentPtrId = selectedSystemArea.ParentComponentId;

                SharedObject.PgrId = categoryId;
                SharedObject.PtrParentId = selectedSystemArea.ParentComponentId;
                // The component is no longer treated as "in edit" here, so reopening the picker
                // starts from the newly chosen area rather than the saved PgrId.
                this._isInEdit = false;

                // Notifies the owner that the component changed.
                RaiseValuesChanged();
            }
        }

        /// <summary>
        /// Opens the linked HDM component dialog using the shared object's LinkedHDMComponentId and
        /// this vessel.
        /// </summary>
        private void ShowLinkedHDMComponentDetails()
        {
            PMSNavigationParameter param = new PMSNavigationParameter
            {
                ComponentId = this.SharedObject.LinkedHDMComponentId,
                VesselId = _vesselId
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddEditLinkedHDMComponentDetailsDialogView(this.NavigationContext, param);
        }

        /// <summary>
        /// Null-safe call of the owner callback. It is passed to every alternative-number row and
        /// called after image, category and system-area changes.
        /// </summary>
        public void RaiseValuesChanged()
        {
            if (this.ValuesChanged != null)
            {
                this.ValuesChanged();
            }
        }

        /// <summary>
        /// Builds new maker, designer and model lookups on each refresh. Each one is pre-selected
        /// from the names and ids already on the shared object, and only when a name is present.
        /// </summary>
        private void BindLookups()
        {
            MakerLookup = new MakerLookupControlViewModel(NavigationContext, this.OnSelectedMakerChange);

            if (!string.IsNullOrWhiteSpace(SharedObject.MakerName))
            {
                // The saved maker is shown by building a scroll item from its name and id, without
                // searching the lookup. The id may be null when only a name is stored.
                MakerLookup.SelectedItem = new BaseScrollItem<Lookup>(new Lookup { Description = SharedObject.MakerName, Identifier = SharedObject.PtrManufacturerId });
            }

            DesignerLookup = new DesignerLookupControlViewModel(NavigationContext, null, this.OnSelectedDesignerChange);

            if (!string.IsNullOrWhiteSpace(SharedObject.Designer))
            {
                // The designer is pre-selected the same way, from the stored Designer name and
                // EdtId.
                DesignerLookup.SelectedItem = new BaseScrollItem<Lookup>(new Lookup { Description = SharedObject.Designer, Identifier = SharedObject.EdtId });
            }

            ModelLookup = new ModelLookupControlViewModel(NavigationContext, null, OnSelectedModelChange);

            if (!string.IsNullOrWhiteSpace(SharedObject.ModelType))
            {
                // The model is pre-selected from ModelType and PptId.
                ModelLookup.SelectedItem = new BaseScrollItem<Lookup>(new Lookup { Description = SharedObject.ModelType, Identifier = SharedObject.PptId });
            }
        }

        /// <summary>
        /// A cleared selection, or one without an entity, nulls both ModelType and PptId, so the
        /// name and the id never disagree.
        /// </summary>
        private void OnSelectedModelChange(BaseScrollItem<Lookup> selectedItem)
        {
            if (SharedObject != null)
            {
                if (selectedItem != null && selectedItem.Entity != null)
                {
                    SharedObject.ModelType = selectedItem.Entity.Description;
                    SharedObject.PptId = selectedItem.Entity.Identifier;
                }
                else
                {
                    SharedObject.ModelType = null;
                    SharedObject.PptId = null;
                }
            }
        }

        /// <summary>
        /// Clears Designer and EdtId together when there is no selection, and copies both
        /// otherwise.
        /// </summary>
        private void OnSelectedDesignerChange(BaseScrollItem<Lookup> selectedItem)
        {
            if (SharedObject != null)
            {
                if (selectedItem != null && selectedItem.Entity != null)
                {
                    SharedObject.Designer = selectedItem.Entity.Description;
                    SharedObject.EdtId = selectedItem.Entity.Identifier;
                }
                else
                {
                    SharedObject.Designer = null;
                    SharedObject.EdtId = null;
                }
            }
        }

        /// <summary>
        /// Keeps MakerName and PtrManufacturerId paired. Both are set from the chosen entity, or
        /// both are nulled.
        /// </summary>
        private void OnSelectedMakerChange(BaseScrollItem<Lookup> selectedItem)
        {
            if (SharedObject != null)
            {
                if (selectedItem != null && selectedItem.Entity != null)
                {
                    SharedObject.MakerName = selectedItem.Entity.Description;
                    SharedObject.PtrManufacturerId = selectedItem.Entity.Identifier;
                }
                else
                {
                    SharedObject.MakerName = null;
                    SharedObject.PtrManufacturerId = null;
                }
            }
        }

        /// <summary>
        /// Opens the system-area tree. The reply arrives on the Messenger token ID, which is
        /// registered in the constructor and handled by SetSelectedSystemAreaDetails.
        /// </summary>
        private void NavigateSystemArea()
        {
            var param = new Dictionary<string, object>
            {
               { "SelectedVessel", _selectedVessel },
               { "ParentId", ID },
               { "CategoryId", this._isInEdit ? SharedObject.PgrId : this._selectedSystemAreaId },
               { "ComponentId", SharedObject.PtrId },
               { "IsParameterTabVisibleKey", this.IsParameterTabVisible },
               { "ParentComponentIdKey", SharedObject.PtrParentId },
               { "IsComponentView", true},
               { "IsAdd", false },
               { "ShowMasterTree", true },
               { "SystemAreaOriginModule", VesselModules.PlannedMaintenance.GetKeyValue() }
            };

            // The template key is added only when one exists. Otherwise the tree receives no
            // HierarchyTemplateId at all.
            if (!string.IsNullOrWhiteSpace(this._hierarchyTemplateId))
            {
                param.Add("HierarchyTemplateId", this._hierarchyTemplateId);
            }

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateComponentCategorySystemAreaTree(NavigationContext, param);
        }

        /// <summary>
        /// Loads all lookups and statistics in parallel. Each loader catches its own cancellation,
        /// so one cancelled call does not fail the others.
        /// </summary>
        private async Task GetDataAsync(CancellationToken cancelToken)
        {
            // This busy flag covers the whole load, including the sequential steps after the
            // parallel group.
            AddIsBusy();

            try
            {
                // Every loader in this group catches its own cancellation and still completes, so
                // WhenAll waits for all of them, and loaders that finish still apply their
                // results.
                await Task.WhenAll(
                    GetMaintenanceAttributesAsync(cancelToken),
                    GetDepartments(cancelToken),
                    GetEnvironmentCategoryList(cancelToken),
                    GetFuelTypesListForParentComponentAsync(cancelToken),
                    GetFuelTypesListForChildComponentAsync(cancelToken),
                    GetWorkOrderConditions(cancelToken),
                    GetStatisticsData(cancelToken));

                // Vessel-specific attributes are loaded after the parallel group. The copy-to-code
                // lookup reads AlternativeTypeList, which is filled by
                // GetMaintenanceAttributesAsync in that group.
                await GetVesselSpecificAttributes();//To avoid concurrent calls to Data Layer and dropping of silent exception

                // The image collection is loaded last, once the lookups have finished.
                GetImageCollection();
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Runs the five tile counts in parallel. Each one assigns its own tile, so a slow count
        /// does not hold back the others.
        /// </summary>
        private async Task GetStatisticsData(CancellationToken cancelToken)
        {
            try
            {
                await Task.WhenAll(
                    GetOpenDefectsCountForComponentAsync(cancelToken),
                    GetDefectsClosedInLast30DaysCountForComponent(cancelToken),
                    GetWorkBasketOverdueCountForComponent(cancelToken),
                    GetMaintenanceHistoryCountForComponent(cancelToken),
                    GetOpenFindingsCountForComponent(cancelToken));
            }
            catch (OperationCanceledException)
            { }
        }

        /// <summary>
        /// With no component or vessel id, as for a new component, the count stays 0, but the tile
        /// and its navigation command are still created. The four statistics methods below follow
        /// the same pattern.
        /// </summary>
        private async Task GetOpenDefectsCountForComponentAsync(CancellationToken cancelToken)
        {
            int openDefectCount = 0;

            try
            {
                // Both ids are needed. For an unsaved component the service call is skipped.
                if (!string.IsNullOrWhiteSpace(_componentId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    openDefectCount = await VMService.DataService.PMSComponentAPI.GetOpenDefectsCountForComponent(_componentId, _vesselId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            { }

            // The tile is assigned after the try block, so a cancelled call still produces a tile
            // with a count of 0.
            OpenDefect = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(openDefectCount),
                CommandData = NavigateOpenDefects
            };
        }

        /// <summary>
        /// Counts defects closed in the last 30 days for this component and vessel, and otherwise
        /// follows the open-defect pattern.
        /// </summary>
        private async Task GetDefectsClosedInLast30DaysCountForComponent(CancellationToken cancelToken)
        {
            int defectsClosedIn30DaysCount = 0;

            try
            {
                if (!string.IsNullOrWhiteSpace(_componentId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    defectsClosedIn30DaysCount = await VMService.DataService.PMSComponentAPI.GetDefectsClosedInLast30DaysCountForComponent(_componentId, _vesselId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            { }

            DefectsClosedInLast30Days = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(defectsClosedIn30DaysCount),
                CommandData = NavigateDefectsClosedInLast30Days
            };
        }

        private async Task GetWorkBasketOverdueCountForComponent(CancellationToken cancelToken)
        {
            int overdueWOCount = 0;

            try
            {
                if (!string.IsNullOrWhiteSpace(_componentId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    // Overdue work orders come from the work-basket API, not the component API.
                    overdueWOCount = await VMService.DataService.SSMarineWorkBasketAPI.GetWorkBasketOverdueCountForComponent(_componentId, _vesselId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            { }

            OverdueWO = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(overdueWOCount),
                CommandData = NavigateOverdueWOCount
            };
        }

        /// <summary>
        /// The three-month maintenance history count also comes from the work-basket API.
        /// </summary>
        private async Task GetMaintenanceHistoryCountForComponent(CancellationToken cancelToken)
        {
            int maintenanceHistoryLast3MonthsCount = 0;

            try
            {
                if (!string.IsNullOrWhiteSpace(_componentId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    maintenanceHistoryLast3MonthsCount = await VMService.DataService.SSMarineWorkBasketAPI.GetMaintenanceHistoryCountForComponent(_componentId, _vesselId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            { }

            MaintenanceHistoryLast3Months = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(maintenanceHistoryLast3MonthsCount),
                CommandData = NavigateMaintenanceHistoryLast3Months
            };
        }

        /// <summary>
        /// Open findings come from the component API. The tile opens the inspection-findings
        /// section.
        /// </summary>
        private async Task GetOpenFindingsCountForComponent(CancellationToken cancelToken)
        {
            int openFindingsCount = 0;

            try
            {
                if (!string.IsNullOrWhiteSpace(_componentId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    openFindingsCount = await VMService.DataService.PMSComponentAPI.GetOpenFindingsCountForComponent(_componentId, _vesselId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            { }

            OpenFindings = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(openFindingsCount),
                CommandData = NavigateOpenFindings
            };
        }

        /// <summary>
        /// Loads the callout details for the latest condition only once. Each detail object is
        /// fetched only while it is still null, so reopening the callout reuses what was already
        /// loaded.
        /// </summary>
        private void SetLatestConditionDetails()
        {
            // Both the source id and the source type must be present. Otherwise nothing loads and
            // the defect flag keeps its earlier value.
            if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.ConditionSourceId) && !string.IsNullOrWhiteSpace(SharedObject.MlaIdConditionSource))
            {
                // The source type is compared with the key values of the two history kinds. Any
                // other type loads nothing.
                if (SharedObject.MlaIdConditionSource == ComponentConditionSourceType.WorkOrderHistory.GetKeyValue())
                {
                    IsLatestConditionDefectWorkOrder = false;

                    if (ReportWorkOrder == null)
                    {
                        // The task is not awaited, so the callout opens at once and shows its own
                        // busy flag while loading.
                        _ = GetRWDWorkOrderDetails();
                    }
                }
                else if (SharedObject.MlaIdConditionSource == ComponentConditionSourceType.DefectWorkOrderHistory.GetKeyValue())
                {
                    IsLatestConditionDefectWorkOrder = true;

                    if (DefectWorkOrderDetail == null)
                    {
                        if (DefectWorkOrderDetail == null)
                        {
                            _ = GetDefectDetails();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cancels any other load that shares the tab's cancellation token before starting. A
        /// refresh still running could therefore be cancelled by opening the callout.
        /// </summary>
        private async Task GetRWDWorkOrderDetails()
        {
            AddLatesConditionColloutBusy();

            // Releasing the shared token here also cancels any data load from Refresh that is
            // still running.
            ReleaseCurrentCancelationToken();

            CancellationToken cancelToken = CreateCurrentCancelationToken();

            EvraTo.Contracts.Custom.PlannedMaintenance.ReportWorkOrder data = null;

            try
            {
                // First attempt: the condition source id is looked up as planned work history.
                var reportWorkDoneData = await VMService.DataService.VesselPMSService.GetWorkHistoryDetail(SharedObject.ConditionSourceId, cancelToken);

                // When the planned work history has no work-order detail, the same id is looked up
                // as unplanned work history.
                if (reportWorkDoneData != null && reportWorkDoneData.WorkOrderDetail == null)
                {
                    reportWorkDoneData = await VMService.DataService.VesselPMSService.GetUnplannedWorkHistoryDetail(SharedObject.ConditionSourceId, cancelToken);
                }

                // Only the work-order detail is kept from whichever history lookup answered last.
                if (reportWorkDoneData != null)
                {
                    data = reportWorkDoneData.WorkOrderDetail;
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // The callout's busy flag is cleared before the view model is assigned, even when
                // the call was cancelled.
                RemoveLatesConditionColloutBusy();
            }

            // An empty view model is assigned when nothing is found, so ReportWorkOrder becomes
            // non-null and later callout openings do not fetch again.
            if (data != null)
            {
                ReportWorkOrder = new ReportWorkOrderViewModel(data, NavigationContext);
            }
            else
            {
                ReportWorkOrder = new ReportWorkOrderViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// The defect work-order id has to be resolved from the history id before the summary and
        /// detail can be fetched, so those two calls run only after it and in parallel with each
        /// other.
        /// </summary>
        private async Task GetDefectDetails()
        {
            // The token is replaced before the busy flag is set, so any earlier load sharing the
            // token is cancelled first.
            ReleaseCurrentCancelationToken();

            CancellationToken token = CreateCurrentCancelationToken();

            AddLatesConditionColloutBusy();

            try
            {
                // This sets _dwoId, and the calls below depend on it.
                await GetDefectWorkOrderDetailsForHistoryIdAsync(token);

                if (!string.IsNullOrWhiteSpace(_dwoId))
                {
                    await Task.WhenAll(
                        GetDefectSummary(token),
                        GetDefectWorkOrderDetails(token));
                }

                // The defect type depends on DefectWorkOrderDetail.CategoryId, so it is looked up
                // only after the detail has loaded. It does nothing if the detail is still null.
                await GetDefectTypeDetailsAsync(token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveLatesConditionColloutBusy();
            }
        }

        private async Task GetDefectWorkOrderDetailsForHistoryIdAsync(CancellationToken token)
        {
            string response = null;

            try
            {
                if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.ConditionSourceId))
                {
                    // This call uses the tab's current token rather than the token argument.
                    response = await VMService.DataService.SSDefectManagerAPI.GetDefectWorkOrderDetailsForHistoryId(SharedObject.ConditionSourceId, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            { }


            // A cancelled or empty lookup sets _dwoId to null, and the summary and detail calls
            // are then skipped.
            this._dwoId = response;
        }

        /// <summary>
        /// Summary for the defect work order identified by _dwoId. The caller runs this only when
        /// _dwoId is non-blank.
        /// </summary>
        private async Task GetDefectSummary(CancellationToken token)
        {
            EvraTo.Contracts.Custom.DefectManager.DefectReportWorkOrderSummary defectReportWorkOrderSummary = null;

            try
            {
                defectReportWorkOrderSummary = await VMService.DataService.VesselServiceCoreAPI.GetDefectReportWOSummary(_dwoId, token);
            }
            catch (OperationCanceledException)
            { }

            if (defectReportWorkOrderSummary != null)
            {
                // An empty view model is assigned when nothing comes back, so
                // ViewDefectWorkOrderDetails still finds a non-null summary.
                DefectReportWorkOrderSummary = new DefectReportWorkOrderSummaryViewModel(defectReportWorkOrderSummary, NavigationContext);
            }
            else
            {
                DefectReportWorkOrderSummary = new DefectReportWorkOrderSummaryViewModel(NavigationContext);
            }
        }

        private async Task GetDefectWorkOrderDetails(CancellationToken token)
        {
            EvraTo.Contracts.Custom.DefectManager.DefectWorkOrder response = null;

            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetDefectWorkOrderForEdit(_dwoId, token);
            }
            catch (OperationCanceledException)
            { }


            // The detail is assigned only when found. CategoryId from it drives the defect-type
            // lookup.
            if (response != null)
            {
                DefectWorkOrderDetail = new DefectWorkOrderViewModel(response, NavigationContext, false);
            }
        }

        private async Task GetDefectTypeDetailsAsync(CancellationToken token)
        {
            if (DefectWorkOrderDetail != null)
            {
                List<EvraTo.Contracts.Custom.DefectManager.DefectWorkOrderAttribute> filters = null;

                // Only defect-type attributes are requested. The match below then narrows them to
                // the work order's category.
                List<DefectAttribute> filterRequest = new List<DefectAttribute> { DefectAttribute.DefectType };

                try
                {
                    filters = await VMService.DataService.VesselServiceCoreAPI.GetDefectWorkOrderAttribute(filterRequest, token);
                }
                catch (OperationCanceledException)
                { }

                if (filters != null && filters.Any())
                {
                    // The attribute must match both the defect-type lookup code and the work
                    // order's category.
                    EvraTo.Contracts.Custom.DefectManager.DefectWorkOrderAttribute attribute = filters.FirstOrDefault(x => x.LookupCode.Equals(DefectAttribute.DefectType.GetDescription()) && x.DalId == DefectWorkOrderDetail.CategoryId);

                    if (attribute != null)
                    {
                        DefectType = attribute.AttributeName;
                    }
                }
            }
        }

        private async Task GetEnvironmentCategoryList(CancellationToken cancelToken)
        {
            try
            {
                // The request asks for pollution categories whose parameter marks them to keep the
                // component as a child.
                EvraTo.Contracts.Custom.EnvironmentalManagement.EnvironmentCategoryRequest request = new Contracts.Custom.EnvironmentalManagement.EnvironmentCategoryRequest
                {
                    CategoriesTypeEnum = new List<EnvironmentCategoriesType> { EnvironmentCategoriesType.EnvironmentPollution },  // Identifies the Category type as "Pollution"
                    Parameter1List = new List<string> { EnvironmentCategoryParameter1.KeepComponentAsChild.GetKeyValue() },            // Parameter to identifty the Environmental Category - "Keep component as a Child".
                };

                // The list is replaced with whatever the service returns, which may be null.
                this.CategoryList = await VMService.DataService.VesselServiceCoreAPI.GetEnvironmentalCategories(request, cancelToken);
            }
            catch (OperationCanceledException)
            { }
        }

        private async Task GetMaintenanceAttributesAsync(CancellationToken cancelToken)
        {
            List<EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup> maintenanceAttributes = null;

            try
            {
                // A single call fetches both alternative-number types and equipment categories.
                maintenanceAttributes = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(
                                                    new List<MaintenanceAttributeLookupCode> { MaintenanceAttributeLookupCode.AltNumType, MaintenanceAttributeLookupCode.EquipmentCategoryType }, cancelToken);
            }
            catch (OperationCanceledException)
            { }

            // A single call returns both alternative-number types and equipment categories, and
            // they are split here by lookup code.
            if (maintenanceAttributes != null && maintenanceAttributes.Any())
            {
                var alternatePartList = maintenanceAttributes.Where(x => x.LookupCode == MaintenanceAttributeLookupCode.AltNumType.GetKeyValue()).ToList();

                if (alternatePartList != null && alternatePartList.Any())
                {
                    // AlternativeTypeList is replaced only when some types came back, so an empty
                    // answer keeps the earlier list.
                    this.AlternativeTypeList = alternatePartList.Select(x => new MaintenanceAttributeLookupViewModel(x, NavigationContext)).ToList();
                }

                // Unlike the type list, this is replaced every time, even with an empty result.
                EquipmentCategoriesList = maintenanceAttributes.Where(x => x.LookupCode == MaintenanceAttributeLookupCode.EquipmentCategoryType.GetKeyValue()).ToList();

                if (EquipmentCategoriesList != null && EquipmentCategoriesList.Any())
                {
                    var selectedAttributes = new List<string>();

                    if (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.ComponentAttributes != null && SharedObject.Entity.ComponentAttributes.Any())
                    {
                        // Holds every attribute id the component already has, fuel types included.
                        // Matching against category ids below keeps only the categories.
                        selectedAttributes = SharedObject.Entity.ComponentAttributes.Select(x => x.MlaIdAttribute).ToList();
                    }

                    // In multi-select mode each category becomes a checkbox wrapper, pre-ticked
                    // when the component already has that attribute. In single-select mode the
                    // first category the component has is chosen.
                    if (AllowMultiSelectForEquipmentCategory)
                    {
                        this.EquipmentCategories = new SpecialisedObservableCollection<MultiSelectItemWrapper<MaintenanceAttributeLookup>>(NavigationContext, EquipmentCategoriesList.Select(x => new MultiSelectItemWrapper<MaintenanceAttributeLookup>()
                        {
                            IsSelected = selectedAttributes != null ? selectedAttributes.Any(a => string.Equals(a, x.AttributeId)) : false,
                            Item = x,
                            OnSelected = EquipmentCategoriesSelectionChanged
                        }));

                        // Brings the selected list and the ticked count in line with the wrappers
                        // that were just pre-ticked.
                        SetNumberOfEquipmentCategoriesSelected();
                    }
                    else
                    {
                        // The backing field is set directly so that loading a saved value does not
                        // mark the tab dirty through OnSelectedEquipmentCategoryChanged.
                        _selectedEquipmentCategory = EquipmentCategoriesList.FirstOrDefault(x => selectedAttributes.Contains(x.AttributeId));

                        // The backing field was set directly, so the view is told about the change
                        // by hand.
                        RaisePropertyChanged(() => SelectedEquipmentCategory);
                    }
                }
            }
        }

        /// <summary>
        /// The token is default, so this load cannot be cancelled by a newer refresh.
        /// </summary>
        private async Task GetVesselSpecificAttributes()
        {
            // This has its own busy flag, because it runs after the parallel group inside
            // GetDataAsync.
            AddIsBusy();
            CancellationToken token = default(CancellationToken);

            // Only the two copy-to-code settings are requested for this vessel.
            var vlkIds = new List<string>
            {
                VesselSpecificAttributeType.IsAlternateNumberCopiedToComponentCode.GetKeyValue(),
                VesselSpecificAttributeType.AlternateNumberTypeToCopyToComponentCode.GetKeyValue(),
            };

            List<EvraTo.Contracts.Custom.PlannedMaintenance.VesselAttributeSpecificValue> vesselSpecificAttributes = null;

            try
            {
                vesselSpecificAttributes = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributeValues(new GetVesselSpecificAttributeValuesRequest() { VesselId = _vesselId, VlkIds = vlkIds }, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // When nothing comes back, the earlier copy-to-code settings remain.
            if (vesselSpecificAttributes != null && vesselSpecificAttributes.Any())
            {
                bool copyAlternativeNumberToComponentCode = false;
                var copyAlternativeNumberToComponentCodeAttribute = vesselSpecificAttributes.FirstOrDefault(x => x.VlkId == VesselSpecificAttributeType.IsAlternateNumberCopiedToComponentCode.GetKeyValue());
                if (copyAlternativeNumberToComponentCodeAttribute != null)
                {
                    // BitValue takes priority. Otherwise the global text value is parsed, and text
                    // that does not parse leaves the setting false.
                    if (copyAlternativeNumberToComponentCodeAttribute.BitValue.HasValue)
                        copyAlternativeNumberToComponentCode = copyAlternativeNumberToComponentCodeAttribute.BitValue.Value;
                    else
                        Boolean.TryParse(copyAlternativeNumberToComponentCodeAttribute.GlobalValue, out copyAlternativeNumberToComponentCode);
                }

                string alternativeNumberTypeToCopy = null;
                var alternativeNumberTypeToCopyAttribute = vesselSpecificAttributes.FirstOrDefault(x => x.VlkId == VesselSpecificAttributeType.AlternateNumberTypeToCopyToComponentCode.GetKeyValue());
                if (alternativeNumberTypeToCopyAttribute != null)
                {
                    // A vessel-specific value overrides the global value for the
                    // alternative-number type to copy.
                    if (!string.IsNullOrWhiteSpace(alternativeNumberTypeToCopyAttribute.VesselSpecificValue))
                    {
                        _alternativeNumberTypeIdToCopy = alternativeNumberTypeToCopyAttribute.VesselSpecificValue;
                    }
                    else
                    {
                        // The global value may be blank, in which case no type id matches and the
                        // display name is not filled.
                        _alternativeNumberTypeIdToCopy = alternativeNumberTypeToCopyAttribute.GlobalValue;
                    }
                }

                // The setting is stored as a field and announced by hand, because the property has
                // no setter.
                _copyAlternativeNumberToComponentCode = copyAlternativeNumberToComponentCode;
                RaisePropertyChanged(() => this.CopyAlternativeNumberToComponentCode);
                // The display name is set only when the type appears in the loaded list. Otherwise
                // AlternativeNumberTypeToCopy keeps its earlier value, and the validation message
                // may show a blank name.
                if (_copyAlternativeNumberToComponentCode && AlternativeTypeList != null && AlternativeTypeList.Any(x => x.AttributeId == _alternativeNumberTypeIdToCopy))
                {
                    // The Any check above ensures that FirstOrDefault finds an item here.
                    _alternativeNumberTypeToCopy = AlternativeTypeList.FirstOrDefault(x => x.AttributeId == _alternativeNumberTypeIdToCopy).AttributeName;
                }
                RaisePropertyChanged(() => this.AlternativeNumberTypeToCopy);
            }
        }


        /// <summary>
        /// Writes the tab's edits back into SharedObject.Entity before saving. Attributes that the
        /// user removes are flagged IsDeleted rather than taken out of the list, so the removal is
        /// sent with the save.
        /// </summary>
        public void SetSave()
        {
            // If the system area was not changed through the picker, the original category is put
            // back.
            if (this._previousSelectedSystemAreaId == this._selectedSystemAreaId)
            {
                // When the picker was used, PgrId was already written by
                // SetSelectedSystemAreaDetails and is left alone.
                SharedObject.PgrId = this._previousSelectedSystemAreaId;
            }

            // The original parent is put back only when there is one. For a top-level component
            // PtrParentId is left as it is.
            if (!string.IsNullOrWhiteSpace(_parentPtrId) && this._previousParentPtrId == this._parentPtrId)
            {
                SharedObject.PtrParentId = this._previousParentPtrId;
            }

            // Parent fuel types are synced only for a top-level component. A cleared value flags
            // the existing attribute as deleted, and a newly set value is added as a new
            // attribute.
            if (IsFuelTypeVisible && string.IsNullOrWhiteSpace(SharedObject.PtrParentId) && SharedObject.Entity != null && ParentComponentFuelTypes != null && ParentComponentFuelTypes.Any())
            {
                if (SharedObject.Entity.ComponentAttributes == null)
                {
                    SharedObject.Entity.ComponentAttributes = new List<Contracts.Custom.PlannedMaintenance.ComponentAttributeDetail>();
                }

                ParentComponentFuelTypes.ToList().ForEach(x =>
                {
                    // Example: fuel type A was saved and is now cleared, so its stored attribute
                    // is flagged as deleted. Fuel type B is newly ticked and has no stored
                    // attribute, so its entity is added. A value that is ticked and already stored
                    // is left unchanged.
                    if (string.IsNullOrWhiteSpace(x.AttributeValue) && SharedObject.Entity.ComponentAttributes.Any(y => y.MlaIdAttribute == x.MlaIdAttribute))
                    {
                        var item = SharedObject.Entity.ComponentAttributes.FirstOrDefault(y => y.MlaIdAttribute == x.MlaIdAttribute);
                        if (item != null)
                        {
                            item.IsDeleted = true;
                        }
                    }
                    else if (!string.IsNullOrWhiteSpace(x.AttributeValue) && !SharedObject.Entity.ComponentAttributes.Any(y => y.MlaIdAttribute == x.MlaIdAttribute))
                    {
                        // The item's own entity object is added to the list, not a copy of it.
                        SharedObject.Entity.ComponentAttributes.Add(x.Entity);
                    }
                });
            }

            // This runs in multi-select mode even when no category is selected, so clearing every
            // category flags the stored categories as deleted.
            if (AllowMultiSelectForEquipmentCategory && SelectedEquipmentCategories != null)
            {
                if (SharedObject.Entity.ComponentAttributes == null)
                {
                    SharedObject.Entity.ComponentAttributes = new List<EvraTo.Contracts.Custom.PlannedMaintenance.ComponentAttributeDetail>();
                }

                // Each ticked category that is missing from the entity is added as a Boolean
                // attribute with the value "True", the string Convert.ToString(true) produces.
                SelectedEquipmentCategories.ToList().ForEach(x =>
                {
                    //Set Non Delete, if equipment is not present
                    if (!SharedObject.Entity.ComponentAttributes.Any(y => y.MlaIdAttribute == x.AttributeId))
                    {
                        Contracts.Custom.PlannedMaintenance.ComponentAttributeDetail newData = new Contracts.Custom.PlannedMaintenance.ComponentAttributeDetail()
                        {
                            VesId = _vesselId,
                            MlaIdAttribute = x.AttributeId,
                            AttributeValue = Convert.ToString(true),
                            VlkIdDataType = AttributeDataTypeEnum.Boolean.GetKeyValue()
                        };

                        SharedObject.Entity.ComponentAttributes.Add(newData);
                    }
                });

                // This loop goes through every component attribute. Any equipment-category
                // attribute whose id is not among the selected categories is flagged as deleted.
                SharedObject.Entity.ComponentAttributes.ForEach(x =>
                {
                    if (EquipmentCategoriesList != null && EquipmentCategoriesList.Any(c => c.AttributeId == x.MlaIdAttribute)
                        && !SelectedEquipmentCategories.Any(e => e.AttributeId == x.MlaIdAttribute))
                    {
                        x.IsDeleted = true;
                    }
                });
            }

            // Single-select mode: the chosen category is added when missing, and every other known
            // category is flagged as deleted. With nothing chosen, every known category is flagged
            // as deleted.
            if (!AllowMultiSelectForEquipmentCategory)
            {
                if (SharedObject.Entity.ComponentAttributes == null)
                {
                    SharedObject.Entity.ComponentAttributes = new List<EvraTo.Contracts.Custom.PlannedMaintenance.ComponentAttributeDetail>();
                }

                if (SelectedEquipmentCategory != null)
                {
                    //Set Non Delete, if equipment is not present
                    if (!SharedObject.Entity.ComponentAttributes.Any(y => y.MlaIdAttribute == SelectedEquipmentCategory.AttributeId))
                    {
                        // A category chosen for the first time is stored the same way as in
                        // multi-select mode, as a Boolean "True" attribute for this vessel.
                        Contracts.Custom.PlannedMaintenance.ComponentAttributeDetail newData = new Contracts.Custom.PlannedMaintenance.ComponentAttributeDetail()
                        {
                            VesId = _vesselId,
                            MlaIdAttribute = SelectedEquipmentCategory.AttributeId,
                            AttributeValue = Convert.ToString(true),
                            VlkIdDataType = AttributeDataTypeEnum.Boolean.GetKeyValue()
                        };

                        SharedObject.Entity.ComponentAttributes.Add(newData);
                    }

                    if (EquipmentCategoriesList != null && EquipmentCategoriesList.Any())
                    {
                        EquipmentCategoriesList.ForEach(x =>
                        {
                            //Set Delete, if equipment is not selected
                            if (x.AttributeId != SelectedEquipmentCategory.AttributeId
                                && SharedObject.Entity.ComponentAttributes.Any(a => a.MlaIdAttribute == x.AttributeId))
                            {
                                // Stored attributes of other categories are flagged as deleted
                                // rather than removed, so the deletion goes out with the save.
                                var item = SharedObject.Entity.ComponentAttributes.FirstOrDefault(a => a.MlaIdAttribute == x.AttributeId);

                                if (item != null)
                                {
                                    item.IsDeleted = true;
                                }
                            }
                        });
                    }
                }
                else
                {
                    if (EquipmentCategoriesList != null && EquipmentCategoriesList.Any())
                    {
                        // With no category chosen, every stored category attribute is flagged as
                        // deleted.
                        EquipmentCategoriesList.ForEach(x =>
                        {
                            if (SharedObject.Entity.ComponentAttributes.Any(a => a.MlaIdAttribute == x.AttributeId))
                            {
                                var item = SharedObject.Entity.ComponentAttributes.FirstOrDefault(a => a.MlaIdAttribute == x.AttributeId);

                                if (item != null)
                                {
                                    item.IsDeleted = true;
                                }
                            }
                        });
                    }
                }
            }


            if (AlternativeNumbersList != null && AlternativeNumbersList.Any())
            {
                if (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.AlternateNumberDetails == null)
                {
                    SharedObject.Entity.AlternateNumberDetails = new List<Contracts.Custom.PlannedMaintenance.ComponentAlternateNumberDetail>();
                }

                // Dirty rows are either added as new rows or copied onto the existing row with the
                // same VadId. Rows that are not dirty are removed from the entity, so only changed
                // alternative numbers are sent.
                AlternativeNumbersList.ToList().ForEach(x =>
                {
                    if (x.IsDirty)
                    {
                        // A dirty row is added as a new detail unless the entity already holds one
                        // with both the same VadId and the same type. Only then is the detail
                        // found by VadId overwritten.
                        if (!SharedObject.Entity.AlternateNumberDetails.Any(y => y.VadId == x.VadId && y.AlternateNumberId == x.AlternateNumberId))
                        {
                            var newData = new Contracts.Custom.PlannedMaintenance.ComponentAlternateNumberDetail
                            {
                                VadId = x.VadId,
                                PtrId = SharedObject.Entity.PtrId,
                                AlternateNumber = x.AlternateNumber,
                                AlternateNumberId = x.AlternateNumberId,
                                Deleted = x.Deleted
                            };

                            SharedObject.Entity.AlternateNumberDetails.Add(newData);
                        }
                        else if (SharedObject.Entity.AlternateNumberDetails.Any(y => y.VadId == x.VadId))
                        {
                            var item = SharedObject.Entity.AlternateNumberDetails.Where(y => y.VadId == x.VadId).FirstOrDefault();
                            if (item != null)
                            {
                                item.AlternateNumberId = x.AlternateNumberId;
                                item.AlternateNumber = x.AlternateNumber;
                                item.VadId = x.VadId;
                                item.PtrId = x.PtrId;
                                item.Deleted = x.Deleted;
                            }
                        }
                    }
                    else
                    {
                        // A clean row's matching detail is removed from the entity by VadId, so
                        // only changed rows remain to be sent.
                        var item = SharedObject.Entity.AlternateNumberDetails.FirstOrDefault(y => x.VadId == y.VadId);
                        if (item != null)
                        {
                            SharedObject.Entity.AlternateNumberDetails.Remove(item);
                        }
                    }
                });
            }
        }

        private async Task GetDepartments(CancellationToken cancelToken)
        {
            List<Lookup> departments = null;

            // The department filter sets IsValidPO, and the service call also passes true as a
            // second argument.
            DepartmentFilter deptFilter = new DepartmentFilter()
            {
                IsValidPO = true
            };

            try
            {
                departments = await VMService.DataService.SSSharedAPI.GetDepartmentList(deptFilter, true, cancelToken);
            }
            catch (OperationCanceledException)
            { }

            if (departments != null && departments.Any())
            {
                // A copy of the returned list is stored. An empty or null answer keeps the earlier
                // list.
                DepartmentList = new List<Lookup>(departments);
            }
        }

        /// <summary>
        /// The checkbox enablement is based on security keys. Critical equipment stays editable for
        /// a component that has not been saved yet, because that component has no PtrId.
        /// </summary>
        private void SetControlEnabilities()
        {
            IsActiveCheckboxEnabled = this.HasTabRights && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "2E186D5F-86CD-4639-B76A-630200E9AA89").Permission;

            // The lube-oil checkbox follows tab rights alone.
            IsSetupLubeOilCheckboxEnabled = this.HasTabRights;

            IsCaptureCounterReadingsEnabled = this.HasTabRights && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "5CB82708-564B-40BE-8555-5C6012E3CDC3").Permission;

            IsCriticalEquipmentEnabled = (this.HasTabRights && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "5A7C0433-C33E-423C-8F26-CC148B32DC40").Permission) || (SharedObject != null && string.IsNullOrWhiteSpace(SharedObject.PtrId));

            // Equipment-category enablement is worked out here as well, so it is correct before
            // the first Refresh.
            this.SetEquipmentCategoryEnablity();
        }

        /// <summary>
        /// Leaves view mode and re-runs the checks that depend on it, then has the commands
        /// re-query CanExecute.
        /// </summary>
        public void SetEditMode()
        {
            this.IsInViewMode = false;

            this.CheckIsControlEnabled();
            this.CheckIsODSSectionEnabled();
            this.SetEquipmentCategoryEnablity();

            // Reading the property creates the command if needed, so this check always passes.
            if (ChangeSystemAreaCommand != null)
            {
                ChangeSystemAreaCommand.RaiseCanExecuteChanged();
            }

            // This command is raised only if it has already been created.
            if (_removeEquipmentCategoryCommand != null)
            {
                _removeEquipmentCategoryCommand.RaiseCanExecuteChanged();
            }

            if (UpdateComponentRequestCommand != null)
            {
                UpdateComponentRequestCommand.RaiseCanExecuteChanged();
            }
        }

        public void CheckIsControlEnabled()
        {
            // Both conditions are needed: the tab must be out of view mode and the user must hold
            // tab rights.
            IsControlEnabled = !this.IsInViewMode && HasTabRights;
            // In vessel view, a component that is already saved cannot be renamed here. The name
            // change goes through the update-request button instead.
            IsControlComponentNameEnabled = (!this.IsVesselView || this._sharedObject == null || string.IsNullOrWhiteSpace(this._sharedObject.PtrId)) && this.IsControlEnabled;

            // In vessel view, the active and critical flags are locked for an existing component,
            // overriding what SetControlEnabilities allowed.
            if (this.IsVesselView && !string.IsNullOrWhiteSpace(_componentId))
            {
                IsActiveCheckboxEnabled = false;
                IsCriticalEquipmentEnabled = false;
            }

            // The button needs vessel view, a saved component id, edit state, edit mode and the
            // request security key, all together.
            IsShowUpdateRequestButton = this.IsVesselView && !string.IsNullOrWhiteSpace(_componentId) && _isInEdit && !this.IsInViewMode && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "46634768-EA1B-4670-8B6F-1DB81F8FBC8C").Permission;

            IsComponentPendingApproval = this._sharedObject != null && !string.IsNullOrWhiteSpace(this._sharedObject.RequestStatus) && this._sharedObject.RequestStatus == PMSRequestStatus.Pending.GetKeyValue();
            // Text shown on the request button, set from the pending flag computed just above.
            UpdateComponentRequestText = IsComponentPendingApproval ? "View Requests" : "Update Requests";
        }

        /// <summary>
        /// Also runs whenever the shared object reports an ODS-containing change, through the
        /// constructor subscription. Unticking ODS disables the section at once.
        /// </summary>
        public void CheckIsODSSectionEnabled()
        {
            IsODSSectionEnable = !IsInViewMode && HasTabRights && this.SharedObject != null && this.SharedObject.IsContainingODS;
        }

        public void SetEquipmentCategoryEnablity()
        {
            // Uses the same security key as CanRemoveSelectedEquipmentCategory. The property has
            // no setter, so its change is raised by hand.
            _isEquipmentCategoryEnabled = !this.IsInViewMode && HasTabRights && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "BA881BCE-342F-4190-85C2-A473F06FC38C").Permission;
            RaisePropertyChanged(() => IsEquipmentCategoryEnabled);
        }

        private bool CanNavigateToAssignedComponents()
        {
            return true;
        }

        /// <summary>
        /// Opens the assigned-components dialog for this component and vessel.
        /// </summary>
        private void NavigateToAssignedComponents()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAssignedComponentsDialogView(NavigationContext, new PMSNavigationParameter { ComponentId = this._componentId, VesselId = this._vesselId });
        }

        /// <summary>
        /// Parent fuel types are loaded only for a top-level component, and only when dual fuel
        /// applies to both the vessel and the system area.
        /// </summary>
        private async Task GetFuelTypesListForParentComponentAsync(CancellationToken token)
        {
            if (SharedObject != null && string.IsNullOrWhiteSpace(SharedObject.PtrParentId) && _isDuelFuelTypeApplicableForVessel && _isDuelFuelTypeApplicableForSystemArea)
            {
                List<EvraTo.Contracts.Custom.PlannedMaintenance.ComponentAttributeDetail> result = null;

                try
                {
                    // The parent fuel-type list does not depend on the component, so it is
                    // requested without ids.
                    result = await VMService.DataService.VesselPMSService.GetFuelTypesForParentComponent(token);
                }
                catch (OperationCanceledException)
                { }

                if (result != null && result.Any())
                {
                    ParentComponentFuelTypes = new SpecialisedObservableCollection<ComponentAttributeDetailViewModel>(NavigationContext, result.Select(x => new ComponentAttributeDetailViewModel(x, NavigationContext, false)
                    {
                        OnValueChanged = SetFuelTypeDetails
                    }));
                }

                // This check also passes when an earlier list exists and the new result was empty,
                // in which case the earlier list is shown again.
                if (ParentComponentFuelTypes != null && ParentComponentFuelTypes.Any())
                {
                    _isFuelTypeVisible = true;
                    RaisePropertyChanged(() => IsFuelTypeVisible);

                    if (SharedObject.Entity != null && SharedObject.Entity.ComponentAttributes != null && SharedObject.Entity.ComponentAttributes.Any())
                    {
                        ParentComponentFuelTypes.Where(x => SharedObject.Entity.ComponentAttributes.Any(y => string.Equals(y.MlaIdAttribute, x.MlaIdAttribute))).ToList().ForEach(x =>
                        {
                            // Saved values are applied to the matching checkboxes by attribute id.
                            var existingData = SharedObject.Entity.ComponentAttributes.FirstOrDefault(y => string.Equals(y.MlaIdAttribute, x.MlaIdAttribute));

                            if (existingData != null)
                            {
                                x.SetSelectedAttributeValue(existingData.AttributeValue);
                            }
                        });
                    }

                    // The dirty baseline is set after the saved values are applied, so loading
                    // them does not count as a user change.
                    ParentComponentFuelTypes.ToList().ForEach(x => x.SetStartMarkDirty());
                }
            }
        }

        /// <summary>
        /// Child fuel types are read from the top-level component and filtered by the parent meter
        /// id.
        /// </summary>
        private async Task GetFuelTypesListForChildComponentAsync(CancellationToken token)
        {
            // A child component needs a parent, a top-level component id, a vessel id and
            // vessel-level dual fuel. The system-area flag is not checked here.
            if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.PtrParentId) && !string.IsNullOrWhiteSpace(_topLevelComponentId) && !string.IsNullOrWhiteSpace(_vesselId) && _isDuelFuelTypeApplicableForVessel)
            {
                var filters = new Contracts.Custom.PlannedMaintenance.ComponentAttributeDetailRequest
                {
                    VesselId = _vesselId,
                    ComponentId = _topLevelComponentId,
                    ParentMeterId = _parentMeterId,
                };

                List<EvraTo.Contracts.Custom.PlannedMaintenance.ComponentAttributeDetail> result = null;

                try
                {
                    result = await VMService.DataService.VesselPMSService.GetFuelTypesForChildComponent(filters, token);
                }
                catch (OperationCanceledException)
                { }

                if (result != null && result.Any())
                {
                    // These items get no OnValueChanged handler, because choosing one goes through
                    // SelectedFuelType instead.
                    ChildComponentFuelTypes = new SpecialisedObservableCollection<ComponentAttributeDetailViewModel>(NavigationContext, result.Select(x => new ComponentAttributeDetailViewModel(x, NavigationContext)));
                }

                if (ChildComponentFuelTypes != null && ChildComponentFuelTypes.Any())
                {
                    _isFuelTypeVisible = true;
                    RaisePropertyChanged(() => IsFuelTypeVisible);

                    // When a fuel type is not required, the saved meter mode is pre-selected, or
                    // the first option if none is saved. The backing field is set so that
                    // SharedObject is not rewritten during load.
                    if (!IsFuelTypeRequired)
                    {
                        _selectedFuelType = string.IsNullOrWhiteSpace(SharedObject.MlaIdMeterMode) ? ChildComponentFuelTypes.FirstOrDefault() : ChildComponentFuelTypes.FirstOrDefault(x => string.Equals(x.MlaIdAttribute, SharedObject.MlaIdMeterMode));
                        RaisePropertyChanged(() => SelectedFuelType);
                    }
                }
            }
        }

        /// <summary>
        /// When dual fuel is turned off, every typed value on the selected parent fuel types is
        /// cleared.
        /// </summary>
        private void UncheckFuelTypes()
        {
            if (SharedObject != null)
            {
                // Nothing happens while dual fuel stays on, or when no fuel type carries a value.
                if (!SharedObject.IsDuelFuelTypesApplicable && ParentComponentFuelTypes != null && ParentComponentFuelTypes.Any(x => !string.IsNullOrWhiteSpace(x.AttributeValue)))
                {
                    ParentComponentFuelTypes.Where(x => !string.IsNullOrWhiteSpace(x.AttributeValue)).ToList().ForEach(x =>
                    {
                        // Every typed field is reset as well as the combined value, so no stale
                        // value reappears.
                        x.AttributeBoolValue = false;
                        x.AttributeTextValue = null;
                        x.AttributeNumericValue = null;
                        x.AttributeDateValue = null;
                        x.AttributeValue = null;
                    });
                }
            }
        }

        /// <summary>
        /// A non-empty meter id makes a fuel type mandatory. The child list is reloaded and the tab
        /// is validated again to match.
        /// </summary>
        private async void RefreshFuelTypes(string pprId)
        {
            // The meter id is stored before the reload so that the child request filters on it.
            _parentMeterId = pprId;
            _isFuelTypeRequired = !string.IsNullOrWhiteSpace(pprId);

            RaisePropertyChanged(() => IsFuelTypeRequired);

            AddIsBusy();
            // The shared token is replaced, which cancels any other load still using it.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                await GetFuelTypesListForChildComponentAsync(cancelToken);
            }
            finally
            {
                RemoveIsBusy();
            }

            // Validate shows warning dialogs, so this refresh can also pop up counter or
            // alternative-number warnings.
            IsTabValid = Validate();
        }

        /// <summary>
        /// A meter whose PprId differs from ParentPprId takes its readings from a parent meter, and
        /// that parent's id is used to filter child fuel types.
        /// </summary>
        private void SetParentMeterId()
        {
            // Only a running-hours detail, or one with a blank PjiId, is considered, and the first
            // match is used.
            if (SharedObject.Entity != null && SharedObject.Entity.ComponentRunTimeDetail != null && SharedObject.Entity.ComponentRunTimeDetail.Any(x => string.IsNullOrWhiteSpace(x.PjiId) || x.PjiId == CounterIntervalTypes.RunningHours.GetKeyValue()))
            {
                var item = SharedObject.Entity.ComponentRunTimeDetail.FirstOrDefault(x => string.IsNullOrWhiteSpace(x.PjiId) || x.PjiId == CounterIntervalTypes.RunningHours.GetKeyValue());

                if (item != null)
                {
                    // Example: PprId "A" with ParentPprId "B" sets the parent meter to "B". Equal
                    // ids leave _parentMeterId unchanged.
                    bool isUploadingEquipment = (item.PprId != item.ParentPprId);

                    if (isUploadingEquipment)
                    {
                        _parentMeterId = item.ParentPprId;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps SharedObject.SelectedFuelModes in step with the parent fuel-type checkboxes. When
        /// running hours are counted, it also tells the counter tab about the change.
        /// </summary>
        private void SetFuelTypeDetails(ComponentAttributeDetailViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                if (IsFuelTypeVisible && SharedObject != null && string.IsNullOrWhiteSpace(SharedObject.PtrParentId) && ParentComponentFuelTypes != null && ParentComponentFuelTypes.Any())
                {
                    if (SharedObject.SelectedFuelModes == null)
                    {
                        SharedObject.SelectedFuelModes = new List<Contracts.Custom.PlannedMaintenance.ComponentAttributeDetail>();
                    }

                    // Add Selected Fuel Types
                    if (!string.IsNullOrWhiteSpace(selectedItem.AttributeValue) && !SharedObject.SelectedFuelModes.Any(x => x.MlaIdAttribute == selectedItem.MlaIdAttribute))
                    {
                        // The item's entity is added at most once per attribute id.
                        SharedObject.SelectedFuelModes.Add(selectedItem.Entity);
                    }

                    // Remove Unselected Fuel Types
                    if (string.IsNullOrWhiteSpace(selectedItem.AttributeValue) && SharedObject.SelectedFuelModes.Any(x => x.MlaIdAttribute == selectedItem.MlaIdAttribute))
                    {
                        var itemToDelete = SharedObject.SelectedFuelModes.FirstOrDefault(x => x.MlaIdAttribute == selectedItem.MlaIdAttribute);
                        if (itemToDelete != null)
                        {
                            SharedObject.SelectedFuelModes.Remove(itemToDelete);
                        }
                    }

                    // The counter tab is told only when running hours are counted.
                    if (SharedObject.IsRunningHoursCounter.GetValueOrDefault())
                    {
                        Messenger.Default.Send(selectedItem.Entity, "Refresh Counter Tab Fuel Type Readings Token");
                    }
                }
            }

            // The owner is notified even when the item is null or the guards above skip the sync.
            if (ValuesChanged != null)
            {
                ValuesChanged();
            }
        }

        /// <summary>
        /// Sets IsODSSectionSelected to false.
        /// </summary>
        private void SelectAttributes()
        {
            IsODSSectionSelected = false;
        }

        /// <summary>
        /// Sets IsODSSectionSelected to true.
        /// </summary>
        private void UnSelectAttributes()
        {
            this.IsODSSectionSelected = true;
        }

        /// <summary>
        /// Runs when a wrapper is ticked or unticked. It marks the tab dirty, rebuilds the selected
        /// list and notifies the owner.
        /// </summary>
        private void EquipmentCategoriesSelectionChanged()
        {
            AddIsDirty();

            SetNumberOfEquipmentCategoriesSelected();

            RaiseValuesChanged();
        }

        /// <summary>
        /// Rebuilds SelectedEquipmentCategories from the ticked wrappers each time, so the list
        /// always matches the checkboxes.
        /// </summary>
        private void SetNumberOfEquipmentCategoriesSelected()
        {
            if (EquipmentCategories != null)
            {
                //Calculation of Selected Item.
                EquipmentCategories.SelectedItemCount = 0;

                if (SelectedEquipmentCategories != null)
                {
                    SelectedEquipmentCategories.Clear();

                    SelectedEquipmentCategories.AddRange(EquipmentCategories.Where(x => x.IsSelected).Select(x => x.Item));
                }

                // Example: five wrappers with two ticked give a selected list of two items and a
                // count of 2.
                EquipmentCategories.SelectedItemCount = EquipmentCategories.Where(x => x.IsSelected).Count();
            }
        }

        /// <summary>
        /// Unticks the wrapper whose item has the given AttributeId.
        /// </summary>
        private void RemoveSelectedEquipmentCategory(string categoryId)
        {
            if (EquipmentCategories != null)
            {
                //Calculation of Removed Item.
                EquipmentCategories.Where(x => x.Item != null && x.Item.AttributeId == categoryId).FirstOrDefault().IsSelected = false;
            }
        }

        private bool CanRemoveSelectedEquipmentCategory(string symptomId)
        {
            return HasTabRights && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "BA881BCE-342F-4190-85C2-A473F06FC38C").Permission;
        }

        /// <summary>
        /// Runs only when the single-select value really changes.
        /// </summary>
        private void OnSelectedEquipmentCategoryChanged()
        {
            AddIsDirty();

            RaiseValuesChanged();
        }

        private void ViewComponentRotation()
        {
            if (this.OnSelected != null)
            {
                this.OnSelected();
            }
        }

        /// <summary>
        /// Only commands that already exist are raised. The view has not yet bound the others.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_addComponentImageCommand != null)
            {
                _addComponentImageCommand.RaiseCanExecuteChanged();
            }

            if (_editComponentImageCommand != null)
            {
                _editComponentImageCommand.RaiseCanExecuteChanged();
            }

            if (_deleteComponentImageCommand != null)
            {
                _deleteComponentImageCommand.RaiseCanExecuteChanged();
            }
        }

        private void NavigateToAttachmentTab()
        {
            if (NavigateToAttachmentAndLinksTab != null)
            {
                NavigateToAttachmentAndLinksTab();
            }
        }

        private async Task GetWorkOrderConditions(CancellationToken token)
        {
            // The response starts as an empty list, so a cancelled call leaves ConditionsList
            // unchanged.
            List<Lookup> response = new List<Lookup>();

            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderConditions(token);
            }
            catch (OperationCanceledException)
            { }

            if (response != null && response.Any())
            {
                this.ConditionsList = response;

                // Only a new component without a condition defaults to Good.
                if (string.IsNullOrWhiteSpace(_componentId) && SharedObject != null && SharedObject.Entity != null && string.IsNullOrWhiteSpace(SharedObject.PwcId))
                {
                    SharedObject.Entity.PwcId = WorkOrderCondition.Good.GetKeyValue();
                    // The default is selected by looking up the Good key in the loaded list.
                    this.SelectedAfterCondition = this.ConditionsList.FirstOrDefault(x => x.Identifier == SharedObject.Entity.PwcId);
                }
            }
        }

        private void ViewDefectWorkOrderDetails()
        {
            // The callout is closed even when there is no summary to open.
            LatesConditionCalloutIsOpen = false;

            if (this.DefectReportWorkOrderSummary == null)
            {
                return;
            }

            // Navigate to Add/Edit Defect route with DWO ID.
            VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(this.NavigationContext, this.ID, this._selectedSystemAreaId, this._componentId, this._selectedVessel.Identifier, this._selectedVessel.DisplayText, this.DefectReportWorkOrderSummary.DwoId, null, this._parentPtrId, false, true);
        }

        private void ViewWorkOrderDetails()
        {
            LatesConditionCalloutIsOpen = false;
            // Opens the work-history detail from the loaded work-order view model and the
            // condition source id.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkHistoryDetail(NavigationContext, this._selectedVessel, this.ReportWorkOrder.PwoId, this.SharedObject.ConditionSourceId, this.ReportWorkOrder.PstId, this._componentId, this.ReportWorkOrder.PjbId, false, null, false, this.ReportWorkOrder.IsFromBreakInPassage);
        }

        private void GetLatestConditionsDetails()
        {
            SetLatestConditionDetails();
        }

        private void AddLatesConditionColloutBusy()
        {
            this.LatestConditionCalloutIsBusy = true;
        }

        private void RemoveLatesConditionColloutBusy()
        {
            this.LatestConditionCalloutIsBusy = false;
        }

        private void NavigateOpenDefects(LandingPageDetails type)
        {
            // The defect manager opens filtered to this component, vessel and system area, with
            // the five listed statuses selected.
            EvraTo.Contracts.Custom.DefectManager.DefectWorkBasketResquest filters = new Contracts.Custom.DefectManager.DefectWorkBasketResquest()
            {
                VesselId = this._vesselId,
                IsShowAllDefect = true,
                ComponentId = this._componentId,
                IsSelectAllStatus = true,
                SystemAreaId = SharedObject != null ? SharedObject.PgrId : null,
                Status = new List<string> { DefectWorkOrderStatus.Open.GetKeyValue(), DefectWorkOrderStatus.InProgress.GetKeyValue(), DefectWorkOrderStatus.Closed.GetKeyValue(), DefectWorkOrderStatus.FutureDue.GetKeyValue(), DefectWorkOrderStatus.Monitor.GetKeyValue() }
            };

            VMService.ModuleNavigationService.DefectManager.NavigateToDefectManager(_selectedVessel, filters);
        }

        private void NavigateDefectsClosedInLast30Days(LandingPageDetails type)
        {
            // Only completed defects are listed for this tile.
            EvraTo.Contracts.Custom.DefectManager.DefectWorkBasketResquest filters = new Contracts.Custom.DefectManager.DefectWorkBasketResquest()
            {
                VesselId = this._vesselId,
                IsShowAllDefect = true,
                ComponentId = this._componentId,
                IsSelectAllStatus = true,
                SystemAreaId = SharedObject != null ? SharedObject.PgrId : null,
                Status = new List<string> { DefectWorkOrderStatus.Completed.GetKeyValue() }
            };

            VMService.ModuleNavigationService.DefectManager.NavigateToDefectManager(_selectedVessel, filters);
        }

        private void NavigateOverdueWOCount(LandingPageDetails type)
        {
            // The work basket opens for the last month up to today, with overdue shown for both
            // the current and earlier months and the listed job statuses.
            WorkBasketDetailRequest requestParam = new WorkBasketDetailRequest
            {
                CategoryId = SharedObject != null ? SharedObject.PgrId : null,
                WorkOrderStatusIds = new List<string>
                {
                    JobStatus.ToDo.GetKeyValue(),
                    JobStatus.Deferred.GetKeyValue(),
                    JobStatus.Activated.GetKeyValue(),
                    JobStatus.Postponed.GetKeyValue()
                },

                ComponentId = this._componentId,
                ShowCurrentMonthOverdue = true,
                ShowPreviousMonthsOverdue = true,
                VesselId = _vesselId,
                FromDate = DateTime.Now.Date.AddMonths(-1),
                ToDate = DateTime.Now.Date,
                Criticality = -1
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkBasket(_selectedVessel, requestParam);
        }

        private void NavigateMaintenanceHistoryLast3Months(LandingPageDetails type)
        {
            // Work history opens for the last three months up to today, with this component
            // located in the tree.
            PlannedMaintenanceStartParameter requestParam = new PlannedMaintenanceStartParameter
            {
                StartDate = DateTime.Now.Date.AddMonths(-3),
                EndDate = DateTime.Now.Date,
                PgrId = SharedObject != null ? SharedObject.PgrId : null,
                PtrId = _componentId,
                LocateComponent = true
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkHistory(_selectedVessel, requestParam);
        }

        private void NavigateOpenFindings(LandingPageDetails type)
        {
            if (NavigateToInspectionFindingsSection != null)
            {
                // The flag is set only when the callback exists, right before the tab is switched.
                SharedObject.ViewInspectionFindings = true;
                NavigateToInspectionFindingsSection();
            }
        }

        /// <summary>
        /// The completion handler is attached after Refresh is called.
        /// </summary>
        private void GetImageCollection()
        {
            // The collection is created on the first call and reused after that.
            InitialiseImageCollection();

            if (ImageCollection != null)
            {
                ImageCollection.Refresh();

                ImageCollection.OnRefreshComplete += OnRefreshComplete;
            }
        }

        private void InitialiseImageCollection()
        {
            if (ImageCollection == null)
            {
                // The collection is bound to _componentId, and that binding is fixed the first
                // time it is created.
                ImageCollection = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters
                {
                    DocumentSubModule = SubModule.PlannedMaintenance,
                    Category = DocumentCategory.PlannedMaintenance, // 54
                    DctId = EvraTo.DataServices.Shared.Enumerations.Common.DocumentCategoryType.VesselComponentsImages.GetKeyValue(),
                    EtxId = "GLAS00000087",
                    SourceId = _componentId
                });
            }
        }

        private void OnRefreshComplete()
        {
            // Filters are built before the image loads, so add and edit use the collection's
            // extension list.
            GetImageFileFilters();

            // Not awaited, so the collection's completion handler returns at once.
            _ = OnComponentImageRefreshCompleteAsync();
        }

        /// <summary>
        /// The first document in the collection is taken as the component image.
        /// </summary>
        private async Task OnComponentImageRefreshCompleteAsync()
        {
            if (ImageCollection != null && ImageCollection.Any())
            {
                // Both ids come from the same first document and are passed on to the image
                // editor.
                _docAttachmentId = ImageCollection.FirstOrDefault().DatId;
                _componentImageEttId = ImageCollection.FirstOrDefault().EttId;
                await SetComponentImage(_componentImageEttId);
            }
            else
            {
                ComponentImage = null;
                // With no documents the tab shows no image, which enables adding and disables
                // editing and deleting.
                this.IsNewComponentImage = true;
            }

            // The command states are refreshed after the image load has finished.
            RaiseCommandChanges();
        }

        /// <summary>
        /// The token is default, so the image download cannot be cancelled.
        /// </summary>
        private async Task SetComponentImage(string ettId)
        {
            var request = new DownloadDocumentRequest
            {
                EttId = ettId,
                EtxId = "GLAS00000087",                            // Limited to Image Type files
            };

            CloudDocumentData cloudFileDetail = null;

            // The tab-wide busy flag covers the download.
            AddIsBusy();

            CancellationToken cancellationToken = default(CancellationToken);

            try
            {
                //  Get Image from Cloud.
                cloudFileDetail = await VMService.DataService.SolmeLixDocumentServiceAPI.GetCloudDocumentData(request, cancellationToken);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (cloudFileDetail != null)
            {
                // The file name is kept even when the download returned no bytes.
                _filePath = cloudFileDetail.FileName;
                if (cloudFileDetail.DocumentByteStream != null)
                {
                    // Convert Image byte to image text and display on screen.
                    ComponentImage = SharedFunctions.GetImage(cloudFileDetail.DocumentByteStream);
                }
            }

            // This is set false even if the download failed or returned no bytes.
            this.IsNewComponentImage = false;
        }

        private bool CanAddComponentImage()
        {
            // Only the vessel id is checked. A component with no id can still open the dialog.
            return !string.IsNullOrWhiteSpace(_vesselId) ? true : false;
        }

        private void AddComponentImage()
        {
            // The filter built from the collection's extensions is used, or the fixed default when
            // none has been built yet.
            FileDialogParameters param = GetDialogParameters(_imageFileFilters);
            VMService.DialogService.OpenFileDialog(param, (result, filename) =>
            {
                if (result == true && !string.IsNullOrWhiteSpace(filename.FileName))
                {
                    // CanUploadFiles shows its own warnings and returns the path only when the
                    // file passes every check.
                    var isUploadable = CanUploadFiles(filename.FileName, _imageFileFilters);

                    if (!string.IsNullOrWhiteSpace(isUploadable))
                    {
                        // ParentId carries this tab's ID, the prefix of the Messenger tokens
                        // registered in the constructor. The current EttId and DatId go along with
                        // the new file.
                        VMService.ModuleNavigationService.Common.NavigateImageEditorDialogView(NavigationContext, new UploadImageParameter
                        {
                            FilePath = filename.FileName,
                            VesselId = _vesselId,
                            SourceId = _componentId,
                            ComponentName = SharedObject != null ? SharedObject.ComponentName : null,
                            ParentId = ID,
                            MaxSizeAllowed = _componentImageMaxSize,
                            ImageCollection = ImageCollection,
                            EttId = _componentImageEttId,
                            DatId = _docAttachmentId,
                            SsmId = SubModule.PlannedMaintenance.GetKeyValue(),
                            DctId = EvraTo.DataServices.Shared.Enumerations.Common.DocumentCategoryType.VesselComponentsImages.GetKeyValue(),
                            FileFilters = _imageFileFilters
                        });
                    }
                }
            });
        }

        /// <summary>
        /// Gets Image File Filters.
        /// </summary>
        private void GetImageFileFilters()
        {
            // ImageCollection is used without a null check, so this relies on the refresh-complete
            // handler being attached only to a collection that exists.
            List<CloudEntityExtensionDetail> cloudEntityExtensionDetails = ImageCollection.CloudEntityExtensionDetails;

            if (cloudEntityExtensionDetails != null && cloudEntityExtensionDetails.Any())
            {
                // Only extensions grouped as "Image" are offered.
                var imageFileExtn = cloudEntityExtensionDetails.Where(x => x.DetGroupName == "Image");

                if (imageFileExtn != null && imageFileExtn.Any())
                {
                    var extensions = new List<string>();
                    _imageFileFilters = string.Empty;
                    foreach (var item in imageFileExtn)
                    {
                        // Each extension adds a name and pattern pair to the filter, and the bare
                        // pattern to the "All Files" list.
                        extensions.Add("*" + item.DetExtension);
                        _imageFileFilters = _imageFileFilters + item.DetName + "|*" + item.DetExtension + "|";
                    }

                    // The loop leaves a trailing "|" after the last pair, and it is trimmed here.
                    // The result is a file-dialog filter string such as "JPEG|*.jpg|PNG|*.png". An
                    // "All Files" entry covering "*.jpg;*.png" is then appended after it.
                    _imageFileFilters = _imageFileFilters.Trim('|');

                    if (extensions != null && extensions.Any())
                    {
                        _imageFileFilters = _imageFileFilters + "|All Files|" + string.Join(";", extensions);
                    }
                }

                // This step runs even when no "Image" extensions matched. In that case the
                // collection's extension lists are cleared and left empty.
                if (ImageCollection != null && ImageCollection.Parameters != null)
                {
                    if (ImageCollection.Parameters.CloudEntityExtensionDetails == null)
                    {
                        ImageCollection.Parameters.CloudEntityExtensionDetails = new List<CloudEntityExtensionDetail>();
                    }
                    else
                    {
                        ImageCollection.Parameters.CloudEntityExtensionDetails.Clear();
                    }

                    ImageCollection.Parameters.CloudEntityExtensionDetails.AddRange(imageFileExtn);

                    if (ImageCollection.CloudEntityExtensionDetails == null)
                    {
                        ImageCollection.CloudEntityExtensionDetails = new List<CloudEntityExtensionDetail>();
                    }
                    else
                    {
                        ImageCollection.CloudEntityExtensionDetails.Clear();
                    }

                    // The collection's own list is filled from Parameters after both lists are
                    // cleared, so the two always hold the same extensions.
                    ImageCollection.CloudEntityExtensionDetails.AddRange(ImageCollection.Parameters.CloudEntityExtensionDetails);
                    ImageCollection.Parameters.FileFilter = _imageFileFilters;
                }
            }
        }

        /// <summary>
        /// Method to check whether can upload file.
        /// </summary>
        /// <returns></returns>
        public string CanUploadFiles(string file, string fileFilters)
        {
            // The same dialog parameters are rebuilt so that their extension and lock checks can
            // be reused for the chosen file.
            FileDialogParameters fileDialogParameters = GetDialogParameters(fileFilters);
            fileDialogParameters.FileName = file;
            string isFileislocked = fileDialogParameters.IsFileinUse();
            double? maxSizeAllowed = null;
            List<CloudEntityExtensionDetail> cloudentityExtensionDetails = null;
            if (ImageCollection != null && ImageCollection.Parameters != null)
            {
                // The collection's own limits, when present, take priority over the global
                // defaults used below.
                maxSizeAllowed = ImageCollection.Parameters.MaxAttachmentSizeInKb != null ? ImageCollection.Parameters.MaxAttachmentSizeInKb : null;
                cloudentityExtensionDetails = ImageCollection.Parameters.CloudEntityExtensionDetails;
            }
            // Messages from each failed check are gathered here and shown together.
            string errormessage = "";
            var errorMessageinfo = new List<string>();
            bool fileSelected = true;
            // IsFileinUse returns a message when the file cannot be opened. An empty result means
            // the file is free, and only then are its type and size checked.
            if (string.IsNullOrWhiteSpace(isFileislocked))
            {
                if (!fileDialogParameters.ValidateSelectedFileForExtension())
                {
                    // An unacceptable type is recorded, but the size checks below still run, so
                    // one warning can list several problems.
                    errormessage = errormessage + string.Format("File {0} is not a acceptable type!", file) + Environment.NewLine;
                    fileSelected = false;
                }

                // File size is converted from bytes to megabytes by dividing by 1048576.0 (1024 ×
                // 1024), so a 2,621,440-byte file counts as 2.5 MB and is compared against a limit
                // in MB.
                var fileSize = new FileInfo(file).Length / 1048576.0;

                // The collection's MaxAttachmentSizeInKb is turned into MB by dividing by 1024 and
                // rounding to two places, so 51200 KB becomes 50 MB. When the collection gives no
                // limit, the global default attachment size is used instead.
                var selectedFileAllowedMaxSize = maxSizeAllowed.HasValue ? Math.Round(maxSizeAllowed.Value / 1024, 2) : VMService.ModuleService.GlobalSettings.DefaultAttachmentMaxSize;

                // A size limit for this file's own extension, when one is configured, replaces the
                // general limit. The extension is matched case-insensitively, so ".JPG" and ".jpg"
                // count as the same type.
                if (cloudentityExtensionDetails != null && cloudentityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(fileDialogParameters.FileName).Extension.ToLower()))
                {
                    var specificFileType = cloudentityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(fileDialogParameters.FileName).Extension.ToLower());

                    if (specificFileType != null)
                    {
                        // CteMaxUploadSize is divided by 1048576.0 and rounded to two places, so
                        // it is treated as bytes and turned into MB. For example, 5242880 gives
                        // 5.00. The variable name ends in "Kb", but the value is in MB.
                        var selectedFileMaxsizeKb = Math.Round(specificFileType.CteMaxUploadSize / 1048576.0, 2);
                        selectedFileAllowedMaxSize = selectedFileMaxsizeKb;
                    }
                }

                // The size checks run only when the file is not locked. A zero-byte file is
                // reported only when it is within the size limit, because the two checks are
                // exclusive.
                if (fileSize > selectedFileAllowedMaxSize)
                {
                    errormessage = errormessage + string.Format("File '{0}' is greater than {1} MB!", file, selectedFileAllowedMaxSize) + Environment.NewLine;
                    fileSelected = false;
                }
                else if (fileSize <= 0)
                {
                    errormessage = errormessage + string.Format("File {0} is a 0 byte file!", file) + Environment.NewLine;
                    fileSelected = false;
                }
            }
            else
            {
                // The lock message is used as the whole error, and no other checks run.
                errormessage = errormessage + isFileislocked;
                fileSelected = false;
            }

            // Every failure found is shown to the user in a single warning, and the method returns
            // null. On success it returns the same path that was passed in, and callers treat a
            // non-blank result as permission to upload.
            if (!string.IsNullOrWhiteSpace(errormessage))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, errormessage.Trim());
            }

            if (fileSelected == true)
            {
                return file;
            }
            else
            {
                return null;
            }
        }

        private FileDialogParameters GetDialogParameters(string fileFilters)
        {
            // Single-file dialog. A blank filter falls back to fixed JPEG, PNG and GIF patterns.
            FileDialogParameters parameters = new FileDialogParameters(true)
            {
                Filter = !string.IsNullOrWhiteSpace(fileFilters) ? fileFilters : "JPEG (*.jpg;*.jpeg)|*.jpg;*.jpeg|Portable Network Graphic (*.png)|*.png|All supported graphics (*.jpg;*.jpeg;*.png;*.gif)|*.jpg;*.jpeg;*.png;*.gif",
                Title = "Open",
                Multiselect = false
            };

            return parameters;
        }

        private bool CanEditComponentImage()
        {
            // Editing needs an image on screen, whether downloaded or picked locally.
            return this.ComponentImage != null;
        }

        private void EditComponentImage()
        {
            // The current picture and its path are handed to the editor along with the document
            // ids.
            VMService.ModuleNavigationService.Common.NavigateImageEditorDialogView(NavigationContext, new UploadImageParameter
            {
                FilePath = _filePath,
                VesselId = _vesselId,
                SourceId = _componentId,
                ComponentName = SharedObject != null ? SharedObject.ComponentName : null,
                ParentId = ID,
                MaxSizeAllowed = _componentImageMaxSize,
                ImageCollection = ImageCollection,
                EttId = _componentImageEttId,
                DatId = _docAttachmentId,
                Image = this.ComponentImage,
                SsmId = SubModule.PlannedMaintenance.GetKeyValue(),
                DctId = EvraTo.DataServices.Shared.Enumerations.Common.DocumentCategoryType.VesselComponentsImages.GetKeyValue(),
                FileFilters = _imageFileFilters
            });
        }

        /// <summary>
        /// An item without an EttId has not been uploaded yet. It becomes the selected image so
        /// that delete and save act on it.
        /// </summary>
        public void SetImageAttachment(DocumentDetailCollectionViewModel items)
        {
            if (items != null && items.Any())
            {
                var newItem = items.FirstOrDefault(x => string.IsNullOrWhiteSpace(x.EttId));
                if (newItem != null)
                {
                    ImageCollection.SelectedItem = newItem;
                }

                // The commands and the owner are refreshed whenever non-empty items arrive,
                // whether or not a new item was found.
                RaiseCommandChanges();

                RaiseValuesChanged();
            }
        }

        private bool CanDeleteComponentImage()
        {
            // All four conditions must hold: a collection, at least one document, a selected item
            // and an image on screen.
            return this.ImageCollection != null && this.ImageCollection.Any() && this.ImageCollection.SelectedItem != null && this.ComponentImage != null;
        }

        private void DeleteComponentImage()
        {
            // The image is flagged for deletion only after the user confirms.
            VMService.DialogService.Confirm("Are you sure you want to delete selected item?", obj =>
            {
                if (obj == true)
                {
                    this.MarkImageDelete();
                }
            });
        }

        /// <summary>
        /// The image is only flagged for deletion. The document is removed when the component is
        /// saved.
        /// </summary>
        private void MarkImageDelete()
        {
            // The currently selected document is flagged, which SetImageAttachment may have
            // pointed at a new upload.
            ImageCollection.SelectedItem.IsDeleted = true;

            ComponentImage = null;
            this.IsNewComponentImage = true;

            // Marks the tab dirty so that the deletion is saved.
            this.AddIsDirty();

            RaiseCommandChanges();

            this.RaiseValuesChanged();
        }

        /// <summary>
        /// Receives the edited image's local path from the image editor through Messenger and shows
        /// it straight away.
        /// </summary>
        private void RefreshComponentImageDetail(string fileName)
        {
            if (!string.IsNullOrWhiteSpace(fileName))
            {
                // The image is loaded from the local path the editor sent. IsNewComponentImage is
                // not changed here.
                this.ComponentImage = new BitmapImage(new Uri(fileName));
                _filePath = fileName;

                AddIsDirty();

                RaiseCommandChanges();

                this.RaiseValuesChanged();
            }
        }

        private bool CanUpdateComponentRequest()
        {
            // Reads the backing field, so the command follows the last CheckIsControlEnabled
            // result.
            return _isShowUpdateRequestButton;
        }

        private void UpdateComponentRequest()
        {
            var param = new PMSNavigationParameter
            {
                ComponentId = this._componentId,
                VesselId = this._vesselId,
                SaveAction = UpdatePendingComponentCount,
                IsInViewMode = this.IsComponentPendingApproval,
                SourceId = this._sharedObject != null ? this._sharedObject.VprId : null,
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToUpdateComponentNameRequestDialog(NavigationContext, param);
        }

        /// <summary>
        /// Tells the owner first, then broadcasts true on the "RefreshPendingCount" token.
        /// </summary>
        private void UpdatePendingComponentCount()
        {
            if (this.OnComponentRequestSave != null)
            {
                this.OnComponentRequestSave();
            }

            Messenger.Default.Send<bool>(true, "RefreshPendingCount");
        }

        #endregion Methods

        #region Cleanup

        /// <summary>
        /// Only the fuel-type message is unregistered by name here. The other registrations depend
        /// on base.Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // The same handler and token are passed as at registration, so only this registration
            // is removed.
            Messenger.Default.Unregister<string>(this, "Refresh Child Component Fuel Types Token", RefreshFuelTypes);

            if (VesselComponents != null)
            {
                this.VesselComponents.Cleanup();
                this.VesselComponents = null;
            }

            if (SharedObject != null)
            {
                // This tab calls Cleanup on the component object it was given and drops its own
                // reference to it.
                this.SharedObject.Cleanup();
                this.SharedObject = null;
            }

            if (ModelLookup != null)
            {
                this.ModelLookup.Cleanup();
                this.ModelLookup = null;
            }

            if (DepartmentList != null)
            {
                DepartmentList.Clear();
                DepartmentList = null;
            }

            if (this.QRCode != null)
            {
                this.QRCode.Cleanup();
                this.QRCode = null;
            }

            if (_categoryList != null)
            {
                _categoryList.Clear();
                _categoryList = null;
            }

            // Plain fields are nulled directly here, without any change notification.
            if (_selectedODSCategory != null)
            {
                _selectedODSCategory = null;
            }


            if (_selectedFuelType != null)
            {
                _selectedFuelType.Cleanup();
                _selectedFuelType = null;
            }

            if (_parentComponentFuelTypes != null)
            {
                _parentComponentFuelTypes.Cleanup();
                _parentComponentFuelTypes = null;
            }

            if (_childComponentFuelTypes != null)
            {
                _childComponentFuelTypes.Cleanup();
                _childComponentFuelTypes = null;
            }

            if (_equipmentCategoriesList != null)
            {
                _equipmentCategoriesList.Clear();
                _equipmentCategoriesList = null;
            }

            if (_equipmentCategories != null)
            {
                _equipmentCategories.Cleanup();
                _equipmentCategories = null;
            }

            if (_selectedEquipmentCategories != null)
            {
                _selectedEquipmentCategories.Cleanup();
                _selectedEquipmentCategories = null;
            }

            if (_selectedEquipmentCategory != null)
            {
                _selectedEquipmentCategory = null;
            }

            if (_alternativeNumbersList != null)
            {
                this._alternativeNumbersList.Cleanup();
                this._alternativeNumbersList = null;
            }

            if (_conditionsList != null)
            {
                this._conditionsList = null;
            }

            if (_selectedAfterCondition != null)
            {
                this._selectedAfterCondition = null;
            }

            if (_reportWorkOrder != null)
            {
                this._reportWorkOrder.Cleanup();
                this._reportWorkOrder = null;
            }

            if (_defectReportWorkOrderSummary != null)
            {
                this._defectReportWorkOrderSummary.Cleanup();
                this._defectReportWorkOrderSummary = null;
            }

            if (DefectWorkOrderDetail != null)
            {
                this.DefectWorkOrderDetail.Cleanup();
                this.DefectWorkOrderDetail = null;
            }

            if (this._componentImage != null)
            {
                this._componentImage = null;
            }

            if (OpenDefect != null)
            {
                this.OpenDefect.Cleanup();
                this.OpenDefect = null;
            }

            if (OverdueWO != null)
            {
                this.OverdueWO.Cleanup();
                this.OverdueWO = null;
            }

            if (MaintenanceHistoryLast3Months != null)
            {
                this.MaintenanceHistoryLast3Months.Cleanup();
                this.MaintenanceHistoryLast3Months = null;
            }

            if (DefectsClosedInLast30Days != null)
            {
                this.DefectsClosedInLast30Days.Cleanup();
                this.DefectsClosedInLast30Days = null;
            }

            if (OpenFindings != null)
            {
                this.OpenFindings.Cleanup();
                this.OpenFindings = null;
            }

            // The cached commands are dropped. Their getters would create new ones if read again.
            _navigateToAssignedComponentsCommand = null;

            _attributesSelectCommand = null;
            _attributesUnSelectCommand = null;

            _removeEquipmentCategoryCommand = null;

            _showLinkedHDMComponentDetailsCommand = null;

            _viewComponentRotationCommand = null;

            _addComponentImageCommand = null;
            _editComponentImageCommand = null;
            _deleteComponentImageCommand = null;

            _navigateToAttachmentTabCommand = null;

            _viewDefectWorkOrderDetailsCommand = null;

            _viewWorkOrderDetailsCommand = null;

            _getLatestConditionsDetailsCommand = null;

            NavigateToInspectionFindingsSection = null;

            NavigateToAttachmentAndLinksTab = null;

            _updateComponentRequestCommand = null;

            if (OnComponentRequestSave != null)
            {
                this.OnComponentRequestSave = null;
            }

            // Base cleanup runs last, after every field of this class has been released.
            base.Cleanup();
        }

        #endregion Cleanup
    }
}
