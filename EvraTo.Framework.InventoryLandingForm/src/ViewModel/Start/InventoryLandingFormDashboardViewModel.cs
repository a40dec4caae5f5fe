/*
 * Drives a landing-form dashboard that lists vessels and opens one detail grid for a chosen vessel
 * row. RefreshAsync creates the side filter panel once and subscribes RefreshDetails to its
 * ApplyFilterAction. Later refreshes call RefreshDetails directly. RefreshDetails syncs
 * SelectedVessel with the panel's selected item, may load the vessel header, then rebuilds
 * LandingFormDetailList and adds sentinel scores. Each row's action calls back into
 * GetSummaryData, which uses _previousVesId as toggle state: it either fills DashboardRowDetails
 * or clears the selection. The async loaders share a busy counter and one current cancellation
 * token, and each loader replaces that token before it calls its service.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.LandingBasket;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Contracts.Sentinel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.PMSInventory;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Model.Sentinel;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.LandingBasket;
using EvraTo.Framework.Common.Module.ViewModel.PMSInventory;
using EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Data;
using EvraTo.Framework.Resource.InventoryLandingForm;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start
{
    /// <summary>
    /// The base class gets a title, a view title and an icon resource from the constructor. It also
    /// supplies IsVesselView, VMService, NavigationContext, the busy counter and the cancellation
    /// token helpers used below.
    /// </summary>
    public class InventoryLandingFormDashboardViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Vessel id of the row whose detail grid is open; null means no grid is open.
        /// GetSummaryData uses it to tell a new request from a second click on the same arrow. The
        /// SelectedVesselRow setter and SetSelectedDefectDetails use it to keep the grid's
        /// selection on that row.
        /// </summary>
        private string _previousVesId = null;
        /// <summary>
        /// Last filter passed to RefreshDetails, kept so RefreshDashboardCommand can repeat the
        /// same refresh.
        /// </summary>
        private LandingFormNavigationParameter _filter;
        /// <summary>
        /// Vessel id read from the last row action. It goes into the request of whichever detail
        /// collection is built next.
        /// </summary>
        private string _vesselId = null;
        /// <summary>
        /// GetSummaryData writes this field directly, so that assignment raises no change
        /// notification, unlike the property setter.
        /// </summary>
        private UserMenuItem _selectedVessel;
        private string _selectedMenuItemText;
        private DashboardSideViewModel _dashboardSideView;
        private SpecialisedObservableCollection<LandingFormOverviewResponseViewModel> _landingFormDetailList;
        private LandingFormOverviewResponseViewModel _selectedVesselRow;
        /// <summary>
        /// Typed as object because it holds a LandingFormEntityCollection, a
        /// LandingBasketItemEditableCollection or an ExpectedItemsBackEntityCollection, depending
        /// on the row action last chosen.
        /// </summary>
        private object _dashboardRowDetails;
        private bool _showLandingPortColumn;
        /// <summary>
        /// Header text for the landing form count column, set to the port-assigned or
        /// port-unassigned caption in SetLandingFormDetails.
        /// </summary>
        private string _landingFormCountHeader;

        private RelayCommand _refreshDashboardCommand;

        #endregion

        #region Constructor
        /// <summary>
        /// At run time this only passes the captions and icon to the base. The sample rows below
        /// are built only when IsInDesignMode is true.
        /// </summary>
        public InventoryLandingFormDashboardViewModel()
            : base(
                  "Landing Form",
                  "Landing Form View",
                  new ResourceIcon(nameof(EvraToGeometryResources.LandingFormGeometry)))
        {
            // Sample distances used only inside the design-time bad weather entry below.
            int DistanceLog = 250;
            int DistanceOnPassage = 50;

            // Design-time only: fills the list with two sample rows so a designer can render the
            // grid without services.
            if (IsInDesignMode)
            {
                // A design context stands in for NavigationContext, because no navigation exists
                // in the designer.
                var salesContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();

                var details = new SpecialisedObservableCollection<LandingFormOverviewResponseViewModel>(salesContext);

                // First sample row, a sea passage, with a from and to port, travelled distance and
                // one bad weather entry marked as a break in passage.
                details.Add(new LandingFormOverviewResponseViewModel(new LandingFormOverviewResponse()
                {
                    PLA_ID = "SP",
                    POS_ID = "POS00001",
                    LastestEventDate = DateTime.Now,
                    VesselName = "ALICE",
                    VesselDescription = "Chemical Tanker (IMO III)",
                    VesselBuiltDate = DateTime.Now.AddYears(-5),
                    IsNextPositionAvailable = true,
                    CharterCompany = "3397",
                    CharterVesselCode = "MTAMI",
                    CharterType = "VC",
                    CharterNumber = "100",
                    CharterVoyage = 100,
                    TotalDistance = 1000,
                    DistanceTravelled = 500,
                    FromDate = DateTime.Now,
                    ToDate = DateTime.Now.AddDays(3),
                    FromCntCode = "SGP",
                    FromPortName = "Andorra la Vella",
                    ToCntCode = "GBR",
                    ToPortName = "Escaldes-Engordany",
                    WeatherDetail = new List<VoyageActivityBadWeatherDetail>()
                    {
                        new VoyageActivityBadWeatherDetail()
                        {
                            DistanceLog = DistanceLog,
                            DistanceOnPassage = DistanceOnPassage,
                            IsBreakInPassage = true,

                        }
                    },
                    IsDelay = true

                }, salesContext));

                // Second sample row, a port stay, with berth and port event dates and a next port
                // instead of a weather list.
                details.Add(new LandingFormOverviewResponseViewModel(new LandingFormOverviewResponse()
                {
                    PLA_ID = "PL",
                    POS_ID = "POS00002",
                    LastestEventDate = DateTime.Now,
                    VesselName = "AMI",
                    VesselDescription = "Chemical Tanker (IMO III)",
                    VesselBuiltDate = DateTime.Now.AddYears(-6),
                    ActivityName = "BUNKER PORT",
                    CharterCompany = "3397",
                    CharterVesselCode = "MTAMI",
                    CharterType = "VC",
                    CharterNumber = "100",
                    CharterVoyage = 100,
                    ToDate = DateTime.Now.AddDays(3),
                    NextCntCode = "GBR",
                    NextPortName = "Escaldes-Engordany",
                    FromDate = DateTime.Now,
                    FaopDate = DateTime.Now.AddMonths(-3),
                    BerthDate = DateTime.Now.AddMonths(-3),
                    UnBerthDate = DateTime.Now.AddMonths(-3),
                    EospDate = DateTime.Now.AddMonths(-3),
                    FromCntCode = "SGP",
                    FromPortName = "Ras Zubbaya (Ras Dubayyah)",
                    IsDelay = true,
                    IsPortBadWeather = true

                }, NavigationContext));

                // Assigned before the loop so the loop reads the rows through the public property.
                LandingFormDetailList = details;

                // For each sample row that exposes BadWeatherDetails, attach a break-and-weather
                // summary and one delay. Only the row whose PLA_ID is "SP" gets a list of breaks;
                // the other gets null.
                foreach (var voyage in LandingFormDetailList)
                {
                    if (voyage.BadWeatherDetails != null)
                    {
                        voyage.BadWeatherDetails.ForEach(obj =>
                        {
                            // The swell length descriptions are display text for the designer
                            // only.
                            obj.BreaksAndBadWeatherDetail = new BreaksAndBadWeatherDetailViewModel(new BreaksAndBadWeatherDetail()
                            {
                                CharterSeaPassageSwellLengthDescription = "Short          0-100",
                                MaxSeaPassageSwellLengthDescription = "Average   100-200",
                                ListOfBreaks = voyage.PLA_ID == "SP" ? new List<VoyageActivityDelay>
                                {
                                    new VoyageActivityDelay()
                                    {
                                        DateFrom = DateTime.Now,
                                        DateTo = DateTime.Now.AddHours(20),
                                        ActivityDescription = "CHANGE DESTINATION"
                                    }
                                } : null
                            }, salesContext);

                            // Each weather entry gets its own one-item delay list spanning 20
                            // hours from now.
                            obj.Delays = new List<VoyageActivityDelayViewModel>() { new VoyageActivityDelayViewModel(new VoyageActivityDelay()
                            {
                                DateFrom = DateTime.Now,
                                DateTo = DateTime.Now.AddHours(20),
                                ActivityDescription = "Shore reason/Cargo op's Delay Commenced/Resumed"
                            }, salesContext) };
                        });
                    }
                }
            }
        }

        #endregion

        #region Accessors

        #region Public

        /// <summary>
        /// Vessel or menu item that scopes the listing; GetLandingFormDashboardListing sends it as
        /// the request Item. Set raises PropertyChanged only when the value differs.
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                Set(() => SelectedVessel, ref _selectedVessel, value);
            }
        }

        /// <summary>
        /// The display text of the selected menu item
        /// </summary>
        public string SelectedMenuItemText
        {
            // Read-only. RefreshLandingFormDashboardDetails updates the field and raises the
            // notification itself.
            get { return _selectedMenuItemText; }
        }

        /// <summary>
        /// Exposes the DashboardSideViewModel
        /// </summary>
        public DashboardSideViewModel DashboardSideView
        {
            get { return _dashboardSideView; }
            // Created once in RefreshAsync; Cleanup calls its Cleanup and nulls it.
            set { Set(() => DashboardSideView, ref _dashboardSideView, value); }
        }


        /// <summary>
        /// Collection of Landing Form details
        /// </summary>
        public SpecialisedObservableCollection<LandingFormOverviewResponseViewModel> LandingFormDetailList
        {
            get
            {
                return _landingFormDetailList;
            }
            set
            {
                // Replaced with a new collection instance on each successful load, so row-level
                // state such as IsSelected starts fresh.
                Set(() => LandingFormDetailList, ref _landingFormDetailList, value);
            }
        }


        /// <summary>
        /// Grid selection, constrained so it only follows the row whose detail grid is open.
        /// </summary>
        public LandingFormOverviewResponseViewModel SelectedVesselRow
        {
            get
            {
                return _selectedVesselRow;
            }
            set
            {
                // The checks below run only when Set reports a change. A null value always passes
                // through unchanged.
                if (Set(() => SelectedVesselRow, ref _selectedVesselRow, value))
                {
                    // Redirect case: details for vessel A are open and the user clicks row B. B is
                    // unmarked, the selection snaps back to A's row and the view is told of the
                    // substitution. If A is no longer in the list, B stays selected.
                    if (LandingFormDetailList != null && LandingFormDetailList.Any())
                        if (!string.IsNullOrEmpty(_previousVesId) && _selectedVesselRow != null)
                        {
                            var vessel = LandingFormDetailList.FirstOrDefault(detail => detail.VesselId == _previousVesId);
                            if (vessel != null)
                            {
                                // The backing field is written directly so this correction does
                                // not run the setter logic again.
                                _selectedVesselRow.IsSelected = false;
                                _selectedVesselRow = vessel;
                                _selectedVesselRow.IsSelected = true;
                                RaisePropertyChanged(() => SelectedVesselRow);
                            }
                        }
                        else if (string.IsNullOrEmpty(_previousVesId) && _selectedVesselRow != null)
                        {
                            // No detail grid is open, so a click on a row is undone: the row is
                            // unmarked and the selection is set back to null.
                            _selectedVesselRow.IsSelected = false;
                            _selectedVesselRow = null;
                            RaisePropertyChanged(() => SelectedVesselRow);
                        }
                }
            }
        }

        /// <summary>
        /// Contains the collection that will be displayed depending on the dashboard type selected
        /// </summary>
        public object DashboardRowDetails
        {
            // The view picks a template by the runtime type of this object.
            get { return _dashboardRowDetails; }
            set
            {
                Set(() => DashboardRowDetails, ref _dashboardRowDetails, value);
            }
        }

        /// <summary>
        /// True for the port-assigned grid and false for the port-unassigned grid, so the landing
        /// port column shows only where a port exists.
        /// </summary>
        public bool ShowLandingPortColumn
        {
            get { return _showLandingPortColumn; }
            set
            {
                Set(() => ShowLandingPortColumn, ref _showLandingPortColumn, value);
            }
        }

        /// <summary>
        /// Set together with ShowLandingPortColumn in SetLandingFormDetails.
        /// </summary>
        public string LandingFormCountHeader
        {
            get { return _landingFormCountHeader; }
            set
            {
                Set(() => LandingFormCountHeader, ref _landingFormCountHeader, value);
            }
        }





        public RelayCommand RefreshDashboardCommand
        {
            get
            {
                // Created lazily on first access. Cleanup nulls the field, so a later access
                // creates a new command.
                return _refreshDashboardCommand ?? (_refreshDashboardCommand = new RelayCommand(RefreshDashboard));
            }
        }

        #endregion

        #endregion

        #region Functions

        #region Public

        /// <summary>
        /// In vessel view, the vessel comes from the module's VesselDetails, and its header is
        /// loaded before the panel work. On the first call, no listing load starts here: the
        /// listing is fetched only when the side panel raises ApplyFilterAction. Later calls
        /// refresh straight away with a null filter.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (IsVesselView)
            {
                if (VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    // Placeholder holding only the id; GetVesselHeaderDetail replaces it with a
                    // new item once the header call returns.
                    SelectedVessel = new UserMenuItem { Identifier = VMService.ModuleService.VesselDetails.VesselId, UserMenuItemType = UserMenuItemType.Vessel };

                    await GetVesselHeaderDetail(VMService.ModuleService.VesselDetails.VesselId);
                }
            }

            if (DashboardSideView == null)
            {
                DashboardSideView = new DashboardSideViewModel(null, NavigationContext, ID);
                
                // Subscribed before Initialise, so a filter applied during initialisation already
                // reaches RefreshDetails.
                DashboardSideView.ApplyFilterAction += RefreshDetails;

                DashboardSideView.Initialise();

            }
            else
            {
                // Passing null also overwrites _filter, so RefreshDashboardCommand later repeats
                // this null-filter refresh.
                RefreshDetails(null);
            }
        }
        #endregion

        #region Private

        #region Data Retrieval

        /// <summary>
        /// Invokes the method to refresh the details
        /// </summary>
        /// <param name="filter">the filter to use when refreshing the details</param>
        private void RefreshDetails(LandingFormNavigationParameter filter)
        {
            // Store Filter Value for later Refresh
            _filter = filter;

            // Get vessel data
            Task getDetails = RefreshLandingFormDashboardDetails(filter);
        }

        /// <summary>
        /// Refreshes the details
        /// </summary>
        /// <param name="filter">the filter to use when refreshing the details</param>
        private async Task RefreshLandingFormDashboardDetails(LandingFormNavigationParameter filter)
        {
            // With a side panel present, SelectedVessel and the panel's SelectedMenuItem are
            // aligned first, because the listing request is built from both. The listing is
            // fetched even when the panel is null.
            if (DashboardSideView != null)
            {
                // Closes the vessel picker so the panel collapses while data reloads.
                DashboardSideView.IsVesselsOpen = false;
                if (IsVesselView)
                {
                    // In vessel view the module's vessel drives the panel, not the other way
                    // round.
                    DashboardSideView.SelectedMenuItem = SelectedVessel;
                }
                else
                {
                    // Default scope when nothing has been picked yet: responsibilities grouped by
                    // vessel type rating, with no Identifier.
                    if (DashboardSideView.SelectedMenuItem == null)
                    {
                        DashboardSideView.SelectedMenuItem = new UserMenuItem
                        {
                            DisplayText = "Responsibilities",
                            UserMenuItemType = UserMenuItemType.ResponsibilitiesByVesselTypeRating,
                        };
                    }

                    // Outside vessel view the panel's pick becomes SelectedVessel and thus the
                    // request Item.
                    SelectedVessel = DashboardSideView.SelectedMenuItem;

                    // The header is loaded only when the pick is a single vessel; fleet or group
                    // picks skip it.
                    if (SelectedVessel != null && SelectedVessel.UserMenuItemType == UserMenuItemType.Vessel)
                    {
                        await GetVesselHeaderDetail(SelectedVessel.Identifier);
                    }
                }

                if (SelectedVessel != null)
                {
                    // The field is written directly because SelectedMenuItemText has no setter.
                    _selectedMenuItemText = SelectedVessel.DisplayText;
                    RaisePropertyChanged(() => SelectedMenuItemText);
                }
            }

            // Awaited last so the request sees the SelectedVessel and panel state settled above.
            await GetLandingFormDashboardListing();
        }

        /// <summary>
        /// Get vessel detail based on the vessel Id
        /// </summary>
        /// <param name="vesselId">vesselId to gte details for</param>
        /// <returns></returns>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // RemoveIsBusy runs in finally, so the busy count stays balanced after success,
            // cancellation or an error.
            AddIsBusy();

            // Each loader releases the shared current token and creates its own, so a newer load
            // takes over the token slot.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            VesselPreview vesselDetail = null;


            try
            {
                // Only cancellation is caught, which leaves vesselDetail null. Other exceptions
                // propagate after finally runs.
                vesselDetail = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(vesselId, cancelToken);
            }
            catch (OperationCanceledException)
            {
                //Operation is cancelled
            }
            finally
            {
                RemoveIsBusy();
            }

            // On success the display name comes from the header. Identifier comes from the
            // module's VesselDetails rather than the vesselId argument, and is null when
            // VesselDetails is null.
            if (vesselDetail != null)
            {
                SelectedVessel = new UserMenuItem
                {
                    UserMenuItemType = UserMenuItemType.Vessel,
                    DisplayText = vesselDetail.Name,
                    Identifier = VMService.ModuleService.VesselDetails != null ? VMService.ModuleService.VesselDetails.VesselId : null,
                };
            }
            else
            {
                // After a cancel or a null result, the item keeps the vessel type and id but has
                // no DisplayText.
                SelectedVessel = new UserMenuItem
                {
                    UserMenuItemType = UserMenuItemType.Vessel,
                    Identifier = VMService.ModuleService.VesselDetails != null ? VMService.ModuleService.VesselDetails.VesselId : null,
                };
            }
        }

        /// <summary>
        /// Gets the landing form dashboard listing
        /// </summary>
        private async Task GetLandingFormDashboardListing()
        {
            // Same busy and token pattern as GetVesselHeaderDetail.
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();

            List<LandingFormOverviewResponse> response = null;

            // Scope comes from the side panel: the menu type string, the fleet id for non-vessel
            // picks, and the vessel id for vessel picks or vessel view. Ratings are fixed to
            // general cargo, tanker and support vessel.
            LandingFormOverviewRequest request = new LandingFormOverviewRequest()
            {
                Item = SelectedVessel,
                MenuType = GetVesselMenuType(),
                FleetId = GetFleetId(),
                VesselId = GetVesselId(),
                VesselRatings = new List<string>()
                {
                    VesselRating.GeneralCargo.GetKeyValue(),
                    VesselRating.Tanker.GetKeyValue(),
                    VesselRating.SupportVessel.GetKeyValue(),
                }
            };

            try
            {
                // On cancellation response stays null and the current list is kept.
                response = await VMService.DataService.SSMarinePMSInventoryAPI.GetLandingFormDashboardDetail(request, cancellationToken);
            }
            catch (OperationCanceledException)
            {
                //Operation is cancelled
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null or empty response leaves the previous LandingFormDetailList in place rather
            // than clearing it.
            if (response != null && response.Any())
            {
                // Each row's ActionCommandMethod is wired to GetSummaryData, which is how row
                // arrow clicks reach this view model.
                LandingFormDetailList =
                        new SpecialisedObservableCollection<LandingFormOverviewResponseViewModel>(
                                NavigationContext,
                                response.Select(x => new LandingFormOverviewResponseViewModel(x, NavigationContext)
                                {
                                    ActionCommandMethod = GetSummaryData
                                })
                        );

                // Sentinel scores are requested for exactly the vessel ids now listed.
                await GetVesselSentinelValue(LandingFormDetailList.Select(x => x.VesselId).ToList());
            }

            // Runs whether or not rows arrived, so command states are re-evaluated after every
            // load attempt.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Toggle logic, traced: no details open and the with-port arrow on V1 clicked gives "V1"
        /// != null, so the grid opens, _previousVesId becomes V1 and that arrow's ArrowFlag becomes
        /// true. The same arrow clicked again has the same vessel and ArrowFlag true, so the else
        /// branch closes it. The basket arrow on V1 then has ArrowFlag false, since
        /// HandleVisibility cleared it, so it opens.
        /// </summary>
        private void GetSummaryData(LandingPageDetails landingPageDetail)
        {
            _vesselId = landingPageDetail.ParametersData["VesselId"].ToString();

            if (landingPageDetail != null)
            {
                // Written to the backing field, so no change notification is raised for
                // SelectedVessel here.
                _selectedVessel = new UserMenuItem
                {
                    DisplayText = Convert.ToString(landingPageDetail.ParametersData["VesselName"]),
                    Identifier = Convert.ToString(landingPageDetail.ParametersData["VesselId"]),
                    UserMenuItemType = UserMenuItemType.Vessel,
                };
            }

            // Opens when the vessel differs from the open one or when this arrow is not the active
            // one.
            if (_vesselId != _previousVesId || (!landingPageDetail.ArrowFlag))
            {
                _previousVesId = _vesselId;

                if (landingPageDetail != null && landingPageDetail.Type != null)
                {
                    // Dispatch by detail type. An unrecognised type still records _previousVesId
                    // but fills no grid.
                    if (landingPageDetail.Type.Equals(LandingFormDashboard.LandingFormWithPort) ||
                                   landingPageDetail.Type.Equals(LandingFormDashboard.LandingFormWithOutPort))
                        SetLandingFormDetails(landingPageDetail);


                    else if (landingPageDetail.Type.Equals(LandingFormDashboard.LandingBasket))
                        SetLandingBasketItemDetails(landingPageDetail);


                    else if (landingPageDetail.Type.Equals(LandingFormDashboard.ExpectedItemsToBeReturned))
                        SetExpectedItemsToBeReturned(landingPageDetail);
                }
            }

            //For refreshing the details view
            else
            {
                // Cleared in this order: with _previousVesId still set, a null value passes
                // through the SelectedVesselRow setter unchanged. Clearing _previousVesId and the
                // flag means the next click on this arrow opens again.
                SelectedVesselRow = null;
                _previousVesId = null;
                landingPageDetail.ArrowFlag = false;
            }
        }

        /// <summary>
        /// Fills DashboardRowDetails with the landing form grid for _vesselId, scoped to
        /// port-assigned or port-unassigned forms by the action type.
        /// </summary>
        private void SetLandingFormDetails(LandingPageDetails landingPageDetail)
        {
            // Clears every row's arrow flags first, so only the arrow set next counts as active.
            HandleVisibility(null);
            landingPageDetail.ArrowFlag = true;
            LandingFormDetailRequest templateResponse = new LandingFormDetailRequest()
            {
                VesselId = _vesselId,
            };

            if (landingPageDetail != null && landingPageDetail.Type != null)
            {
                // The column visibility, the header caption and the request flag are set together
                // for each of the two variants.
                if (landingPageDetail.Type.Equals(LandingFormDashboard.LandingFormWithPort))
                {
                    ShowLandingPortColumn = true;
                    LandingFormCountHeader = "Planned - Port Assigned";
                    templateResponse.GetLandingFormWithPort = true;
                }
                else if (landingPageDetail.Type.Equals(LandingFormDashboard.LandingFormWithOutPort))
                {
                    ShowLandingPortColumn = false;
                    LandingFormCountHeader = "Planned - Port Unassigned";
                    templateResponse.GetLandingFormWithoutPort = true;
                }
            }

            // Refresh is called before the assignment, so the view binds to a collection already
            // loading.
            LandingFormEntityCollection sq = new LandingFormEntityCollection(
                            NavigationContext,
                            templateResponse);
            sq.Refresh();

            DashboardRowDetails = sq;

            // Moves the grid selection to the row whose details are now open.
            SetSelectedDefectDetails();
        }

        /// <summary>
        /// Same steps as SetLandingFormDetails, with a landing basket request holding only the
        /// vessel id.
        /// </summary>
        private void SetLandingBasketItemDetails(LandingPageDetails landingPageDetail)
        {
            HandleVisibility(null);
            landingPageDetail.ArrowFlag = true;
            LandingBasketRequest landingBasketCommonRequest = new LandingBasketRequest()
            {
                VesselId = _vesselId
            };

            LandingBasketItemEditableCollection editableCollection = new LandingBasketItemEditableCollection(NavigationContext, landingBasketCommonRequest);
            editableCollection.Refresh();

            DashboardRowDetails = editableCollection;

            SetSelectedDefectDetails();
        }

        /// <summary>
        /// Same steps again, for items expected back on board.
        /// </summary>
        private void SetExpectedItemsToBeReturned(LandingPageDetails landingPageDetail)
        {
            HandleVisibility(null);
            landingPageDetail.ArrowFlag = true;
            // Built from the vessel id with null as the third argument.
            var expectedItemsBackEntityCollection = new ExpectedItemsBackEntityCollection(NavigationContext, _vesselId, null);
            expectedItemsBackEntityCollection.Refresh();

            DashboardRowDetails = expectedItemsBackEntityCollection;

            SetSelectedDefectDetails();
        }

        /// <summary>
        /// Marks exactly one row, the one matching _previousVesId, as selected, or none.
        /// SelectedVesselRow is set through its backing field and a raised notification, so the
        /// setter's redirect logic is bypassed.
        /// </summary>
        private void SetSelectedDefectDetails()
        {
            if (LandingFormDetailList != null && LandingFormDetailList.Any())
            {
                // ToList takes a snapshot, and every row is unmarked before the matching one is
                // marked.
                LandingFormDetailList.ToList().ForEach(x => x.IsSelected = false);
                if (!string.IsNullOrWhiteSpace(_previousVesId))
                {
                    var vessel = LandingFormDetailList.FirstOrDefault(x => x.VesselId == _previousVesId);
                    if (vessel != null)
                    {
                        vessel.IsSelected = true;
                        _selectedVesselRow = vessel;
                        RaisePropertyChanged(() => SelectedVesselRow);
                    }
                }
                else
                {
                    _selectedVesselRow = null;
                    RaisePropertyChanged(() => SelectedVesselRow);
                }
            }
        }

        /// <summary>
        /// Resets the ArrowFlag on each of the four detail entries of every row that has them. The
        /// id argument is not read.
        /// </summary>
        private void HandleVisibility(string id)
        {
            foreach (var landingForm in LandingFormDetailList.ToList())
            {
                if (landingForm.LandingFormWithPort != null)
                {
                    landingForm.LandingFormWithPort.ArrowFlag = false;
                }
                if (landingForm.LandingFormWithOutPort != null)
                {
                    landingForm.LandingFormWithOutPort.ArrowFlag = false;
                }
                if (landingForm.LandingBasket != null)
                {
                    landingForm.LandingBasket.ArrowFlag = false;
                }
                if (landingForm.ExpectedItemsToBeReturned != null)
                {
                    landingForm.ExpectedItemsToBeReturned.ArrowFlag = false;
                }
            }
        }

        /// <summary>
        /// Method to get the selected Menu type
        /// </summary>
        /// <returns></returns>
        private string GetVesselMenuType()
        {
            // The selected item type is turned into the request's menu type string by
            // SharedFunctions.
            var selectedUserMenuType = FindSelectedItemType();
            string sType = SharedFunctions.GetSelectedUserMenuType(selectedUserMenuType);
            return sType;
        }

        /// <summary>
        /// Method to find the type of the selected menu item
        /// </summary>
        /// <returns></returns>
        private UserMenuItemType FindSelectedItemType()
        {
            // Order of precedence: a Vessel or responsibilities pick returns its own type; then
            // the first selected top-level panel entry; then a top-level entry with a selected
            // child; then one with a selected grandchild. For a selected grandchild, the top-level
            // entry's type is returned. With no panel or pick, the result is
            // ReportingLocationByGroup.
            if (DashboardSideView != null && DashboardSideView.SelectedMenuItem != null)
            {
                if (DashboardSideView.SelectedMenuItem.UserMenuItemType == UserMenuItemType.Vessel || DashboardSideView.SelectedMenuItem.UserMenuItemType == UserMenuItemType.ResponsibilitiesByVesselTypeRating)
                {
                    return DashboardSideView.SelectedMenuItem.UserMenuItemType;
                }
                else if (DashboardSideView.Vessels.Any(x => x.IsSelected))
                {
                    return DashboardSideView.Vessels.Where(x => x.IsSelected).Select(x => x.Entity.UserMenuItemType).First();
                }
                else
                {
                    foreach (var item in DashboardSideView.Vessels)
                    {
                        if (item.Items.Any(x => x.IsSelected))
                        {
                            return item.Entity.UserMenuItemType;
                        }
                    }

                    foreach (var item in DashboardSideView.Vessels)
                    {

                        foreach (var subItem in item.Items)
                        {
                            if (subItem.Items.Any(x => x.IsSelected))
                            {
                                return item.Entity.UserMenuItemType;
                            }
                        }
                    }
                }
            }
            return UserMenuItemType.ReportingLocationByGroup;
        }

        /// <summary>
        /// Method to get the fleetId for filtering
        /// </summary>
        /// <returns></returns>
        private string GetFleetId()
        {
            // A non-vessel pick's Identifier serves as the fleet id; a Vessel pick or no pick
            // gives null.
            if (DashboardSideView != null && _dashboardSideView.SelectedMenuItem != null)
            {
                if (DashboardSideView.SelectedMenuItem.UserMenuItemType != UserMenuItemType.Vessel)
                    return DashboardSideView.SelectedMenuItem.Identifier;
            }
            return null;
        }
        #endregion Data

        /// <summary>
        /// Method to get the VesselId for filtering
        /// </summary>
        /// <returns></returns>
        private string GetVesselId()
        {
            // Vessel view reads the module's vessel directly. Otherwise, only a Vessel pick in the
            // panel yields an id, and any other case gives null.
            if (IsVesselView)
            {
                return VMService.ModuleService.VesselDetails.VesselId;
            }
            else
            {
                if (DashboardSideView != null)
                {
                    if (DashboardSideView.SelectedMenuItem != null && DashboardSideView.SelectedMenuItem.UserMenuItemType == UserMenuItemType.Vessel)
                    {
                        return DashboardSideView.SelectedMenuItem.Identifier;
                    }

                }
                return null;
            }

        }

        /// <summary>
        /// Refreshes the dashboard with last known parameters
        /// </summary>
        private void RefreshDashboard()
        {
            // Repeats the last refresh with the stored filter, giving RefreshDashboardCommand its
            // behaviour.
            RefreshDetails(_filter);
        }

        private async Task GetVesselSentinelValue(List<string> vesselIds)
        {
            // Returns early in vessel view, so sentinel scores are fetched only for multi-vessel
            // listings.
            if (IsVesselView)
            {
                return;
            }
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();

            List<VesselSentinelScoreResponse> vesselSentinelValues = null;

            try
            {
                // With no ids, no service call is made, but the busy count is still raised and
                // lowered.
                if (vesselIds != null && vesselIds.Any())
                {
                    vesselSentinelValues = await VMService.DataService.SSSentinelAPI.GetVesselSentinelScore(vesselIds, cancellationToken);
                }

            }
            catch (OperationCanceledException)
            {
                //Operation is cancelled
            }
            finally
            {
                RemoveIsBusy();
            }

            // Scores are matched to rows by VesselId; rows with no score returned are left
            // unchanged.
            if (vesselSentinelValues != null && vesselSentinelValues.Any() && LandingFormDetailList != null && LandingFormDetailList.Any())
            {
                foreach (var vessel in LandingFormDetailList)
                {
                    var vesselSentinelValue = vesselSentinelValues.FirstOrDefault(x => x.VesselId == vessel.VesselId);

                    if (vesselSentinelValue != null)
                    {
                        // Each matched row gets a wrapped score using this view model's
                        // NavigationContext.
                        vessel.VesselSentinelValue = new VesselSentinelScoreResponseViewModel(vesselSentinelValue, NavigationContext);
                    }
                }
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Children with their own Cleanup, such as the side panel, the row list and the selected
        /// row, get that call before being nulled. The rest are only nulled, and base.Cleanup runs
        /// last.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }

            if (_dashboardSideView != null)
            {
                _dashboardSideView.Cleanup();
                _dashboardSideView = null;
            }

            if (_landingFormDetailList != null)
            {
                _landingFormDetailList.Cleanup();
                _landingFormDetailList = null;
            }

            if (_selectedVesselRow != null)
            {
                _selectedVesselRow.Cleanup();
                _selectedVesselRow = null;
            }

            if (_dashboardRowDetails != null)
            {
                _dashboardRowDetails = null;
            }


            // Nulling the command means a later access to RefreshDashboardCommand creates a new
            // one.
            _refreshDashboardCommand = null;

            base.Cleanup();
        }
    }
}
