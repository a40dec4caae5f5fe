/*
 * Shows control-of-work records in four tabs (high, medium and low risk, and awaiting approval)
 * and loads the chosen tab's records into a scrolling detail list. Refresh acts only on parameters
 * for its own view key whose filter or tab index differ from the last ones seen. It then selects
 * the tab, turns it into a risk-factor or status filter, writes the per-tab counts, creates the
 * detail list once and asks it to reload. Choosing a tab through SelectContentCommand repeats the
 * filter and reload steps but leaves the counts alone. The filter fields are set before
 * GetCowDashboardRequest reads them, so that order must be kept.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.PubSubEvents;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Dashboards.Superintendent;
using EvraTo.Framework.Common.Model.VesselDetails;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Model;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.ViewModels;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.COW.Enumerations;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Data;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Overview;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using ModuleContractsEnumsCommon = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.COW
{
   internal class MarineControlOfWorkDashboardMaxViewModel : TileViewModel
    {
        #region Fields

        /// <summary>
        /// Keeps the selection flags of every tab in step with SelectedTabItem.
        /// </summary>
        private readonly ActivitiesHelper _activitiesHelper;

        private DashboardContentParameters _parameter;
        /// <summary>
        /// Compared with each incoming TabIndex in Refresh, and also updated when the user switches
        /// tabs.
        /// </summary>
        private int? _tabIndex;
        private INavigationContext _navigationContext;

        /// <summary>
        /// Request filters: SetStatusIdsForCowDashboardDetails clears both and then fills at most
        /// one, chosen by tab type.
        /// </summary>
        private string _statusId;
        private bool _isAwaitingApproval;
        /// <summary>
        /// Vessel selection from the last accepted Refresh. GetCowDashboardRequest reads its
        /// members, so Refresh must have stored it before a tab switch triggers a load.
        /// </summary>
        private VesselDetailForSelectedMenuTypeReq _selectedMenutype;

        private GetDashboardCOWDetailsRequest _request;
        private string _riskFactorId;

        private IList<ContentTabItemViewModel> _tabItems;
        private ContentTabItemViewModel _selectedTabItem;

        private COWDashboardDetailsScrollCollectionViewModel _cowDashboaredDetailList;

        /// <summary>
        /// Starts empty rather than null, so a first Refresh with a null filter counts as a change,
        /// while one with an empty filter must differ in tab index.
        /// </summary>
        private string _selectedFilter = string.Empty;

        #endregion

        #region Constructors

        public MarineControlOfWorkDashboardMaxViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator, "MarineControlOfWorkDashboardMaxView")
        {
            // Must exist before SelectedTabItem is assigned, because that setter calls the helper.
            _activitiesHelper = new ActivitiesHelper();
            TabItems = CreateTabItems();
            // Defaults to High Risk, which matches the tab built with IsSelected in
            // CreateTabItems.
            SelectedTabItem = TabItems.FirstOrDefault(tabitem => tabitem.ContentType == ControlOfWorkType.HighRiskCOW);
        }

        #endregion

        #region Public Properties

        public IList<ContentTabItemViewModel> TabItems
        {
            get { return _tabItems; }
            set { Set(ref _tabItems, value, nameof(TabItems)); }
        }

        public ContentTabItemViewModel SelectedTabItem
        {
            get
            {
                return _selectedTabItem;
            }

            set
            {
                Set(ref _selectedTabItem, value, nameof(SelectedTabItem));
                // Runs even when Set found no change, passing the whole tab list and the new
                // selection so the flags of every tab follow.
                _activitiesHelper.UpdateCollectionSelectionStates(TabItems, _selectedTabItem);
            }
        }

        public COWDashboardDetailsScrollCollectionViewModel CowDashboaredDetailList
        {
            get => _cowDashboaredDetailList;
            set => Set(() => CowDashboaredDetailList, ref _cowDashboaredDetailList, value);
        }

        #endregion

        #region Command Handlers

        private RelayCommand<ContentTabItemViewModel> _selectContentCommand;
        public RelayCommand<ContentTabItemViewModel> SelectContentCommand
        {
            // Created lazily on first read and reused afterwards.
            get { return _selectContentCommand ?? (_selectContentCommand = new RelayCommand<ContentTabItemViewModel>(SelectContent)); }
        }

        #endregion

        #region Class Methods

        public override void Refresh(DashboardContentParameters parameter)
        {
            // Example: filter "A" with tab 0, then "A" with tab 0 again, is skipped; "A" with tab
            // 2 reloads. Parameters for other view keys and null parameters are ignored.
            if (parameter?.ViewKey == "MarineControlOfWorkDashboardMaxView" && (parameter.SelectedFilterId != _selectedFilter || parameter.TabIndex != _tabIndex))
            {
                _selectedFilter = parameter.SelectedFilterId;
                _tabIndex = parameter.TabIndex;
                _selectedMenutype = parameter.VesselDetailForSelected;
                // The tab must be chosen first, because the status and risk-factor filters are
                // taken from SelectedTabItem. A tab index outside 0 to 3, or null, keeps the
                // previous tab.
                SetSelectedTabItem(parameter);

                SetStatusIdsForCowDashboardDetails(SelectedTabItem);
                UpdateFilterCounts(parameter.COWdashboardCount);
                // Created only on the first pass, so the same list instance is reused and reloaded
                // later.
                InitialiseCowDashboardDetailList();
                GetCowDashboardList();
            }
        }

        private void GetCowDashboardList()
        {
            // Hands the list a freshly built request, then makes it reload using that request.
            CowDashboaredDetailList.GetRequest(GetCowDashboardRequest(_selectedMenutype));
            CowDashboaredDetailList.Refresh();
        }

        /// <summary>
        /// Builds the request from the vessel selection and whichever single filter is set; empty
        /// filters are not added and stay unset. The result is also kept in _request.
        /// </summary>
        private GetDashboardCOWDetailsRequest GetCowDashboardRequest(VesselDetailForSelectedMenuTypeReq selectedMenutype)
        {
            _request = new GetDashboardCOWDetailsRequest
            {
                Identifier = selectedMenutype.identifier,
                VesselId = selectedMenutype.vesselId,
                MenuType = selectedMenutype.menuType
            };

            if (!string.IsNullOrEmpty(_statusId))
            {
                _request.StatusIds = new List<string> { _statusId };
            }

            if (!string.IsNullOrEmpty(_riskFactorId))
            {
                _request.RiskFactorIds = new List<string> { _riskFactorId };
            }

            return _request;
        }

        /// <summary>
        /// Ignores a null tab, a missing current selection and a click on the tab already shown.
        /// The tab is looked up in TabItems by type, so the selection always points at the list's
        /// own instance.
        /// </summary>
        private async void SelectContent(ContentTabItemViewModel model)
        {
            if (model != null && SelectedTabItem != null && SelectedTabItem.ContentType != model.ContentType)
            {
                SelectedTabItem = TabItems.FirstOrDefault(tabItem => tabItem.ContentType == model.ContentType);
                // Kept in step with the shown tab, so a later refresh asking for another tab reloads.
                _tabIndex = TabItems.IndexOf(SelectedTabItem);

                // The model has the same content type as the new selection, so the filters match
                // the shown tab.
                SetStatusIdsForCowDashboardDetails(model);
                GetCowDashboardList();
            }
        }

        private void SetStatusIdsForCowDashboardDetails(ContentTabItemViewModel model)
        {
            // Both filters are reset first. Switching from High Risk to Awaiting approval, for
            // example, must not keep the high risk factor alongside the new status filter.
            _riskFactorId = _statusId = null;

            if (model != null)
            {

                if (model.ContentType == ControlOfWorkType.HighRiskCOW)
                {
                    // Risk tabs filter by risk-factor key, while the awaiting-approval tab filters
                    // by status key instead.
                    _riskFactorId = EnumsHelper.GetKeyValue(COWRiskFactor.High);
                    _isAwaitingApproval = false;
                }
                else if (model.ContentType == ControlOfWorkType.MediumRiskCOW)
                {
                    _riskFactorId = EnumsHelper.GetKeyValue(COWRiskFactor.Medium);
                    _isAwaitingApproval = false;
                }
                else if (model.ContentType == ControlOfWorkType.LowRiskCOW)
                {
                    _riskFactorId = EnumsHelper.GetKeyValue(COWRiskFactor.Low);
                    _isAwaitingApproval = false;
                }
                else if (model.ContentType == ControlOfWorkType.AwaitingApproval)
                {
                    _statusId = EnumsHelper.GetKeyValue(WorkPlanningStatus.AwaitingExeApproval);
                    _isAwaitingApproval = true;
                }
            }
        }

        /// <summary>
        /// The list order is relied on: UpdateFilterCounts writes by position, and the index stored
        /// by SelectContent must match the index-to-type mapping in SetSelectedTabItem.
        /// </summary>
        private List<ContentTabItemViewModel> CreateTabItems()
        {
            return new List<ContentTabItemViewModel>()
            {
                new ContentTabItemViewModel()
                {
                    ContentType = ControlOfWorkType.HighRiskCOW,
                    Text = "High Risk",
                    Tooltip = "High Risk",
                    IsSelected = true
                },

                new ContentTabItemViewModel()
                {
                    ContentType = ControlOfWorkType.MediumRiskCOW,
                    Text = "Medium Risk",
                    Tooltip = "Medium Risk"
                },

                new ContentTabItemViewModel()
                {
                    ContentType = ControlOfWorkType.LowRiskCOW,
                    Text = "Low Risk",
                    Tooltip = "Low Risk"
                },

                new ContentTabItemViewModel()
                {
                    ContentType = ControlOfWorkType.AwaitingApproval,
                    Text = "Awaiting approval",
                    Tooltip = "Awaiting approval"
                }
            };
        }

        /// <summary>
        /// Maps tab index 0 to High, 1 to Medium, 2 to Low and 3 to Awaiting approval. Any other
        /// value leaves the selection unchanged.
        /// </summary>
        private void SetSelectedTabItem(DashboardContentParameters selectedParameter)
        {
            if (selectedParameter.TabIndex == 0)
            {
                SelectedTabItem = TabItems.FirstOrDefault(x => x.ContentType == ControlOfWorkType.HighRiskCOW);
            }
            else if (selectedParameter.TabIndex == 1)
            {
                SelectedTabItem = TabItems.FirstOrDefault(x => x.ContentType == ControlOfWorkType.MediumRiskCOW);
            }
            else if (selectedParameter.TabIndex == 2)
            {
                SelectedTabItem = TabItems.FirstOrDefault(x => x.ContentType == ControlOfWorkType.LowRiskCOW);
            }
            else if (selectedParameter.TabIndex == 3)
            {
                SelectedTabItem = TabItems.FirstOrDefault(x => x.ContentType == ControlOfWorkType.AwaitingApproval);
            }
        }

        /// <summary>
        /// Writes counts by position into the four tabs. A null count source sets all four to zero,
        /// so stale numbers are not kept.
        /// </summary>
        private void UpdateFilterCounts(OverviewControlOfWorkViewModel cowDashboardCount)
        {
            if(cowDashboardCount != null)
            {
                TabItems[0].Count = cowDashboardCount.HighCount;
                TabItems[1].Count = cowDashboardCount.MediumCount;
                TabItems[2].Count = cowDashboardCount.LowCount;
                TabItems[3].Count = cowDashboardCount.AwaitingApprovalCount;
            }
            else
            {
                TabItems[0].Count = 0;
                TabItems[1].Count = 0;
                TabItems[2].Count = 0;
                TabItems[3].Count = 0;
            }
        }

        private void InitialiseCowDashboardDetailList()
        {
            // Built once with the navigation context, so later refreshes reuse and reload the same
            // list.
            if (_cowDashboaredDetailList is null)
            {
                CowDashboaredDetailList = new COWDashboardDetailsScrollCollectionViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// Releases the detail list and the tab list. _selectedTabItem is cleared through the
        /// field, so the setter's helper call never runs against the already nulled tab list.
        /// </summary>
        public override void Cleanup()
        {
            if (_cowDashboaredDetailList is not null)
            {
                CowDashboaredDetailList.Clear();
                // Set through the property so the view is told that the list is gone.
                CowDashboaredDetailList = null;
            }

            if(_tabItems != null)
            {
                _tabItems.Clear();
                _tabItems = null;
            }

            if(_selectedTabItem != null)
            {
                _selectedTabItem = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
