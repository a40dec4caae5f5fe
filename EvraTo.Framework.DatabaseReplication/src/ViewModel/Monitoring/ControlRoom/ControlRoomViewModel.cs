/*
 * Drives a replication monitoring screen that lists sites with their package status, lets the user
 * filter the list, open a row's package details inline and jump to other modules. Initialise
 * builds the filter, the office and site lookups and the detail collection, and wires their
 * handlers. The search command validates the lookup texts, copies the selected office into
 * CurrentFilter and reloads the collection with it. Refresh with a dashboard parameter clears the
 * screen, raises one section flag, preselects the site and searches. When the reload completes,
 * that flag picks which package of the first row is opened through ShowPackageDetails, and then
 * all flags are reset.
 */
namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.ControlRoom
{
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using CommonServiceLocator;
    using Unity;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading.Tasks;

    using ContractsEntity = EvraTo.Contracts.Custom.Replication;
    using DataServicEnum = EvraTo.DataServices.Shared.Enumerations;

    using ViewModel = EvraTo.Framework.Common.Module.ViewModel;
    using ViewModelBase = EvraTo.Framework.Common.Module.ViewModelBase;

    using Replication = EvraTo.DataServices.Shared.Enumerations.Replication;
    using EvraTo.Framework.Common.DataServices;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Module.ViewModelBase.DatabaseReplication;
    using EvraTo.Framework.Common.ViewModel;

    public class ControlRoomViewModel : BaseNavigationViewModel
    {   
        /// <summary>
        /// Nine one-shot flags, one per dashboard section name. Refresh sets at most one of them
        /// from the incoming SectionName, ControlRoomDetailListRefreshComplete reads them to choose
        /// which package of the first row to open, and ResetParameters clears them all. They are
        /// plain fields and raise no change notifications.
        /// </summary>
        private bool _isMissingDataPKGVessels;
        private bool _isMissingStatusPKGVessels;
        private bool _isMissingDocumentPKGVessels;
        private bool _isDataPkgNotRecievedVessels;
        private bool _isStatusPkgNotRecievedVessels;
        private bool _isDocumentPkgNotRecievedVessels;
        private bool _isDataPkgPendingConfirmationVessels;
        private bool _isStatusPkgPendingConfirmationVessels;
        private bool _isDocumentPkgPendingConfirmationVessels;
        private ViewModel.Lookups.ReplicationSiteDetailsLookupControlViewModel _siteListLookupControl;
        /// <summary>
        /// The package cell whose details were last opened. ShowPackageDetails compares the next
        /// click against it to decide between opening and closing, and it is set back to null after
        /// a close or when the grid selection changes.
        /// </summary>
        private SitePackagesRequestViewModel _currentSitePackagesRequestViewModel;
        private List<Replication.TransportType> _transportTypeList;
        private bool _isDataPackageSelected;
        private bool _isPackageNotProcessed;
        private bool _isMissingPackage;
        private ControlRoomDetailCollectionViewModel _controlRoomDetailList;
        /// <summary>
        /// Display key to tri-state value, filled in the constructor with entries mapping to null,
        /// true and false.
        /// </summary>
        private Dictionary<string, bool?> _statusList;
        private List<Replication.ReplicationPackageFilter> _replicationFilterViewList;
        private ViewModel.Lookups.ReplicationOfficeLookupControlViewModel _technicalOfficeLookupControl;
        private ReplicationDetailRequestViewModel _currentFilter;
        private string _siteListSearchText;
        private string _technicalOfficeSearchText;
        private bool _isTransferDateVisible;
        private RelayCommand _searchReplicationDetailCommand;
        private RelayCommand<SitePackagesRequestViewModel> _showPackageDetailsCommand;
        private RelayCommand _clearCommand;
        private RelayCommand<ControlRoomDetailViewModel> _navigatePositionListCommand;
        private RelayCommand<string> _vesselDetailsCommand;
        private RelayCommand<ControlRoomDetailViewModel> _showEventLogsDetailsCommand;
        private RelayCommand<ControlRoomDetailViewModel> _showConflictsDetailsCommand;
        private RelayCommand<ControlRoomDetailViewModel> _changeVesselConfigurationDetailsCommand;
        private RelayCommand<ControlRoomDetailViewModel> _navigateToDBHealthRecordCommand;

        public ViewModel.Lookups.ReplicationSiteDetailsLookupControlViewModel SiteListLookupControl
        {
            get => _siteListLookupControl;
            set
            {
                // Set returns true only when the stored reference actually changes, so
                // RaiseCommandChanges runs only on a real swap of the lookup control and not on
                // reassigning the same instance.
                if (Set(() => SiteListLookupControl, ref _siteListLookupControl, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public List<Replication.TransportType> TransportTypeList
        {
            get => _transportTypeList;
            set => Set(() => TransportTypeList, ref _transportTypeList, value);
        }

        public bool IsDataPackageSelected
        {
            get => _isDataPackageSelected;
            set => Set(() => IsDataPackageSelected, ref _isDataPackageSelected, value);
        }

        public bool IsPackageNotProcessed    
        {
            get => _isPackageNotProcessed;
            set => Set(() => IsPackageNotProcessed, ref _isPackageNotProcessed, value);
        }

        public bool IsMissingPackage
        {
            get => _isMissingPackage;
            set => Set(() => IsMissingPackage, ref _isMissingPackage, value);
        }

        public ControlRoomDetailCollectionViewModel ControlRoomDetailList
        {
            get => _controlRoomDetailList;
            set => Set(() => ControlRoomDetailList, ref _controlRoomDetailList, value);
        }

        public Dictionary<string, bool?> StatusList
        {
            get => _statusList;
            set => Set(() => StatusList, ref _statusList, value);
        }

        public List<Replication.ReplicationPackageFilter> ReplicationFilterViewList
        {
            get => _replicationFilterViewList;
            set => Set(() => ReplicationFilterViewList, ref _replicationFilterViewList, value);
        }

        public ViewModel.Lookups.ReplicationOfficeLookupControlViewModel TechnicalOfficeLookupControl
        {
            get => _technicalOfficeLookupControl;
            set
            {
                if (Set(() => TechnicalOfficeLookupControl, ref _technicalOfficeLookupControl, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Filter whose Entity is handed to the detail collection's SetFilters on each search; it
        /// is also written by the two lookup selection handlers and reset by ClearDetails.
        /// </summary>
        public ReplicationDetailRequestViewModel CurrentFilter
        {
            get => _currentFilter;
            set => Set(() => CurrentFilter, ref _currentFilter, value);
        }

        /// <summary>
        /// Mirror of the text typed into the site lookup, updated from its CurrentTextSearch; the
        /// validation rule registered under this property name reads it to flag text that does not
        /// match a selected site.
        /// </summary>
        public string SiteListSearchText
        {
            get => _siteListSearchText;
            set => Set(() => SiteListSearchText, ref _siteListSearchText, value);
        }

        public string TechnicalOfficeSearchText
        {
            get => _technicalOfficeSearchText;
            set => Set(() => TechnicalOfficeSearchText, ref _technicalOfficeSearchText, value);
        }

        /// <summary>
        /// True only when the last clicked package entity is both a hub package and an outgoing
        /// package; recomputed on every call to ShowPackageDetails, including calls with null.
        /// </summary>
        public bool IsTransferDateVisible
        {
            get => _isTransferDateVisible;
            set => Set(() => IsTransferDateVisible, ref _isTransferDateVisible, value);
        }

        /// <summary>
        /// Each command is built on first access and cached in its backing field; Cleanup nulls
        /// these fields, so an access after Cleanup would build a fresh command.
        /// </summary>
        public RelayCommand SearchReplicationDetailCommand
        {
            get
            {
                return _searchReplicationDetailCommand ?? (_searchReplicationDetailCommand = new RelayCommand(GetControlRoomDetailList));
            }
        }

        public RelayCommand<SitePackagesRequestViewModel> ShowPackageDetailsCommand
        {
            get
            {
                return _showPackageDetailsCommand ?? (_showPackageDetailsCommand = new RelayCommand<SitePackagesRequestViewModel>(ShowPackageDetails));
            }
        }

        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(ClearDetails));
            }
        }

        public RelayCommand<ControlRoomDetailViewModel> NavigatePositionListCommand
        {
            get
            {
                return _navigatePositionListCommand ?? (_navigatePositionListCommand = new RelayCommand<ControlRoomDetailViewModel>(NavigatePositionList));
            }
        }

        public RelayCommand<string> VesselDetailsCommand
        {
            get
            {
                return _vesselDetailsCommand ?? (_vesselDetailsCommand = new RelayCommand<string>(NavigateVesselDetails));
            }
        }

        public RelayCommand<ControlRoomDetailViewModel> ShowEventLogsDetailsCommand
        {
            get
            {
                return _showEventLogsDetailsCommand ?? (_showEventLogsDetailsCommand = new RelayCommand<ControlRoomDetailViewModel>(ShowEventLogsDetails));
            }
        }

        public RelayCommand<ControlRoomDetailViewModel> ShowConflictsDetailsCommand
        {
            get
            {
                return _showConflictsDetailsCommand ?? (_showConflictsDetailsCommand = new RelayCommand<ControlRoomDetailViewModel>(ShowConflictsDetails));
            }
        }

        public RelayCommand<ControlRoomDetailViewModel> ChangeVesselConfigurationDetailsCommand
        {
            get
            {
                return _changeVesselConfigurationDetailsCommand ?? (_changeVesselConfigurationDetailsCommand = new RelayCommand<ControlRoomDetailViewModel>(ChangeVesselConfigurationDetails));
            }
        }

        public RelayCommand<ControlRoomDetailViewModel> NavigateToDBHealthRecordCommand
        {
            get
            {
                return _navigateToDBHealthRecordCommand ?? (_navigateToDBHealthRecordCommand = new RelayCommand<ControlRoomDetailViewModel>(NavigateToDBHealthRecord));
            }
        }

        /// <summary>
        /// The status entries are keyed by Constant values and map to null, true and false in that
        /// order. The transport list offers only AllTransport and ChangeReady, while
        /// ReplicationFilterViewList takes every value EnumsHelper returns for
        /// ReplicationPackageFilter.
        /// </summary>
        public ControlRoomViewModel() : base("Control Room", "Control Room", new ResourceIcon("ControlRoomGeometry"))
        {
            StatusList = new Dictionary<string, bool?>();
            StatusList.Add(Constant.NullValue, null);
            StatusList.Add(Constant.TrueValue, true);
            StatusList.Add(Constant.FalseValue, false);
            TransportTypeList = new List<Replication.TransportType> { Replication.TransportType.AllTransport, Replication.TransportType.ChangeReady };
            ReplicationFilterViewList = DataServicEnum.EnumsHelper.GetValues<Replication.ReplicationPackageFilter>().ToList();
        }

        /// <summary>
        /// Registers one rule per search-text property. Each returns an error message when text was
        /// typed but the matching lookup has no selected item, and null, meaning valid, when the
        /// text is null or empty or an item is selected. The lambdas read the lookup properties
        /// only when Validate evaluates them, so the lookups may be created after this runs, as
        /// Initialise does.
        /// </summary>
        private void AddValidationRules()
        {
            ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => SiteListSearchText), () =>
            {
                if (SiteListLookupControl.SelectedItem == null && !string.IsNullOrEmpty(SiteListSearchText))
                {
                    return "Select valid site or clear input";
                }

                return null;
            });

            ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => TechnicalOfficeSearchText), () =>
            {
                if (TechnicalOfficeLookupControl.SelectedItem == null && !string.IsNullOrEmpty(TechnicalOfficeSearchText))
                {
                    return "Select valid technical office or clear input";
                }

                return null;
            });
        }

        /// <summary>
        /// Blank or whitespace ids are ignored. The returned task is discarded, so the command
        /// returns at once and any exception from the async navigation is not observed here.
        /// </summary>
        private void NavigateVesselDetails(string vesselId)
        {
            if (!string.IsNullOrWhiteSpace(vesselId))
            {
                _ = NavigateSelectedVesselAsync(vesselId);
            }
        }

        private async Task NavigateSelectedVesselAsync(string vesselId)
        {
            // Navigates only when the module list is non-null and holds a module named exactly
            // Vessel; otherwise the call does nothing.
            var moduleList = await VMService.ModuleService.GetModules();
            if (moduleList != null && moduleList.Any(x => x.ModuleName == "Vessel"))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(vesselId);
            }
        }

        private void NavigatePositionList(ControlRoomDetailViewModel controlRoomDetailViewModel)
        {
            // Needs both a row and a non-blank VesselId; the vessel name is passed along
            // unchecked. The task is discarded as in NavigateVesselDetails.
            if (controlRoomDetailViewModel != null && !string.IsNullOrWhiteSpace(controlRoomDetailViewModel.VesselId))
            {
                _ = NavigatePositionListAsync(controlRoomDetailViewModel.VesselId, controlRoomDetailViewModel.VesselName);
            }
        }

        private async Task NavigatePositionListAsync(string vesselId, string vesselName)
        {
            var moduleList = await VMService.ModuleService.GetModules();
            // As with the vessel jump, navigation happens only if a module named PositionList is
            // present in the list.
            if (moduleList != null && moduleList.Any(x => x.ModuleName == "PositionList"))
            {
                VMService.ModuleNavigationService.PositionList.NavigateVesselPosition(vesselId, vesselName);
            }
        }

        /// <summary>
        /// Toggles the inline package list of a site row. A click that repeats the last opened cell
        /// closes that row's list; any other click unmarks the previously marked row and opens the
        /// clicked row filtered by the clicked package. The four visibility flags are recomputed
        /// first on every call, even when the click closes the list or the argument is null.
        /// </summary>
        private void ShowPackageDetails(SitePackagesRequestViewModel sitePackagesRequestViewModel)
        {
            // True when this click repeats the remembered cell, in which case it acts as a close
            // instead of an open.
            bool isNotFirstTime = false;
            // A null request or a null Entity sets this and the next three flags to false.
            IsTransferDateVisible = sitePackagesRequestViewModel != null && sitePackagesRequestViewModel.Entity != null && sitePackagesRequestViewModel.Entity.IsHub && sitePackagesRequestViewModel.Entity.IsOutPackage ? true : false;
            IsDataPackageSelected = sitePackagesRequestViewModel != null && sitePackagesRequestViewModel.Entity != null && sitePackagesRequestViewModel.Entity.IsLogPackage;
            IsPackageNotProcessed = sitePackagesRequestViewModel != null && sitePackagesRequestViewModel.Entity != null && sitePackagesRequestViewModel.Entity.IsPackageNotProcessed;
            IsMissingPackage = sitePackagesRequestViewModel != null && sitePackagesRequestViewModel.Entity != null && sitePackagesRequestViewModel.Entity.IsMissingPackage;
            // The repeat test compares SiteId, DisplayPackageNumber and five boolean flags field
            // by field rather than by reference, so two request objects describing the same cell
            // count as a repeat. With nothing remembered the test is false and the click opens.
            if (_currentSitePackagesRequestViewModel != null && sitePackagesRequestViewModel != null && _currentSitePackagesRequestViewModel.SiteId == sitePackagesRequestViewModel.SiteId &&
                _currentSitePackagesRequestViewModel.DisplayPackageNumber == sitePackagesRequestViewModel.DisplayPackageNumber &&
                _currentSitePackagesRequestViewModel.IsLogPackage == sitePackagesRequestViewModel.IsLogPackage &&
                _currentSitePackagesRequestViewModel.IsOutPackage == sitePackagesRequestViewModel.IsOutPackage &&
                _currentSitePackagesRequestViewModel.IsHub == sitePackagesRequestViewModel.IsHub &&
                _currentSitePackagesRequestViewModel.IsPackageNotProcessed == sitePackagesRequestViewModel.IsPackageNotProcessed &&
                _currentSitePackagesRequestViewModel.IsMissingPackage == sitePackagesRequestViewModel.IsMissingPackage)
            {
                isNotFirstTime = true;
            }

            // Without a package number on the entity the grid is left untouched, but the
            // remembered cell is still updated at the end.
            if (sitePackagesRequestViewModel != null && sitePackagesRequestViewModel.Entity != null && sitePackagesRequestViewModel.Entity.DisplayPackageNumber.HasValue)
            {
                if (ControlRoomDetailList != null && ControlRoomDetailList.Any())
                {
                    // The first row marked IsItemAlreadySelected is unmarked and its arrow reset
                    // before any row is opened or closed.
                    ControlRoomDetailViewModel controlRoomDetailViewModel = ControlRoomDetailList.FirstOrDefault(x => x.IsItemAlreadySelected);
                    if (controlRoomDetailViewModel != null)
                    {
                        controlRoomDetailViewModel.IsItemAlreadySelected = false;
                        controlRoomDetailViewModel.ResetArrowFlag();
                    }

                    // The row to act on is the first one whose SiteId matches the clicked
                    // package's SiteId; with no match nothing in the grid is opened or closed.
                    ControlRoomDetailViewModel selectedcontrolRoomDetailViewModel = ControlRoomDetailList.FirstOrDefault(x => x.SiteId == sitePackagesRequestViewModel.SiteId);
                    if (selectedcontrolRoomDetailViewModel != null)
                    {
                        if (!isNotFirstTime)
                        {
                            selectedcontrolRoomDetailViewModel.IsItemAlreadySelected = true;
                            selectedcontrolRoomDetailViewModel.IsSelected = true;
                            // The package list is created once per row and reused on later opens.
                            // SetFilters runs before Refresh so the reload uses the clicked
                            // package's filters.
                            if (selectedcontrolRoomDetailViewModel.CurrentRowPackageList == null)
                            {
                                selectedcontrolRoomDetailViewModel.CurrentRowPackageList = new ControlRoomPackageDetailsCollectionViewModel(NavigationContext);
                            }

                            selectedcontrolRoomDetailViewModel.CurrentRowPackageList.SetFilters(sitePackagesRequestViewModel.Entity);
                            selectedcontrolRoomDetailViewModel.CurrentRowPackageList.Refresh();

                            // Marks the clicked cell; the arrow of the previously marked row was
                            // reset above.
                            sitePackagesRequestViewModel.ArrowFlag = true;
                        }
                        else
                        {
                            // Repeat click: the row is deselected and its package list cleaned up
                            // and dropped, so the next open of this row builds a new list.
                            selectedcontrolRoomDetailViewModel.IsSelected = false;

                            if (selectedcontrolRoomDetailViewModel.CurrentRowPackageList != null)
                            {
                                selectedcontrolRoomDetailViewModel.CurrentRowPackageList.Cleanup();
                                selectedcontrolRoomDetailViewModel.CurrentRowPackageList = null;
                            }
                        }
                    }
                }
            }

            // After a close the remembered cell is forgotten, so clicks alternate. Example: click
            // A opens and stores A; clicking A again closes and stores null; a third click on A
            // finds nothing remembered and opens it again.
            if (isNotFirstTime)
            {
                _currentSitePackagesRequestViewModel = null;
            }
            else
            {
                _currentSitePackagesRequestViewModel = sitePackagesRequestViewModel;
            }
        }

        /// <summary>
        /// The task is discarded, so the command returns at once and failures of the permission
        /// lookup are not observed here.
        /// </summary>
        private void ShowEventLogsDetails(ControlRoomDetailViewModel controlRoomDetailViewModel)
        {
            _ = ShowEventLogsDetailsAsync(controlRoomDetailViewModel);
        }

        /// <summary>
        /// Closes the row's actions menu before navigating to the database health report for its
        /// site, vessel id and vessel name; a null row is ignored.
        /// </summary>
        private void NavigateToDBHealthRecord(ControlRoomDetailViewModel controlRoomDetailViewModel)
        {
            if (controlRoomDetailViewModel != null)
            {
                controlRoomDetailViewModel.IsActionsOpen = false;
                VMService.ModuleNavigationService.DatabaseReplication.NavigateToDatabaseHealthReport(controlRoomDetailViewModel.SiteId, controlRoomDetailViewModel.VesselId, controlRoomDetailViewModel.VesselName);
            }
        }

        private async Task ShowEventLogsDetailsAsync(ControlRoomDetailViewModel controlRoomDetailViewModel)
        {
            // Loads control permissions by the module name DatabaseReplication, with a token from
            // CreateCurrentCancelationToken, and navigates only if some entry has this fixed
            // control id, compared as upper-case text, and Permission set. A null or empty result
            // means no navigation.
            var replicationModuleControlPermission = await ServiceLocator.Current.GetInstance<IDataService>().SSSharedAPI.GetControlPermissionsByName("DatabaseReplication", CreateCurrentCancelationToken());
            if (replicationModuleControlPermission != null && replicationModuleControlPermission.Any() && replicationModuleControlPermission.Any(x => x.ControlId.ToString().ToUpper() == "C7FE39DC-B630-425B-A060-CAC94750184E" && x.Permission))
            {
                VMService.ModuleNavigationService.DatabaseReplication.NavigateEventLogList(controlRoomDetailViewModel.SiteId, controlRoomDetailViewModel.VesselId, controlRoomDetailViewModel.VesselName);
            }
        }

        private void ShowConflictsDetails(ControlRoomDetailViewModel controlRoomDetailViewModel)
        {
            _ = ShowConflictsDetailsAsync(controlRoomDetailViewModel);
        }

        private async Task ShowConflictsDetailsAsync(ControlRoomDetailViewModel controlRoomDetailViewModel)
        {
            // Same permission check as the event log jump, but against a different fixed control
            // id, leading to the conflicts list for the row's site and vessel.
            var replicationModuleControlPermission = await ServiceLocator.Current.GetInstance<IDataService>().SSSharedAPI.GetControlPermissionsByName("DatabaseReplication", CreateCurrentCancelationToken());
            if (replicationModuleControlPermission != null && replicationModuleControlPermission.Any() && replicationModuleControlPermission.Any(x => x.ControlId.ToString().ToUpper() == "A46DA6C0-D415-4FEC-9594-C1F2B4259540" && x.Permission))
            {
                VMService.ModuleNavigationService.DatabaseReplication.NavigateConflictsList(controlRoomDetailViewModel.SiteId, controlRoomDetailViewModel.VesselId, controlRoomDetailViewModel.VesselName);
            }
        }

        /// <summary>
        /// Returns the screen to its default search state: filter active with view value 0 and no
        /// office, view or transport filter, both lookups emptied, grid reset, search texts cleared
        /// and section flags reset. Each child is touched only if it exists.
        /// </summary>
        private void ClearDetails()
        {
            if (CurrentFilter != null)
            {
                CurrentFilter.TechnicalOfficeId = null;
                CurrentFilter.ReportViewFilter = null;
                CurrentFilter.TransportTypeFilter = null;
                CurrentFilter.ReportViewFilterValue = 0;
                CurrentFilter.IsActive = true;

                // Runs after the assignments above, so whatever dirty state they set on the filter
                // is cleared as well.
                CurrentFilter.ClearIsDirty();
            }

            if (SiteListLookupControl != null)
            {
                SiteListLookupControl.SelectedItem = null;
                SiteListLookupControl.Clear();
            }

            if (TechnicalOfficeLookupControl != null)
            {
                TechnicalOfficeLookupControl.SelectedItem = null;
                TechnicalOfficeLookupControl.Clear();
            }

            if (ControlRoomDetailList != null)
            {
                ControlRoomDetailList.Reset();
            }

            // Texts are cleared after the lookups lose their selection; with empty text both
            // validation rules pass.
            SiteListSearchText = null;
            TechnicalOfficeSearchText = null;
            ResetParameters();
        }

        /// <summary>
        /// Public, and called both from ClearDetails and after a completed dashboard jump; sets all
        /// nine section flags to false.
        /// </summary>
        public void ResetParameters()
        {
            _isMissingDataPKGVessels = false;
            _isMissingStatusPKGVessels = false;
            _isDataPkgNotRecievedVessels = false;
            _isStatusPkgNotRecievedVessels = false;
            _isDataPkgPendingConfirmationVessels = false;
            _isStatusPkgPendingConfirmationVessels = false;
            _isMissingDocumentPKGVessels = false;
            _isDocumentPkgNotRecievedVessels = false;
            _isDocumentPkgPendingConfirmationVessels = false;
        }

        /// <summary>
        /// Runs the search: stops if Validate fails, ensures a filter exists, copies the selected
        /// office's CompanyId into it, resets the grid and reloads it. Also passed as the callback
        /// to the vessel configuration dialog.
        /// </summary>
        private void GetControlRoomDetailList()
        {
            var isValid = Validate();
            if (isValid)
            {
                if (CurrentFilter == null)
                {
                    CurrentFilter = new ReplicationDetailRequestViewModel(NavigationContext);
                }

                // An office id is copied only when a selection with an entity exists; otherwise
                // TechnicalOfficeId keeps its current value, which the office selection handler
                // and ClearDetails set to null.
                if (TechnicalOfficeLookupControl != null && TechnicalOfficeLookupControl.SelectedItem != null && TechnicalOfficeLookupControl.SelectedItem.Entity != null)
                {
                    CurrentFilter.TechnicalOfficeId = TechnicalOfficeLookupControl.SelectedItem.Entity.CompanyId;
                }

                if (ControlRoomDetailList != null)
                {
                    ControlRoomDetailList.Reset();
                }

                ControlRoomDetailList.OnRefreshComplete += ControlRoomDetailListRefreshComplete;
                // SetFilters runs before Refresh so the reload uses the filter as it stands after
                // the office id was copied.
                ControlRoomDetailList.SetFilters(CurrentFilter.Entity);
                ControlRoomDetailList.Refresh();
            }
        }

        /// <summary>
        /// Runs after a grid reload. If a section flag is set, the first row is selected and the
        /// matching package of that row is opened when its DisplayPackageNumber is above 0, then
        /// all flags are reset. On an empty grid nothing happens and the flags keep their values.
        /// </summary>
        private void ControlRoomDetailListRefreshComplete()
        {
            if (ControlRoomDetailList != null && ControlRoomDetailList.Any())
            {
                if (_isMissingDataPKGVessels || _isMissingStatusPKGVessels || _isDataPkgNotRecievedVessels || _isStatusPkgNotRecievedVessels || _isDataPkgPendingConfirmationVessels || _isStatusPkgPendingConfirmationVessels || _isMissingDocumentPKGVessels || _isDocumentPkgNotRecievedVessels|| _isDocumentPkgPendingConfirmationVessels)
                {
                    // Only the first row is used, both for selection and for every package check
                    // below.
                    ControlRoomDetailList.SelectedItem = ControlRoomDetailList.FirstOrDefault();
                }

                // Each check pairs one flag with one cell of the first row: Missing flags use the
                // Missing package, NotRecieved flags the hub In package, PendingConfirmation flags
                // the hub Out package. A null or zero number opens nothing.
                if (_isMissingDataPKGVessels && ControlRoomDetailList.FirstOrDefault().MissingDataPackage.Entity.DisplayPackageNumber > 0)
                {
                    ShowPackageDetails(ControlRoomDetailList.FirstOrDefault().MissingDataPackage);
                }

                if (_isMissingStatusPKGVessels && ControlRoomDetailList.FirstOrDefault().MissingStatusPackage.Entity.DisplayPackageNumber > 0)
                {
                    ShowPackageDetails(ControlRoomDetailList.FirstOrDefault().MissingStatusPackage);
                }

                if (_isDataPkgNotRecievedVessels && ControlRoomDetailList.FirstOrDefault().HubDataPackageIn.Entity.DisplayPackageNumber > 0)
                {
                    ShowPackageDetails(ControlRoomDetailList.FirstOrDefault().HubDataPackageIn);
                }

                if (_isStatusPkgNotRecievedVessels && ControlRoomDetailList.FirstOrDefault().HubStatusPackageIn.Entity.DisplayPackageNumber > 0)
                {
                    ShowPackageDetails(ControlRoomDetailList.FirstOrDefault().HubStatusPackageIn);
                }

                if (_isDataPkgPendingConfirmationVessels && ControlRoomDetailList.FirstOrDefault().HubDataPackageOut.Entity.DisplayPackageNumber > 0)
                {
                    ShowPackageDetails(ControlRoomDetailList.FirstOrDefault().HubDataPackageOut);
                }

                if (_isStatusPkgPendingConfirmationVessels && ControlRoomDetailList.FirstOrDefault().HubStatusPackageOut.Entity.DisplayPackageNumber > 0)
                {
                    ShowPackageDetails(ControlRoomDetailList.FirstOrDefault().HubStatusPackageOut);
                }

                if (_isMissingDocumentPKGVessels && ControlRoomDetailList.FirstOrDefault().MissingDocumentPackage.Entity.DisplayPackageNumber > 0)
                {
                    ShowPackageDetails(ControlRoomDetailList.FirstOrDefault().MissingDocumentPackage);
                }

                if (_isDocumentPkgNotRecievedVessels && ControlRoomDetailList.FirstOrDefault().HubDocumentPackageIn.Entity.DisplayPackageNumber > 0)
                {
                    ShowPackageDetails(ControlRoomDetailList.FirstOrDefault().HubDocumentPackageIn);
                }

                if (_isDocumentPkgPendingConfirmationVessels && ControlRoomDetailList.FirstOrDefault().HubDocumentPackageOut.Entity.DisplayPackageNumber > 0)
                {
                    ShowPackageDetails(ControlRoomDetailList.FirstOrDefault().HubDocumentPackageOut);
                }

                // Reached only after a non-empty reload, so a dashboard jump opens a package at
                // most once and later manual searches do not repeat it.
                ResetParameters();
            }
        }

        /// <summary>
        /// On a change of the selected grid row, every row's arrow is reset, each open package list
        /// is reset and dropped, and the remembered cell is forgotten, so the next package click
        /// opens rather than closes.
        /// </summary>
        private void OnSlectedControlRoomDetailsChanged()
        {
            if (ControlRoomDetailList != null && ControlRoomDetailList.Any())
            {
                foreach (ControlRoomDetailViewModel item in ControlRoomDetailList)
                {
                    item.ResetArrowFlag();

                    if (item.CurrentRowPackageList != null)
                    {
                        item.CurrentRowPackageList.Reset();
                        item.CurrentRowPackageList = null;
                    }
                }
            }

            if (_currentSitePackagesRequestViewModel != null)
            {
                _currentSitePackagesRequestViewModel = null;
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Receives the office lookup's new selection; a null selection or null entity clears
        /// TechnicalOfficeId. Clearing the typed text means the office validation rule passes
        /// whether or not an office was chosen.
        /// </summary>
        private void TechnicalOfficeLookupControl_SelectedItemChanged(BaseScrollItem<ContractsEntity.RepCompanyDetail> selectedOffice)
        {
            if (CurrentFilter == null)
            {
                // Here the filter is built with an explicit new request entity, whereas
                // GetControlRoomDetailList and Initialise use the constructor taking only the
                // navigation context.
                CurrentFilter = new ReplicationDetailRequestViewModel(new ContractsEntity.ReplicationDetailRequest(), NavigationContext);
            }

            CurrentFilter.TechnicalOfficeId = selectedOffice != null && selectedOffice.Entity != null ? selectedOffice.Entity.CompanyId : null;
            TechnicalOfficeSearchText = null;

            RaiseCommandChanges();
        }

        private void ChangeVesselConfigurationDetails(ControlRoomDetailViewModel controlRoomDetailViewModel)
        {
            // Opens the configuration dialog only for a row with a positive SiteId, giving it the
            // navigation context and GetControlRoomDetailList as its callback.
            if (controlRoomDetailViewModel != null && controlRoomDetailViewModel.SiteId > 0 )
            {
                VMService.ModuleNavigationService.DatabaseReplication.NavigateChangeVesselConfigurationDialog(NavigationContext, controlRoomDetailViewModel.SiteId, GetControlRoomDetailList);
            }
        }

        /// <summary>
        /// Same pattern as the office handler: ensure a filter, set SiteId from the selection or
        /// null, clear the typed text and re-evaluate commands.
        /// </summary>
        private void SiteListLookupControl_SelectedItemChanged(BaseScrollItem<ContractsEntity.SiteDetail> selectedSite)
        {
            if (CurrentFilter == null)
            {
                CurrentFilter = new ReplicationDetailRequestViewModel(new ContractsEntity.ReplicationDetailRequest(), NavigationContext);
            }

            CurrentFilter.SiteId = selectedSite == null || selectedSite.Entity == null ? null : selectedSite.Entity.SiteId;
            SiteListSearchText = null;

            RaiseCommandChanges();
        }

        /// <summary>
        /// The parameter is ignored; the lookup's CurrentTextSearch is read instead, and nothing
        /// happens while the lookup is null.
        /// </summary>
        private void SitelistCurrentSearchTextChanged(string searchText)
        {
            if (SiteListLookupControl != null)
            {
                SiteListSearchText = SiteListLookupControl.CurrentTextSearch;
            }
        }

        private void TechnicalOfficeSearchTextChange(string searchText)
        {
            if (TechnicalOfficeLookupControl != null)
            {
                TechnicalOfficeSearchText = TechnicalOfficeLookupControl.CurrentTextSearch;
            }
        }

        /// <summary>
        /// A non-null parameter is treated as a dashboard jump and read as a Dictionary&lt;string,
        /// object&gt; with keys SiteId (an int), VesselName, VesselId and SectionName. ClearDetails
        /// runs first because it resets the section flags, so the flag must be raised after it.
        /// base.Refresh runs in both cases.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                ClearDetails();
                Dictionary<string, object> dashboardDetails = parameter as Dictionary<string, object>;
                int siteId = (int)dashboardDetails["SiteId"];
                string vesselName = dashboardDetails["VesselName"] as string;
                string vesselId = dashboardDetails["VesselId"] as string;
                string sectionName = dashboardDetails["SectionName"] as string;

                // SectionName is matched by exact, case-sensitive string equality; an unknown name
                // raises no flag, so the search still runs but no package is opened afterwards.
                if (sectionName.Equals("MissingDataPKGVessels"))
                {
                    _isMissingDataPKGVessels = true;
                }

                if (sectionName.Equals("MissingStatusPKGVessels"))
                {
                    _isMissingStatusPKGVessels = true;
                }

                if (sectionName.Equals("DataPkgNotRecievedVessels"))
                {
                    _isDataPkgNotRecievedVessels = true;
                }

                if (sectionName.Equals("StatusPkgNotRecievedVessels"))
                {
                    _isStatusPkgNotRecievedVessels = true;
                }

                if (sectionName.Equals("DataPkgPendingConfirmationVessels"))
                {
                    _isDataPkgPendingConfirmationVessels = true;
                }

                if (sectionName.Equals("StatusPkgPendingConfirmationVessels"))
                {
                    _isStatusPkgPendingConfirmationVessels = true;
                }

                if (sectionName.Equals("MissingDocumentPKGVessels"))
                {
                    _isMissingDocumentPKGVessels = true;
                }

                if (sectionName.Equals("DocumentPkgNotRecievedVessels"))
                {
                    _isDocumentPkgNotRecievedVessels = true;
                }

                if (sectionName.Equals("DocumentPkgPendingConfirmationVessels"))
                {
                    _isDocumentPkgPendingConfirmationVessels = true;
                }

                if (SiteListLookupControl != null)
                {
                    // The site is preselected with a scroll item carrying only SiteId and
                    // SiteName, the dashboard's vessel name serving as the site name.
                    SiteListLookupControl.SelectedItem = new BaseScrollItem<ContractsEntity.SiteDetail> { Entity = new ContractsEntity.SiteDetail { SiteId = siteId, SiteName = vesselName } };
                }

                // The search runs after the flag and site are set; its completion handler then
                // reads the flag.
                GetControlRoomDetailList();
            }

            base.Refresh(parameter);
        }

        /// <summary>
        /// Validation rules are added first, then the filter, the two lookups with their selection
        /// handlers passed to the constructors and text handlers attached as events, and finally
        /// the collection with its selection and refresh handlers. The closing defaults match the
        /// ones ClearDetails restores.
        /// </summary>
        protected override void Initialise()
        {
            AddValidationRules();
            CurrentFilter = new ReplicationDetailRequestViewModel(NavigationContext);
            TechnicalOfficeLookupControl = new ReplicationOfficeLookupControlViewModel(NavigationContext, TechnicalOfficeLookupControl_SelectedItemChanged);
            TechnicalOfficeLookupControl.OnCurrentSearchTextChanged += TechnicalOfficeSearchTextChange;
            SiteListLookupControl = new ReplicationSiteDetailsLookupControlViewModel(NavigationContext, SiteListLookupControl_SelectedItemChanged);
            SiteListLookupControl.OnCurrentSearchTextChanged += SitelistCurrentSearchTextChanged;
            ControlRoomDetailList = new ControlRoomDetailCollectionViewModel(NavigationContext);
            ControlRoomDetailList.OnSelectedItemChangedAction += OnSlectedControlRoomDetailsChanged;
            ControlRoomDetailList.OnRefreshComplete += ControlRoomDetailListRefreshComplete;
            CurrentFilter.ReportViewFilterValue = 0;
            CurrentFilter.IsActive = true;
        }

        /// <summary>
        /// Detaches the lookup text handlers and the collection handlers, then cleans up and nulls
        /// each child, clears and drops the three option lists, forgets the remembered cell and
        /// nulls the cached commands before base.Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            TechnicalOfficeLookupControl.OnCurrentSearchTextChanged -= TechnicalOfficeSearchTextChange;
            SiteListLookupControl.OnCurrentSearchTextChanged -= SitelistCurrentSearchTextChanged;


            if (ControlRoomDetailList != null)
            {
                ControlRoomDetailList.OnSelectedItemChangedAction -= OnSlectedControlRoomDetailsChanged;
                ControlRoomDetailList.OnRefreshComplete -= ControlRoomDetailListRefreshComplete;
                ControlRoomDetailList.Cleanup();
                ControlRoomDetailList = null;
            }

            if (CurrentFilter != null)
            {
                CurrentFilter.ClearIsDirty();
                CurrentFilter.Cleanup();
                CurrentFilter = null;
            }

            if (StatusList != null)
            {
                StatusList.Clear();
                StatusList = null;
            }

            if (TransportTypeList != null)
            {
                TransportTypeList.Clear();
                TransportTypeList = null;
            }

            if (ReplicationFilterViewList != null)
            {
                ReplicationFilterViewList.Clear();
                ReplicationFilterViewList = null;
            }

            if (TechnicalOfficeLookupControl != null)
            {
                // The office lookup gets CleanupItems before Cleanup; the site lookup below gets
                // only Cleanup.
                TechnicalOfficeLookupControl.CleanupItems();
                TechnicalOfficeLookupControl.Cleanup();
                TechnicalOfficeLookupControl = null;
            }

            if (_currentSitePackagesRequestViewModel != null)
            {
                _currentSitePackagesRequestViewModel.Cleanup();
                _currentSitePackagesRequestViewModel = null;
            }

            if (SiteListLookupControl != null)
            {
                SiteListLookupControl.Cleanup();
                SiteListLookupControl = null;
            }

            // With the backing fields nulled, a later property access would create new command
            // instances.
            _searchReplicationDetailCommand = null;
            _showPackageDetailsCommand = null;
            _clearCommand = null;
            _navigatePositionListCommand = null;
            _vesselDetailsCommand = null;
            _showEventLogsDetailsCommand = null;
            _showConflictsDetailsCommand = null;
            _changeVesselConfigurationDetailsCommand = null;
            _navigateToDBHealthRecordCommand = null;
            base.Cleanup();
        }
    }
}
