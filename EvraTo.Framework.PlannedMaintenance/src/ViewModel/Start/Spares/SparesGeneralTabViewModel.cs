/*
 * Drives the general tab of a spare part: it edits a shared VesselInventoryViewModel and builds
 * stock-location, alternative-part-number and mapped-component collections from that object's
 * entity. Refresh rebuilds those collections and starts every lookup list loading in parallel
 * under one cancellation token. Messenger handlers push stock adjustments and found-spare details
 * into the shared object. Stock changes recompute remaining-on-board and vessel stock, and child
 * edits reach the parent view through the ValueChanged action. The part photo comes from a
 * document attachment collection, and adding, editing or deleting it goes through the image editor
 * dialog. Before saving, Validate checks components and locations, and SetSave then appends the
 * unsaved child rows to the entity lists.
 */
using EvraTo.Framework.Common.Module.ViewModel.CommonMapSpare;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Controls;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    /// <summary>
    /// The owning view hooks the three public Action fields below to hear about edits,
    /// serial-number tracking changes and requests to open the stocktake history tab.
    /// </summary>
    public class SparesGeneralTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Invoked through RaiseValueChanged when a child list reports a change, remaining on board
        /// is recomputed, or the image is replaced, attached or marked deleted. Cleanup sets it to
        /// null.
        /// </summary>
        public Action ValueChanged;
        /// <summary>
        /// Invoked only when TrackSerialNumber actually changes value, because the setter tests the
        /// result of Set first.
        /// </summary>
        public Action TrackSerialNumberChanged;
        /// <summary>
        /// Invoked by NavigateToStockHistoryTabCommand. When nothing is attached, the command does
        /// nothing.
        /// </summary>
        public Action NavigateToStocktakeHistoryTab;
        #region Private members

        /// <summary>
        /// Vessel menu item passed in at construction. Its Identifier and DisplayText are cached
        /// below, and NavigateComponentDetails passes the item itself on.
        /// </summary>
        private UserMenuItem _selectedVessel;

        /// <summary>
        /// Vessel id used by the lookups, the stock and component lists and image upload. When it
        /// is null or blank, AddImageCommand is disabled.
        /// </summary>
        private string _vesselId;

        private string _vesselName;

        /// <summary>
        /// Part id captured once in the constructor. It becomes the image attachments' SourceId, so
        /// it keeps the id the tab opened with even if SharedObject.VivId changes later.
        /// </summary>
        private string _vesInventoryId;

        /// <summary>
        /// Attachment id and entity id of the first image in ImageCollection. They are set when the
        /// image refresh completes and are handed to the image editor.
        /// </summary>
        private string _docAttachmentId;

        private string _imageEttId;

        /// <summary>
        /// Largest image size allowed, set in each Refresh and passed to the image editor as
        /// MaxSizeAllowed.
        /// </summary>
        private long _imageMaxSize;

        /// <summary>
        /// File name of the image on show. It is set from the downloaded document or from the
        /// editor callback, and EditImage passes it back to the editor.
        /// </summary>
        private string _filePath;

        /// <summary>
        /// Dialog filter string built from the image extensions once the image collection refresh
        /// completes. Until then it is null, and GetDialogParameters falls back to its built-in
        /// filter.
        /// </summary>
        private string _imageFileFilters;

        /// <summary>
        /// True while no image is shown. It starts true and becomes false after a download attempt.
        /// </summary>
        private bool _isNewImage = true;

        private bool _trackSerialNumber;

        private List<MaintenanceAttributeLookup> _partTypeList;

        private CompanyLookupControlViewModel _companyLookup;

        private string _barcodeText;

        private bool _isTechnicalMinimumEnabled;

        private List<Lookup> _dangerousGoods;

        private VesselInventoryViewModel _sharedObject;

        private Lookup _selectedUnit;

        /// <summary>
        /// Set once from the constructor argument. Refresh checks it to clear the old image before
        /// the image is loaded again.
        /// </summary>
        private bool _isInEditMode;
        
        /// <summary>
        /// Toggling this switches the stock list to view mode and refreshes IsFieldEnabled.
        /// </summary>
        private bool _isInViewMode;

        /// <summary>
        /// Written only by the IsFieldEnabled getter, never read back.
        /// </summary>
        private bool _isFieldEnabled;

        private bool _isCatalogueIdAvailable;

        private bool _isStockLevelEnabled;

        private bool _isCriticalEnabled;

        private bool _isUnitEnabled;

        /// <summary>
        /// Rebuilt by every Refresh from SharedObject.Entity and later merged back by SetSave.
        /// </summary>
        private StockDetailCollectionViewModel _stockDetailList;

        private CommonAlternativePartCollectionViewModel _alternativePartNumberList;

        private CommonSparesMappedComponentListViewModel _mappedComponentsList;

        private List<Lookup> _unitList;

        private List<MaintenanceAttributeLookup> _shelfLifeUnitList;

        private SpecialisedObservableCollection<InventoryAttributeDetailViewModel> _spareAttributes;

        private string _vesselCurrency;

        /// <summary>
        /// QR data for the part. It is built only when the part has an id.
        /// </summary>
        private QRCodeViewModel _qrCode;

        private List<CategoriesDetail> _categoryList;

        private CategoriesDetail _selectedODSCategory;

        private bool _isSubstanceNameVisible;

        private bool _isParentInfoVisible;

        /// <summary>
        /// Operation minimum stock types, sorted by AttributeId after loading.
        /// </summary>
        private List<EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup> _operationalMinimumTypeList;

        private EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup _selectedOperationalMinumumType;

        private BitmapImage _spareImage;

        /// <summary>
        /// Created on the first GetImageCollection and reused by later Refresh calls, so its
        /// SourceId stays the constructor's part id.
        /// </summary>
        private DocumentDetailCollectionViewModel _imageCollection;

        /// <summary>
        /// These two permission flags change only in EnableDisableFields, which raises their
        /// notifications by hand because the properties have no setter.
        /// </summary>
        private bool _canUpdateOperationDetail;

        private bool _canUpdateReorderLevel;

        #endregion

        #region Commands

        /// <summary>
        /// Every command is created lazily on first read and set to null in Cleanup.
        /// </summary>
        private RelayCommand _addLocationCommand;

        private RelayCommand<VesselInventoryEquipViewModel> _navigateComponentDetailsCommand;

        private RelayCommand _dangerousGoodsSelectCommand;

        private RelayCommand _dangerousGoodsParentInfoCommand;

        private RelayCommand _addImageCommand;

        private RelayCommand _editImageCommand;

        private RelayCommand _deleteImageCommand;

        private RelayCommand _navigateToStockHistoryTabCommand;
        #endregion

        #region Constructors


        /// <summary>
        /// The tab header is "GENERAL". sharedObject must not be null, because the Refresh call at
        /// the end of the constructor reads its Entity directly.
        /// </summary>
        public SparesGeneralTabViewModel(INavigationContext navigationContext, UserMenuItem selectedVessel,
            VesselInventoryViewModel sharedObject, bool isInEditMode) : base(
            navigationContext, "GENERAL", true, true)
        {
            // Both subscriptions are removed in Cleanup with the same tokens. Without that, the
            // messenger would keep routing messages to a tab that has been disposed.
            Messenger.Default.Register<StockDetailCollectionViewModel>(this, "AdjustROB", SetStockDetails);
            Messenger.Default.Register<FindSpareResponseViewModel>(this, "NewSpareToken", SetNewDetails);
            // A null vessel leaves the id and name null, and then the attribute lookup and image
            // upload do nothing.
            _selectedVessel = selectedVessel;
            _vesselId = _selectedVessel?.Identifier;
            _vesselName = _selectedVessel?.DisplayText;
            // Edit mode is set before Refresh so that Refresh's edit-mode branch sees it.
            IsInEditMode = isInEditMode;
            SharedObject = sharedObject;
            // A part validated from either catalogue source is read-only. IsFieldEnabled applies
            // the same rule.
            IsCatalogueIdAvailable = SharedObject != null &&
                                     (SharedObject.IsValidatedFromShipsureCatalogue ||
                                      SharedObject.IsValidatedFromMarketPlace);
            // The part id is captured before Refresh, because the image collection created there
            // uses it as its source id.
            _vesInventoryId = SharedObject?.VivId;
            // This has to follow the SharedObject assignment, since the saved rented company is
            // read from it for the lookup's initial selection.
            InitialiseCompanyLookup();
            // A null parameter is passed. Refresh builds the child lists and starts the lookups
            // without waiting for them.
            Refresh(null);
        }

        /// <summary>
        /// Design-time constructor for the XAML designer. It fills sample data only when
        /// IsInDesignMode is true and otherwise leaves every list and the shared object null.
        /// </summary>
        public SparesGeneralTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "GENERAL", true)
        {
            if (IsInDesignMode)
            {
                IsInEditMode = true;
                UnitList = new List<Lookup>()
                { new Lookup()
                    { Identifier = "GLAS00000001", Description = "Pieces" }
                };
                DangerousGoods = new List<Lookup>()
                { new Lookup()
                    { Identifier = "GLAS00000001", Description = "Explosives" }
                };
                VesselCurrency = "USD";
                SharedObject = new VesselInventoryViewModel(new VesselInventory(){ VivId="GLAS00084658",
                IsConsumable = false,VesselInventoryName = "Exhaust valve stud",MakerReferenceNumber = "A1242605400123156489",
                PlateSheetNumber = " P90101-0181-125",DrawingPosition = " P90101-0181-125",Comments = "Spare part",
                HarmonizedNumber = "HN-154",HarmonizedWeight = 56,EstimatedCost = 35,MeasurementUnit="GLAS00000001",
                IsCritical = true,RemainingOnBoard = 1,IsCertificateRequired = true,CertificateName = "Certificate",IsDangerousGoods = true,
                DangerousGoods = "Flammable",DglId = "GLAS00000001",MinimumStock = 5,OperationalMinimumStock = 4,MinimumReorderLevel = 5,LastPurchaseDate = DateTime.Now,
                AverageCost = 33,
                MappedComponents = new List<VesselInventoryEquip>()
                {
                    new VesselInventoryEquip(){ComponentName = "ME Alpha Lubricator Booster Pump No.1 & El.Motor",
                    ComponentType = "BO 0 510 525 006",ComponentPosition ="ER",NumberFitted = 4,
                    SystemAreaName = "Main Propulsion Engine" }
                },
                VesselInventoryLocationDetails = new List<VesselInventoryLocation>()
                {
                    new VesselInventoryLocation(){ MlaId = "1",Quantity = 1,PltId = "CPSS00000145",VivId = "1" },
                    new VesselInventoryLocation(){ MlaId = "2",Quantity = 2,PltId = "CPSS00000144",VivId = "2" },
                },
                AlternativePartNumberDetails = new List<AlternativePartNumber>()
                {
                    new AlternativePartNumber(){MlaId = "1",ApnValue = "11"},
                    new AlternativePartNumber(){MlaId = "2",ApnValue = "11"},
                }
                },EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                // Empty child collections are used here so the designer has bindable objects
                // without any navigation context calls.
                AlternativePartNumberList = new CommonAlternativePartCollectionViewModel();
                MappedComponentsList = new CommonSparesMappedComponentListViewModel();
                StockDetailList = new StockDetailCollectionViewModel();
                // This uses the same QR labels as Refresh, so the designer preview matches the
                // running view.
                if (!string.IsNullOrWhiteSpace(SharedObject.VivId))
                {
                    Dictionary<string, string> qrData = new Dictionary<string, string>
                    {
                        { "Part ID:", SharedObject.VivId },
                        { "Part Name:", SharedObject.VesselInventoryName },
                        { "Maker's Ref No.:", SharedObject.MakerReferenceNumber },
                        { "Plate/Sheet No.:", SharedObject.PlateSheetNumber },
                        { "Drawing Position:", SharedObject.DrawingPosition },
                    };
                    QRCode = new QRCodeViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), qrData);
                }
			}
        }
        #endregion

        #region Bound Properties

        /// <summary>
        /// Changes reach the owner through the TrackSerialNumberChanged action rather than only
        /// through property notification.
        /// </summary>
        public bool TrackSerialNumber
		{
			get
			{
				return _trackSerialNumber;
			}
			set
			{
				if (Set(() => TrackSerialNumber, ref _trackSerialNumber, value))
				{
					OnTrackSerialNumberChanged();
				}
			}
		}

		public List<MaintenanceAttributeLookup> PartTypeList
		{
			get
			{
				return _partTypeList;
			}
			set
			{
				Set(() => PartTypeList, ref _partTypeList, value);
			}
		}

		public CompanyLookupControlViewModel CompanyLookup
		{
			get
			{
				return _companyLookup;
			}
			set
			{
				Set(() => CompanyLookup, ref _companyLookup, value);
			}
		}

		public string BarcodeText
		{
			get
			{
				return _barcodeText;
			}
			set
			{
				Set(() => BarcodeText, ref _barcodeText, value);
			}
		}

		public bool IsTechnicalMinimumEnabled
		{
			get
			{
				return _isTechnicalMinimumEnabled;
			}
			set
			{
				Set(() => IsTechnicalMinimumEnabled, ref _isTechnicalMinimumEnabled, value);
			}
		}

		public List<Lookup> DangerousGoods
		{
			get
			{
				return _dangerousGoods;
			}
			set
			{
				Set(() => DangerousGoods, ref _dangerousGoods, value);
			}
		}
		public VesselInventoryViewModel SharedObject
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

		/// <summary>
		/// Only Cleanup writes this in the shown code. It clears the selection when the tab is
		/// disposed.
		/// </summary>
		public Lookup SelectedUnit
		{
			get
			{
				return _selectedUnit;
			}
			set
			{
				Set(() => SelectedUnit, ref _selectedUnit, value);
			}
		}

		public bool IsInEditMode
		{
			get
			{
				return _isInEditMode;
			}
			set
			{
				Set(() => IsInEditMode, ref _isInEditMode, value);
			}
		}
		/// <summary>
		/// The stock list's view mode and the computed IsFieldEnabled binding are updated only when
		/// the value really changes.
		/// </summary>
		public bool IsInViewMode
		{
			get
			{
				return _isInViewMode;
			}
			set
			{
                if (Set(() => IsInViewMode, ref _isInViewMode, value))
                {
                    OnIsViewModeChanged(value);
                    RaisePropertyChanged(() => IsFieldEnabled);
                }
			}
		}
		public bool IsFieldEnabled
		{
            // This is worked out again on each read. The stored field is only a copy of the
            // result, and callers have to raise a property change for the binding to refresh.
            get { return _isFieldEnabled = (SharedObject != null && !IsInViewMode && !SharedObject.IsValidatedFromMarketPlace && !SharedObject.IsValidatedFromShipsureCatalogue); }
		}

		/// <summary>
		/// True when the part is validated from a catalogue. The constructor sets it from the
		/// shared object's flags, and UpdateValidateOnCatalogue can set it to true later.
		/// </summary>
		public bool IsCatalogueIdAvailable
		{
			get
			{
				return _isCatalogueIdAvailable;
			}
			set
			{
				Set(() => IsCatalogueIdAvailable, ref _isCatalogueIdAvailable, value);
			}
		}

		public bool IsStockLevelEnabled
		{
			get
			{
				return _isStockLevelEnabled;
			}
			set
			{
				Set(() => IsStockLevelEnabled, ref _isStockLevelEnabled, value);
			}
		}

		public bool IsCriticalEnabled
		{
			get
			{
				return _isCriticalEnabled;
			}
			set
			{
				Set(() => IsCriticalEnabled, ref _isCriticalEnabled, value);
			}
		}

		public bool IsUnitEnabled
		{
			get
			{
				return _isUnitEnabled;
			}
			set
			{
				Set(() => IsUnitEnabled, ref _isUnitEnabled, value);
			}
		}
		public StockDetailCollectionViewModel StockDetailList
		{
			get
			{
				return _stockDetailList;
			}
			set
			{
				Set(() => StockDetailList, ref _stockDetailList, value);
			}
		}

		public CommonAlternativePartCollectionViewModel AlternativePartNumberList
		{
			get
			{
				return _alternativePartNumberList;
			}
			set
			{
				Set(() => AlternativePartNumberList, ref _alternativePartNumberList, value);
			}
		}

		public CommonSparesMappedComponentListViewModel MappedComponentsList
		{
			get
			{
				return _mappedComponentsList;
			}
			set
			{
				Set(() => MappedComponentsList, ref _mappedComponentsList, value);
			}
		}
		public List<Lookup> UnitList
		{
			get
			{
				return _unitList;
			}
			set
			{
				Set(() => UnitList, ref _unitList, value);
			}
		}

		public List<MaintenanceAttributeLookup> ShelfLifeUnitList
		{
			get
			{
				return _shelfLifeUnitList;
			}
			set
			{
				Set(() => ShelfLifeUnitList, ref _shelfLifeUnitList, value);
			}
		}

		public SpecialisedObservableCollection<InventoryAttributeDetailViewModel> SpareAttributes
		{
			get
			{
				return _spareAttributes;
			}
			set
			{
				Set(() => SpareAttributes, ref _spareAttributes, value);
			}
		}
		public string VesselCurrency
		{
			get
			{
				return _vesselCurrency;
			}
			set
			{
				Set(() => VesselCurrency, ref _vesselCurrency, value);
			}
		}

        public QRCodeViewModel QRCode
        {
			get
			{
				return _qrCode;
			}
			set
			{
				Set(() => this.QRCode, ref _qrCode, value);
			}
		}
		public List<CategoriesDetail> CategoryList
		{
            get
            {
                return _categoryList;
            }
            set
            {
                Set(() => CategoryList, ref _categoryList, value);
            }
		}
		/// <summary>
		/// Choosing the category already selected does nothing, because Set returns false and the
		/// visibility logic is skipped.
		/// </summary>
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
                    // Only the ozone depleting substances category keeps the substance name. Any
                    // other choice, or none, hides the field and clears its value.
                    if (SelectedODSCategory != null && SelectedODSCategory.EncId == "ENV_MAN00039")//ozone deleting substances
                        IsSubstanceNameVisible = true;
                    else
                    {
                        IsSubstanceNameVisible = false;
                        if(SharedObject != null)
                        {
                            SharedObject.SubstanceName = null;
                        }
                    }
                        
                }
			}
		}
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

		public bool IsParentInfoVisible
		{
            get
            {
                return _isParentInfoVisible;
            }
            set
            {
                Set(() => IsParentInfoVisible, ref _isParentInfoVisible, value);
            }
		}

		public List<EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup> OperationalMinimumTypeList
		{
            get
            {
                return _operationalMinimumTypeList;
            }
            set
            {
                Set(() => OperationalMinimumTypeList, ref _operationalMinimumTypeList, value);
            }
		}

		/// <summary>
		/// Backed by a field spelled differently from the property. Cleanup clears that field
		/// directly without raising a change.
		/// </summary>
		public EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup SelectedOperationalMinimumType
		{
            get
            {
                return _selectedOperationalMinumumType;
            }
            set
            {
                Set(() => SelectedOperationalMinimumType, ref _selectedOperationalMinumumType, value);
            }
		}
		public BitmapImage SpareImage
		{
			get
			{
				return _spareImage;
			}
			set
			{
				Set(() => SpareImage, ref _spareImage, value);
			}
		}
		public bool IsNewImage
		{
			get
			{
				return _isNewImage;
			}
			set
			{
				Set(() => IsNewImage, ref _isNewImage, value);
			}
		}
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

		/// <summary>
		/// Read-only for bindings. It stays false until EnableDisableFields has been called.
		/// </summary>
		public bool CanUpdateOperationDetail
		{
			get
			{
				return _canUpdateOperationDetail;
			}
		}

		public bool CanUpdateReorderLevel
		{
			get
			{
				return _canUpdateReorderLevel;
			}
		}

        #endregion
        #region Commands Properties

        /// <summary>
        /// Opens the add-location screen for the current vessel.
        /// </summary>
        public RelayCommand AddLocationCommand => _addLocationCommand ?? (_addLocationCommand = new RelayCommand(NavigateAddLocation));

        /// <summary>
        /// The can-execute check always allows the command, so any row can open its component.
        /// </summary>
        public RelayCommand<VesselInventoryEquipViewModel> NavigateComponentDetailsCommand =>
	        _navigateComponentDetailsCommand ?? (_navigateComponentDetailsCommand =
	            new RelayCommand<VesselInventoryEquipViewModel>(NavigateComponentDetails,
	                CanNavigateComponentDetails));

		public RelayCommand DangerousGoodsSelectCommand => _dangerousGoodsSelectCommand ?? (_dangerousGoodsSelectCommand=new RelayCommand(NavigateDangerousGoodsSelectCommand));
        public RelayCommand DangerousGoodsParentInfoCommand => _dangerousGoodsParentInfoCommand ?? (_dangerousGoodsParentInfoCommand=new RelayCommand(DangerousGoodsParentInfo));
		/// <summary>
		/// Enabled only when a vessel id is known. RaiseImageCommandChanges makes the view recheck
		/// this after image changes.
		/// </summary>
		public RelayCommand AddImageCommand => _addImageCommand ?? (_addImageCommand = new RelayCommand(AddImage, CanAddImage));

		/// <summary>
		/// Editing needs an image on show. Deleting also needs a selected attachment in
		/// ImageCollection.
		/// </summary>
		public RelayCommand EditImageCommand => _editImageCommand ?? (_editImageCommand = new RelayCommand(EditImage, CanEditImage));

		public RelayCommand DeleteImageCommand => _deleteImageCommand ?? (_deleteImageCommand = new RelayCommand(DeleteImage, CanDeleteImage));

		public RelayCommand NavigateToStockHistoryTabCommand => _navigateToStockHistoryTabCommand ?? (_navigateToStockHistoryTabCommand = new RelayCommand(NavigateToStockHistoryTab));

        #endregion

        #region Public Methods

		public override void Refresh(object parameter)
        {
            // SharedObject must not be null here. The constructor calls Refresh at once, and these
            // lines read SharedObject.Entity directly.
            AlternativePartNumberList = new CommonAlternativePartCollectionViewModel(NavigationContext, SharedObject.Entity.AlternativePartNumberDetails,SharedObject.VivId);
			// The handlers are attached to the newly created collections. Cleanup detaches them
			// from whichever instances are current when it runs.
			AlternativePartNumberList.OnValueChanged += RaiseValueChanged;
            StockDetailList = new StockDetailCollectionViewModel(NavigationContext, _vesselId, SharedObject.VivId, SharedObject.Entity.VesselInventoryLocationDetails);
			// A stock change does not raise ValueChanged directly. It recomputes the totals, and
			// CalculateTotalNewROB raises ValueChanged when there are rows.
			StockDetailList.OnValueChanged += CalculateTotalStockAndRob;
            MappedComponentsList = new CommonSparesMappedComponentListViewModel(NavigationContext, SharedObject.Entity.MappedComponents, _vesselId, _vesselName);
			// The mapped-component list exposes ValueChanged, while the other two lists expose
			// OnValueChanged.
			MappedComponentsList.ValueChanged += RaiseValueChanged;
			// The barcode and QR code are built only once the part has an id. A new part keeps
			// whatever was there before.
			if (!string.IsNullOrWhiteSpace(SharedObject.VivId))
            {
                // The barcode is the part id prefixed with "SPK", so VivId "X1" gives "SPK X1"
                // without the space.
                BarcodeText = "SPK" + SharedObject.VivId;
                // The dictionary keys are the labels printed next to each value in the QR data.
                Dictionary<string, string> qrData = new Dictionary<string, string>
                {
                    { "Part ID:", SharedObject.VivId },
                    { "Part Name:", SharedObject.VesselInventoryName },
                    { "Maker's Ref No.:", SharedObject.MakerReferenceNumber },
                    { "Plate/Sheet No.:", SharedObject.PlateSheetNumber },
                    { "Drawing Position:", SharedObject.DrawingPosition },
                };
                QRCode = new QRCodeViewModel(NavigationContext, qrData);
            }
            // In edit mode the old image is cleared before GetImageCollection loads it again.
            if (IsInEditMode)
            {
                // IsFieldEnabled is raised again because its result depends on SharedObject and
                // IsInViewMode, which may have changed since the last read.
                SpareImage = null;
                RaisePropertyChanged(() => IsFieldEnabled);
            }
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            // All lookups start together under one fresh cancellation token, and the token from a
            // previous Refresh is released first, so older loads are cancelled. The combined task
            // is not awaited, so Refresh returns before the lookups finish and the image settings
            // below are set straight away.
            var tasks = Task.WhenAll(new[]
                {
                GetPartTypeList(cancelToken),
                GetMeasurementUnits(cancelToken),
                GetShelfLifeDurationUnitList(cancelToken),
                GetDangerousGoods(cancelToken),
                GetSpareAttributeList(cancelToken),
                GetEnvironmentCategoryList(cancelToken),
                GetDangerousGoodsTypeWithParentIdAsync(),
                GetSpareOperationTypes(cancelToken)
               });
            // A missing setting or a value of 0 falls back to 51200 as the largest image size.
            _imageMaxSize = VMService.ModuleService != null && VMService.ModuleService.GlobalSettings != null && VMService.ModuleService.GlobalSettings.VesselImageMaxSize !=0 ? VMService.ModuleService.GlobalSettings.VesselImageMaxSize : 51200;
			// The image collection is refreshed after the lookups have started, and it does not
			// use the lookup token.
			GetImageCollection();
		}

		/// <summary>
		/// This runs only when the part already has a dangerous-goods id. It stores the resolved
		/// type as the child type and shows the parent-info button when that type has a parent id.
		/// The shared object's deselect callback is wired only in this branch.
		/// </summary>
		private async Task GetDangerousGoodsTypeWithParentIdAsync()
		{
			if(SharedObject!=null && !string.IsNullOrWhiteSpace(SharedObject.DglId))
			{
				var response=await GetDangerousGoodsTypeWithParentId(new List<string>() { SharedObject.DglId });
				SharedObject.ChildDangerousGoodsType=response;
				SharedObject.OnIsDangerousGoodsSelectChanged = OnIsDangerousGoodsSelectChanged;
				IsParentInfoVisible = SharedObject.ChildDangerousGoodsType !=null && !string.IsNullOrWhiteSpace(SharedObject.ChildDangerousGoodsType.DglParentId);
			}
		}

		/// <summary>
		/// Any previous attribute collection is cleaned up and swapped for an empty one before the
		/// await. The view shows no attributes while loading, and the list stays empty when the
		/// request is cancelled or returns nothing.
		/// </summary>
		private async Task GetSpareAttributeList(CancellationToken cancelToken)
        {
            if (SpareAttributes != null)
            {
                SpareAttributes.Cleanup();
				 SpareAttributes.Clear();
			}
            SpareAttributes = new SpecialisedObservableCollection<InventoryAttributeDetailViewModel>();
            // Both a vessel id and a part id are required, so a new unsaved part gets no
            // attributes.
            if (_selectedVessel != null&& !string.IsNullOrWhiteSpace(_selectedVessel.Identifier) && SharedObject != null&& !string.IsNullOrWhiteSpace(SharedObject.VivId))
            {
                List<InventoryAttributeDetail> attributeList = null;
				AddIsBusy();
				try
                {
                    attributeList = await VMService.DataService.VesselServiceCoreAPI.GetInventoryAttributes(new GetInventoryAttributesRequest() { VesId = _selectedVessel.Identifier ,VivId = SharedObject.VivId}, cancelToken);
                }
                catch (OperationCanceledException) { }
				finally
				{
					RemoveIsBusy();
				}
                if (attributeList!=null && attributeList.Any())
                {
					List<InventoryAttributeDetailViewModel> _attributefinalList = new List<InventoryAttributeDetailViewModel>();
					// Each returned attribute is wrapped in its own view model and added in one
					// AddRange.
					_attributefinalList.AddRange(attributeList.Select(x => new InventoryAttributeDetailViewModel(x, NavigationContext)));
					SpareAttributes.AddRange(_attributefinalList);
				}
            }
		}

		/// <summary>
		/// Returns false and shows an alert for each problem found. A spare needs at least one
		/// mapped component that is not deleted, every such component must validate, and no two
		/// live stock rows may share a location and condition.
		/// </summary>
		public override bool Validate()
        {
            var isValid = true;
			if (MappedComponentsList != null && MappedComponentsList.Any(component => !component.Deleted))
			{
				// Every live component is validated, not just up to the first failure: Validate is
				// called before the && so it always runs and each row can mark its own error.
				MappedComponentsList.Where(component => !component.Deleted).ToList()
				.ForEach(component => isValid = component.Validate() && isValid);
				if (!isValid)
				{
					// The alert text names the number fitted, which is the field the per-row
					// validation checks in this tab.
					VMService.DialogService.AlertOnUI(MessageType.Error, "Invalid number fitted.");
				}
			}
			else if(MappedComponentsList == null  || !MappedComponentsList.Any(component=>!component.Deleted))
			{
				isValid = false;
				VMService.DialogService.AlertOnUI(MessageType.Error, "Atleast one component should be mapped to the spare.");
			}
			if(StockDetailList != null && StockDetailList.Any(x=> x.Deleted ==false))
			{
				// Two live locations with the same PltId and MlaId pair count as a duplicate. The
				// same location under a different condition is allowed.
				var res = StockDetailList.Where(y=>!Convert.ToBoolean(y.Deleted)).GroupBy(x=>new { x.PltId ,x.MlaId}).All(grp=>grp.Count()==1);
				// A duplicate location fails validation even when the components passed, and the
				// earlier isValid result is kept.
				isValid = res && isValid;
				if(!res)
				{
					VMService.DialogService.AlertOnUI(MessageType.Error, "Location with same condition is already added.");
				}
			}
			// The base check runs first and its result is stored in IsTabValid. A failure here
			// still leaves the alerts above already shown.
			return IsTabValid = base.Validate() && isValid;
        }

        /// <summary>
        /// Stock rows follow the tab's view mode. The other child lists are not told.
        /// </summary>
        private void OnIsViewModeChanged(bool isViewMode)
        {
            if (StockDetailList != null)
            {
                StockDetailList.SetViewMode(isViewMode);
            }
        }

        /// <summary>
        /// Only TrackSerialNumber's setter calls this, and only after a real change.
        /// </summary>
        private void OnTrackSerialNumberChanged()
        {
			RaiseTrackSerialNumberChanged();
        }

        private void RaiseTrackSerialNumberChanged()
        {
			if (TrackSerialNumberChanged != null)
				TrackSerialNumberChanged();
        }
        /// <summary>
        /// The catalogue lookup runs without being awaited. Its result arrives later and sets
        /// IsCatalogueIdAvailable and the catalogue name.
        /// </summary>
        public void OnSpareValidated()
        {
            // IsFieldEnabled depends on SharedObject's validation flags, so its binding is
            // refreshed here before the catalogue result arrives.
            RaisePropertyChanged(() => IsFieldEnabled);
            // The task is held in a local variable and never awaited, so any exception stays on
            // that task.
            var _task = UpdateValidateOnCatalogue();
        }

		/// <summary>
		/// Fetches the catalogue entry mapped to this part for the current vessel. The busy counter
		/// is raised for the call and lowered in finally whatever happens.
		/// </summary>
		private async Task UpdateValidateOnCatalogue()
        {
			AddIsBusy();

			MappedCatalogueItemDetail response = null;
            try
            {
                // The current tab token is used, so a new Refresh cancels this request. A
                // cancelled request leaves the response null and nothing is changed.
                response = await VMService.DataService.PurchasingDataserviceAPI.GetMappedCatalogueDetail(new GetMappedCatalogueDetailRequest() { VesselId = _vesselId, VesselInventoryId = _sharedObject.VivId }, GetCurrentCancellationToken());
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				RemoveIsBusy();
			}
			if (response!=null)
			{
                // A response marks the catalogue id as available, copies the catalogue name onto
                // the entity, and tells the shared object to re-raise its properties so the view
                // shows the name.
                IsCatalogueIdAvailable = true;
                _sharedObject.Entity.CatalogueName = response.CatalogueName;
                _sharedObject.OnPropertiesUpdated();
			}
        }

        /// <summary>
        /// Messenger handler for "NewSpareToken". It copies the found spare's names, references,
        /// unit, remaining on board and part id onto the shared object, and sets ParId even when it
        /// is empty.
        /// </summary>
        private void SetNewDetails(FindSpareResponseViewModel spareDetails)
        {
            if (SharedObject != null)
            {
                SharedObject.VesselInventoryName = spareDetails.PartName;
                SharedObject.MakerReferenceNumber = spareDetails.MakerReferenceNumber;
                SharedObject.PlateSheetNumber = spareDetails.PlateSheetNumber;
                SharedObject.DrawingPosition = spareDetails.DrawingPosition;
                SharedObject.MeasurementUnit = spareDetails.MeasurementUnitId;
                SharedObject.RemainingOnBoard = spareDetails.RemainingOnBoard;
                SharedObject.ParId = spareDetails.PartId;
            }
        }
        /// <summary>
        /// Each lookup below raises the busy counter, assigns its property from the service and
        /// swallows cancellation. A cancelled load leaves the previous list in place.
        /// </summary>
        private async Task GetDangerousGoods(CancellationToken cancelToken)
        {
			AddIsBusy();
			try
            {
                DangerousGoods = await VMService.DataService.VesselServiceCoreAPI.GetDangerousGoodsType(cancelToken);
            }
            catch (OperationCanceledException)
            {
                
            }
			finally
			{
				RemoveIsBusy();
			}
		}
        private async Task GetPartTypeList(CancellationToken token)
        {
			AddIsBusy();
			try
            {
                // The same lookup call serves part types here and shelf-life units below, told
                // apart by the lookup code passed.
                PartTypeList = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(new List<MaintenanceAttributeLookupCode>() { MaintenanceAttributeLookupCode.VesselInventoryPartType }, token);
                
            }
            catch (OperationCanceledException)
            {
            }
			finally
			{
				RemoveIsBusy();
			}
		}
		private async Task GetMeasurementUnits(CancellationToken cancelToken)
        {
			AddIsBusy();
			try
            {
                UnitList = await VMService.DataService.SSMarinePMSOrdersAPI.GetMeasurementUnitList(null, cancelToken);
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				RemoveIsBusy();
			}
		}

		/// <summary>
		/// The request uses the operation-minimum-stock-type key, and the result is reordered by
		/// AttributeId. The property is assigned twice, so bindings see an unsorted list first and
		/// then the sorted one.
		/// </summary>
		private async Task GetSpareOperationTypes(CancellationToken cancelToken)
		{

			var request = new EvraTo.Framework.Common.Model.Marine.Common.MaintenanceAttributeDetailRequest
			{
				LookupCodes = new List<string>()
				{
					EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.MaintenanceAttributeLookupCode.OperationMinimumStockType)
				}
			};
			AddIsBusy();
			try
			{
				OperationalMinimumTypeList = await VMService.DataService.SSMarineAPI.GetMaintenanceAttributeDetail(request, cancelToken);
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				RemoveIsBusy();
			}
			if (OperationalMinimumTypeList != null && OperationalMinimumTypeList.Any())
			{
				OperationalMinimumTypeList = OperationalMinimumTypeList.OrderBy(x=>x.AttributeId).ToList();
			}
		}

		private async Task GetShelfLifeDurationUnitList(CancellationToken cancelToken)
        {
			AddIsBusy();
			try
            {
				ShelfLifeUnitList = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(new List<MaintenanceAttributeLookupCode>() { MaintenanceAttributeLookupCode.ShelfLifeDurationUnit }, cancelToken);

			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				RemoveIsBusy();
			}
		}

        /// <summary>
        /// Adjustments are matched by PilId. Rows with no match in this tab are ignored. The
        /// adjusted quantity becomes the ROB after the adjustment.
        /// </summary>
        private void SetStockDetails(StockDetailCollectionViewModel stockDetails)
        {
            // A message may cover only some rows. Rows of this tab that are not in the message
            // keep their values.
            foreach (var item in stockDetails)
			{
				var existing = StockDetailList.FirstOrDefault(x => x.PilId == item.PilId);
				if(existing!=null)
				{
					existing.AdjustComment = item.AdjustComment;
					existing.MlaIdComment = item.MlaIdComment;
					existing.AdjustROB = item.AdjustROB;
					// The row's quantity becomes the after-adjustment ROB. For example, an
					// adjustment that leaves 7 on board sets Quantity to 7.
					existing.Quantity = item.ROBAfter;
					existing.PrjId = item.PrjId;
					existing.PrjDescription = item.PrjDescription;
				}
			}
            // Totals are recomputed once after all rows are merged rather than once per row.
            CalculateTotalStockAndRob();
        }

        /// <summary>
        /// Remaining on board is computed first and then total vessel stock. Both read the same
        /// stock rows.
        /// </summary>
        private void CalculateTotalStockAndRob()
        {
            CalculateTotalNewROB();
            CalculateVesselStock();
        }

        private void CalculateTotalNewROB()
        {
            if (StockDetailList != null && StockDetailList.Any())
            {
                // Remaining on board counts only locations whose condition is Ready or StockAsUsed
                // and that have a quantity; other conditions and empty quantities are left out.
                // For example Ready 3, StockAsUsed 2 and any other condition 4 gives 5.
                var res = StockDetailList.Where(x => (x.MlaId == (EnumsHelper.GetKeyValue(InventoryLocationConditionType.Ready) ) || x.MlaId == (EnumsHelper.GetKeyValue(InventoryLocationConditionType.StockAsUsed) )) && x.Quantity.HasValue)
                .Sum(x => x.Quantity.Value);
                // The shared object keeps its own remaining-on-board update logic. This tab only
                // supplies the summed quantity.
                SharedObject.UpdateRemainingOnBoard(res);
                // ValueChanged fires only when there is at least one stock row. An empty list
                // changes nothing.
                RaiseValueChanged();
            }
        }

        /// <summary>
        /// With no rows the vessel stock keeps its old value instead of becoming 0.
        /// </summary>
        private void CalculateVesselStock()
        {
            if (SharedObject != null && StockDetailList != null && StockDetailList.Any())
            {
                // Vessel stock sums every location whatever its condition. Sum over nullable ints
                // skips nulls, so locations 3, null and 4 give 7. It yields 0 rather than null
                // when all are null, so the Value call does not throw.
                SharedObject.VesselStock = StockDetailList.Sum(location => location.Quantity).Value;
            }
        }

        /// <summary>
        /// Prepares the entity for saving by merging the rows added in this tab into its lists.
        /// Existing rows are left in place because they are already in those lists.
        /// </summary>
        public void SetSave()
        {
            if (SharedObject != null && SharedObject.Entity != null)
            {
                // Each list is created when null so the AddRange calls below and the save payload
                // always have a list to work on.
                if (SharedObject.Entity.VesselInventoryLocationDetails==null)
                {
					SharedObject.Entity.VesselInventoryLocationDetails = new List<VesselInventoryLocation>();
				}
				if(SharedObject.Entity.MappedComponents==null)
				{
                    SharedObject.Entity.MappedComponents = new List<VesselInventoryEquip>();
				}
                if(SharedObject.Entity.AlternativePartNumberDetails==null)
                {
					SharedObject.Entity.AlternativePartNumberDetails = new List<AlternativePartNumber>();
				}
				if (SharedObject.Entity.VesselInventoryLocationDetails != null && StockDetailList != null && StockDetailList.Any())
                {
                    // Only rows with no PilId are appended, which are the locations not yet saved.
                    // Rows that already have an id are taken to be in the entity list already.
                    // Deleted unsaved rows are not filtered out here, unlike the mapped components
                    // below.
                    SharedObject.Entity.VesselInventoryLocationDetails.AddRange(StockDetailList.Where(x=>string.IsNullOrWhiteSpace(x.PilId)).Select(x => x.Entity).ToList());
                }
                if (SharedObject.Entity.MappedComponents != null && MappedComponentsList != null && MappedComponentsList.Any())
				{
					// Unsaved components (no VaiId) are appended unless they were deleted before
					// save.
					SharedObject.Entity.MappedComponents.AddRange(MappedComponentsList.Where(x=>string.IsNullOrWhiteSpace(x.VaiId)&& !x.Deleted).Select(x => x.Entity).ToList());
				}
				if (SharedObject.Entity.AlternativePartNumberDetails != null && AlternativePartNumberList != null && AlternativePartNumberList.Any())
				{
					// Appends only alternative part numbers without an ApnId, the ones that are
					// not yet saved.
					SharedObject.Entity.AlternativePartNumberDetails.AddRange(AlternativePartNumberList.Where(x=>string.IsNullOrWhiteSpace(x.ApnId)).Select(x => x.Entity).ToList());
				}
				// An empty barcode list is ensured as well, although nothing is added to it here.
				if (_sharedObject != null && _sharedObject.Entity != null && _sharedObject.Entity.InventoryBarcodes==null)
				{
					_sharedObject.Entity.InventoryBarcodes = new List<InventoryBarcode>();
				}
			}
        }

        /// <summary>
        /// Navigation gets only the vessel id, so the new location is chosen for that vessel.
        /// </summary>
        private void NavigateAddLocation()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddInventoryLocation(NavigationContext,_vesselId);
        }

		/// <summary>
		/// All change notices go to the parent through this single null-checked call.
		/// </summary>
		private void RaiseValueChanged()
		{
			if (ValueChanged != null)
				ValueChanged();
		}

	    private void CopySpare(object duplicateSpare)
	    {
		    // The null check tests the argument rather than the cast result. A VesselInventoryId
		    // passes the part on to another handler by message. Otherwise the details are copied
		    // locally, and ParId is copied only when a PartId is present.
		    var response = duplicateSpare as FindSpareResponseViewModel;
		    if (duplicateSpare != null)
		    {
			    if (!string.IsNullOrWhiteSpace(response.VesselInventoryId))
			    {
					// When the found spare already exists as a vessel inventory item, the whole
					// response is forwarded on "DuplicateSpareToken" and nothing is copied
					// locally.
					Messenger.Default.Send(response, "DuplicateSpareToken");
			    }
			    else if (!string.IsNullOrWhiteSpace(response.PartId))
			    {
				    if (SharedObject != null)
				    {
					    SharedObject.VesselInventoryName = response.PartName;
					    SharedObject.MakerReferenceNumber = response.MakerReferenceNumber;
					    SharedObject.DrawingPosition = response.DrawingPosition;
					    SharedObject.PlateSheetNumber = response.PlateSheetNumber;
					    SharedObject.ParId = response.PartId;
						// IsCopied marks the shared object as filled from another part. Unit and
						// remaining on board are not copied here, unlike in SetNewDetails.
						SharedObject.IsCopied = true;
				    }
			    }
			    else
			    {
				    if (SharedObject != null)
				    {
					    SharedObject.VesselInventoryName = response.PartName;
					    SharedObject.MakerReferenceNumber = response.MakerReferenceNumber;
					    SharedObject.DrawingPosition = response.DrawingPosition;
					    SharedObject.PlateSheetNumber = response.PlateSheetNumber;
					    SharedObject.IsCopied = true;
				    }
			    }
		    }
	    }

	    /// <summary>
	    /// Opens the existing inventory item named by the response's VesselInventoryId. An argument
	    /// of any other type is ignored.
	    /// </summary>
	    private void ViewSpare(object sparePart)
	    {
		    var response = sparePart as FindSpareResponseViewModel;
		    if (response != null)
		    {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewDuplicateSparePartDetails(NavigationContext, response.VesselInventoryId);
            }
	    }

        private bool CanNavigateComponentDetails(VesselInventoryEquipViewModel component)
		{
			return true;
		}

        /// <summary>
        /// This tab's ID is passed as the parent, together with the component's PtrId and the
        /// selected vessel, to open the component in add-or-edit mode.
        /// </summary>
        private void NavigateComponentDetails(VesselInventoryEquipViewModel component)
		{
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null, component.PtrId, null, _selectedVessel, null);
		}
		/// <summary>
		/// Creates the lookup only once. It limits the search to rental, shipyard and repair-yard
		/// companies, hides currency, and preselects the company saved on the part.
		/// </summary>
		private void InitialiseCompanyLookup()
		{
			if (_companyLookup==null)
			{
				CompanyLookup = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters
				{
					CompanyType = null,
					SelectedItem = GetSavedRentedCompany(), 
					CompanyTypes = new List<CompanyTypeEnum>
					{
                        CompanyTypeEnum.Rental,
                        CompanyTypeEnum.Shipyard,
						CompanyTypeEnum.RepairYard
					},
					ShowCurrency =false
				}, OnSelectedCompanyChanged);
			}
		}
		/// <summary>
		/// A selected item is built only when the part has a saved rented company id. The name is
		/// copied as is and may be null.
		/// </summary>
		private CompanySearchResponse GetSavedRentedCompany()
		{
			if (_sharedObject != null && !string.IsNullOrWhiteSpace(_sharedObject.RentedCompanyId))
			{
				return new CompanySearchResponse()
				{
					CompanyId = _sharedObject.RentedCompanyId,
					CompanyName = _sharedObject.RentedCompanyName
				};
			}
			return null;
		}

		private void OnSelectedCompanyChanged(BaseScrollItem<CompanySearchResponse> selectedCompany)
		{
			// Both fields are cleared first, so clearing the lookup leaves no company behind.
			if (SharedObject != null)
			{
				_sharedObject.RentedCompanyId = null;
				_sharedObject.RentedCompanyName = null;
                if (selectedCompany != null && selectedCompany.Entity != null)
                {
                    _sharedObject.RentedCompanyName = selectedCompany.Entity.CompanyName;
                    _sharedObject.RentedCompanyId = selectedCompany.Entity.CompanyId;
                }
			}
		}

		/// <summary>
		/// Loads the environmental categories that apply to spare parts and are filtered to the
		/// ozone parameter. Unlike the other lookups, it does not touch the busy counter.
		/// </summary>
		private async Task GetEnvironmentCategoryList(CancellationToken cancelToken)
		{
			try
			{
				var request = new EnvironmentCategoryRequest()
				{
					CategoriesTypeEnum = new List<EnvironmentCategoriesType>()
					{
						EnvironmentCategoriesType.ApplicableforSparePart
					},
					Parameter1List = new List<string>()
					{ 
						EnumsHelper.GetKeyValue(EnvironmentCategoryParameter1.Ozone)
					}
				};
				CategoryList = await VMService.DataService.VesselServiceCoreAPI.GetEnvironmentalCategories(request, cancelToken);
			}
			catch (OperationCanceledException) { }
		}

		/// <summary>
		/// Uses the tab's current cancellation token instead of taking one, so a later Refresh
		/// cancels it.
		/// </summary>
		private async Task<DangerousGoodsType> GetDangerousGoodsTypeWithParentId(List<string> dglIds)
		{
			List<DangerousGoodsType> response = null;
			try
			{
				response = await VMService.DataService.VesselServiceCoreAPI.GetDangerousGoodsTypeWithParentId(dglIds, GetCurrentCancellationToken());
			}
			catch (OperationCanceledException)
			{
			}
			// Only the first matching type is used. Null comes back for no result or when the
			// request is cancelled.
			return response != null && response.Any() ? response.FirstOrDefault() : null;
		}

		/// <summary>
		/// Command handler for the parent-info button. The lookup task is started and not awaited.
		/// </summary>
		private void DangerousGoodsParentInfo()
		{
			var _task=DangerousGoodsParentInfoAsync();
		}

		private async Task DangerousGoodsParentInfoAsync()
		{
			// The parent is fetched only once and only when the child has a parent id. Choosing a
			// new child clears it so it is fetched again.
			if(_sharedObject!=null && _sharedObject.ChildDangerousGoodsType !=null && !string.IsNullOrWhiteSpace(_sharedObject.ChildDangerousGoodsType.DglParentId) && _sharedObject.ParentDangerousGoodsType ==null)
			{
				_sharedObject.ParentDangerousGoodsType= await GetDangerousGoodsTypeWithParentId(new List<string> { _sharedObject.ChildDangerousGoodsType.DglParentId });
			}
		}

		/// <summary>
		/// Opens the hazardous goods picker, and the chosen item comes back through OnSelectAction.
		/// </summary>
		private void NavigateDangerousGoodsSelectCommand()
		{
			var param = new PMSNavigationParameter() { OnSelectAction = OnSelectAction };

			VMService.ModuleNavigationService.PlannedMaintenance.NavigateSelectHazardousGoodsView(NavigationContext, param);
		}

		/// <summary>
		/// Choosing a new hazardous type resets the cached parent so the parent info command loads
		/// the new one.
		/// </summary>
		private void OnSelectAction(object obj)
		{
			if (obj != null && obj is DangerousGoodsType)
			{
				// Any other object type, or null, leaves the current selection unchanged.
				_sharedObject.ChildDangerousGoodsType = (DangerousGoodsType)obj;
				IsParentInfoVisible = SharedObject.ChildDangerousGoodsType != null && !string.IsNullOrWhiteSpace(SharedObject.ChildDangerousGoodsType.DglParentId);
				_sharedObject.ParentDangerousGoodsType = null;
			}
		}

		/// <summary>
		/// Called by the shared object when its dangerous-goods flag changes. Unticking the flag
		/// drops both the child and the parent type and hides the parent-info button. Ticking it
		/// again changes nothing here.
		/// </summary>
		private void OnIsDangerousGoodsSelectChanged()
		{
			if (_sharedObject != null && !_sharedObject.IsDangerousGoodsSelected)
			{
				_sharedObject.ChildDangerousGoodsType = null;
				IsParentInfoVisible = SharedObject.ChildDangerousGoodsType != null && !string.IsNullOrWhiteSpace(SharedObject.ChildDangerousGoodsType.DglParentId);
				_sharedObject.ParentDangerousGoodsType = null;
			}
		}

		public void EnableDisableFields()
		{
			// Both permissions are read fresh on each call and are always off in view mode.
			// Callers must call this again after the view mode changes.
			_canUpdateOperationDetail =
				!IsInViewMode &&
				VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "36B6E069-AD15-495D-A8C2-6BB6780594CA")
					.Permission;
			// Raised by hand because the property has no setter to do it.
			RaisePropertyChanged(() => CanUpdateOperationDetail);
			
			_canUpdateReorderLevel =
				!IsInViewMode &&
				VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "3109C0D5-89CD-493D-AB1A-466D5ED957E3")
					.Permission;
			RaisePropertyChanged(() => CanUpdateReorderLevel);
		}

		/// <summary>
		/// The tab switch is left to the owner through the action.
		/// </summary>
		private void NavigateToStockHistoryTab()
		{
			NavigateToStocktakeHistoryTab?.Invoke();
        }

		#region File Upload operation in image tab

		private void GetImageCollection()
		{
            // Creates the collection only on the first call and loads its attachments every time.
            InitialiseImageCollection();
            if (ImageCollection != null)
            {
		            ImageCollection.Refresh();
                    // The handler is attached after Refresh starts. It is also attached again on
                    // every Refresh, so the completion work can run more than once.
                    ImageCollection.OnRefreshComplete += OnRefreshComplete;
            }
        }

		/// <summary>
		/// The attachment parameters tie images to this part through _vesInventoryId and use the
		/// spare-part document category. The EtxId matches the one SetComponentImage sends when
		/// downloading.
		/// </summary>
		private void InitialiseImageCollection()
		{
			if (ImageCollection == null)
			{
                ImageCollection = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
                {
                    DocumentSubModule = EvraTo.DataServices.Shared.Enumerations.Common.SubModule.PMSPurchasing,
                    Category = EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.Pms_Spare_Parts,
                    DctId = EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.DocumentCategoryType.SparePart),
                    EtxId = "GLAS00000088",
                    SourceId = _vesInventoryId,
                });
            }
		}

		/// <summary>
		/// The extension filters are rebuilt before the image is loaded. The load task is not
		/// awaited.
		/// </summary>
		private void OnRefreshComplete()
		{
			GetImageFileFilters ();
			var _task = OnComponentImageRefreshCompleteAsync();
		}

		private async Task OnComponentImageRefreshCompleteAsync()
		{
            // Only the first attachment is shown as the part photo.
            if (ImageCollection != null && ImageCollection.Count() != 0)
			{
				// FirstOrDefault cannot return null here, because the count was checked above.
				_docAttachmentId = ImageCollection.FirstOrDefault().DatId;
				_imageEttId = ImageCollection.FirstOrDefault().EttId;
				await SetComponentImage(_imageEttId);
			}
			else
			{
				SpareImage = null;
				IsNewImage = true;
			}
			// Add, edit and delete are re-evaluated because the image and the selection may have
			// changed.
			RaiseImageCommandChanges();
		}

		private void RaiseImageCommandChanges()
		{
			if(_addImageCommand!=null)
			{
				_addImageCommand.RaiseCanExecuteChanged();
			}
			if(_editImageCommand!=null)
			{
				_editImageCommand.RaiseCanExecuteChanged();
			}
			if(_deleteImageCommand!=null)
			{
				_deleteImageCommand.RaiseCanExecuteChanged();
			}
		}

		/// <summary>
		/// Downloads the document for the given entity id and shows it as the spare image when
		/// bytes come back. When no file comes back, the file path keeps its old value.
		/// </summary>
		private async Task SetComponentImage(string ettId)
		{
			DownloadDocumentRequest request = new DownloadDocumentRequest()
			{
				EttId = ettId,
				EtxId = "GLAS00000088"
			};
			CloudDocumentData cloudFileDetail = null;
			AddIsBusy();
			// A default token cannot be cancelled, so this download runs on even after a Refresh.
			CancellationToken cancellationToken = new CancellationToken();
			try
			{
				cloudFileDetail = await VMService.DataService.SolmeLixDocumentServiceAPI.GetCloudDocumentData(request, cancellationToken);
			}
			catch (OperationCanceledException) { }
			finally
			{
				RemoveIsBusy();
			}
			if (cloudFileDetail != null)
			{
				_filePath = cloudFileDetail.FileName;
				if (cloudFileDetail.DocumentByteStream != null)
				{
					// SharedFunctions converts the downloaded bytes into the bitmap bound to the
					// view.
					SpareImage = SharedFunctions.GetImage(cloudFileDetail.DocumentByteStream);
				}
			}
			// IsNewImage becomes false even when no file data came back.
			IsNewImage = false;
		}

		private bool CanAddImage()
		{
			return !string.IsNullOrWhiteSpace(_vesselId);
		}

		/// <summary>
		/// Flow: the file dialog returns a path, CanUploadFiles checks it, and the editor dialog
		/// opens with the current attachment ids. The editor reports back through
		/// SetImageAttachment and RefreshComponentImageDetail.
		/// </summary>
		private void AddImage()
		{
			FileDialogParameters parameters = GetDialogParameters(_imageFileFilters);
			VMService.DialogService.OpenFileDialog(parameters, (executionResult, result) =>
			{
				if (executionResult == true && !string.IsNullOrWhiteSpace(result.FileName))
				{
					// A non-null result means every check passed. On failure CanUploadFiles has
					// already shown the reasons, so nothing more happens here.
					string imageAddResponse = CanUploadFiles(result.FileName, _imageFileFilters);
					if (!string.IsNullOrWhiteSpace(imageAddResponse))
					{
						VMService.ModuleNavigationService.Common.NavigateImageEditorDialogView(NavigationContext, new UploadImageParameter()
						{
							FilePath = result.FileName,
							VesselId = _vesselId,
							SourceId = _vesInventoryId,
							ComponentName = SharedObject != null ? SharedObject.VesselInventoryName : null,
							ParentId = ID,
							MaxSizeAllowed = _imageMaxSize,
							ImageCollection = ImageCollection,
							EttId = _imageEttId,
							DatId = _docAttachmentId,
							SsmId = EnumsHelper.GetKeyValue(SubModule.PMSPurchasing),
							DctId = EnumsHelper.GetKeyValue(DocumentCategoryType.SparePart),
							FileFilters = _imageFileFilters,
							RefreshItemsDetail = SetImageAttachment,
							RefreshImageDetail = RefreshComponentImageDetail
                            
                        });
					}
				}
			});
		}

		/// <summary>
		/// Keeps only the extensions in the "Image" group and writes them into the collection, its
		/// parameters and the dialog filter, so later uploads accept only those. Nothing changes
		/// when the collection reports no extensions.
		/// </summary>
		private void GetImageFileFilters()
		{
			var documentExtension = ImageCollection.CloudEntityExtensionDetails;
			if (documentExtension != null && documentExtension.Any())
			{
				var filterSetting = documentExtension.Where(x => x.DetGroupName == "Image");
				if (filterSetting != null && filterSetting.Any())
				{
					List<string> filterList = new List<string>();
					foreach (var extension in filterSetting)
					{
						filterList.Add("*" + extension.DetExtension);
						// Each image extension adds a "name|*ext|" pair. The trailing pipe is
						// trimmed and a combined "All Files" entry is added, for example
						// "JPEG|*.jpg|PNG|*.png|All Files|*.jpg;*.png". The field is appended to,
						// not reset, so later calls keep growing it.
						_imageFileFilters += extension.DetName + "|*" + extension.DetExtension + "|";
					}
					_imageFileFilters = _imageFileFilters.Trim('|');
					if (filterList != null && filterList.Any())
					{
						_imageFileFilters += "|All Files|" + string.Join(";", filterList);
					}
				}
				// When there are extensions but none in the "Image" group, both extension lists
				// end up empty and the filter string stays as it was.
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

					ImageCollection.Parameters.CloudEntityExtensionDetails.AddRange(filterSetting);
					if (ImageCollection.CloudEntityExtensionDetails == null)
					{
						ImageCollection.CloudEntityExtensionDetails = new List<CloudEntityExtensionDetail>();
					}
					else
					{
						ImageCollection.CloudEntityExtensionDetails.Clear();
					}
					ImageCollection.CloudEntityExtensionDetails.AddRange(ImageCollection.Parameters.CloudEntityExtensionDetails);
					ImageCollection.Parameters.FileFilter = _imageFileFilters;
				}
			}
		}

		/// <summary>
		/// Public check for a single chosen file. It rejects a locked file, an extension outside
		/// the filter, a file above the size limit, and a zero-byte file, and collects all messages
		/// into one alert.
		/// </summary>
		public string CanUploadFiles(string file, string fileFilters)
		{
			FileDialogParameters parameters = GetDialogParameters(fileFilters);
			parameters.FileName = file;
			// The locked-file check returns the message to show. A blank result means the file is
			// free and the other checks run.
			var fileLocked = parameters.IsFileinUse();
			double? fileMaxSizeInKb = null;
			List<CloudEntityExtensionDetail> cloudEntityExtension = null;
			if (ImageCollection != null && ImageCollection.Parameters != null)
			{
				fileMaxSizeInKb = ImageCollection.Parameters.MaxAttachmentSizeInKb;
				cloudEntityExtension = ImageCollection.Parameters.CloudEntityExtensionDetails;
			}
			var message = "";
			var filesNotAcceptableType = new List<string>();
			bool isFileValid = true;

			if (string.IsNullOrWhiteSpace(fileLocked))
			{
				if (!parameters.ValidateSelectedFileForExtension())
				{
					message += string.Format("File {0} is not a acceptable type!", file) + Environment.NewLine;
					isFileValid = false;
				}
				// The size is converted from bytes to MB. A per-extension upload limit, also in
				// bytes, takes the place of the collection limit given in KB. For example 2097152
				// bytes gives 2.00 MB.
				var fileSize = new System.IO.FileInfo(file).Length / 1048576.0;
				// The collection limit is in KB and is turned into MB with two decimals, for
				// example 5120 KB gives 5.00 MB. Without it, the global default attachment size is
				// used and compared in MB.
				double fileMaxSize = fileMaxSizeInKb.HasValue ? Math.Round(fileMaxSizeInKb.Value / 1024, 2) : VMService.ModuleService.GlobalSettings.DefaultAttachmentMaxSize;
				// Extensions are compared without regard to case, and the first detail that
				// matches supplies the limit.
				if (cloudEntityExtension != null && cloudEntityExtension.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new System.IO.FileInfo(parameters.FileName).Extension.ToLower()))
				{
					var singleExtension = cloudEntityExtension.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new System.IO.FileInfo(parameters.FileName).Extension.ToLower());
					if (singleExtension != null)
					{
						var maxFileSize = Math.Round(singleExtension.CteMaxUploadSize / 1048576.0, 2);
						fileMaxSize = maxFileSize;
					}
				}
				// The size check fails only when the file is strictly larger than the limit, so a
				// file exactly at the limit passes. The zero-byte check runs only when the size is
				// within the limit.
				if (fileSize > fileMaxSize)
				{
					message += string.Format("File '{0}' is greater than {1} MB!", file, fileMaxSize) + Environment.NewLine;
					isFileValid = false;
				}
				else if (fileSize <= 0)
				{
					message += string.Format("File {0} is a 0 byte file!", file) + Environment.NewLine;
					isFileValid = false;
				}
			}
			else
			{
				message += fileLocked;
				isFileValid = false;
			}
			if (!string.IsNullOrWhiteSpace(message))
			{
				VMService.DialogService.AlertOnUI(MessageType.Error, message.Trim());
			}
			if (isFileValid)
			{
				// The file path comes back only when every check passes. On failure the result is
				// null after the reasons have been shown.
				return file;
			}
			return null;
		}

		/// <summary>
		/// Single-file open dialog. The built-in filter is used until image filters have been built
		/// from the collection.
		/// </summary>
		private FileDialogParameters GetDialogParameters(string fileFilters)
		{
			var parameters = new FileDialogParameters(true)
			{
				Filter = !string.IsNullOrWhiteSpace(fileFilters) ? fileFilters : "JPEG (*.jpg;*.jpeg)|*.jpg;*.jpeg|Portable Network Graphic (*.png)|*.png|All supported graphics (*.jpg;*.jpeg;*.png;*.gif)|*.jpg;*.jpeg;*.png;*.gif",
				Title = "Open",
				Multiselect = false
			};
			return parameters;
		}

		private bool CanEditImage()
		{
			return SpareImage != null;
		}

		/// <summary>
		/// Unlike AddImage, this opens the editor with the current file path and the bitmap on
		/// show, without a file check.
		/// </summary>
		private void EditImage()
		{
			VMService.ModuleNavigationService.Common.NavigateImageEditorDialogView(NavigationContext, new UploadImageParameter()
			{
				FilePath = _filePath,
				VesselId=_vesselId,
				SourceId= _vesInventoryId,
				ComponentName = SharedObject != null ? SharedObject.VesselInventoryName : null,
				ParentId = ID,
				MaxSizeAllowed = _imageMaxSize,
				ImageCollection = ImageCollection,
				EttId = _imageEttId,
				DatId = _docAttachmentId,
				Image = SpareImage,
				SsmId = EnumsHelper.GetKeyValue(SubModule.PMSPurchasing),
				DctId = EnumsHelper.GetKeyValue(DocumentCategoryType.SparePart),
				FileFilters = _imageFileFilters,
				RefreshItemsDetail = SetImageAttachment,
				RefreshImageDetail = RefreshComponentImageDetail
            });
		}

		/// <summary>
		/// Callback from the image editor. It ignores null or any argument that is not a non-empty
		/// attachment collection.
		/// </summary>
		public void SetImageAttachment(object param)
		{
			if (param == null) return;
			var imageCollection = param as DocumentDetailCollectionViewModel;
			if (imageCollection != null && imageCollection.Any())
			{
                // The newly uploaded attachment is the one that has no EttId yet.
                var entity = imageCollection.FirstOrDefault(x => string.IsNullOrWhiteSpace(x.EttId));
                if (entity != null)
                {
                    // When every attachment already has an EttId, the selection is left unchanged
                    // and only the commands and the parent are notified.
                    ImageCollection.SelectedItem = entity;
                }
                RaiseImageCommandChanges();
                RaiseValueChanged();
            }
		}

		private bool CanDeleteImage()
		{
			return ImageCollection != null && ImageCollection.Any() && ImageCollection.SelectedItem != null && SpareImage != null;
		}

		/// <summary>
		/// The image is only marked deleted when the user confirms. Declining leaves everything
		/// unchanged.
		/// </summary>
		private void DeleteImage()
		{

			VMService.DialogService.Confirm("Are you sure you want to delete selected item?", obj =>
		   {
			   if (obj == true)
			   {
				   MarkImageDelete();
			   }
		   });

		}

		private void MarkImageDelete()
		{
			// The image is only marked deleted. It is removed when the part is saved.
			ImageCollection.SelectedItem.IsDeleted = true;
			SpareImage = null;
			IsNewImage = true;
			// Marks the tab dirty so the deletion is saved with the part.
			AddIsDirty();
			RaiseImageCommandChanges();
			RaiseValueChanged();
		}

		/// <summary>
		/// Editor callback with the new image path. A blank name changes nothing. Otherwise the
		/// bitmap is loaded straight from that path and the tab is marked dirty.
		/// </summary>
		private void RefreshComponentImageDetail(string fileName)
		{
			if (!string.IsNullOrWhiteSpace(fileName))
			{
				SpareImage = new BitmapImage(new Uri(fileName));
				_filePath = fileName;
				AddIsDirty();
				RaiseImageCommandChanges();
				RaiseValueChanged();
			}
		}

		#endregion

		#endregion

		#region Cleanup

		/// <summary>
		/// Releases child view models and command references and unregisters both messenger
		/// handlers, with base cleanup last. Cleanup is called on each child before the tab drops
		/// its reference.
		/// </summary>
		public override void Cleanup()
		{
            _navigateComponentDetailsCommand = null;
			if (ValueChanged != null)
				ValueChanged = null;
            if (_companyLookup != null)
            {
                _companyLookup.Cleanup();
                _companyLookup = null;
            }
            if (DangerousGoods != null)
            {
                DangerousGoods.Clear();
                DangerousGoods = null;
            }
            if (SelectedUnit != null)
            {
                SelectedUnit = null;
            }
            
            if (_addLocationCommand != null)
            {
                _addLocationCommand = null;
            }
            if (SharedObject != null)
            {
                SharedObject.Cleanup();
                SharedObject = null;
            }
            if (StockDetailList != null)
            {
                // Each handler is detached before its collection is cleaned up, so that clean-up
                // cannot call back into this tab.
                StockDetailList.OnValueChanged -= CalculateTotalStockAndRob;
                StockDetailList.Cleanup();
                StockDetailList = null;
            }
            if (AlternativePartNumberList != null)
            {
                AlternativePartNumberList.OnValueChanged -= RaiseValueChanged;
                AlternativePartNumberList.Cleanup();
                AlternativePartNumberList = null;
            }
            if (MappedComponentsList != null)
            {
				MappedComponentsList.ValueChanged -= RaiseValueChanged;
                MappedComponentsList.Cleanup();
                MappedComponentsList = null;
            }
            if (UnitList != null)
            {
                UnitList.Clear();
                UnitList = null;
            }
			if (SpareAttributes != null)
			{
				SpareAttributes.Cleanup();
				SpareAttributes = null;
			}
			if (ShelfLifeUnitList != null)
			{
                ShelfLifeUnitList.Clear();
				ShelfLifeUnitList = null;
			}
			if (QRCode != null)
			{
                QRCode.Cleanup();
                QRCode = null;
			}
			if (_dangerousGoodsSelectCommand != null)
			{
                _dangerousGoodsSelectCommand = null;
			}
			if (_dangerousGoodsParentInfoCommand != null)
			{
                _dangerousGoodsParentInfoCommand = null;
			}
			if (_operationalMinimumTypeList != null)
			{
				_operationalMinimumTypeList.Clear();
                _operationalMinimumTypeList = null;
			}
			if (_selectedOperationalMinumumType != null)
			{
                _selectedOperationalMinumumType = null;
			}
			if (_spareImage != null)
			{
                _spareImage = null;
			}
			TrackSerialNumberChanged = null;
			_addImageCommand = null;
			_editImageCommand = null;
			_deleteImageCommand = null;
			// Unregistering uses the same tokens and handlers as the registration in the
			// constructor.
			Messenger.Default.Unregister<FindSpareResponseViewModel>(this, "NewSpareToken", SetNewDetails);
			Messenger.Default.Unregister<StockDetailCollectionViewModel>(this, "AdjustROB", SetStockDetails);
			base.Cleanup();
		}

        #endregion

    }
}
