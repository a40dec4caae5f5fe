/*
 * Backs a vessel's General tab. It loads the vessel's general details, lookup lists, senior
 * officers, communication numbers, management periods, non-trading period, survey list, image and
 * allowed upload extensions, and lets the user edit and save the vessel. Refresh clears the
 * per-vessel view models and starts GetVessel, which awaits the lookup lists and then runs the
 * detail loads in parallel, most of them on one new cancellation token. Property changes on Vessel
 * and its extra-info wrapper re-evaluate the Save and Cancel commands, and the vessel's
 * SaveExecuted event clears dirty state after a successful save. Messenger tokens let pages opened
 * from this tab ask for the image, dry-dock or non-trading data to be reloaded, and Cleanup
 * releases registrations, child view models and lookups.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Media;

using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;

using Microsoft.Practices.ObjectBuilder2;

using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.CommonAddSurveyAndServices;
using EvraTo.Framework.Common.Module.ViewModel.Crew;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;

using EvraTo.Framework.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Document;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Vessel;

using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Vessel.ViewModels.Start.SubViewModels;

using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.Vessel;
using VesselPreviewViewModel = EvraTo.Framework.Common.Module.ViewModel.VesselDashboard.VesselPreviewViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.SubViewModels
{
    /// <summary>
    /// Tab item whose Parameter is the VesselPreviewViewModel of the selected vessel; every load
    /// below reads the vessel id from Parameter.Entity.Id, or from Parameter.Id for the management
    /// and survey lists, and skips its service call when Parameter or its Entity is null.
    /// </summary>
    public class GeneralViewModel : TabItemViewModel<VesselPreviewViewModel>
    {
        /// <summary>
        /// Entity id of the first vessel-image document, set by GetVesselImageDetail and passed as
        /// DocumentId when an existing image is opened.
        /// </summary>
        private string _documentId;
        /// <summary>
        /// Attachment id of that same first image document, passed as DocAttachmentId next to
        /// _documentId.
        /// </summary>
        private string _docAttachmentId;
        /// <summary>
        /// Set on each Refresh from the global setting, or 51200 when that setting is missing or
        /// zero. CanUploadFiles may replace it with the per-extension limit in megabytes. The
        /// current value travels to the image page in VesselListParameter.
        /// </summary>
        private double _vesselImageMaxSize = 0;
        /// <summary>
        /// Allowed extensions fetched by GetAllowedFileExtensions; AddVesselImage builds the dialog
        /// filter from it and CanUploadFiles reads per-extension size limits from it. It stays null
        /// until that load finishes.
        /// </summary>
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;

        #region Commands
        /// <summary>
        /// The command fields are created on first access to their properties. Cleanup sets the
        /// fields back to null, so a later access builds a fresh command.
        /// </summary>
        RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                if (_saveCommand == null)
                    _saveCommand = new RelayCommand(Save, CanSave);
                return _saveCommand;
            }
        }

        RelayCommand _cancelCommand;
        public RelayCommand CancelCommand
        {
            get
            {
                if (_cancelCommand == null)
                    _cancelCommand = new RelayCommand(Cancel, CanCancel);
                return _cancelCommand;
            }
        }

        RelayCommand<VesselOnboardSeniorOfficerViewModel> _crewDetailsCommand;
        public RelayCommand<VesselOnboardSeniorOfficerViewModel> CrewDetailsCommand
        {
            get
            {
                if (_crewDetailsCommand == null)
                    _crewDetailsCommand = new RelayCommand<VesselOnboardSeniorOfficerViewModel>(NavigateToCrewDetails);
                return _crewDetailsCommand;
            }
        }

        RelayCommand _manageDryDockDetailsCommand;
        public RelayCommand ManageDryDockDetailsCommand
        {
            get
            {
                if (_manageDryDockDetailsCommand == null)
                    _manageDryDockDetailsCommand = new RelayCommand(ManageDryDockDetails);
                return _manageDryDockDetailsCommand;
            }
        }

        /// <summary>
        /// Its CanExecute depends on a permission key and on Parameter, and RaiseCommandChanges
        /// includes it, so it is re-evaluated whenever the vessel or its extra info changes.
        /// </summary>
        private RelayCommand _manageNonTradingDetailCommand;
        public RelayCommand ManageNonTradingDetailCommand
        {
            get
            {
                if (_manageNonTradingDetailCommand == null)
                    _manageNonTradingDetailCommand = new RelayCommand(ManageNonTradingDetail, CanManageNonTradingPeriodDetail);
                return _manageNonTradingDetailCommand;
            }
        }

        /// <summary>
        /// Enabled only when the vessel has a non-blank id and the image security key grants
        /// permission; AddVesselImage itself does not check the key again.
        /// </summary>
        private RelayCommand _addVesselImageCommand;
        public RelayCommand AddVesselImageCommand
        {
            get
            {
                if (_addVesselImageCommand == null)
                {
                    _addVesselImageCommand = new RelayCommand(AddVesselImage, CanAddVesselImage);
                }

                return _addVesselImageCommand;
            }
        }
        #endregion Commands

        #region Public Properties

        private VesselDetailViewModel _vessel;
        public VesselDetailViewModel Vessel
        {
            get { return _vessel; }
            set
            {
                Set(() => Vessel, ref _vessel, value);
            }
        }

        private List<Lookup> _types;
        public List<Lookup> Types
        {
            get { return _types; }
            set
            {
                Set(() => Types, ref _types, value);
            }
        }

        private List<Lookup> _flags;
        public List<Lookup> Flags
        {
            get { return _flags; }
            set
            {
                Set(() => Flags, ref _flags, value);
            }
        }

        private List<Lookup> _hullTypes;
        public List<Lookup> HullTypes
        {
            get { return _hullTypes; }
            set
            {
                Set(() => HullTypes, ref _hullTypes, value);
            }
        }

        private List<Lookup> _propulsionTypes;
        public List<Lookup> PropulsionTypes
        {
            get { return _propulsionTypes; }
            set
            {
                Set(() => PropulsionTypes, ref _propulsionTypes, value);
            }
        }

        private SpecialisedObservableCollection<LookupViewModel> _statusTypes;
        public SpecialisedObservableCollection<LookupViewModel> StatusTypes
        {
            get { return _statusTypes; }
            set
            {
                Set(() => StatusTypes, ref _statusTypes, value);
            }
        }

        private Cursor _isReadyToOpen;
        public Cursor IsReadyToOpen
        {
            get { return _isReadyToOpen; }
            set
            {
                Set(() => IsReadyToOpen, ref _isReadyToOpen, value);
            }
        }

        private bool _isVesselEnteringManagement;
        public bool IsVesselEnteringManagement
        {
            get { return _isVesselEnteringManagement; }
            set
            {
                Set(() => IsVesselEnteringManagement, ref _isVesselEnteringManagement, value);
            }
        }

        private bool _isVesselLeavingManagement;
        public bool IsVesselLeavingManagement
        {
            get { return _isVesselLeavingManagement; }
            set
            {
                Set(() => IsVesselLeavingManagement, ref _isVesselLeavingManagement, value);
            }
        }

        private BaseImageViewModel _vesselImage;
        public BaseImageViewModel VesselImage
        {
            get { return _vesselImage; }
            set
            {
                Set(() => VesselImage, ref _vesselImage, value);
            }
        }

        /// <summary>
        /// Set by CheckSecurityControls on every Refresh from the first Vessel security key.
        /// </summary>
        private bool _hasRights;
        public bool HasRights
        {
            get { return _hasRights; }
            set
            {
                Set(() => HasRights, ref _hasRights, value);
            }
        }

        private VesselManagementDetailResponseViewModel _vesselManagementDetail;
        public VesselManagementDetailResponseViewModel VesselManagementDetail
        {
            get { return _vesselManagementDetail; }
            set
            {
                Set(() => VesselManagementDetail, ref _vesselManagementDetail, value);
            }
        }

        private VesselCommunicationDetailViewModel _emailCommDetail;
        public VesselCommunicationDetailViewModel EmailCommDetail
        {
            get { return _emailCommDetail; }
            set
            {
                Set(() => EmailCommDetail, ref _emailCommDetail, value);
            }
        }

        private VesselCommunicationDetailViewModel _tlxsatcCommDetail;
        public VesselCommunicationDetailViewModel TLXSATCCommDetail
        {
            get { return _tlxsatcCommDetail; }
            set
            {
                Set(() => TLXSATCCommDetail, ref _tlxsatcCommDetail, value);
            }
        }

        private VesselCommunicationDetailViewModel _vsatCommDetail;
        public VesselCommunicationDetailViewModel VSATCommDetail
        {
            get { return _vsatCommDetail; }
            set
            {
                Set(() => VSATCommDetail, ref _vsatCommDetail, value);
            }
        }

        private VesselOnboardSeniorOfficerViewModel _chiefEng;
        public VesselOnboardSeniorOfficerViewModel ChiefEng
        {
            get { return _chiefEng; }
            set
            {
                Set(() => ChiefEng, ref _chiefEng, value);
            }
        }

        private VesselOnboardSeniorOfficerViewModel _masterDetail;
        public VesselOnboardSeniorOfficerViewModel MasterDetail
        {
            get { return _masterDetail; }
            set
            {
                Set(() => MasterDetail, ref _masterDetail, value);
            }
        }

        /// <summary>
        /// Computed without a backing field, so changing MasterDetail or ChiefEng does not notify
        /// it; GetVesselSeniorOfficerDetails and the design constructor raise PropertyChanged for
        /// it by hand after they set the officers. It is false in vessel view even when officers
        /// exist.
        /// </summary>
        public bool IsCrewDetailsAvailable { get { return !IsVesselView && (MasterDetail != null || ChiefEng != null); } }

        private VesselDryDockIwsdetailViewModel _dryDocDetails;
        public VesselDryDockIwsdetailViewModel DryDocDetails
        {
            get { return _dryDocDetails; }
            set
            {
                Set(() => DryDocDetails, ref _dryDocDetails, value);
            }
        }

        private VesselDryDockIwsdetailViewModel _iwsDetails;
        public VesselDryDockIwsdetailViewModel IwsDetails
        {
            get { return _iwsDetails; }
            set
            {
                Set(() => IwsDetails, ref _iwsDetails, value);
            }
        }

        private List<Lookup> _leavingManagementReasons;
        public List<Lookup> LeavingManagementReasons
        {
            get { return _leavingManagementReasons; }
            set
            {
                Set(() => LeavingManagementReasons, ref _leavingManagementReasons, value);
            }
        }

        private bool _showEffectiveGroupClient;
        /// <summary>
        /// Read-only, so CheckSecurityControls writes the field directly and then raises
        /// PropertyChanged itself.
        /// </summary>
        public bool ShowEffectiveGroupClient { get { return _showEffectiveGroupClient; } }

        private VesselNonTradingPeriodDetailViewModel _nonTradingPeriodDetail;
        public VesselNonTradingPeriodDetailViewModel NonTradingPeriodDetail
        {
            get { return _nonTradingPeriodDetail; }
            set
            {
                Set(() => NonTradingPeriodDetail, ref _nonTradingPeriodDetail, value);
            }
        }

        private ImageSource _vesselPicture;
        public ImageSource VesselPicture
        {
            get { return _vesselPicture; }
            set
            {
                Set(() => VesselPicture, ref _vesselPicture, value);
            }
        }

        /// <summary>
        /// Starts true. It is switched to false only when GetVesselImageDetail finds an image
        /// document, and AddVesselImage uses it to choose between opening a file dialog and opening
        /// the existing image.
        /// </summary>
        private bool _isNewVesselImage = true;
        public bool IsNewVesselImage
        {
            get { return _isNewVesselImage; }
            set
            {
                Set(() => IsNewVesselImage, ref _isNewVesselImage, value);
            }
        }

        /// <summary>
        /// True only when HasRights is also true, because CheckSecurityControls combines both keys
        /// with &amp;&amp;.
        /// </summary>
        private bool _hasDetailsRights;
        public bool HasDetailsRights
        {
            get { return _hasDetailsRights; }
            set
            {
                Set(() => HasDetailsRights, ref _hasDetailsRights, value);
            }
        }

        /// <summary>
        /// Filled only by GetVesselDryDockIwsdetail, which runs when the RefreshDryDockDetails
        /// message arrives; Refresh does not load it.
        /// </summary>
        private SpecialisedObservableCollection<VesselDrydockIwsResponseViewModel> _vesselEventDetails;
        public SpecialisedObservableCollection<VesselDrydockIwsResponseViewModel> VesselEventDetails
        {
            get { return _vesselEventDetails; }
            set
            {
                Set(() => VesselEventDetails, ref _vesselEventDetails, value);
            }
        }

        private VesselManagementTypeDetailViewModel _currentManagementDetails;
        public VesselManagementTypeDetailViewModel CurrentManagementDetails
        {
            get { return _currentManagementDetails; }
            set
            {
                Set(() => CurrentManagementDetails, ref _currentManagementDetails, value);
            }
        }

        private VesselManagementTypeDetailViewModel _upcomingManagementDetails;
        public VesselManagementTypeDetailViewModel UpcomingManagementDetails
        {
            get { return _upcomingManagementDetails; }
            set
            {
                Set(() => UpcomingManagementDetails, ref _upcomingManagementDetails, value);
            }
        }

        /// <summary>
        /// These two flags are written only inside GetVesselmanagementDetails, and only when at
        /// least one management entry has a start date; otherwise they keep their previous values.
        /// </summary>
        private bool _showCurrentManagementDetails;
        public bool ShowCurrentManagementDetails
        {
            get { return _showCurrentManagementDetails; }
            set
            {
                Set(() => ShowCurrentManagementDetails, ref _showCurrentManagementDetails, value);
            }
        }

        private bool _showUpcomingManagementDetails;
        public bool ShowUpcomingManagementDetails
        {
            get { return _showUpcomingManagementDetails; }
            set
            {
                Set(() => ShowUpcomingManagementDetails, ref _showUpcomingManagementDetails, value);
            }
        }

        private SurveyAndServicesEntityCollectionViewModel _surveyAndServicesList;
        public SurveyAndServicesEntityCollectionViewModel SurveyAndServicesList
        {
            get { return _surveyAndServicesList; }
            set
            {
                Set(() => SurveyAndServicesList, ref _surveyAndServicesList, value);
            }
        }

        #endregion Public Properties

        #region Ctor
        /// <summary>
        /// Registers three bool messages. The first two tokens include this tab's ID, which
        /// ManageNonTradingDetail and AddVesselImage pass as ParentId to the pages they open, so
        /// each instance hears only messages meant for it.
        /// </summary>
        public GeneralViewModel(INavigationContext navigationContext)
            : base(navigationContext, "GENERAL", false)
        {
            // The boolean payload is ignored; any message on this token reloads the non-trading
            // period.
            Messenger.Default.Register<bool>(this, ID + "RefreshNonTradingDetails", RefreshNonTradingPeriodDetails);
            // Image refresh uses the bare ID token, and RefreshVesselImageDetail reloads only when
            // the payload is true.
            Messenger.Default.Register<bool>(this, ID, RefreshVesselImageDetail);
            // The dry dock dialog opened from this tab reports its save on this token.
            Messenger.Default.Register<bool>(this, "RefreshDryDockDetails", RefreshDryDockDetails);
        }

        /// <summary>
        /// Parameterless constructor for the designer. It uses a design navigation context and an
        /// empty tab key, and fills sample data only when IsInDesignMode is true.
        /// </summary>
        public GeneralViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "", false)
        {
            // Design data builds the view models directly from DTOs, with no service calls and no
            // security checks.
            if (IsInDesignMode)
            {
                var navContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();

                var details = new VesselDetail()
                {
                    VesName = "ADELANTE",
                    VesImonumber = "789589",
                    VesOfficialNo = "498-5569",
                    VesCallSign = "V7PI3",
                    VesConversion = 1,
                    VesConversionDate = DateTime.Now.AddDays(5),
                    VesKeelLaid = DateTime.Now.AddDays(55),
                    VesDateBuilt = DateTime.Now.AddDays(-55),
                    VesNewHull = "1065",
                    VesDualClass = true,
                    VesClassId = "12389",
                    VesSecondClassId = "89564",
                    VesFlag = "FB",
                    VtyId = "TB",
                    VhtId = "HD",
                    MetId = "PG",
                    VssId = "SM",
                    VesClass = "*A1, Bulk Carrier, *AMS, *ACCU, TCM, GRAB 20, AB-CM, BWE,CSR"
                };
                Vessel = new VesselDetailViewModel(details, NavigationContext)
                {
                    ConversionNotes = "Test"
                };
                Vessel.ExtraInfo = new VesselExtraInfoDetails() { VesConversionDet = "ADELANTE Conversion Notes ", VesIwsDate = DateTime.Now.AddDays(5) };
                Vessel.Entity.VesName = "ADELANTE";
                Vessel.Entity.VesImonumber = "78958967";
                Vessel.PrimaryClassSocietySelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse() { CompanyName = "Gard P&I (Bermuda) Ltd." });
                Vessel.SecondaryClassSocietySelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse() { CompanyName = "American Bureau of Shipping", CompanyId = "GLAS00001" });
                var parameters = new CompanyLookupParameters { CompanyTypes = new List<CompanyTypeEnum>(), ShowCurrency = true };
                Vessel.PiClubLookup = new CompanyLookupControlViewModel(navContext, parameters, null);
                Vessel.PiClubLookup.SelectedItem
               = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse()
               {
                   CompanyName = "Gard P&I (Bermuda) Ltd."
               });
                parameters = new CompanyLookupParameters { CompanyTypes = new List<CompanyTypeEnum>(), ShowCurrency = true };
                Vessel.YardLookup = new CompanyLookupControlViewModel(navContext, parameters, null);
                Vessel.YardLookup.SelectedItem
               = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse()
               {
                   CompanyName = "A. Vuyk & Zonen's Scheepswerven B.V."
               });
                IsVesselEnteringManagement = true;
                Vessel.PortLookupControl = new PortLookupControlViewModel(navContext, new PortLookupWrapper(), "", null);
                Vessel.PortLookupControl.SelectedItem = new PortLookupWrapper(new PortDetail() { PortIdentifier = "PPN", PortName = "Panama", CountryCode = "PAN" });
                Types = new List<Lookup>();
                Types.Add(new Lookup() { Description = "Bulk Carrier", Identifier = "TB" });
                StatusTypes = new SpecialisedObservableCollection<LookupViewModel>();
                StatusTypes.Add(new LookupViewModel(new Lookup() { Description = "In Management", Identifier = "SM" }, NavigationContext, false));
                HullTypes = new List<Lookup>();
                HullTypes.Add(new Lookup() { Description = "Double Bottom", Identifier = "HD" });
                PropulsionTypes = new List<Lookup>();
                PropulsionTypes.Add(new Lookup() { Description = "GAS TURBINE", Identifier = "PG" });
                Flags = new List<Lookup>();
                Flags.Add(new Lookup() { Description = "Brazil", Identifier = "FB" });
                Vessel.Validate();

                EmailCommDetail = new VesselCommunicationDetailViewModel()
                {
                    CommDesc = EnumsHelper.GetDescription(VesselCommunicationType.Email),
                    CommNumber = "vessel@mail.example"
                };
                TLXSATCCommDetail = new VesselCommunicationDetailViewModel()
                {
                    CommDesc = EnumsHelper.GetDescription(VesselCommunicationType.SatelliteTelex),
                    CommNumber = "123456789"
                };
                VSATCommDetail = new VesselCommunicationDetailViewModel()
                {
                    CommDesc = EnumsHelper.GetDescription(VesselCommunicationType.VSat),
                    CommNumber = "(UK): +44 20 0000 0000"
                };

                MasterDetail = new VesselOnboardSeniorOfficerViewModel(new OnboardSeniorOfficer()
                {
                    CrewId = "NOVO00002902",
                    Email = "master@mail.example",
                    ForeName = "JOHN",
                    MiddleName = "Michael",
                    PCNNumber = "4111NOVO0902",
                    Rank = "VSHP00000002",
                    RankDescription = "Master",
                    SurName = "SMITH",
                    ReliefDueDate = DateTime.Now,
                    JoiningDate = DateTime.Now.AddMonths(-3)
                },
                NavigationContext, false);
                ChiefEng = new VesselOnboardSeniorOfficerViewModel(new OnboardSeniorOfficer()
                {
                    CrewId = "GW03061",
                    Email = "chief.engineer@mail.example",
                    ForeName = "PETER",
                    MiddleName = "PAUL",
                    PCNNumber = "4121NOVZ0755",
                    Rank = "VSHP00000068",
                    RankDescription = "Chief Engineer",
                    SurName = "BROWN",
                    ReliefDueDate = DateTime.Now,
                    JoiningDate = DateTime.Now.AddMonths(-3)
                },
                NavigationContext, true);

                DryDocDetails = new VesselDryDockIwsdetailViewModel(new VesselDryDockIwsdetail()
                {
                    Port = new EvraTo.Contracts.DtoClasses.VesselDryDockIwsdetailTypes.Port() { CntId = "IND", PrtName = "Mumbai" },
                    VdiFromDate = DateTime.Now.AddMonths(-5),
                    VdiRemark = "Test",
                    VdiToDate = DateTime.Now,
                    VesselAttributeLookup = new EvraTo.Contracts.DtoClasses.VesselDryDockIwsdetailTypes.VesselAttributeLookup() { VlkDescription = "Dry Dock", VlkName = "Dry Dock" },
                    CmpIdYard = "Daewoo Heavy Industries Ltd",
                    VlkIdType = "GLAS00000066"
                }, navContext);

                IwsDetails = new VesselDryDockIwsdetailViewModel(new VesselDryDockIwsdetail()
                {
                    Port = new EvraTo.Contracts.DtoClasses.VesselDryDockIwsdetailTypes.Port() { CntId = "USA", PrtName = "Houstan" },
                    VdiFromDate = DateTime.Now.AddMonths(-7),
                    VdiRemark = "Test 2",
                    VdiToDate = DateTime.Now,
                    VesselAttributeLookup = new EvraTo.Contracts.DtoClasses.VesselDryDockIwsdetailTypes.VesselAttributeLookup() { VlkDescription = "In Water Survey", VlkName = "IWS" },
                    CmpIdYard = "A&P Falmouth Ltd",
                    VlkIdType = "GLAS00000067"
                }, navContext);

                // Needed because IsCrewDetailsAvailable is computed from MasterDetail and
                // ChiefEng, which were just assigned.
                RaisePropertyChanged(() => IsCrewDetailsAvailable);
                NonTradingPeriodDetail = new VesselNonTradingPeriodDetailViewModel(new VesselNonTradingPeriodDetail()
                {
                    EstimatedStartDate = new DateTime(2020, 6, 1),
                    EstimatedEndDate = new DateTime(2020, 10, 1),
                    MaxPostponementDays = 120,
                    UpdatedBy = "Test User",
                    UpdatedOn = new DateTime(2020, 6, 1)
                }, navContext);

                var eventResult1 = new VesselDrydockIwsResponseViewModel(new VesselDrydockIwsResponse()
                {
                    VesselMaintenanceTypeId = "GLAS00000066",
                    VesselMaintenanceType = "Dry Dock",
                    NextEventDate = DateTime.Now.AddMonths(2),
                    NextEventDetail = new VesselDryDockIwsdetail()
                    {
                        Port = new EvraTo.Contracts.DtoClasses.VesselDryDockIwsdetailTypes.Port() { CntId = "IND", PrtName = "Mumbai" },
                        VdiFromDate = DateTime.Now.AddMonths(2),
                        VdiRemark = "Test",
                        VdiToDate = DateTime.Now,
                        VesselAttributeLookup = new EvraTo.Contracts.DtoClasses.VesselDryDockIwsdetailTypes.VesselAttributeLookup() { VlkDescription = "Dry Dock", VlkName = "Dry Dock" },
                        CmpIdYard = "Daewoo Heavy Industries Ltd",
                        VlkIdType = "GLAS00000066"
                    },
                    PreviousEventDate = DateTime.Now.AddMonths(-2),
                    PreviousEventDetail = new VesselDryDockIwsdetail()
                    {
                        Port = new EvraTo.Contracts.DtoClasses.VesselDryDockIwsdetailTypes.Port() { CntId = "IND", PrtName = "Mumbai" },
                        VdiFromDate = DateTime.Now.AddMonths(-2),
                        VdiRemark = "Test",
                        VdiToDate = DateTime.Now,
                        VesselAttributeLookup = new EvraTo.Contracts.DtoClasses.VesselDryDockIwsdetailTypes.VesselAttributeLookup() { VlkDescription = "Dry Dock", VlkName = "Dry Dock" },
                        CmpIdYard = "Daewoo Heavy Industries Ltd",
                        VlkIdType = "GLAS00000066"
                    }
                }, navContext);
                var eventResult2 = new VesselDrydockIwsResponseViewModel(new VesselDrydockIwsResponse()
                {
                    VesselMaintenanceTypeId = "GLAS00000067",
                    VesselMaintenanceType = "IWS",
                    NextEventDate = DateTime.Now.AddMonths(3),
                    NextEventDetail = new VesselDryDockIwsdetail()
                    {
                        Port = new EvraTo.Contracts.DtoClasses.VesselDryDockIwsdetailTypes.Port() { CntId = "USA", PrtName = "Houstan" },
                        VdiFromDate = DateTime.Now.AddMonths(3),
                        VdiRemark = "Test 2",
                        VdiToDate = DateTime.Now,
                        VesselAttributeLookup = new EvraTo.Contracts.DtoClasses.VesselDryDockIwsdetailTypes.VesselAttributeLookup() { VlkDescription = "In Water Survey", VlkName = "IWS" },
                        CmpIdYard = "A&P Falmouth Ltd",
                        VlkIdType = "GLAS00000067"
                    },
                    PreviousEventDate = DateTime.Now.AddMonths(-7),
                    PreviousEventDetail = new VesselDryDockIwsdetail()
                    {
                        Port = new EvraTo.Contracts.DtoClasses.VesselDryDockIwsdetailTypes.Port() { CntId = "USA", PrtName = "Houstan" },
                        VdiFromDate = DateTime.Now.AddMonths(-7),
                        VdiRemark = "Test 2",
                        VdiToDate = DateTime.Now,
                        VesselAttributeLookup = new EvraTo.Contracts.DtoClasses.VesselDryDockIwsdetailTypes.VesselAttributeLookup() { VlkDescription = "In Water Survey", VlkName = "IWS" },
                        CmpIdYard = "A&P Falmouth Ltd",
                        VlkIdType = "GLAS00000067"
                    }
                }, navContext);

                var surveyItemRequiredList = new List<VesselDrydockIwsResponseViewModel>() { eventResult1, eventResult2 };

                VesselEventDetails = new SpecialisedObservableCollection<VesselDrydockIwsResponseViewModel>(navContext, surveyItemRequiredList);
            }
        }
        #endregion Ctor

        #region Override Methods
        /// <summary>
        /// The body reads the Parameter property rather than the argument. It clears the old view
        /// models, starts loading, sets the image size limit and permissions, and rebuilds the
        /// survey list.
        /// </summary>
        public override void Refresh(VesselPreviewViewModel parameter)
        {
            // Reset runs first so the old Vessel, image and survey list are cleaned before the new
            // loads start filling properties.
            Reset();
            // The task is stored and not awaited, so Refresh returns while the loads are still
            // running; GetVessel handles busy state and cancellation itself.
            var x = GetVessel();

            // Each part of the chain is checked for null before the setting is read. For example,
            // a setting of 0 or a missing GlobalSettings gives 51200, and a setting of 2 gives 2.
            this._vesselImageMaxSize = (VMService.ModuleService != null && VMService.ModuleService.GlobalSettings != null && VMService.ModuleService.GlobalSettings.VesselImageMaxSize != 0) ? VMService.ModuleService.GlobalSettings.VesselImageMaxSize : 51200;

            // Runs synchronously, while the loads started by GetVessel are still awaiting their
            // service calls.
            CheckSecurityControls();

            // Reset has just cleared the survey list through CleanupDetails, so this branch runs
            // on every Refresh and builds a new list for Parameter?.Id.
            if (SurveyAndServicesList == null)
            {
                SurveyAndServicesList = new SurveyAndServicesEntityCollectionViewModel(NavigationContext, Parameter?.Id, false);
            }
            // The list loads its own data; Refresh does not wait for it.
            SurveyAndServicesList.Refresh();
        }

        /// <summary>
        /// Handler for the dry dock save message. It takes the single current-token slot that
        /// GetVessel's loads also use, and starts the reload without awaiting it.
        /// </summary>
        private void RefreshDryDockDetails(bool isRefresh)
        {
            ReleaseCurrentCancelationToken();
            var t = GetVesselDryDockIwsdetail(CreateCurrentCancelationToken());
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Only clears the per-vessel view models; the lookup lists and officer, communication and
        /// management details are replaced later by the loads.
        /// </summary>
        public void Reset()
        {
            CleanupDetails();
        }

        /// <summary>
        /// Save is enabled only when a vessel is loaded and either the vessel or its extra-info
        /// wrapper is dirty. The same test gates Cancel.
        /// </summary>
        public bool CanSave()
        {
            return Vessel != null && (Vessel.IsDirty || (Vessel.VesselExtraInfoEntityWrapper != null && Vessel.VesselExtraInfoEntityWrapper.IsDirty));
        }

        /// <summary>
        /// Cancelling discards edits by reloading everything from the services through Refresh.
        /// </summary>
        private void Cancel()
        {
            Refresh(Parameter);
        }
        public bool CanCancel()
        {
            return Vessel != null && (Vessel.IsDirty || (Vessel.VesselExtraInfoEntityWrapper != null && Vessel.VesselExtraInfoEntityWrapper.IsDirty));
        }

        /// <summary>
        /// Starts SaveVesselDetail without awaiting it, so the command returns at once; completion
        /// is reported through Vessel_SaveExecuted.
        /// </summary>
        public void Save()
        {
            var x = SaveVesselDetail();
        }
        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// Reads three Vessel security keys on each Refresh. The first sets HasRights, the second
        /// narrows HasDetailsRights, and the third controls the group-client display.
        /// </summary>
        private void CheckSecurityControls()
        {
            HasRights = VMService.ModuleService.GetSecurityKey("Vessel", "D0FB61DD-0073-4DC0-AF84-A83EEF72DA3E").Permission;
            // The && skips the second key lookup when HasRights is false.
            HasDetailsRights = HasRights && VMService.ModuleService.GetSecurityKey("Vessel", "C932D1DA-1952-4ADF-B10E-CB8FDBB9FC64").Permission;

            // The third key is checked on its own, so the group client can be shown without
            // HasRights.
            _showEffectiveGroupClient = VMService.ModuleService.GetSecurityKey("Vessel", "AF709949-1479-424C-85C7-3D44FD2251CA").Permission;
            RaisePropertyChanged(() => ShowEffectiveGroupClient);
        }

        /// <summary>
        /// Re-evaluates can-execute for Save, Cancel and the non-trading command; it is called from
        /// the Vessel and extra-info PropertyChanged handlers.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (SaveCommand != null) { SaveCommand.RaiseCanExecuteChanged(); }
            if (CancelCommand != null) { CancelCommand.RaiseCanExecuteChanged(); }
            if (ManageNonTradingDetailCommand != null) { ManageNonTradingDetailCommand.RaiseCanExecuteChanged(); }
        }

        /// <summary>
        /// Main load path for Refresh. The busy count is raised once for the whole sequence and
        /// lowered in finally, so it is balanced even when a load is cancelled.
        /// </summary>
        private async Task GetVessel()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // Lookups are awaited before the parallel loads start, so the lists are in place
                // when GetVesselGeneralDetails builds the Vessel view model.
                await GetFieldsDropDown(token);
                // These loads run concurrently on the same token. GetAllowedFileExtensions takes
                // no token. A cancellation that escapes any of them is swallowed by the catch
                // below.
                await Task.WhenAll(GetVesselSeniorOfficerDetails(token), GetVesselGeneralDetails(token), GetVesselNonTradingPeriodDetail(token), GetVesselImageDetail(token), GetAllowedFileExtensions(), GetVesselmanagementDetails(token));
            }
            catch (System.OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Splits the management history into a current entry and an upcoming entry. Each result
        /// sets its details view model and show flag, and a missing result hides that section.
        /// </summary>
        private async Task GetVesselmanagementDetails(CancellationToken token)
        {
            AddIsBusy();
            List<VesselManagementTypeDetail> managementHistory = null;
            try
            {
                // A blank Parameter.Id leaves managementHistory null, and then nothing below runs.
                if (Parameter != null && !string.IsNullOrWhiteSpace(Parameter.Id))
                {
                    managementHistory = await VMService.DataService.VesselServiceCoreAPI.GetVesselManagementSummary(Parameter.Id, token);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            // Entries without a start date are ignored. If no entry has one, the current and
            // upcoming sections keep their previous state.
            if (managementHistory != null && managementHistory.Any(x => x.ManagementStartDate.HasValue))
            {
                // Which entry is picked depends on the order the service returns. For entries
                // starting in +10 days, −3 days and −400 days, in that order, the current entry is
                // the −3 day one and the upcoming entry is the +10 day one.
                var currentManagement = managementHistory.Where(x => x.ManagementStartDate.HasValue && x.ManagementStartDate <= DateTime.Now).FirstOrDefault();
                // LastOrDefault takes the last future-dated entry in list order; with entries at
                // +30 and +10 days in that order, the +10 day entry is chosen.
                var upcomingManagement = managementHistory.Where(x => x.ManagementStartDate.HasValue && x.ManagementStartDate > DateTime.Now).LastOrDefault();

                // A current entry whose end date is already past is dropped, so the current
                // section is hidden rather than showing an ended period.
                if (currentManagement != null && currentManagement.ManagementEndDate.HasValue && currentManagement.ManagementEndDate < DateTime.Now)
                {
                    currentManagement = null;
                }

                if (currentManagement != null)
                {
                    CurrentManagementDetails = new VesselManagementTypeDetailViewModel(currentManagement, NavigationContext);
                    ShowCurrentManagementDetails = true;
                    RaisePropertyChanged(() => ShowCurrentManagementDetails);
                }
                else
                {
                    ShowCurrentManagementDetails = false;
                    RaisePropertyChanged(() => ShowCurrentManagementDetails);
                }

                if (upcomingManagement != null)
                {
                    UpcomingManagementDetails = new VesselManagementTypeDetailViewModel(upcomingManagement, NavigationContext);
                    ShowUpcomingManagementDetails = true;
                    RaisePropertyChanged(() => ShowUpcomingManagementDetails);
                }
                else
                {
                    ShowUpcomingManagementDetails = false;
                    RaisePropertyChanged(() => ShowUpcomingManagementDetails);
                }
            }
        }

        /// <summary>
        /// Loads the first vessel-image document's metadata, then downloads the picture. It records
        /// the document and attachment ids for reopening the image and sets IsNewVesselImage.
        /// Vessel view skips it, so the picture and flags stay unchanged there.
        /// </summary>
        private async Task GetVesselImageDetail(CancellationToken cancellationToken)
        {
            // In vessel view no image is requested, and VesselPicture and IsNewVesselImage keep
            // their current values.
            if (!IsVesselView)
            {
                List<DocumentDetail> response = null;
                AddIsBusy();
                try
                {
                    if (Parameter != null && Parameter.Entity != null)
                    {
                        response = await VMService.DataService.SSMarineDocumentAPI.GetDocumentDetails(
                            new DocumentDetailRequest
                            {
                                SsmId = EnumsHelper.GetKeyValue(SubModule.VesselManagement),
                                DctId = EnumsHelper.GetKeyValue(DocumentCategoryType.VesselImage),
                                SourceId = Parameter.Entity.Id
                            }, cancellationToken);
                    }
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }

                // Only the first returned document is used, even when the service returns several.
                if (response != null && response.Any())
                {
                    // DatId and EttId are stored for AddVesselImage's existing-image path; EttId
                    // also identifies the cloud download.
                    this._docAttachmentId = response.FirstOrDefault().DatId;
                    var request = new CloudDocumentDownloadRequest();
                    request.Identifier = _documentId = response.FirstOrDefault().EttId;
                    request.DocumentCategory = EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.VesselImage;
                    // Path.GetExtension keeps the dot, so this matches the enum whose key value
                    // equals something like ".png". If none matches, FirstOrDefault yields the
                    // enum's default value.
                    request.DocumentFileType = EnumsHelper.GetValues<DocumentFileType>().Where(x => EnumsHelper.GetKeyValue(x) == Path.GetExtension(response.FirstOrDefault().CloudFileName)).FirstOrDefault();
                    AddIsBusy();
                    try
                    {
                        VesselPicture = await VMService.DataService.DocumentService.GetCloudImageEntityDocument(request, cancellationToken);
                    }
                    catch (OperationCanceledException)
                    { }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    // The flag turns false even when the download was cancelled and VesselPicture
                    // stayed unset, because the document itself exists.
                    _isNewVesselImage = false;
                    RaisePropertyChanged(() => IsNewVesselImage);
                }
                else
                {
                    // No document, or a cancelled lookup, clears the picture and marks the next
                    // upload as a new image.
                    VesselPicture = null;
                    _isNewVesselImage = true;
                    RaisePropertyChanged(() => IsNewVesselImage);
                }
            }
        }

        /// <summary>
        /// Each list is fetched only while it is null, so later Refresh calls reuse it; Cleanup
        /// nulls them, so a cleaned-up tab fetches again. Cancellation stops the remaining fetches
        /// and leaves them null.
        /// </summary>
        private async Task GetFieldsDropDown(CancellationToken token)
        {
            try
            {
                if (Types == null)
                {
                    Types = await VMService.DataService.VesselServiceCoreAPI.GetVesselType(token);
                }

                if (StatusTypes == null)
                {
                    var statusTypes = await VMService.DataService.VesselServiceCoreAPI.GetVesselStatus(token);
                    // An empty or null status result leaves StatusTypes null, so it is requested
                    // again on the next Refresh.
                    if (statusTypes != null && statusTypes.Any())
                    {
                        StatusTypes = new SpecialisedObservableCollection<LookupViewModel>(NavigationContext,
                            statusTypes.Select(x => new LookupViewModel(x, NavigationContext, false)));
                    }
                }

                if (Flags == null)
                {
                    Flags = await VMService.DataService.SSSharedAPI.GetCountriesForLookup(string.Empty, string.Empty, false, token);
                }

                if (HullTypes == null)
                {
                    HullTypes = await VMService.DataService.VesselServiceCoreAPI.GetVesselHullType(token);
                }

                if (PropulsionTypes == null)
                {
                    PropulsionTypes = await VMService.DataService.VesselServiceCoreAPI.GetVesselPropulsionType(token);
                }

                if (LeavingManagementReasons == null)
                {
                    LeavingManagementReasons = await VMService.DataService.VesselServiceCoreAPI.GetLeftManagmentReasons(token);
                }
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Builds Vessel from the general-details response, wires its change and save events, and
        /// fills the three communication detail view models from the vessel's communications.
        /// </summary>
        private async Task GetVesselGeneralDetails(CancellationToken token)
        {
            var vessel = new VesselDetail();
            // The old management detail view model is cleaned before any new one is created, so a
            // response without management data leaves it null.
            if (VesselManagementDetail != null)
            {
                VesselManagementDetail.Cleanup();
                VesselManagementDetail = null;
            }
            // Without a Parameter entity, or when the call is cancelled, vessel stays as the empty
            // new VesselDetail, so a blank Vessel view model is still built.
            if (Parameter != null && Parameter.Entity != null)
            {
                try
                {
                    vessel = await VMService.DataService.SSMarineAPI.GetVesselGeneralDetails(Parameter.Entity.Id, token);
                }
                catch (OperationCanceledException) { }
            }
            // Only a null service response skips the block, and in that case Vessel stays null
            // after Reset.
            if (vessel != null)
            {
                // Only the first management detail in the response is shown.
                if (vessel.VesselManagementDetail != null && vessel.VesselManagementDetail.Any())
                {
                    VesselManagementDetail = new VesselManagementDetailResponseViewModel(vessel.VesselManagementDetail.First(), NavigationContext);
                }

                // Initialisation order matters: the extra-info wrapper is created before
                // InitialiseGeneralDetails is awaited, and the wrapper's validation rules are
                // created after both.
                Vessel = new VesselDetailViewModel(vessel, NavigationContext);
                Vessel.InitialiseVesselExtaInfoDetails();
                // Awaited here, so the communication loop below runs only after the general
                // details are initialised.
                await Vessel.InitialiseGeneralDetails();

                if (Vessel != null)
                {
                    // The leaving-management reason becomes selectable only when the status key
                    // equals LeavingManagement and both Vessel security keys used by
                    // CheckSecurityControls grant permission.
                    Vessel.CanSelectLeavingManagementReason = Vessel.VssId == EnumsHelper.GetKeyValue(VesselStatusId.LeavingManagement) &&
                                     VMService.ModuleService.GetSecurityKey("Vessel", "D0FB61DD-0073-4DC0-AF84-A83EEF72DA3E").Permission &&
                                     VMService.ModuleService.GetSecurityKey("Vessel", "C932D1DA-1952-4ADF-B10E-CB8FDBB9FC64").Permission;

                    // Both handlers are attached to each new Vessel; every property change
                    // re-evaluates the commands, and SaveExecuted clears dirty state after a
                    // successful save.
                    Vessel.PropertyChanged += Vessel_PropertyChanged;
                    Vessel.SaveExecuted += Vessel_SaveExecuted;
                }
                // The wrapper can be null, in which case CanSave only looks at Vessel.IsDirty.
                if (Vessel != null && Vessel.VesselExtraInfoEntityWrapper != null)
                {
                    Vessel.VesselExtraInfoEntityWrapper.CreateGeneralTabValidationRules();
                    Vessel.VesselExtraInfoEntityWrapper.PropertyChanged += ExtraInfo_PropertyChanged;
                }

                // Maps each VesselCommunicationType's key value to the enum. The switch below
                // handles Email, SatelliteTelex and VSat; any other value is skipped.
                var item = Enum.GetValues(typeof(VesselCommunicationType)).OfType<VesselCommunicationType>()
                            .ToDictionary(obj => EnumsHelper.GetKeyValue(obj), obj => obj);
                foreach (var commType in item)
                {
                    // SingleOrDefault throws when two communications share the same type id. When
                    // there are no communications, the detail is still created with a null number,
                    // so all three properties are always set.
                    var commObj = Vessel.Entity.VesselCommunications != null ?
                           Vessel.Entity.VesselCommunications.SingleOrDefault(obj => obj.CtyId == commType.Key) : null;
                    switch (commType.Value)
                    {
                        case VesselCommunicationType.Email:
                            EmailCommDetail = new VesselCommunicationDetailViewModel()
                            {
                                CommDesc = EnumsHelper.GetDescription(commType.Value),
                                CommNumber = commObj?.ComNumber
                            };
                            break;
                        case VesselCommunicationType.SatelliteTelex:
                            TLXSATCCommDetail = new VesselCommunicationDetailViewModel()
                            {
                                CommDesc = EnumsHelper.GetDescription(commType.Value),
                                CommNumber = commObj?.ComNumber
                            };
                            break;
                        case VesselCommunicationType.VSat:
                            VSATCommDetail = new VesselCommunicationDetailViewModel()
                            {
                                CommDesc = EnumsHelper.GetDescription(commType.Value),
                                CommNumber = commObj?.ComNumber
                            };
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Loaded only from the RefreshDryDockDetails message. Each response row becomes a
        /// VesselEventDetails item, and the list is replaced as a whole.
        /// </summary>
        private async Task GetVesselDryDockIwsdetail(CancellationToken token)
        {
            if (Parameter != null && Parameter.Entity != null)
            {
                // DryDocDetails and IwsDetails are cleaned here and not refilled; the loaded rows
                // go into VesselEventDetails instead.
                ClearDryDocDetails();
                List<VesselDrydockIwsResponse> data = null;
                var request = new SurveyAndServiceDetailRequest { VesselId = Parameter.Entity.Id, RequiredAllSurveyAndServices = false };
                AddIsBusy();
                try
                {
                    data = await VMService.DataService.VesselServiceCoreAPI.GetNextDryDockIWSDetail(request, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }

                // An empty, null or cancelled result still assigns an empty collection, so the
                // view never keeps stale events after a reload.
                if (data != null && data.Any())
                {
                    VesselEventDetails = new SpecialisedObservableCollection<VesselDrydockIwsResponseViewModel>(NavigationContext, data.Select(x => new VesselDrydockIwsResponseViewModel(x, NavigationContext)));
                }
                else
                {
                    VesselEventDetails = new SpecialisedObservableCollection<VesselDrydockIwsResponseViewModel>(NavigationContext);
                }
            }
        }

        /// <summary>
        /// Disposes and clears the two single-event view models. It is used before a dry-dock
        /// reload.
        /// </summary>
        private void ClearDryDocDetails()
        {
            if (_dryDocDetails != null)
            {
                _dryDocDetails.Cleanup();
                DryDocDetails = null;
            }
            if (_iwsDetails != null)
            {
                _iwsDetails.Cleanup();
                IwsDetails = null;
            }
        }

        /// <summary>
        /// Raised by the Vessel view model after a save. Only a true result clears dirty state on
        /// this tab and on the navigation context, and announces the entity change through
        /// Parameter.
        /// </summary>
        private void Vessel_SaveExecuted(object sender, Framework.Common.Events.EventArgs<bool> eventArgs)
        {
            if (eventArgs != null && eventArgs.Data)
            {
                ClearIsDirty();
                NavigationContext.ClearIsDirty();
                Parameter.RaiseEntityChangeMessage();
            }
        }

        /// <summary>
        /// Calls RaiseCommandChanges; CleanupDetails unsubscribes this handler from
        /// Vessel.CommandsChanged.
        /// </summary>
        private void VesselOnCommandsChanged(object sender, EventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Picks the Master and Chief Engineer from the officer list by rank key. It replaces the
        /// existing view models and then notifies IsCrewDetailsAvailable.
        /// </summary>
        private async Task GetVesselSeniorOfficerDetails(CancellationToken token)
        {
            List<OnboardSeniorOfficer> crewdetail = null;
            if (Parameter != null && Parameter.Entity != null)
            {
                try
                {
                    crewdetail = await VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorOfficer(Parameter.Entity.Id, token);
                }
                catch (OperationCanceledException)
                { }
            }
            if (crewdetail != null && crewdetail.Any())
            {
                // FirstOrDefault takes the first officer of each rank, so extra officers of the
                // same rank are ignored.
                OnboardSeniorOfficer master = crewdetail.FirstOrDefault(obj => obj.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.Master));
                OnboardSeniorOfficer chief = crewdetail.FirstOrDefault(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.ChiefEngineer));
                CleanUpMasterDetails();
                CleanUpChiefEng();
                if (master != null)
                {
                    // The third argument is true when no chief engineer was found, and for
                    // ChiefEng it is true when no master was found.
                    MasterDetail = new VesselOnboardSeniorOfficerViewModel(master, NavigationContext, chief == null);
                }

                if (chief != null)
                {
                    ChiefEng = new VesselOnboardSeniorOfficerViewModel(chief, NavigationContext, master == null);
                }
            }
            else
            {
                CleanUpMasterDetails();
                CleanUpChiefEng();
            }
            // Raised on every path, because either branch may have changed MasterDetail or
            // ChiefEng.
            RaisePropertyChanged(() => IsCrewDetailsAvailable);
        }

        /// <summary>
        /// Navigates to the crew summary for the clicked officer, using a crew list item built from
        /// the officer's id, names and rank. A null argument does nothing.
        /// </summary>
        private void NavigateToCrewDetails(VesselOnboardSeniorOfficerViewModel crewDetail)
        {
            if (crewDetail != null)
            {
                VMService.ModuleNavigationService.Crew.CrewNavigateCrewSummary((
                new CrewWorkingListViewModel(NavigationContext,false) { CrewId = crewDetail.CrewId, CrewForeName = crewDetail.ForeName, CrewSurName = crewDetail.SurName, CrewRank = crewDetail.Rank }), crewDetail.CrewId);
            }
        }

        /// <summary>
        /// Extra-info changes affect CanSave and CanCancel, so the commands are re-evaluated.
        /// </summary>
        private void ExtraInfo_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Any Vessel property change may flip IsDirty, so the command states are refreshed.
        /// </summary>
        private void Vessel_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Trims the editable text fields, marks the save as coming from the General tab, and saves
        /// only when validation passes. The busy count is raised once and lowered at the end.
        /// </summary>
        private async Task SaveVesselDetail()
        {
            AddIsBusy();
            if (Vessel != null)
            {
                // Each field is trimmed only when it holds more than whitespace. For example, "
                // ABC " becomes "ABC", while a whitespace-only value is left as it is for
                // validation to judge.
                if (!string.IsNullOrWhiteSpace(Vessel.VesName))
                {
                    Vessel.VesName = Vessel.VesName.Trim();
                }
                if (!string.IsNullOrWhiteSpace(Vessel.VesImonumber))
                {
                    Vessel.VesImonumber = Vessel.VesImonumber.Trim();
                }
                if (!string.IsNullOrWhiteSpace(Vessel.VesOfficialNo))
                {
                    Vessel.VesOfficialNo = Vessel.VesOfficialNo.Trim();
                }
                if (!string.IsNullOrWhiteSpace(Vessel.VesCallSign))
                {
                    Vessel.VesCallSign = Vessel.VesCallSign.Trim();
                }
                if (!string.IsNullOrWhiteSpace(Vessel.VesNewHull))
                {
                    Vessel.VesNewHull = Vessel.VesNewHull.Trim();
                }
                if (Vessel.ExtraInfo != null && !string.IsNullOrWhiteSpace(Vessel.ExtraInfo.VesConversionDet))
                {
                    Vessel.ExtraInfo.VesConversionDet = Vessel.ExtraInfo.VesConversionDet.Trim();
                }
                if (!string.IsNullOrWhiteSpace(Vessel.VesClassId))
                {
                    Vessel.VesClassId = Vessel.VesClassId.Trim();
                }
                if (!string.IsNullOrWhiteSpace(Vessel.VesClass))
                {
                    Vessel.VesClass = Vessel.VesClass.Trim();
                }
                if (!string.IsNullOrWhiteSpace(Vessel.VesSecondClassId))
                {
                    Vessel.VesSecondClassId = Vessel.VesSecondClassId.Trim();
                }
                // Set before Validate, so both validation and the save see the General-tab flag.
                Vessel.IsGeneralTab = true;
                // A failed validation skips the save silently here; no dirty state is cleared, so
                // Save and Cancel stay enabled.
                if (Vessel != null && Vessel.Validate())
                {
                    await Vessel.Save();
                }
            }
            RemoveIsBusy();
        }

        /// <summary>
        /// Opens the dry dock management page for the current vessel; without a Parameter entity it
        /// does nothing.
        /// </summary>
        private void ManageDryDockDetails()
        {
            if (Parameter != null && Parameter.Entity != null)
            {
                VMService.ModuleNavigationService.Vessel.NavigateToManageDryDockView(NavigationContext, Parameter.Entity.Id);
            }
        }

        /// <summary>
        /// Replaces the non-trading period view model; without a Parameter entity the existing one
        /// is left untouched.
        /// </summary>
        private async Task GetVesselNonTradingPeriodDetail(CancellationToken token)
        {
            if (Parameter != null && Parameter.Entity != null)
            {
                // The old view model is cleaned before the request, so the property is null while
                // the call is in flight.
                if (NonTradingPeriodDetail != null)
                {
                    NonTradingPeriodDetail.Cleanup();
                    NonTradingPeriodDetail = null;
                }
                VesselNonTradingPeriodDetail data = null;
                AddIsBusy();
                try
                {
                    data = await VMService.DataService.VesselServiceCoreAPI.GetCurrentNonTradingPeriodDetail(this.Parameter.Entity.Id, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }

                // A missing or cancelled result gives an empty view model, so the view always has
                // an object to bind after a load.
                if (data != null)
                {
                    NonTradingPeriodDetail = new VesselNonTradingPeriodDetailViewModel(data, NavigationContext);
                }
                else
                {
                    NonTradingPeriodDetail = new VesselNonTradingPeriodDetailViewModel();
                }
            }
        }

        /// <summary>
        /// Requires the non-trading security key and a non-blank vessel id, which
        /// ManageNonTradingDetail relies on when it reads Parameter.Entity.Id.
        /// </summary>
        private bool CanManageNonTradingPeriodDetail()
        {
            return VMService.ModuleService.GetSecurityKey("Vessel", "B5E658BD-0754-4ED3-BC96-4C451170354D").Permission && 
                   Parameter != null && Parameter.Entity != null && !string.IsNullOrWhiteSpace(Parameter.Entity.Id);
        }

        /// <summary>
        /// Passes the vessel id and this tab's ID; the ID lets the opened page reply on the ID +
        /// "RefreshNonTradingDetails" token.
        /// </summary>
        private void ManageNonTradingDetail()
        {
            var parameter = new Dictionary<string, object>
            {
                { "VesselId", Parameter.Entity.Id },
                { "ParentId", ID }
            };
            VMService.ModuleNavigationService.Vessel.NavigateToManageNonTradingPeriod(NavigationContext, parameter);
        }

        /// <summary>
        /// The payload is ignored. Like RefreshDryDockDetails, it takes the shared current-token
        /// slot and starts the reload without awaiting it.
        /// </summary>
        private void RefreshNonTradingPeriodDetails(bool isRefresh)
        {
            ReleaseCurrentCancelationToken();
            var t = GetVesselNonTradingPeriodDetail(CreateCurrentCancelationToken());
        }

        /// <summary>
        /// Requires a vessel id and the image security key; AddVesselImage relies on
        /// Parameter.Entity being non-null.
        /// </summary>
        private bool CanAddVesselImage()
        {
            return Parameter != null && Parameter.Entity != null && !string.IsNullOrWhiteSpace(Parameter.Entity.Id) &&
                VMService.ModuleService.GetSecurityKey("Vessel", "5ED78E78-7DBE-4B77-843C-D1D0F9962C2B").Permission;
        }

        /// <summary>
        /// For a new image, it lets the user pick one file, checks it, and opens the image page
        /// with that file. For an existing image, it opens the image page with the stored document
        /// ids and no dialog.
        /// </summary>
        private void AddVesselImage()
        {
            if (IsNewVesselImage)
            {
                string allowedExtensionsForFilter = null;
                List<string> allowedExtensionToFilterList = null;
                // Until the allowed extensions have loaded, the filter stays null and
                // GetDialogParameters falls back to its built-in image filter.
                if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any())
                {
                    var data = _cloudEntityExtensionDetails.Where(x => x.DetGroupName == "Image");
                    if (data != null && data.Any())
                    {
                        allowedExtensionToFilterList = new List<string>();
                        foreach (var item in data)
                        {
                            allowedExtensionToFilterList.Add(("*" + item.DetExtension));
                            // For each image extension, it appends a display pair and collects its
                            // pattern. Concatenating onto the initial null string starts from
                            // empty.
                            allowedExtensionsForFilter += item.DetName + "|" + "*" + item.DetExtension + "|";
                        }
                        // The trailing separator is removed. For example, entries ("PNG", ".png")
                        // and ("JPEG", ".jpg") give "PNG|*.png|JPEG|*.jpg".
                        allowedExtensionsForFilter = allowedExtensionsForFilter.Trim('|');

                        if (allowedExtensionToFilterList != null && allowedExtensionToFilterList.Any())
                        {
                            // Adds a combined pair, giving "PNG|*.png|JPEG|*.jpg|All
                            // Files|*.png;*.jpg" in the example above.
                            allowedExtensionsForFilter += "|All Files|" + string.Join(";", allowedExtensionToFilterList);
                        }
                    }
                }
                // The same filter string is used to build the dialog and to re-check the chosen
                // file in CanUploadFiles.
                var parameters = GetDialogParameters(allowedExtensionsForFilter);
                VMService.DialogService.OpenFileDialog(parameters, (b, result) =>
                {
                    // Only a confirmed dialog with a non-blank file name continues; cancelling
                    // does nothing.
                    if (b == true && !string.IsNullOrWhiteSpace(result.FileName))
                    {
                        // CanUploadFiles returns only the files that pass the type, size and
                        // in-use checks, and it shows the warnings itself, so an empty result just
                        // stops here.
                        var validFiles = CanUploadFiles(new string[] { result.FileName }, allowedExtensionsForFilter);
                        if (validFiles != null && validFiles.Any())
                        {
                            // _vesselImageMaxSize is read after CanUploadFiles, which may just
                            // have replaced it with the limit for this file's extension.
                            var param = new VesselListParameter()
                            {
                                FilePath = result.FileName,
                                VesselId = Parameter.Entity.Id,
                                IsNewImage = this._isNewVesselImage,
                                ParentId = this.ID,
                                VesselName = Parameter.Entity.Name,
                                VesselImageMaxSize = this._vesselImageMaxSize
                            };
                            VMService.ModuleNavigationService.Vessel.NavigateVesselDetailImage(NavigationContext, param);
                        }
                    }
                });
            }
            else
            {
                // For an existing image, it passes the stored document and attachment ids instead
                // of a file path, and _isNewVesselImage is false here.
                VMService.ModuleNavigationService.Vessel.NavigateVesselDetailImage(NavigationContext, new VesselListParameter()
                {
                    VesselId = Parameter.Entity.Id,
                    DocumentId = this._documentId,
                    IsNewImage = this._isNewVesselImage,
                    ParentId = ID,
                    DocAttachmentId = this._docAttachmentId,
                    VesselName = Parameter.Entity.Name,
                    VesselImageMaxSize = this._vesselImageMaxSize
                });
            }
        }

        /// <summary>
        /// Builds single-select dialog parameters. A blank filter falls back to a three-entry image
        /// filter.
        /// </summary>
        private FileDialogParameters GetDialogParameters(string fileFilters)
        {
            FileDialogParameters parameter = new FileDialogParameters(true)
            {
                Filter = !string.IsNullOrWhiteSpace(fileFilters) ? fileFilters : "All supported graphics|*.jpg;*.jpeg;*.png;*.gif|JPEG (*.jpg;*.jpeg)|*.jpg;*.jpeg|Portable Network Graphic (*.png)|*.png",
                Title = "Vessel Image",
                Multiselect = false
            };
            // Splitting on '|' gives name/pattern parts, so half the count equals the number of
            // pairs. The built-in filter has 6 parts, which gives 3, and the example custom filter
            // also has 6 parts, which selects its third pair, "All Files", when the index counts
            // from one.
            parameter.FilterIndex = parameter.Filter.Split('|').Length / 2;
            return parameter;
        }

        /// <summary>
        /// Checks each file for being in use, for an accepted extension, and for a size within the
        /// limit and above zero. It warns once with all problems and returns the files that passed,
        /// or null when more than one file is given.
        /// </summary>
        private List<string> CanUploadFiles(IEnumerable<string> files, string fileFilters)
        {
            var parameters = GetDialogParameters(fileFilters);
            parameters.FileNames = files.ToArray();
            string msg = "";
            List<string> validFiles = new List<string>();
            // Only zero or one file is checked; zero returns an empty list with no warning.
            if (files.Count() < 2)
            {
                foreach (string path in files)
                {
                    bool goodFile = true;
                    parameters.FileName = path;
                    // An empty result means the file is free; otherwise the returned text becomes
                    // the message and the other checks are skipped.
                    var usingBy = parameters.IsFileinUse();
                    if (string.IsNullOrWhiteSpace(usingBy))
                    {
                        if (!parameters.ValidateSelectedFileForExtension())
                        {
                            msg += string.Format("File {0} is not a acceptable type!", path) + Environment.NewLine;
                            goodFile = false;
                        }
                        // The byte length is converted to megabytes. For example, 2,621,440 bytes
                        // gives 2.5.
                        var fileSize = new FileInfo(path).Length / 1048576d;
                        double maxSize = VMService.ModuleService.GlobalSettings.DefaultAttachmentMaxSize;
                        // Extensions are compared in lower case, including the dot that
                        // FileInfo.Extension returns, so ".PNG" matches ".png". Without a match,
                        // the global default attachment limit applies.
                        if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null && (x.DetExtension.ToLower() == new FileInfo(parameters.FileName).Extension.ToLower())))
                        {
                            var cloudEntityExtensionDetail = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && (x.DetExtension.ToLower() == new FileInfo(parameters.FileName).Extension.ToLower()));
                            if (cloudEntityExtensionDetail != null)
                            {
                                // The per-extension limit is in bytes and is rounded to two
                                // decimals. For example, 5,242,880 gives 5. It is also stored in
                                // _vesselImageMaxSize, which AddVesselImage then passes to the
                                // image page.
                                this._vesselImageMaxSize = Math.Round(cloudEntityExtensionDetail.CteMaxUploadSize / 1048576d, 2);
                                maxSize = this._vesselImageMaxSize;
                            }
                        }
                        // For example, a 2.5 file against a limit of 2 fails. A zero-byte file
                        // fails the following branch instead.
                        if (fileSize > maxSize)
                        {
                            msg += string.Format("File '{0}' is greater than {1} MB!", path, maxSize) + Environment.NewLine;
                            goodFile = false;
                        }
                        else if (fileSize <= 0)
                        {
                            // FileInfo.Length is never negative, so this branch catches exactly
                            // the empty files.
                            msg += string.Format("Sorry! Size of file {0} is 0 bytes.", path) + Environment.NewLine;
                            goodFile = false;
                        }
                    }
                    else
                    {
                        msg += usingBy;
                        goodFile = false;
                    }
                    if (goodFile)
                    {
                        validFiles.Add(path);
                    }
                }
            }
            else
            {
                // The caller checks for null, so returning null here stops the upload after the
                // warning.
                VMService.DialogService.AlertOnUI(MessageType.Warning, "You can upload only one vessel image.");
                return null;
            }
            // All accumulated problems are shown together in one warning.
            if (!string.IsNullOrWhiteSpace(msg))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, msg.Trim());
            }
            // Files that failed a check are left out, so the caller sees an empty list when the
            // single file was rejected.
            return validFiles;
        }

        /// <summary>
        /// Handler for the image page's message on this tab's ID. A false payload is ignored, and a
        /// true one reloads the image using the shared current-token slot.
        /// </summary>
        private void RefreshVesselImageDetail(bool isValid)
        {
            if (isValid)
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                var t = GetVesselImageDetail(token);
            }
        }

        /// <summary>
        /// Loads the allowed upload extensions for a fixed id into _cloudEntityExtensionDetails. It
        /// runs in parallel with the other loads in GetVessel.
        /// </summary>
        private async Task GetAllowedFileExtensions()
        {
            // A default token can never be cancelled, so this request ignores the cancellation
            // used by the other loads.
            CancellationToken token = default(CancellationToken);
            var etxId = "GLAS00000134";
            try
            {
                _cloudEntityExtensionDetails = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension(etxId, null, token);
            }
            catch (OperationCanceledException)
            { }
        }

        /// <summary>
        /// Unregisters the message handlers, drops the commands, cleans every child view model and
        /// the lookup lists, and calls the base Cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            // Each Unregister uses the same token and handler that the constructor registered.
            Messenger.Default.Unregister<bool>(this, ID + "RefreshNonTradingDetails", RefreshNonTradingPeriodDetails);
            Messenger.Default.Unregister<bool>(this, "RefreshDryDockDetails", RefreshDryDockDetails);

            // Nulling the command fields means any later access to the properties builds new
            // commands.
            if (_saveCommand != null) { _saveCommand = null; }
            if (_cancelCommand != null) { _cancelCommand = null; }
            if (_crewDetailsCommand != null) { _crewDetailsCommand = null; }

            // The communication and officer details are cleaned through their properties, so
            // bindings are notified; the dry dock, non-trading and management details below are
            // cleared through their fields, which raises no change notification.
            if (EmailCommDetail != null)
            {
                EmailCommDetail.Cleanup();
                EmailCommDetail = null;
            }
            if (TLXSATCCommDetail != null)
            {
                TLXSATCCommDetail.Cleanup();
                TLXSATCCommDetail = null;
            }
            if (VSATCommDetail != null)
            {
                VSATCommDetail.Cleanup();
                VSATCommDetail = null;
            }
            if (ChiefEng != null)
            {
                ChiefEng.Cleanup();
                ChiefEng = null;
            }
            if (MasterDetail != null)
            {
                MasterDetail.Cleanup();
                MasterDetail = null;
            }
            if (_dryDocDetails != null)
            {
                _dryDocDetails.Cleanup();
                _dryDocDetails = null;
            }
            if (_iwsDetails != null)
            {
                _iwsDetails.Cleanup();
                _iwsDetails = null;
            }
            if (_nonTradingPeriodDetail != null)
            {
                _nonTradingPeriodDetail.Cleanup();
                _nonTradingPeriodDetail = null;
            }
            if (_vesselPicture != null)
            {
                _vesselPicture = null;
            }
            if (_cloudEntityExtensionDetails != null)
            {
                _cloudEntityExtensionDetails.Clear();
                _cloudEntityExtensionDetails = null;
            }
            if (_currentManagementDetails != null)
            {
                _currentManagementDetails.Cleanup();
                _currentManagementDetails = null;
            }
            if (_upcomingManagementDetails != null)
            {
                _upcomingManagementDetails.Cleanup();
                _upcomingManagementDetails = null;
            }

            // Clears Vessel, the image and the survey list the same way Reset does.
            CleanupDetails();
            Types = null;
            StatusTypes = null;
            PropulsionTypes = null;
            HullTypes = null;
            Flags = null;
            StatusTypes = null;
            LeavingManagementReasons = null;
            _manageDryDockDetailsCommand = null;
            _manageNonTradingDetailCommand = null;
            _addVesselImageCommand = null;
            // Runs after the child view models are released.
            base.Cleanup();
        }

        /// <summary>
        /// Shared by Reset and Cleanup. It releases the Vessel view model, the image view model and
        /// the survey list with each of its items.
        /// </summary>
        private void CleanupDetails()
        {
            if (Vessel != null)
            {
                Vessel.CommandsChanged -= VesselOnCommandsChanged;
                Vessel.Cleanup();
                Vessel = null;
            }
            if (VesselImage != null)
            {
                VesselImage.Cleanup();
                VesselImage = null;
            }
            if (_surveyAndServicesList != null)
            {
                // Each survey item is cleaned before the list itself, and the field is then nulled
                // so Refresh builds a new list.
                _surveyAndServicesList.ForEach(x => x.Cleanup());
                _surveyAndServicesList.Cleanup();
                _surveyAndServicesList = null;
            }
        }

        /// <summary>
        /// Called before new officers are assigned, so the old view model is cleaned and the
        /// property is null if no Master is found.
        /// </summary>
        private void CleanUpMasterDetails()
        {
            if (MasterDetail != null)
            {
                MasterDetail.Cleanup();
                MasterDetail = null;
            }
        }

        /// <summary>
        /// Same pattern for the chief engineer, so a reload without a chief engineer leaves
        /// ChiefEng null.
        /// </summary>
        private void CleanUpChiefEng()
        {
            if (ChiefEng != null)
            {
                ChiefEng.Cleanup();
                ChiefEng = null;
            }
        }
        #endregion
    }
}
