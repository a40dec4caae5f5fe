/*
 * Runs the vessel start screen: a side list of menu nodes, one of two detail panes (a vessel
 * listing or a single vessel), and ribbon-style menu groups whose entries are gated by security
 * keys. Selecting a side-list node calls ChangeTab, which swaps Details between the two cached
 * panes through CreateDetail and then refreshes the pane that is shown. The panes call
 * RaiseCommandChanges back when their vessel changes, so command enablement follows the selection.
 * Most commands read the current vessel id from whichever pane sits in Details and then hand off
 * to navigation or data services. Vessel preview change messages reload the vessel header into the
 * pane, and Cleanup unregisters that handler and releases the lazily built commands, menus and
 * panes.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Vessel.ViewModels.Start.VesselListing;

namespace EvraTo.Framework.Vessel.ViewModels.Start
{
    public class StartViewModel : ListDetailViewModel<VesselFilterItem>
    {
        #region Members

        /// <summary>
        /// True selects the listing pane and false the single-vessel pane; ChangeTab and
        /// CreateDetail read it to decide which pane goes into Details.
        /// </summary>
        public bool Visibility { get => _visibility; set => Set(() => Visibility, ref _visibility, value); }

        #region properties

        private DataServices.Shared.Contracts.Common.User _user { get; set; }

        /// <summary>
        /// Preview built by the latest RefreshDetails call; each refresh replaces it with a new
        /// instance.
        /// </summary>
        private VesselPreviewViewModel _vesselPreviewDetail;

        /// <summary>
        /// Listing pane, created on the first CreateDetail call and kept so that switching tabs
        /// reuses it.
        /// </summary>
        private VesselListingDetailViewModel _listDetail;

        /// <summary>
        /// Single-vessel pane, created on the first CreateDetail call and kept alongside the
        /// listing pane.
        /// </summary>
        private StartItemViewModel _vesselDetail;

        /// <summary>
        /// Null until CreateDetail runs; most command methods dereference Details directly, so they
        /// assume a pane has been chosen.
        /// </summary>
        private INavigationChild _details;

        /// <summary>
        /// The pane currently shown; the private setter raises change notification so the bound
        /// view swaps content when ChangeTab or CreateDetail assigns it.
        /// </summary>
        public INavigationChild Details
        {
            get { return _details; }
            private set
            {
                Set(() => Details, ref _details, value);
            }
        }

        /// <summary>
        /// Each menu group is built on first access and cached, so its permission checks run once
        /// per instance until Cleanup clears the field.
        /// </summary>
        private MenuItem _addActions;

        // Analytics
        private MenuItem _analyticActions;
        private MenuItem _otherActions;
        private MenuItem _engineLogBookActions;
        private MenuItem _performanceAnalysisActions;
        private MenuItem _reportsActions;

        public MenuItem AddActions => _addActions ?? (_addActions = GetAddActions());

        public MenuItem AnalyticActions => _analyticActions ?? (_analyticActions = GetAnalyticActions());

        public MenuItem OtherActions => _otherActions ?? (_otherActions = GetOtherActions());

        public MenuItem EngineLogBookActions => _engineLogBookActions ?? (_engineLogBookActions = GetEngineLogBookActions());

        public MenuItem PerformanceAnalysisActions => _performanceAnalysisActions ?? (_performanceAnalysisActions = GetPerformanceAnalysisActions());

        public MenuItem ReportsActions => _reportsActions ?? (_reportsActions = GetReportActions());

        private bool _visibility = true;
        /// <summary>
        /// Exists only while a report export is running: CreateProgess sets it and CleanupProgess
        /// clears it.
        /// </summary>
        private ProgressIndicator _progress;
        private RelayCommand _addCommand;
        private RelayCommand _engineLogBookMasterSetupCommand;
        private RelayCommand _engineComparePerformanceCommand;
        private RelayCommand _generatorComparePerformanceCommand;
        private RelayCommand _allVesselsCommand;
        private RelayCommand _vesselOverviewCommand;
        private RelayCommand _crewListviewCommand;
        private RelayCommand _manageDryDockCommand;
        private RelayCommand _navigateToDynamicReportCommand;
        private RelayCommand _vesselDetailListReportCommand;
        private RelayCommand _vesselConfigurationCommand;


        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        /// <summary>
        /// Commands are built on first access; those given a CanExecute predicate are only
        /// re-queried when RaiseCommandChanges runs.
        /// </summary>
        public RelayCommand AddCommand => _addCommand ?? (_addCommand = new RelayCommand(AddVessel));

        public RelayCommand EngineLogBookMasterSetupCommand => _engineLogBookMasterSetupCommand ?? (_engineLogBookMasterSetupCommand = new RelayCommand(ShowEngineLogBookMasterSetup, CanShowEngineLogBookMasterSetup));

        public RelayCommand EngineComparePerformanceCommand => _engineComparePerformanceCommand ?? (_engineComparePerformanceCommand = new RelayCommand(ShowEngineComparePerformance, CanShowEngineComparePerformance));

        public RelayCommand GeneratorComparePerformanceCommand => _generatorComparePerformanceCommand ?? (_generatorComparePerformanceCommand = new RelayCommand(ShowGeneratorComparePerformance, CanShowGeneratorComparePerformance));

        public RelayCommand AllVesselsCommand => _allVesselsCommand ?? (_allVesselsCommand = new RelayCommand(NavigateToAllVessels));

        public RelayCommand VesselOverviewCommand => _vesselOverviewCommand ?? (_vesselOverviewCommand = new RelayCommand(VesselOverview, CanShowVesselOverview));

        public RelayCommand CrewListViewCommand => _crewListviewCommand ?? (_crewListviewCommand = new RelayCommand(CrewListView));

        public RelayCommand ManageDryDockCommand => _manageDryDockCommand ?? (_manageDryDockCommand = new RelayCommand(ManageDryDock, CanManageDryDock));

        public RelayCommand NavigateToDynamicReportCommand => _navigateToDynamicReportCommand ?? (_navigateToDynamicReportCommand = new RelayCommand(NavigateToDynamicReport));

        public RelayCommand VesselDetailListReportCommand => _vesselDetailListReportCommand ?? (_vesselDetailListReportCommand = new RelayCommand(VesselDetailListReportExport, CanVesselDetailListReportExport));

        public RelayCommand VesselConfigurationCommand => _vesselConfigurationCommand ?? (_vesselConfigurationCommand = new RelayCommand(OpenVesselConfigurationDialog, CanOpenVesselConfigurationDialog));

        #endregion properties

        #endregion Members

        #region Setup

        /// <summary>
        /// Registers for vessel preview change messages so updates reach OnEntityUpdated while this
        /// view model lives; Cleanup removes the registration. The title depends only on
        /// IsVesselView.
        /// </summary>
        public StartViewModel() : base(string.Empty, string.Empty, new Common.Model.Icons.ResourceIcon("VesselGeometry"))
        {
            Messenger.Default.Register<EntityChangedMessage<DataServices.Shared.Contracts.Vessel.VesselPreview>>(this, OnEntityUpdated);
            if (IsVesselView)
            {
                Title = "Vessel Details";
            }
            else
            {
                Title = "Vessel Listing";
            }
        }

        /// <summary>
        /// ListDetail is set before the awaited user load, and base initialisation runs only after
        /// that load completes or is cancelled, so _user is settled before the base setup runs.
        /// </summary>
        protected override async void Initialise()
        {
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            if (IsVesselView)
            {
                ListDetail = true;
            }

            await GetCurrentUser(cancelToken);

            base.Initialise();
        }

        /// <summary>
        /// In vessel view the side list gets the vessel id held by the module service, so it can
        /// start on that vessel; in listing mode it gets null. ChangeTab is passed as the callback
        /// that drives the detail pane from side-list selection.
        /// </summary>
        protected override INavigationChildCollection CreateSideList()
        {
            string vesselId = null;
            if (IsVesselView && VMService.ModuleService.VesselDetails != null)
            {
                vesselId = VMService.ModuleService.VesselDetails.VesselId;
            }

            VesselListingSideViewModel sideList = new VesselListingSideViewModel(NavigationContext, IsVesselView, vesselId, ChangeTab, true);

            return sideList;
        }

        /// <summary>
        /// Picks one of the two panes, which are created once over this view model's context on the
        /// first call; a vessel change in either pane re-evaluates the commands.
        /// </summary>
        protected override INavigationChild CreateDetail()
        {
            // The ??= pattern keeps one instance of each pane, so a pane's state survives
            // switching away and back.
            _listDetail = _listDetail ?? new VesselListingDetailViewModel(NavigationContext, RaiseCommandChanges);
            _vesselDetail = _vesselDetail ?? new StartItemViewModel(NavigationContext, RaiseCommandChanges);
            // In listing mode Visibility picks the pane. In vessel view, !IsVesselView evaluates
            // to false, so Visibility is forced off and the vessel pane is always used.
            if (IsVesselView == false)
            {
                if (Visibility)
                {
                    Details = _listDetail;
                }
                else
                {
                    Details = _vesselDetail;
                }
            }
            else
            {
                Visibility = !IsVesselView;
                Details = _vesselDetail;
            }

            return Details;
        }

        /// <summary>
        /// Makes every command with a predicate re-query CanExecute, so buttons enable or disable
        /// after the selected vessel changes. Commands not yet built are skipped by the field null
        /// checks. The overview and dry-dock checks go through the properties instead, which build
        /// those two commands here if they don't exist yet.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_engineLogBookMasterSetupCommand != null)
            {
                _engineLogBookMasterSetupCommand.RaiseCanExecuteChanged();
            }
            if (_engineComparePerformanceCommand != null)
            {
                _engineComparePerformanceCommand.RaiseCanExecuteChanged();
            }
            if (_generatorComparePerformanceCommand != null)
            {
                _generatorComparePerformanceCommand.RaiseCanExecuteChanged();
            }
            if (VesselOverviewCommand != null)
            {
                VesselOverviewCommand.RaiseCanExecuteChanged();
            }
            if (ManageDryDockCommand != null)
            {
                ManageDryDockCommand.RaiseCanExecuteChanged();
            }
            if (_vesselDetailListReportCommand != null)
            {
                _vesselDetailListReportCommand.RaiseCanExecuteChanged();
            }
            if (_vesselConfigurationCommand != null)
            {
                _vesselConfigurationCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion Setup

        #region Support

        /// <summary>
        /// Looks up the report definition by the key of the vessels-in-management report, using a
        /// fresh token. A definition with parameters opens the parameter entry view, one without
        /// opens the report listing, and a null result does nothing.
        /// </summary>
        private async void NavigateToDynamicReport()
        {
            ReleaseCurrentCancelationToken();
            string reportName = EnumsHelper.GetKeyValue(ReportMaster.VesselsInManagementReport);
            var parameter = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(reportName, GetCurrentCancellationToken());

            if (parameter is object)
            {
                if (parameter.ReportParameters is object && parameter.ReportParameters.Any())
                {
                    VMService.ModuleNavigationService.Common.NavigateToDynamicReportParametersView(NavigationContext, parameter);
                }
                else
                {
                    VMService.ModuleNavigationService.Common.NavigateToDynamicReportListingView(NavigationContext, parameter);
                }
            }
        }

        /// <summary>
        /// Does nothing when no vessel is selected in the current pane.
        /// </summary>
        private void VesselOverview()
        {
            string vesselId = GetVesselId();
            if (!string.IsNullOrWhiteSpace(vesselId))
            {
                VMService.ModuleNavigationService.Home.NavigateVesselOverview(vesselId);
            }
        }

        #region Actions

        /// <summary>
        /// Every group builder returns a container MenuItem whose Items list holds only the entries
        /// the user is permitted; with no permission the container stays empty.
        /// </summary>
        private MenuItem GetAddActions()
        {
            MenuItem resultItem = new MenuItem();

            if (VMService.ModuleService.GetSecurityKey("Vessel", "03D392AF-083F-4A88-848B-D09C0B56D0D3").Permission)
            {
                resultItem.Items.Add(new MenuItem("Vessel", "Vessel", "PlusGeometry", AddCommand) { DisplaySize = DisplaySize.Large });
            }

            return resultItem;
        }

        private MenuItem GetAnalyticActions()
        {
            MenuItem resultItem = new MenuItem();

            // This entry is gated by report security looked up by report file name rather than by
            // a security key.
            if (VMService.ModuleService.GetReportSecurityByFileName("Analytics_And_Dashboard_Vessels_In_Management_Report"))
            {
                resultItem.Items.Add(new MenuItem("Vessels In Management", "Vessels In Management", "ReportDefinitionStandardGeometry", NavigateToDynamicReportCommand) { DisplaySize = DisplaySize.Large });
            }
            return resultItem;
        }

        /// <summary>
        /// The two entries are checked independently, so either, both or neither can appear. The
        /// overview key is checked again in CanShowVesselOverview, so the button also needs a
        /// selected vessel to be enabled.
        /// </summary>
        private MenuItem GetOtherActions()
        {
            MenuItem resultItem = new MenuItem();

            if (VMService.ModuleService.GetSecurityKey("Vessel", "44EFEB00-D410-492C-8E1D-D1E1BC578DE2").Permission)
            {
                resultItem.Items.Add(new MenuItem("Vessel Overview", "Vessel Overview", "VesselGeometry", VesselOverviewCommand) { DisplaySize = DisplaySize.Large });
            }
            if (VMService.ModuleService.GetSecurityKey("Vessel", "BF873E57-7384-41BF-A7E9-19BFDB3AD4F4").Permission)
            {
                resultItem.Items.Add(new MenuItem("Vessel Configuration", "Vessel Configuration", "ConfigurationGeometry", VesselConfigurationCommand) { DisplaySize = DisplaySize.Large });
            }
            return resultItem;
        }

        private MenuItem GetEngineLogBookActions()
        {
            MenuItem resultItem = new MenuItem();
            if (VMService.ModuleService.GetSecurityKey("Vessel", "4467b464-74ee-46d5-80ae-ebcf4cb0059b").Permission)
            {
                resultItem.Items.Add(new MenuItem("Setup Engine Logbook", "Setup Engine Logbook", "EngineLogBookSetup", EngineLogBookMasterSetupCommand) { DisplaySize = DisplaySize.Large });
            }
            return resultItem;
        }

        /// <summary>
        /// Both entries are gated by the same key, so they appear or are hidden together.
        /// </summary>
        private MenuItem GetPerformanceAnalysisActions()
        {
            MenuItem resultItem = new MenuItem();

            if (VMService.ModuleService.GetSecurityKey("Vessel", "f9cc9696-485a-4549-b55a-43bc769195b0").Permission)
            {
                resultItem.Items.Add(new MenuItem("Engine", "Engine", "ComparePerformanceGeometry", EngineComparePerformanceCommand) { DisplaySize = DisplaySize.Large });
            }
            if (VMService.ModuleService.GetSecurityKey("Vessel", "f9cc9696-485a-4549-b55a-43bc769195b0").Permission)
            {
                resultItem.Items.Add(new MenuItem("Generator", "Generator", "ComparePerformanceGeometry", GeneratorComparePerformanceCommand) { DisplaySize = DisplaySize.Large });
            }
            return resultItem;
        }

        private MenuItem GetReportActions()
        {
            MenuItem resultItem = new MenuItem();
            if (VMService.ModuleService.GetSecurityKey("Vessel", "4DB6DE14-CB74-4AB1-932C-B244E7556A11").Permission)
            {
                resultItem.Items.Add(new MenuItem("Vessel Detail List Report", "Vessel Detail List Report", "ManifestGeometry", VesselDetailListReportCommand) { DisplaySize = DisplaySize.Large });
            }
            return resultItem;
        }

        #endregion Actions

        /// <summary>
        /// Needs both the permission and a non-blank vessel id; for example, a listing with no
        /// selected row gives a null id from GetVesselId, so the command is disabled.
        /// </summary>
        private bool CanShowVesselOverview()
        {
            string vesselId = GetVesselId();
            return VMService.ModuleService.GetSecurityKey("Vessel", "44EFEB00-D410-492C-8E1D-D1E1BC578DE2").Permission && !string.IsNullOrWhiteSpace(vesselId);
        }

        /// <summary>
        /// True when the listing pane has a selected vessel with a non-blank id, or when the vessel
        /// pane's Parameter is a VesselPreviewViewModel whose Entity has a non-blank Id; the engine
        /// logbook and dry-dock predicates use the same test.
        /// </summary>
        private bool CanVesselDetailListReportExport()
        {
            return (Details is VesselListingDetailViewModel vesselListingDetailViewModel && vesselListingDetailViewModel.VesselListing != null &&
                vesselListingDetailViewModel.VesselListing.SelectedVessel != null &&
                !string.IsNullOrWhiteSpace(vesselListingDetailViewModel.VesselListing.SelectedVessel.VesselId)) ||
                (Details is StartItemViewModel startItem && startItem.Parameter is VesselPreviewViewModel vesselPreview && vesselPreview.Entity != null && !string.IsNullOrWhiteSpace(vesselPreview.Entity.Id));
        }

        private void AddVessel()
        {
            VMService.ModuleNavigationService.Vessel.VesselNavigateAddVessel(NavigationContext);
        }

        /// <summary>
        /// Called by the side list on each node selection. In listing mode, a node of type Vessel
        /// selects the vessel pane and any other node selects the listing pane. A new pane is
        /// created and initialised only when Details is not already the target. For example, if the
        /// listing is shown and a vessel node is picked, Visibility becomes false, Details differs
        /// from _vesselDetail, and the vessel pane is swapped in and initialised.
        /// </summary>
        private void ChangeTab(FilterItemTree<DataServices.Shared.Contracts.Common.UserMenuItem> menuItem)
        {
            #region Changing the Details Page
            if (IsVesselView == false)
            {
                // A null menuItem counts as a non-vessel node, so the listing pane is shown.
                if (menuItem != null && menuItem.Entity.UserMenuItemType == UserMenuItemType.Vessel)
                {
                    Visibility = false;
                }
                else
                {
                    Visibility = true;
                }

                if ((Visibility && !Equals(Details, _listDetail)) ||
                (!Visibility && !Equals(Details, _vesselDetail)))
                {
                    Details = CreateDetail();
                    Details.Initialise();
                }
            }
            #endregion

            #region Setting Details Data Context

            // The exact type match routes only a VesselListingDetailViewModel here. The listing
            // pane is given a fresh filter item built from the side list's current filter
            // selection and menu type, not the menuItem argument, while any other pane receives
            // the menuItem itself. Commands are re-evaluated after either refresh.
            if (Details.GetType() == typeof(VesselListingDetailViewModel) && SideList is VesselListingSideViewModel sideList && sideList.VesselFilter != null)
            {
                VesselFilterItem filterItem = new VesselFilterItem(NavigationContext, sideList.VesselFilter.SelectedItem,
                                    sideList.VesselFilter.SelectedItem != null ? sideList.VesselFilter.SelectedItem.Entity : null, true);
                filterItem.ParentMenuItemType = sideList.GetMenuType();
                Details.Refresh(filterItem);
                RaiseCommandChanges();
            }
            else
            {
                Details.Refresh(menuItem);
                RaiseCommandChanges();
            }

            #endregion
        }

        /// <summary>
        /// Picks the vessel to reload after a preview change message. In the listing pane, the side
        /// list's lookup selection is preferred, with the filter selection's Identifier as the
        /// fallback, and the message's own entity id is not used. In the vessel pane, the message
        /// entity's Id is used. A blank id skips the reload.
        /// </summary>
        private void OnEntityUpdated(EntityChangedMessage<DataServices.Shared.Contracts.Vessel.VesselPreview> selectedParameter)
        {
            if (selectedParameter != null && selectedParameter.Entity is object)
            {
                string vesselId = null;
                if (Details.GetType() == typeof(VesselListingDetailViewModel))
                {
                    if (SideList is VesselListingSideViewModel sideList)
                    {
                        if (sideList.VesselLookup != null && sideList.VesselLookup.SelectedItem != null && sideList.VesselLookup.SelectedItem.Entity != null)
                        {
                            vesselId = sideList.VesselLookup.SelectedItem.Entity.VesselId;
                        }
                        else if (sideList.VesselFilter != null && sideList.VesselFilter.SelectedItem != null)
                        {
                            vesselId = sideList.VesselFilter.SelectedItem.Entity.Identifier;
                        }
                    }
                }
                else
                {
                    vesselId = selectedParameter.Entity.Id;
                }

                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    // The refresh task is started without being awaited, so this handler returns
                    // before the header load finishes.
                    var r = RefreshDetails(vesselId);
                }
            }
        }
        /// <summary>
        /// Replaces the current cancellation token with a new one before fetching the header. If
        /// the fetch is cancelled, vesselHeader stays null and the pane is refreshed with an empty
        /// preview built from the context alone.
        /// </summary>
        private async Task RefreshDetails(string vesselId)
        {
            EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview vesselHeader = null;
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    vesselHeader = await VMService.DataService.SSMarineAPI.GetVesselHeaderDetail(vesselId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                // Ignore
            }

            if (vesselHeader != null)
            {
                _vesselPreviewDetail = new VesselPreviewViewModel(vesselHeader, NavigationContext);
            }
            else
            {
                _vesselPreviewDetail = new VesselPreviewViewModel(NavigationContext);
            }

            Details.Refresh(_vesselPreviewDetail);
        }

        #endregion Support

        #region Commands

        /// <summary>
        /// Reads the vessel id through direct casts, relying on CanShowEngineLogBookMasterSetup
        /// having confirmed the pane's selection chain is non-null and the id non-blank.
        /// </summary>
        private async void ShowEngineLogBookMasterSetup()
        {
            string vesselId = null;
            if (Details.GetType() == typeof(VesselListingDetailViewModel))
            {
                vesselId = ((VesselListingDetailViewModel)Details).VesselListing.SelectedVessel.VesselId;
            }
            else if (Details.GetType() == typeof(StartItemViewModel))
            {
                vesselId = ((VesselPreviewViewModel)((StartItemViewModel)Details).Parameter).Entity.Id;
            }

            string mainEngineTypeId = null;
            try
            {
                ReleaseCurrentCancelationToken();
                // A cancelled lookup leaves mainEngineTypeId null, which falls through to the
                // propulsion type dialog below.
                mainEngineTypeId = await VMService.DataService.VesselServiceCoreAPI.GetVesselMEPropulsionType(vesselId, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
            }

            // With a known propulsion type, the logbook setup opens directly. Without one, the
            // user is sent to the dialog that chooses a propulsion type for this vessel.
            if (!string.IsNullOrWhiteSpace(mainEngineTypeId))
            {
                // Dictionary that holds the Navigation Parameters of the Engine Logbook
                Dictionary<string, object> navigationParameter = new Dictionary<string, object>
                {
                    { "VesId", vesselId },
                    { "PropulsionType", (EngineType)Enum.Parse(typeof(EngineType), EnumsHelper.GetEnumItemFromKeyValue(typeof(EngineType), mainEngineTypeId)) }
                };
                // The stored key is first mapped to an EngineType member name by EnumsHelper and
                // then parsed into the enum, so a key with no matching member would make
                // Enum.Parse throw.
                VMService.ModuleNavigationService.EngineLogBook.NavigateSetupEngineLogBook(NavigationContext, navigationParameter);
            }
            else
            {
                VMService.ModuleNavigationService.EngineLogBook.NavigatePropulsionTypeDialog(NavigationContext, vesselId);
            }
        }

        /// <summary>
        /// Same test as the report export predicate: a selected listing vessel with a non-blank id,
        /// or a vessel pane preview with a non-blank Entity.Id.
        /// </summary>
        private bool CanShowEngineLogBookMasterSetup()
        {
            return (Details is VesselListingDetailViewModel vesselListingDetailViewModel && vesselListingDetailViewModel.VesselListing != null &&
                vesselListingDetailViewModel.VesselListing.SelectedVessel != null &&
                !string.IsNullOrWhiteSpace(vesselListingDetailViewModel.VesselListing.SelectedVessel.VesselId)) ||
                (Details is StartItemViewModel startItem && startItem.Parameter is VesselPreviewViewModel vesselPreview && vesselPreview.Entity != null && !string.IsNullOrWhiteSpace(vesselPreview.Entity.Id));
        }

        /// <summary>
        /// Both branches resolve the id through GetVesselId and navigate the same way; a pane of
        /// any other type does nothing.
        /// </summary>
        private void ShowEngineComparePerformance()
        {
            if (Details.GetType() == typeof(VesselListingDetailViewModel))
            {
                string selectedVesselId = GetVesselId();
                if (selectedVesselId is object)
                {
                    VMService.ModuleNavigationService.Vessel.VesselNavigationComparePerformance(selectedVesselId);
                }
            }
            else if (Details.GetType() == typeof(StartItemViewModel))
            {
                string vesselId = GetVesselId();
                if (vesselId is object)
                {
                    VMService.ModuleNavigationService.Vessel.VesselNavigationComparePerformance(vesselId);
                }
            }
        }

        /// <summary>
        /// Enabled exactly when GetVesselId yields a non-blank id, which ties enablement to the
        /// same lookup the command uses.
        /// </summary>
        private bool CanShowEngineComparePerformance()
        {
            return !string.IsNullOrWhiteSpace(GetVesselId());
        }

        private void ShowGeneratorComparePerformance()
        {
        }

        private bool CanShowGeneratorComparePerformance()
        {
            return true;
        }

        private void NavigateToAllVessels()
        {
            VMService.ModuleNavigationService.Vessel.NavigateVessels(NavigationContext);
        }

        private void CrewListView()
        {
            VMService.ModuleNavigationService.Vessel.NavigateToCrewListTabView();
        }

        /// <summary>
        /// Uses the same direct casts as the logbook setup, so it depends on CanManageDryDock
        /// having passed; for any other pane type a null id is passed on.
        /// </summary>
        private void ManageDryDock()
        {
            string vesselId = null;
            if (Details.GetType() == typeof(VesselListingDetailViewModel))
            {
                vesselId = ((VesselListingDetailViewModel)Details).VesselListing.SelectedVessel.VesselId;
            }
            else if (Details.GetType() == typeof(StartItemViewModel))
            {
                vesselId = ((VesselPreviewViewModel)((StartItemViewModel)Details).Parameter).Entity.Id;
            }

            VMService.ModuleNavigationService.Vessel.NavigateToManageDryDockView(NavigationContext, vesselId);
        }

        private bool CanManageDryDock()
        {
            return (Details is VesselListingDetailViewModel vesselListingDetailViewModel && vesselListingDetailViewModel.VesselListing != null &&
                vesselListingDetailViewModel.VesselListing.SelectedVessel != null &&
                !string.IsNullOrWhiteSpace(vesselListingDetailViewModel.VesselListing.SelectedVessel.VesselId)) ||
                (Details is StartItemViewModel startItem && startItem.Parameter is VesselPreviewViewModel vesselPreview && vesselPreview.Entity != null && !string.IsNullOrWhiteSpace(vesselPreview.Entity.Id));
        }

        /// <summary>
        /// Runs the export and awaits it, so failures inside the async method are caught here and
        /// reported to the user.
        /// </summary>
        private async void VesselDetailListReportExport()
        {
            try
            {
                await VesselDetailListReportExportAsync();
            }
            catch (Exception)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Report could not be generated.");
            }
        }

        /// <summary>
        /// The busy counter is incremented here and decremented in finally, so it stays balanced on
        /// success, cancellation or failure; exceptions other than cancellation propagate to
        /// Initialise.
        /// </summary>
        private async Task GetCurrentUser(CancellationToken cancelToken)
        {
            AddIsBusy();
            try
            {
                _user = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Builds the parameters for the vessel detail list report from the shown pane. The listing
        /// pane supplies the side list's menu type and filter identifier and leaves vesselId null.
        /// The vessel pane supplies its vessel id with menu type "V". Cancellation is swallowed
        /// silently, and other exceptions reach VesselDetailListReportExport.
        /// </summary>
        private async Task VesselDetailListReportExportAsync()
        {
            string vesselId = null;
            string menuType = null;
            string menuTypeIdentifier = null;

            if (Details.GetType() == typeof(VesselListingDetailViewModel))
            {
                if (SideList is VesselListingSideViewModel sideList && sideList.VesselFilter != null)
                {
                    menuType = sideList.GetMenuType();
                    menuTypeIdentifier = sideList.VesselFilter.SelectedItem?.Entity.Identifier;
                }
            }
            else if (Details.GetType() == typeof(StartItemViewModel))
            {
                vesselId = ((VesselPreviewViewModel)((StartItemViewModel)Details).Parameter).Entity.Id;
                menuType = "V";
            }

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                EvraTo.Contracts.DtoClasses.ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.
                                                               GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.VesselDetailListReport), token);
                if (reportRequest is object)
                {
                    // The export is forced to PDF whatever format the stored definition carries.
                    reportRequest.ReportFormat = ReportExportTypes.PDF;

                    // Matching uses Contains, so order matters: "@MenuTypeIdentifier" must be
                    // tested before "@MenuType", because a parameter named "@MenuTypeIdentifier"
                    // also contains "@MenuType". With the order swapped, it would receive
                    // menuType. Parameters matching none of the names keep their stored values.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@VesselId"))
                        {
                            reportParameter.ValueToSet = new List<object> { vesselId };
                        }
                        else if (reportParameter.ParameterName.Contains("@MenuTypeIdentifier"))
                        {
                            reportParameter.ValueToSet = new List<object> { menuTypeIdentifier };
                        }
                        else if (reportParameter.ParameterName.Contains("@MenuType"))
                        {
                            reportParameter.ValueToSet = new List<object> { menuType };
                        }
                        else if (reportParameter.ParameterName.Contains("@UserId"))
                        {
                            // Relies on _user having been loaded in Initialise; a null user throws
                            // here, and the wrapper shows its warning.
                            reportParameter.ValueToSet = new List<object> { _user.UserId };
                        }
                        else if (reportParameter.ParameterName.Contains("@VesselName"))
                        {
                            // The vessel name, IMO number, status, client, group client and
                            // technical office parameters are each set to a single-null list
                            // rather than left at their stored values.
                            reportParameter.ValueToSet = new List<object> { null };
                        }
                        else if (reportParameter.ParameterName.Contains("@ImoNumber"))
                        {
                            reportParameter.ValueToSet = new List<object> { null };
                        }
                        else if (reportParameter.ParameterName.Contains("@VesselStatusIds"))
                        {
                            reportParameter.ValueToSet = new List<object> { null };
                        }
                        else if (reportParameter.ParameterName.Contains("@ClientId"))
                        {
                            reportParameter.ValueToSet = new List<object> { null };
                        }
                        else if (reportParameter.ParameterName.Contains("@EffectiveGroupClientId"))
                        {
                            reportParameter.ValueToSet = new List<object> { null };
                        }
                        else if (reportParameter.ParameterName.Contains("@TechnicalOfficeId"))
                        {
                            reportParameter.ValueToSet = new List<object> { null };
                        }
                    }

                    // The progress indicator is created just before the export. Both its
                    // completion event and the finally block call CleanupProgess, and that method
                    // does nothing on repeat calls.
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Report generated Successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found.");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        /// <summary>
        /// Reuses an existing indicator, so the completion handler is subscribed at most once.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// Clears the indicator as soon as the export reports completion, before the finally block
        /// runs.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Same pattern as CanShowVesselOverview: permission under its own key plus a non-blank
        /// vessel id from the current pane.
        /// </summary>
        private bool CanOpenVesselConfigurationDialog()
        {
            string vesselId = GetVesselId();
            return VMService.ModuleService.GetSecurityKey("Vessel", "BF873E57-7384-41BF-A7E9-19BFDB3AD4F4").Permission && !string.IsNullOrWhiteSpace(vesselId);
        }

        /// <summary>
        /// The id is wrapped in a VesselListParameter, which the configuration dialog navigation
        /// takes as its argument.
        /// </summary>
        private void OpenVesselConfigurationDialog()
        {
            VesselListParameter vesselListParameter = new VesselListParameter();
            vesselListParameter.VesselId = GetVesselId();
            VMService.ModuleNavigationService.Vessel.NavigateToVesselConfigurationDialogView(NavigationContext, vesselListParameter);
        }

        /// <summary>
        /// Returns null when Details is null, when nothing is selected, or when the pane is of
        /// another exact type. In the vessel pane it reads VesselHeaderDetail, whereas the casts in
        /// the other commands read the pane's Parameter entity.
        /// </summary>
        private string GetVesselId()
        {
            string vesselId = null;
            if (Details != null)
            {
                if (Details.GetType() == typeof(VesselListingDetailViewModel))
                {
                    var vesselListing = ((VesselListingDetailViewModel)Details).VesselListing;
                    if (vesselListing != null && vesselListing.SelectedVessel != null)
                    {
                        vesselId = vesselListing.SelectedVessel.VesselId;
                    }
                }
                else if (Details.GetType() == typeof(StartItemViewModel))
                {
                    var vesselDetails = ((StartItemViewModel)Details).VesselHeaderDetail;
                    if (vesselDetails != null)
                    {
                        vesselId = vesselDetails.VesselId;
                    }
                }
            }
            return vesselId;
        }

        /// <summary>
        /// Unsubscribes before dropping the reference, so the indicator holds no handler pointing
        /// back at this view model; when Progress is already null it does nothing.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        /// <summary>
        /// Unregisters the message handler first, so no entity update reaches a torn-down instance.
        /// Command fields are nulled, so a later property read would build fresh commands. Panes
        /// and menu groups that are cleaned are released before base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<EntityChangedMessage<DataServices.Shared.Contracts.Vessel.VesselPreview>>(this, OnEntityUpdated);
            _vesselOverviewCommand = null;
            _engineLogBookMasterSetupCommand = null;
            _crewListviewCommand = null;
            _addCommand = null;
            _generatorComparePerformanceCommand = null;
            _engineComparePerformanceCommand = null;
            _allVesselsCommand = null;
            _analyticActions = null;

            _listDetail?.Cleanup();
            _vesselDetail?.Cleanup();
            if (_addActions != null)
            {
                _addActions.Cleanup();
                _addActions = null;
            }
            if (_otherActions != null)
            {
                _otherActions.Cleanup();
                _otherActions = null;
            }
            if (_engineLogBookActions != null)
            {
                _engineLogBookActions.Cleanup();
                _engineLogBookActions = null;
            }
            if (_vesselDetailListReportCommand != null)
            {
                _vesselDetailListReportCommand = null;
            }
            _navigateToDynamicReportCommand = null;
            _manageDryDockCommand = null;
            _vesselConfigurationCommand = null;

            CleanupProgess();

            base.Cleanup();
        }

        #endregion
    }
}
