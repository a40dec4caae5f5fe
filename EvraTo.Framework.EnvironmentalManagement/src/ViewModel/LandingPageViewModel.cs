/*
 * A partial MvvmLight view model for the environmental management landing page. It holds the
 * bindable state for that page: the per-vessel discharge rows, the row currently selected, the
 * detail panel object, column header texts, emission and loading-condition filter flags and their
 * counts. Every command is created lazily on first read and sends user actions to handler methods,
 * some of which navigate to other modules. The constructor registers with the default Messenger
 * under three string tokens so that other view models can refresh the page or show and hide row
 * details. Selecting a row goes through a setter that clears the old row's indicator flags before
 * it moves the selection.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Documents;
using EvraTo.Framework.Common.Module.ViewModel.EnvironmentManagement;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement;
using EnvironmentLogbookStatisticResponseViewModel = EvraTo.Framework.Common.Module.ViewModel.EnvironmentManagement.EnvironmentLogbookStatisticResponseViewModel;
using VesselDischargeResponseViewModel = EvraTo.Framework.Common.Module.ViewModel.EnvironmentManagement.VesselDischargeResponseViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel
{
    public partial class LandingPageViewModel : BaseNavigationViewModel
    {
        #region Local Variable

        /// <summary>
        /// The detail entry whose ArrowFlag marks the open row; ShowAttachmentRequiredColumn clears
        /// that flag through this field.
        /// </summary>
        EnvironmentLandingPageDetails _currentDetail = null;
        EnvironmentLandingPageDetails _actualcurrentDetail = null;
        /// <summary>
        /// Vessel id read by the SelectedVesselEnviromentManagementDetails setter. When it is set
        /// and matches a row, any non-null selection is sent to that row; when it is empty, a
        /// non-null selection is cleared to null.
        /// </summary>
        string _previousVesId = null;

        string _vesselId;
        /// <summary>
        /// Vessel id used for voyage reporting navigation. NavigateVoyageReport does nothing while
        /// it is null or whitespace, so it must be assigned before that command can have an effect.
        /// </summary>
        string _emissionVesselId;
        VesselDischargeDetailCollection _wasteDischargeList = null;
        EmissionDetailCollection _emissionDischargeList = null;
        EmissionDetailCollection _filteredEmissionDischargeList = null;
        VesselNotificationCollection _portRestrictionList = null;
        bool _isAttachmentOutstandingSelected;
        EnvironmentalManagementParameter _navigationParam;
        bool _isVesselHeaderRequired;
        bool _attachmentFilterSelected;
        bool _isOfficeSetupVisible;
        bool _showPortRestriction;
        bool _showCurrentWaste;
        /// <summary>
        /// Starts as true, so the attachment-required column is shown until something turns it off.
        /// </summary>
        bool _showAttachmentRequiredColumn = true;
        /// <summary>
        /// Cache for the OtherFilters menu, filled on the first read of that property.
        /// </summary>
        MenuItem _otherFilters;
        /// <summary>
        /// Backing fields for the column header texts bound by the view. Each setter raises
        /// PropertyChanged only when the text actually changes.
        /// </summary>
        string _orbPartAHeaderText;
        string _orbPartBHeaderText;
        string _garbageHeaderText;
        string _sewageHeaderText;
        string _ozoneAnnexIIHeaderText;
        string _ozoneAnnexIIIHeaderText;
        /// <summary>
        /// The spelling of this name differs from its property, WaterBallastHeaderText; both refer
        /// to the same value.
        /// </summary>
        string _waterBallstHeaderText;

        SpecialisedObservableCollection<EnvironmentalManagerAttributeLookupViewModel> _logbookTypeList;
        List<EnvironmentLogbookDischargeEvent> _eventTypeList;
        List<EnvironmentalManagerAttributeLookup> _logbookStatusColorList;

        /// <summary>
        /// Backing flags for the emission columns (EEOI, CO, NOx, SOx, PM) and for sewage.
        /// </summary>
        bool _isEEOI;
        bool _isCO;
        bool _isNox;
        bool _isSox;
        bool _isPM;
        bool _isSewage;
        /// <summary>
        /// Backing flags for the All, Loaded and Ballast filter buttons, which go with AllCommand,
        /// LoadedCommand and BallastCommand.
        /// </summary>
        bool _allSelected;
        bool _loadedSelected;
        bool _ballastSelected;

        /// <summary>
        /// The row source for the landing grid, with one VesselDischargeResponseViewModel per
        /// vessel.
        /// </summary>
        SpecialisedObservableCollection<VesselDischargeResponseViewModel> _vesselEnviromentManagementDischargeDetails;
        VesselDischargeResponseViewModel _selectedVesselEnviromentManagementDetails;
        /// <summary>
        /// Typed as object so the panel can hold detail view models of different types; setting it
        /// to null clears the panel.
        /// </summary>
        object _dischargeDetails;
        VesselPostionViewModel _vesselNextPosition;
        SideFilterViewModel _sideFilter;
        UserMenuItem _selectedVessel;
        bool _isVesselSelected;
        bool _isODS;
        OutstandingAttachmentDetailCollectionViewModel _outstandingAttachmentDetail;
        GuidanceDocumentDetailViewModel _guidanceDocumentDetail;

        /// <summary>
        /// Lazily created command instances. Each getter returns the same instance after its first
        /// read, so bindings and RaiseCanExecuteChanged calls act on the same object.
        /// </summary>
        RelayCommand _attachmentOutstandingFilterCommand;
        RelayCommand _refreshCommand;
        RelayCommand _setupCommand;
        RelayCommand _navigateMapsCommand;
        RelayCommand _navigateLogbookSetupCommand;
        RelayCommand<EmissionDetailResponseViewModel> _navigateVoyageReportingCommand;

        string _selectedValue;
        EnvironmentLogbookStatisticResponseViewModel _selectedDetailsObject;
        /// <summary>
        /// Counts shown beside the selection and the Loaded and Ballast filters.
        /// </summary>
        int _selectedValueCount;
        int _loadedCount;
        int _ballastCount;
        RelayCommand<VesselDischargeResponseViewModel> _navigatePositionListCommand;
        RelayCommand<object> _vesselDetailsCommand;
        RelayCommand<object> _navigateEnviromentManagmentDetailCommand;
        RelayCommand<VesselDischargeDetailsResponseViewModel> _navigateEnviromentManagmentCommand;
        RelayCommand _navigateEnviromentCommand;
        RelayCommand _allCommand;
        RelayCommand _loadedCommand;
        RelayCommand _ballastCommand;
        RelayCommand _navigateToGuidanceDocumentCommand;
        RelayCommand<object> _navigateLogBookSelectionDialogCommand;
        #endregion

        #region Property

        public bool AttachmentFilterSelected
        {
            get
            {
                return _attachmentFilterSelected;
            }
            set
            {
                Set(() => AttachmentFilterSelected, ref _attachmentFilterSelected, value);
            }
        }

        /// <summary>
        /// Switching the attachment-required column on or off also clears the open detail state.
        /// </summary>
        public bool ShowAttachmentRequiredColumn
        {
            get
            {
                return _showAttachmentRequiredColumn;
            }
            set
            {
                // MvvmLight's Set returns true only when the value changed, so the reset below is
                // skipped when the same value is assigned again.
                if (Set(() => ShowAttachmentRequiredColumn, ref _showAttachmentRequiredColumn, value))
                {
                    // Clears the detail panel so that no panel built for the old column layout
                    // stays open.
                    DischargeDetails = null;
                    // Clears the arrow on the last opened detail entry so it no longer marks a
                    // panel that has been closed.
                    if(_currentDetail != null)
                    {                        
                        _currentDetail.ArrowFlag = false;
                    }
                    // Resets every discharge arrow and the emission and port-restriction markers
                    // on the selected row, so none of that row's indicators still points at a
                    // detail.
                    if(_selectedVesselEnviromentManagementDetails != null)
                    {
                        _selectedVesselEnviromentManagementDetails.SetDischargeArrowFlagsFalse();
                        _selectedVesselEnviromentManagementDetails.IsEmissionSelected = false;
                        _selectedVesselEnviromentManagementDetails.IsPortRestrictionSelected = false;
                    }
                }
            }
        }

        public bool IsOfficeSetupVisible
        {
            get
            {
                return _isOfficeSetupVisible;
            }
            set
            {
                Set(() => IsOfficeSetupVisible, ref _isOfficeSetupVisible, value);
            }
        }

        public bool ShowPortRestriction
        {
            get
            {
                return _showPortRestriction;
            }
            set
            {
                Set(() => ShowPortRestriction, ref _showPortRestriction, value);
            }
        }

        public bool ShowCurrentWaste
        {
            get
            {
                return _showCurrentWaste;
            }
            set
            {
                Set(() => ShowCurrentWaste, ref _showCurrentWaste, value);
            }
        }

        /// <summary>
        /// Read-only. The menu is built once by GetOtherFiltersMenus and the same instance is
        /// returned afterwards. No change notification is raised, because the value never changes
        /// after it is built.
        /// </summary>
        public MenuItem OtherFilters
        {
            get
            {
                return _otherFilters ?? (_otherFilters = GetOtherFiltersMenus());
            }
        }

        public string OrbPartAHeaderText
        {
            get
            {
                return _orbPartAHeaderText;
            }
            set
            {
                Set(() => OrbPartAHeaderText, ref _orbPartAHeaderText, value);
            }
        }
        public string OrbPartBHeaderText
        {
            get
            {
                return _orbPartBHeaderText;
            }
            set
            {
                Set(() => OrbPartBHeaderText, ref _orbPartBHeaderText, value);
            }
        }
        public string GarbageHeaderText
        {
            get
            {
                return _garbageHeaderText;
            }
            set
            {
                Set(() => GarbageHeaderText, ref _garbageHeaderText, value);
            }
        }

        public string SewageHeaderText
        {
            get
            {
                return _sewageHeaderText;
            }
            set
            {
                Set(() => SewageHeaderText, ref _sewageHeaderText, value);
            }
        }

        public string OzoneAnnexIIHeaderText
        {
            get
            {
                return _ozoneAnnexIIHeaderText;
            }
            set
            {
                Set(() => OzoneAnnexIIHeaderText, ref _ozoneAnnexIIHeaderText, value);
            }
        }
        public string OzoneAnnexIIIHeaderText
        {
            get
            {
                return _ozoneAnnexIIIHeaderText;
            }
            set
            {
                Set(() => OzoneAnnexIIIHeaderText, ref _ozoneAnnexIIIHeaderText, value);
            }
        }
        public string WaterBallastHeaderText
        {
            get
            {
                return _waterBallstHeaderText;
            }
            set
            {
                Set(() => WaterBallastHeaderText, ref _waterBallstHeaderText, value);
            }
        }
        /// <summary>
        /// Logbook types offered to the view, replaced as a whole through the setter so the binding
        /// is notified.
        /// </summary>
        public SpecialisedObservableCollection<EnvironmentalManagerAttributeLookupViewModel> LogbookTypeList
        {
            get
            {
                return _logbookTypeList;
            }
            set
            {
                Set(() => LogbookTypeList, ref _logbookTypeList, value);
            }
        }
        /// <summary>
        /// Each emission flag is a plain notifying property; this class does not make them depend
        /// on one another.
        /// </summary>
        public bool IsEEOI
        {
            get
            {
                return _isEEOI;
            }
            set
            {
                Set(() => IsEEOI, ref _isEEOI, value);
            }
        }
        public bool IsCO
        {
            get
            {
                return _isCO;
            }
            set
            {
                Set(() => IsCO, ref _isCO, value);
            }
        }
        public bool IsNox
        {
            get
            {
                return _isNox;
            }
            set
            {
                Set(() => IsNox, ref _isNox, value);
            }
        }
        public bool IsSox
        {
            get
            {
                return _isSox;
            }
            set
            {
                Set(() => IsSox, ref _isSox, value);
            }
        }
        public bool IsPM
        {
            get
            {
                return _isPM;
            }
            set
            {
                Set(() => IsPM, ref _isPM, value);
            }
        }
        public bool IsSewage
        {
            get
            {
                return _isSewage;
            }
            set
            {
                Set(() => IsSewage, ref _isSewage, value);
            }
        }
        /// <summary>
        /// Plain notifying flags; the ShowAll, ShowLoaded and ShowBallast handlers are the ones
        /// that change them.
        /// </summary>
        public bool AllSelected
        {
            get
            {
                return _allSelected;
            }
            set
            {
                Set(() => AllSelected, ref _allSelected, value);
            }
        }
        public bool LoadedSelected
        {
            get
            {
                return _loadedSelected;
            }
            set
            {
                Set(() => LoadedSelected, ref _loadedSelected, value);
            }
        }
        public bool BallastSelected
        {
            get
            {
                return _ballastSelected;
            }
            set
            {
                Set(() => BallastSelected, ref _ballastSelected, value);
            }
        }
        /// <summary>
        /// Replacing the whole collection raises PropertyChanged; the collection type handles
        /// changes to its contents.
        /// </summary>
        public SpecialisedObservableCollection<VesselDischargeResponseViewModel> VesselEnviromentManagementDischargeDetails
        {
            get
            {
                return _vesselEnviromentManagementDischargeDetails;
            }
            set
            {
                Set(() => VesselEnviromentManagementDischargeDetails, ref _vesselEnviromentManagementDischargeDetails, value);
            }
        }
        /// <summary>
        /// After the new value is stored, the selection can be redirected. Case 1: _previousVesId
        /// is set and a row has that VesselId, so the assigned row's flags are cleared and that row
        /// becomes selected instead. Case 2: _previousVesId is empty, so the assigned row's flags
        /// are cleared and the selection becomes null. Case 3: a null assignment, or a previous id
        /// that matches no row, leaves the value as assigned.
        /// </summary>
        public VesselDischargeResponseViewModel SelectedVesselEnviromentManagementDetails
        {
            get
            {
                return _selectedVesselEnviromentManagementDetails;
            }
            set
            {
                // All later steps run only when Set reports a real change, so assigning the same
                // row again changes no flags.
                if (Set(() => SelectedVesselEnviromentManagementDetails, ref _selectedVesselEnviromentManagementDetails, value))
                {
                    // Redirection is only attempted when rows exist, because the lookup below
                    // searches this collection.
                    if (VesselEnviromentManagementDischargeDetails != null && VesselEnviromentManagementDischargeDetails.Any())
                    {
                        if (!string.IsNullOrEmpty(_previousVesId) && _selectedVesselEnviromentManagementDetails != null)
                        {
                            // FirstOrDefault returns null when no row has the previous id, and in
                            // that case the newly assigned row stays selected.
                            VesselDischargeResponseViewModel preVesselSelected = VesselEnviromentManagementDischargeDetails
                                                                                                            .Where(detail => detail.VesselId == _previousVesId).FirstOrDefault();
                            if (preVesselSelected != null)
                            {
                                // The flags are cleared on the row that was just assigned, before
                                // the field is replaced, so that row is left with no selection or
                                // arrow markers.
                                _selectedVesselEnviromentManagementDetails.IsSelected = false;
                                _selectedVesselEnviromentManagementDetails.IsEmissionSelected = false;
                                _selectedVesselEnviromentManagementDetails.SetDischargeArrowFlagsFalse();
                                _selectedVesselEnviromentManagementDetails.IsPortRestrictionSelected = false;
                                // Writes the field directly instead of the property, which avoids
                                // entering this setter again. The PropertyChanged event below then
                                // tells the view about the change.
                                _selectedVesselEnviromentManagementDetails = preVesselSelected;
                                _selectedVesselEnviromentManagementDetails.IsSelected = true;
                                RaisePropertyChanged(() => SelectedVesselEnviromentManagementDetails);
                            }
                        }
                        else if (string.IsNullOrEmpty(_previousVesId) && _selectedVesselEnviromentManagementDetails != null)
                        {
                            // With no previous id, the newly assigned row is reset and the
                            // selection is cleared, so a non-null assignment in this case ends as
                            // null.
                            _selectedVesselEnviromentManagementDetails.IsSelected = false;
                            _selectedVesselEnviromentManagementDetails.IsEmissionSelected = false;
                            _selectedVesselEnviromentManagementDetails.IsPortRestrictionSelected = false;
                            _selectedVesselEnviromentManagementDetails.SetDischargeArrowFlagsFalse();
                            // The explicit PropertyChanged is needed because the field was changed
                            // after Set had already raised the event for the assigned value.
                            _selectedVesselEnviromentManagementDetails = null;
                            RaisePropertyChanged(() => SelectedVesselEnviromentManagementDetails);
                        }
                    }
                    // Reading SetupCommand creates the command if it does not exist yet, so this
                    // check always passes. The call re-evaluates CanSetupDetails for the new
                    // selection.
                    if (SetupCommand != null)
                    {
                        SetupCommand.RaiseCanExecuteChanged();
                    }
                }
            }
        }

        public object DischargeDetails
        {
            get
            {
                return _dischargeDetails;
            }
            set
            {
                Set(() => DischargeDetails, ref _dischargeDetails, value);
            }
        }

        public VesselPostionViewModel VesselNextPosition
        {
            get
            {
                return _vesselNextPosition;
            }
            set
            {
                Set(() => VesselNextPosition, ref _vesselNextPosition, value);
            }
        }

        public SideFilterViewModel SideFilter
        {
            get
            {
                return _sideFilter;
            }
            set
            {
                Set(() => SideFilter, ref _sideFilter, value);
            }
        }

        /// <summary>
        /// The vessel menu item chosen by the user; IsVesselSelected is a separate flag that this
        /// class does not derive from this value.
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            get
            {
                return _selectedVessel;
            }
            set
            {
                Set(() => SelectedVessel, ref _selectedVessel, value);
            }
        }

        public bool IsVesselSelected
        {
            get
            {
                return _isVesselSelected;
            }
            set
            {
                Set(() => IsVesselSelected, ref _isVesselSelected, value);
            }
        }

        public bool IsODS
        {
            get
            {
                return _isODS;
            }
            set
            {
                Set(() => IsODS, ref _isODS, value);
            }
        }
        /// <summary>
        /// Items with outstanding attachments, shown when the attachment-outstanding filter is
        /// active.
        /// </summary>
        public OutstandingAttachmentDetailCollectionViewModel OutstandingAttachmentDetail
        {
            get
            {
                return _outstandingAttachmentDetail;
            }
            set
            {
                Set(() => OutstandingAttachmentDetail, ref _outstandingAttachmentDetail, value);
            }
        }

        public GuidanceDocumentDetailViewModel GuidanceDocumentDetail
        {
            get
            {
                return _guidanceDocumentDetail;
            }
            set
            {
                Set(() => GuidanceDocumentDetail, ref _guidanceDocumentDetail, value);
            }
        }
        public RelayCommand AttachmentOutstandingFilterCommand
        {
            get
            {
                return _attachmentOutstandingFilterCommand ?? (_attachmentOutstandingFilterCommand = new RelayCommand(AttachmentOutstanding));
            }
        }
        /// <summary>
        /// The only commands built with a can-execute predicate are Refresh and Setup. The
        /// selection setter re-evaluates only SetupCommand, so any change that affects
        /// CanRefreshPageDetails must raise RefreshCommand's CanExecuteChanged separately.
        /// </summary>
        public RelayCommand RefreshCommand
        {
            get
            {
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshPageDetails, CanRefreshPageDetails));
            }
        }

        public RelayCommand SetupCommand
        {
            get
            {
                return _setupCommand ?? (_setupCommand = new RelayCommand(SetupDetails, CanSetupDetails));
            }
        }

        public RelayCommand NavigateMapsCommand
        {
            get
            {
                return _navigateMapsCommand ?? (_navigateMapsCommand = new RelayCommand(NavigateMaps));
            }
        }

        public RelayCommand NavigateLogbookSetupCommand
        {
            get
            {
                return _navigateLogbookSetupCommand ?? (_navigateLogbookSetupCommand = new RelayCommand(NavigateLogbookSetup));
            }
        }

        public RelayCommand<EmissionDetailResponseViewModel> NavigateVoyageReportingCommand
        {
            get
            {
                return _navigateVoyageReportingCommand ?? (_navigateVoyageReportingCommand = new RelayCommand<EmissionDetailResponseViewModel>(NavigateVoyageReport));
            }
        }

        /// <summary>
        /// The selected value, its statistic object and the count shown for it are three
        /// independent properties; a caller that changes one is responsible for keeping the others
        /// consistent.
        /// </summary>
        public string SelectedValue
        {
            get
            {
                return _selectedValue;
            }
            set
            {
                Set(() => SelectedValue, ref _selectedValue, value);
            }
        }

        public EnvironmentLogbookStatisticResponseViewModel SelectedDetailsObject
        {
            get
            {
                return _selectedDetailsObject;
            }
            set
            {
                Set(() => SelectedDetailsObject, ref _selectedDetailsObject, value);
            }
        }
        public int SelectedValueCount
        {
            get
            {
                return _selectedValueCount;
            }
            set
            {
                Set(() => SelectedValueCount, ref _selectedValueCount, value);
            }
        }
        public int LoadedCount
        {
            get
            {
                return _loadedCount;
            }
            set
            {
                Set(() => LoadedCount, ref _loadedCount, value);
            }
        }
        public int BallastCount
        {
            get
            {
                return _ballastCount;
            }
            set
            {
                Set(() => BallastCount, ref _ballastCount, value);
            }
        }

        public RelayCommand<VesselDischargeResponseViewModel> NavigatePositionListCommand
        {
            get
            {
                return _navigatePositionListCommand ?? (_navigatePositionListCommand = new RelayCommand<VesselDischargeResponseViewModel>(NavigatePositionList));
            }
        }

        public RelayCommand<object> VesselDetailsCommand
        {
            get
            {
                return _vesselDetailsCommand ?? (_vesselDetailsCommand = new RelayCommand<object>(NavigateVesselDetails));
            }
        }

        /// <summary>
        /// This command and the next one use the same method-group name. C# overload resolution
        /// picks the overload that takes object here and the one that takes
        /// VesselDischargeDetailsResponseViewModel there.
        /// </summary>
        public RelayCommand<object> NavigateEnviromentManagmentDetailCommand
        {
            get
            {
                return _navigateEnviromentManagmentDetailCommand ?? (_navigateEnviromentManagmentDetailCommand = new RelayCommand<object>(NavigateToEnviromentManagmentDetail));
            }
        }

        public RelayCommand<VesselDischargeDetailsResponseViewModel> NavigateEnviromentManagmentCommand
        {
            get
            {
                return _navigateEnviromentManagmentCommand ?? (_navigateEnviromentManagmentCommand = new RelayCommand<VesselDischargeDetailsResponseViewModel>(NavigateToEnviromentManagmentDetail));
            }
        }

        /// <summary>
        /// Parameterless command that uses NavigateEnviromentManagmentDetail, a method with a
        /// different name from the two commands above.
        /// </summary>
        public RelayCommand NavigateEnviromentCommand
        {
            get
            {
                return _navigateEnviromentCommand ?? (_navigateEnviromentCommand = new RelayCommand(NavigateEnviromentManagmentDetail));
            }
        }

        public RelayCommand AllCommand
        {
            get
            {
                return _allCommand ?? (_allCommand = new RelayCommand(ShowAll));
            }
        }

        public RelayCommand LoadedCommand
        {
            get
            {
                return _loadedCommand ?? (_loadedCommand = new RelayCommand(ShowLoaded));
            }
        }

        public RelayCommand BallastCommand
        {
            get
            {
                return _ballastCommand ?? (_ballastCommand = new RelayCommand(ShowBallast));
            }
        }
        public RelayCommand NavigateToGuidanceDocumentCommand
        {
            get
            {
                return _navigateToGuidanceDocumentCommand ?? (_navigateToGuidanceDocumentCommand = new RelayCommand(NavigateToGuidanceDocument));
            }
        }
        /// <summary>
        /// Takes the command parameter as object, so the binding may pass any value through to
        /// NavigateLogBookSelectionDialog.
        /// </summary>
        public RelayCommand<object> NavigateLogBookSelectionDialogCommand
        {
            get
            {
                return _navigateLogBookSelectionDialogCommand ?? (_navigateLogBookSelectionDialogCommand = new RelayCommand<object>(NavigateLogBookSelectionDialog));
            }
        }
        #endregion
        /// <summary>
        /// Passes the page titles and a resource icon key to the navigation base class.
        /// </summary>
        public LandingPageViewModel() : base("Environment Manager", "Environment Manager", new ResourceIcon("EnvironmentalManagementGeometry"))
        {
            // In the designer, the grid is filled with sample data from the design context so that
            // rows are visible. Outside design mode the collection starts as null until the page
            // loads it.
            if (IsInDesignMode)
            {
                VesselEnviromentManagementDischargeDetails = new SpecialisedObservableCollection<VesselDischargeResponseViewModel>(NavigationContext.DesignContext());
            }

            // Messages are matched by both type and token. A sender must send a bool with exactly
            // "RefreshLandingPage", or a string with one of the two tokens below, for the handler
            // to run.
            Messenger.Default.Register<bool>(this, "RefreshLandingPage", RefreshLandingPage);
            // String messages with this token are passed to OnEnviromentManagementDischargeDetail.
            Messenger.Default.Register<string>(this, "EnvironmentalManagementLandingPage", OnEnviromentManagementDischargeDetail);
            // String messages with this token are passed to
            // OnEnvironmentalManagementLandingPageHideRowDetails.
            Messenger.Default.Register<string>(this, "EnvironmentalManagementLandingPageHideRowDetails", OnEnvironmentalManagementLandingPageHideRowDetails);
        }

        /// <summary>
        /// Opens voyage reporting for the emission row's vessel. The list filter covers a window
        /// from one month before the emission period's start to one month after its end.
        /// </summary>
        private void NavigateVoyageReport(EmissionDetailResponseViewModel emissionDetail)
        {
            // A null row or an empty _emissionVesselId makes the command do nothing, with no
            // message to the user.
            if (emissionDetail != null && !string.IsNullOrWhiteSpace(_emissionVesselId))
            {
                var navigator = VMService.ModuleNavigationService.VoyageReporting;
                // The window is built from .Date, so the time part is dropped. For example, a from
                // date of the 15th at 10:00 gives a start of the 15th of the previous month at
                // midnight. AddMonths keeps the day number where it can and caps it at the month's
                // end, so day 31 moved into a 30-day month becomes day 30. When ToDate is null the
                // end is FromDate plus one month. When both are null, both filter dates are null.
                VoyageListParameter parameter = new VoyageListParameter()
                {
                    FilterStartDate = emissionDetail.FromDate?.Date.AddMonths(-1),
                    FilterEndDate = emissionDetail.ToDate?.Date.AddMonths(1) ?? emissionDetail.FromDate?.Date.AddMonths(1),
                    VesselDetail = new DataServices.Shared.Contracts.Vessel.VesselPreview() { Id = _emissionVesselId },
                    VesselId = _emissionVesselId,
                    PosId = emissionDetail.PosId,
                };

                // The vessel preview carries only the Id and the same id is also set as VesselId.
                // PosId is passed unchanged so the voyage list can use the emission row's
                // position.
                navigator.NavigateStart(parameter);
            }
        }

        /// <summary>
        /// Delegates to the environmental management navigator with no arguments, so this call
        /// passes no vessel or row context to the map view.
        /// </summary>
        private void NavigateMaps()
        {
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateMaps();
        }
    }
}
