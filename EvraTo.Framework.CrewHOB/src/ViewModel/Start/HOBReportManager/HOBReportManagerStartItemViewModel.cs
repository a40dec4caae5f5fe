/*
 * Drives the detail pane of the HOB report manager by switching it between three child view
 * models, HOBReportManagerStartItemHOBViewModel, HOBReportManagerStartItemHOBGroupViewModel and
 * HOBReportManagerStartItemHOBGroupVesselViewModel. The switch follows the menu type of the
 * selected tree item. Refresh creates each child on first use, keeps it in a field, assigns it to
 * Detail and then refreshes it with the same tree item. Navigation parameters arrive through Param
 * and become report-status and cell filters, which are applied to the HOB child either at once or
 * when it is later created. The HOB and HOBGroup children get a callback that opens a clicked
 * vessel row in the vessel child.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.CrewHOB;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.CrewHOB.ViewModel.Data;
using static EvraTo.Framework.CrewHOB.ViewModel.Data.Enumerations;
using EvraTo.Framework.CrewHOB.ViewModel.EntityWrapper;

namespace EvraTo.Framework.CrewHOB.ViewModel.Start.HOBReportManager
{
    public class HOBReportManagerStartItemViewModel : DetailViewModel
    {
        /// <summary>
        /// Cache used by Refresh for the HOBGroups case; it is a different instance from the one
        /// the constructor puts in Detail.
        /// </summary>
        private DetailViewModel _hOBReportManagerStartItemHOBViewModel;

        private DetailViewModel _hOBReportManagerStartItemHOBGroupViewModel;

        private DetailViewModel _hOBReportManagerStartItemHOBGroupVesselViewModel;

        private UserVesselHierarchyItem _selectedTreeItem;

        private string _hobReportStatus;

        /// <summary>
        /// Last extracted filter values, kept so that a HOB child created later in Refresh still
        /// receives them.
        /// </summary>
        private string _cmpCellId;

        private Dictionary<string, object> _param;

        public Dictionary<string, object> Param
        {
            get
            {
                return _param;
            }
            set
            {
                Set(() => Param, ref _param, value);
                // The parser runs on every assignment and reads the dictionary directly, so
                // callers must pass a non-null dictionary.
                ExtractNavigationParameters(value);
            }
        }

        private DetailViewModel _detail;

        public DetailViewModel Detail
        {
            get { return _detail; }
            set
            {
                Set(() => Detail, ref _detail, value);
            }
        }

        /// <summary>
        /// Detail starts as a HOB child so the pane has content before any tree item is selected.
        /// </summary>
        public HOBReportManagerStartItemViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
            Detail = new HOBReportManagerStartItemHOBViewModel(navigationContext, NavigateVesselReportDetailsView);
        }

        private void ExtractNavigationParameters(Dictionary<string, object> parameters)
        {
            // A missing key or a non-string value gives null, which clears an earlier filter; for
            // example {"HOBReportStatus": 5} sets _hobReportStatus to null.
            _hobReportStatus = (parameters.ContainsKey("HOBReportStatus") &&
            parameters["HOBReportStatus"] is string) ? parameters["HOBReportStatus"] as string : null;

            _cmpCellId = (parameters.ContainsKey("CMPCellId") &&
                parameters["CMPCellId"] is string) ? parameters["CMPCellId"] as string : null;

            // Filters only go to the group view; when another view is shown they are kept in
            // fields, and in the cached group view, and applied when the group view is next shown.
            if (Detail != null && Detail is HOBReportManagerStartItemHOBViewModel)
            {
                var hobVM = Detail as HOBReportManagerStartItemHOBViewModel;
                hobVM.SetAdvanceSearchFilters(_hobReportStatus,_cmpCellId);
                hobVM.Search();
            }
            else if (_hOBReportManagerStartItemHOBViewModel is HOBReportManagerStartItemHOBViewModel cachedHobVM)
            {
                cachedHobVM.SetAdvanceSearchFilters(_hobReportStatus, _cmpCellId);
            }
        }

        /// <summary>
        /// Re-queries whichever child is shown. The vessel child is only reloaded when its
        /// GroupReportVesselDetailsList exists, and any crew detail rows are cleaned up and set to
        /// null after the reload.
        /// </summary>
        public void RefreshGrid()
        {
            if (Detail != null && Detail is HOBReportManagerStartItemHOBViewModel)
            {
                var hobVM = Detail as HOBReportManagerStartItemHOBViewModel;
                hobVM.Search();
            }
            else if (Detail != null && Detail is HOBReportManagerStartItemHOBGroupViewModel)
            {
                var hobCellVM = Detail as HOBReportManagerStartItemHOBGroupViewModel;
                hobCellVM.Search();
            }
            else if (Detail != null && Detail is HOBReportManagerStartItemHOBGroupVesselViewModel)
            {
                var hobVesselVM = Detail as HOBReportManagerStartItemHOBGroupVesselViewModel;
                if (hobVesselVM.GroupReportVesselDetailsList != null)
                {
                    hobVesselVM.GetRequestForHOBCollection();
                    hobVesselVM.GroupReportVesselDetailsList.Refresh();

                    if (hobVesselVM.HOBCrewDetailsList != null && hobVesselVM.HOBCrewDetailsList.Any())
                    {
                        hobVesselVM.HOBCrewDetailsList.ForEach(x => x.Cleanup());
                        hobVesselVM.HOBCrewDetailsList = null;
                    }
                }
            }
        }

        /// <summary>
        /// Only a selected item with a non-null Entity changes Detail; otherwise Detail is left
        /// alone, and base.Refresh runs in every case.
        /// </summary>
        public override void Refresh(object parameter)
        {
            _selectedTreeItem = parameter as UserVesselHierarchyItem;
            if (_selectedTreeItem != null && _selectedTreeItem.IsSelected)
            {
                var value = _selectedTreeItem.Entity;
                if (value != null)
                {
                    // UserMenuItemType is a stored id that is mapped back to
                    // HOBGroupUserMenuItemType; a value outside the three handled cases clears
                    // Detail.
                    var menuType = EnumsHelper.GetEnumById<HOBGroupUserMenuItemType>(value.UserMenuItemType);

                    switch (menuType)
                    {
                        case HOBGroupUserMenuItemType.HOBGroups:
                            if (_hOBReportManagerStartItemHOBViewModel == null)
                            {
                                var hobVM = new HOBReportManagerStartItemHOBViewModel(NavigationContext, NavigateVesselReportDetailsView);
                                // Filters are set only at creation; later changes reach this
                                // cached instance through ExtractNavigationParameters.
                                hobVM.SetAdvanceSearchFilters(_hobReportStatus, _cmpCellId);
                                _hOBReportManagerStartItemHOBViewModel = hobVM;
                            }
                            Detail = _hOBReportManagerStartItemHOBViewModel;

                            break;

                        case HOBGroupUserMenuItemType.HOBCell:

                            if (_hOBReportManagerStartItemHOBGroupViewModel == null)
                            {
                                _hOBReportManagerStartItemHOBGroupViewModel = new HOBReportManagerStartItemHOBGroupViewModel(NavigationContext, NavigateVesselReportDetailsView);
                            }
                            Detail = _hOBReportManagerStartItemHOBGroupViewModel;

                            break;

                        case HOBGroupUserMenuItemType.HOBVessel:

                            if (_hOBReportManagerStartItemHOBGroupVesselViewModel == null)
                            {
                                _hOBReportManagerStartItemHOBGroupVesselViewModel = new HOBReportManagerStartItemHOBGroupVesselViewModel(NavigationContext);
                            }

                            Detail = _hOBReportManagerStartItemHOBGroupVesselViewModel;

                            break;

                        default:
                            this.Detail = null;
                            break;
                    }

                    if (Detail != null)
                    {
                        // The child receives the same tree item, so it can read the selected
                        // entity's identifiers itself.
                        this.Detail.Refresh(parameter);
                    }

                }
            }
            base.Refresh(parameter);
        }

        /// <summary>
        /// Turns a clicked vessel row into a vessel-type menu item, using VesselId as identifier,
        /// HobGroupId as parent and HrpId. It also flags the item as coming from the summary view.
        /// The item is wrapped in a tree item that is not selected and goes only to the vessel
        /// child's Refresh. A null row does nothing.
        /// </summary>
        private void NavigateVesselReportDetailsView(HobReportsVesselDetailsResponse vesselDetail)
        {
            if (vesselDetail != null)
            {
                var hobGrpUserMenuItem = new HOBGroupUserMenuItem
                {
                    Identifier = vesselDetail.VesselId,
                    ParentIdentifier = vesselDetail.HobGroupId,
                    HrpId = vesselDetail.HrpId,
                    UserMenuItemType = EnumsHelper.GetKeyValue(HOBGroupUserMenuItemType.HOBVessel),
                    IsNavigateFromVesselReportSummaryView = true,
                    DisplayText = vesselDetail.VesselName
                };

                //Initialize Detail Vessel
                if (_hOBReportManagerStartItemHOBGroupVesselViewModel == null)
                {
                    _hOBReportManagerStartItemHOBGroupVesselViewModel = new HOBReportManagerStartItemHOBGroupVesselViewModel(NavigationContext);
                }
                // Unlike the Refresh path, Initialise runs on every navigation here, before the
                // child is shown and refreshed.
                _hOBReportManagerStartItemHOBGroupVesselViewModel.Initialise();

                Detail = _hOBReportManagerStartItemHOBGroupVesselViewModel;

                var userVesselHierarchyItem = new UserVesselHierarchyItem(NavigationContext, null, hobGrpUserMenuItem);

                this.Detail.Refresh(userVesselHierarchyItem);
            }
        }

        /// <summary>
        /// Only the child currently in Detail gets Cleanup called; cached children that are not
        /// shown are just dereferenced.
        /// </summary>
        public override void Cleanup()
        {
            if (Detail != null)
            {
                this.Detail.Cleanup();
                this.Detail = null;
            }

            if (_hOBReportManagerStartItemHOBViewModel != null)
            {
                _hOBReportManagerStartItemHOBViewModel = null;
            }

            if (_hOBReportManagerStartItemHOBGroupViewModel != null)
            {
                _hOBReportManagerStartItemHOBGroupViewModel = null;
            }

            if (_hOBReportManagerStartItemHOBGroupVesselViewModel != null)
            {
                _hOBReportManagerStartItemHOBGroupVesselViewModel = null;
            }

            if (_selectedTreeItem != null)
            {
                _selectedTreeItem = null;
            }

            base.Cleanup();
        }
    }
}
