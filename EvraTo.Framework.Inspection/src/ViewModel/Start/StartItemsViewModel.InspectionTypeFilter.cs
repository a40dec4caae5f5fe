/*
 * Builds and applies the filters for the inspection start list. The detention-status options are
 * loaded from the maintainer service, and a three-level Type tree (header type, then type, then
 * inspection type) is built with its initial check marks taken from the start parameters. When the
 * tree's filter is applied, the selected inspection type ids are recomputed and the list is
 * refreshed. The same partial also builds the dashboard header-stats request, reading the vessel,
 * fleet and menu type from the side view's current selection.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase.Inspections;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Inspection.ViewModel.Start
{
    public sealed partial class StartItemsViewModel : SideListViewModel<VesselInspectionItemViewModel>
    {
        #region Filters
        /// <summary>
        /// Asks the maintainer service for detention status details only. A cancelled call is
        /// swallowed and leaves result null, so _detentionStatusFilterList keeps whatever it held
        /// before.
        /// </summary>
        private async Task GetInspectionMaintainerAttribute(CancellationToken token)
        {
            List<InspectionMaintainerAttributeDetail> result = null;
            try
            {
                result = await VMService.DataService.MaintainerService.GetInspectionMaintainerAttribute(new List<InspectionMaintainerAttribute> { InspectionMaintainerAttribute.DetentionStatus }, token);
            }
            catch (OperationCanceledException)
            {
            }
            if (result != null && result.Any())
            {

                // The list is replaced only when at least one returned detail carries the
                // detention status lookup code; an empty or unmatched result leaves the old list
                // in place.
                if (result.Any(r => r.LookupCode == InspectionMaintainerAttribute.DetentionStatus.GetKeyValue()))
                {
                    _detentionStatusFilterList = new List<InspectionMaintainerAttributeDetail>(result.Where(r => r.LookupCode == InspectionMaintainerAttribute.DetentionStatus.GetKeyValue()).ToList());

                }
            }
        }
        /// <summary>
        /// Rebuilds the Type tree from the cached _inspectionTypeFilterList, so that list must be
        /// loaded first.
        /// </summary>
        private void InitInspectionTypeFilter()
        {
            GroupInspectionTypeByInspectionHeader(_inspectionTypeFilterList);
        }
        /// <summary>
        /// Groups flat rows into a tree. For example, rows (H1, Inspection, id 5) and (H1, Audit,
        /// id 7) give header H1 with children Audit then Inspection, each holding one leaf labelled
        /// by InspectionType and identified by 5 or 7.
        /// </summary>
        private void GroupInspectionTypeByInspectionHeader(List<InspectionTypeDetail> inspectionTypeFilterList)
        {
            List<string> distinctInspectionTypeHeaderNameList = null;
            List<TreeViewFilterItem> headerItems = new List<TreeViewFilterItem>();

            // A null or empty input leaves headerItems empty, and the filter is still created,
            // with no items.
            if (inspectionTypeFilterList != null && inspectionTypeFilterList.Any())
            {
                // Sorting before Distinct keeps the header names in alphabetical order, because
                // LINQ's Distinct keeps first occurrences in order.
                distinctInspectionTypeHeaderNameList = inspectionTypeFilterList.OrderBy(y => y.InspectionHeaderType).Select(x => x.InspectionHeaderType).Distinct().ToList();

            }
            if (distinctInspectionTypeHeaderNameList != null && distinctInspectionTypeHeaderNameList.Any())
            {

                foreach (var inspectionTypeHeaderName in distinctInspectionTypeHeaderNameList)
                {
                    // The header and type nodes use their own names as identifiers; only the
                    // leaves use InspectionTypeId.
                    var headerId = inspectionTypeHeaderName;
                    List<string> distinctTypeHeaderNameList = null;
                    List<TreeViewFilterItem> typeItems = new List<TreeViewFilterItem>();

                    if (inspectionTypeFilterList != null && inspectionTypeFilterList.Any())
                    {
                        distinctTypeHeaderNameList = inspectionTypeFilterList.Where(x => x.InspectionHeaderType == headerId).Select(y => y.Type).Distinct().ToList();
                    }
                    if (distinctTypeHeaderNameList != null && distinctTypeHeaderNameList.Any())
                    {
                        foreach (var typeHeaderName in distinctTypeHeaderNameList.OrderBy(y => y))
                        {
                            List<TreeViewFilterItem> inspectionTypeItems = new List<TreeViewFilterItem>();
                            var typeId = typeHeaderName;
                            if (inspectionTypeFilterList.Where(x => x.InspectionHeaderType == inspectionTypeHeaderName && x.Type == typeHeaderName).Any())
                            {
                                inspectionTypeItems.AddRange(inspectionTypeFilterList.Where(x => x.InspectionHeaderType == inspectionTypeHeaderName && x.Type == typeHeaderName)
                                    .Select(y => new TreeViewFilterItem(NavigationContext, null, y.InspectionType, y.InspectionTypeId)));
                            }
                            typeItems.Add(new TreeViewFilterItem(NavigationContext, inspectionTypeItems, typeHeaderName, typeId));
                        }
                    }
                    headerItems.Add(new TreeViewFilterItem(NavigationContext, typeItems, inspectionTypeHeaderName, headerId));
                }
            }

            // The filter view model is created once and reused on later calls. Cleanup runs before
            // CreateFilter, so each call starts from an empty tree.
            if (HeaderTypeInspectionTypeTree == null)
            {
                HeaderTypeInspectionTypeTree = new PathButtonTreeDropDownFilterViewModel(NavigationContext, "Type", "FilterGeometry", false);
            }

            HeaderTypeInspectionTypeTree.Cleanup();

            HeaderTypeInspectionTypeTree.CreateFilter(headerItems);

            if (HeaderTypeInspectionTypeTree != null && HeaderTypeInspectionTypeTree.FilterItemsSource != null && HeaderTypeInspectionTypeTree.FilterItemsSource.Any())
            {
                foreach (var headerItem in HeaderTypeInspectionTypeTree.FilterItemsSource)
                {
                    // A finding location in the start parameters wins over every other setting.
                    // Only the header whose identifier matches it is checked, together with all of
                    // its leaves; all other headers and their leaves are unchecked.
                    if (!string.IsNullOrWhiteSpace(_startParameters.InspectionFindingLocation))
                    {
                        var check = _startParameters.InspectionFindingLocation == headerItem.Identifier;
                        headerItem.UpdateIsCheckedInternally(check);

                        foreach (var typeItem in headerItem.ChildItems)
                        {
                            typeItem.ChildItems.ToList().ForEach(x => x.UpdateIsCheckedInternally(check));
                            typeItem.SetParentCheckState(typeItem);
                        }
                    }
                    else
                    {
                        // With no IsInspection flag and no type list, everything starts checked.
                        // This value is recomputed from the children below before it is used.
                        var isChecked = _startParameters?.IsInspection == null && (_startParameters?.InspectionTypeList == null || !_startParameters.InspectionTypeList.Any());
                        foreach (var typeItem in headerItem.ChildItems)
                        {
                            var isChildChecked = _startParameters?.IsInspection == null && (_startParameters?.InspectionTypeList == null || !_startParameters.InspectionTypeList.Any());
                            // When IsInspection is set, only the type labelled "inspection" (true)
                            // or "audit" (false) is checked. The match ignores case, and every
                            // other type is unchecked.
                            if (_startParameters?.IsInspection != null)
                            {
                                if (_startParameters.IsInspection == true && typeItem.Label.ToLower().Equals("inspection"))
                                {
                                    isChildChecked = true;
                                }
                                else if (_startParameters.IsInspection == false && typeItem.Label.ToLower().Equals("audit"))
                                {
                                    isChildChecked = true;
                                }
                                else
                                {
                                    isChildChecked = false;
                                }
                            }


                            typeItem.ChildItems.ToList().ForEach(x => x.UpdateIsCheckedInternally(isChildChecked));
                            // An explicit type list then overrides the earlier choice leaf by
                            // leaf. With the list ["5"], only the leaf whose identifier is "5"
                            // stays checked, whatever IsInspection said.
                            if (_startParameters != null && _startParameters.InspectionTypeList != null && _startParameters.InspectionTypeList.Any())
                            {
                                typeItem.ChildItems.ToList().ForEach(x =>
                                {
                                    var isSelected = _startParameters.InspectionTypeList.Any(y => y == x.Identifier);
                                    x.UpdateIsCheckedInternally(isSelected);
                                });
                            }

                            // Called once the leaves are set, so the type node's state is derived
                            // after its children change.
                            typeItem.SetParentCheckState(typeItem);
                        }
                        // A header counts as checked only if every type under it is checked.
                        // Convert.ToBoolean turns a null state into false.
                        isChecked = headerItem.ChildItems != null && headerItem.ChildItems.All(x => Convert.ToBoolean(x.IsChecked));
                        headerItem.UpdateIsCheckedInternally(isChecked);
                        headerItem.SetParentCheckState(headerItem);

                    }
                }
            }

            // Applying the filter in the drop-down calls SetInspectionTypeIdList.
            HeaderTypeInspectionTypeTree.ApplyFilterAction += SetInspectionTypeIdList;
            // All returns true for an empty source, so a tree with no headers reports
            // IsAllSelected.
            HeaderTypeInspectionTypeTree.IsAllSelected = HeaderTypeInspectionTypeTree != null && HeaderTypeInspectionTypeTree.FilterItemsSource != null && HeaderTypeInspectionTypeTree.FilterItemsSource.All(x => Convert.ToBoolean(x.IsChecked));


            // Seeds the id list from the initial check marks, so the first refresh already uses
            // them.
            InspectionTypeIdList = HeaderTypeInspectionTypeTree.GetSelectedFilterIds();
            if (HeaderTypeInspectionTypeTree != null)
            {
                HeaderTypeInspectionTypeTree.IsZeroItemsSelected = InspectionTypeIdList != null && !InspectionTypeIdList.Any();
            }
        }

        /// <summary>
        /// Recomputes the selected inspection type ids from the tree, updates the VIR toggle
        /// filter, and then refreshes the list. Refresh still runs when the tree is null.
        /// </summary>
        public void SetInspectionTypeIdList()
        {
            if (HeaderTypeInspectionTypeTree != null)
            {
                InspectionTypeIdList = HeaderTypeInspectionTypeTree.GetSelectedFilterIds();

                var selectedItems = HeaderTypeInspectionTypeTree.GetSelectedFilterItems(false);
                var selectedItemsWithParents = HeaderTypeInspectionTypeTree.GetSelectedFilterItems(true);

                SetVirToggleFilter();
            }
            Refresh();
        }

        /// <summary>
        /// Swaps in a new collection holding the given menus and notifies the binding. A null or
        /// empty argument keeps the current collection.
        /// </summary>
        private void CreateFilters(params object[] menus)
        {
            if (menus != null && menus.Any())
            {
                _otherFilter = new SpecialisedObservableCollection<object>();
                _otherFilter.AddRange(menus);

                RaisePropertyChanged(() => OtherFilter);
            }
        }

        /// <summary>
        /// Re-evaluates command availability once a refresh has finished.
        /// </summary>
        public void RefreshComplete()
        {
            RaiseCommandChange();
        }

        /// <summary>
        /// Publishes a header-stats request over the MVVM Light messenger. Only recipients
        /// registered with the "RefreshHeaderStats" token receive it.
        /// </summary>
        private void RefreshHeaderStats()
        {
            // The dates are cut to midnight, so 14:30 on a day becomes 00:00 of that day. FromDate
            // and ToDate must have values, because .Value is read directly.
            var request = new InspectionManagerDashboardRequest
            {
                FromDate = new DateTime(FromDate.Value.Year, FromDate.Value.Month, FromDate.Value.Day),
                ToDate = new DateTime(ToDate.Value.Year, ToDate.Value.Month, ToDate.Value.Day),
                MenuType = GetVesselMenuType(),
                FleetId = GetFleetId(),
                VesselId = GetVesselId(),
                InDays = _selectedDueCount,
                InspectionTypeList =  null,
                IsFromDashboard = false,
                IsShowDetainedVessel = _showDetainedVessels,
                VesselRatings = new List<string> {VesselRating.Green.GetKeyValue(), VesselRating.Yellow.GetKeyValue(), VesselRating.Red.GetKeyValue()}
            };
            Messenger.Default.Send(request, "RefreshHeaderStats");

        }
        /// <summary>
        /// A selected vessel entry in the side view takes priority. Otherwise the vessel view falls
        /// back to the module's current vessel, and any other case returns null.
        /// </summary>
        private string GetVesselId()
        {
            if (DashboardSideView != null &&
                DashboardSideView.SelectedVesselFilter != null &&
                DashboardSideView.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Vessel)
            {
                return DashboardSideView.SelectedVesselFilter.Identifier;
            }
            if (IsVesselView)
            {
                return VMService.ModuleService.VesselDetails.VesselId;
            }
            return null;

        }

        /// <summary>
        /// Returns the identifier of any selected entry that is not a vessel. With no such
        /// selection it returns String.Empty, not null as GetVesselId does.
        /// </summary>
        private string GetFleetId()
        {
            if (DashboardSideView != null &&
                _dashboardSideView.SelectedVesselFilter != null &&
                DashboardSideView.SelectedVesselFilter.UserMenuItemType != UserMenuItemType.Vessel)
            {
                return DashboardSideView.SelectedVesselFilter.Identifier;
            }
            return String.Empty;
        }

        /// <summary>
        /// Maps the selected item type to the menu-type string the request expects.
        /// </summary>
        private string GetVesselMenuType()
        {
            var selectedItemType = FindSelectedItemType();
            var returnValue = SharedFunctions.GetSelectedUserMenuType(selectedItemType);

            return returnValue;
        }

        /// <summary>
        /// Resolves the selection in order: a selected vessel filter, then a selected top-level
        /// entry, then a selected second-level item, then a selected third-level item. A match at
        /// either lower level reports its top-level entry's type.
        /// </summary>
        private UserMenuItemType FindSelectedItemType()
        {
            UserMenuItemType returnValue;

            if (DashboardSideView != null && DashboardSideView.SelectedVesselFilter != null &&
                DashboardSideView.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Vessel)
            {
                returnValue = DashboardSideView.SelectedVesselFilter.UserMenuItemType;
            }
            else if (DashboardSideView != null && DashboardSideView.Vessels != null && (DashboardSideView.Vessels.Any(x => x.IsSelected) || DashboardSideView.Vessels.Count == 0))
            {
                if (DashboardSideView.Vessels.Count == 0)
                {
                    // With no top-level entries, the selected filter's type is used, or None when
                    // nothing is selected.
                    returnValue = DashboardSideView.SelectedVesselFilter?.UserMenuItemType ?? UserMenuItemType.None;
                }
                else
                {
                    // When several top-level entries are selected, the first one decides.
                    returnValue = DashboardSideView.Vessels.Where(x => x.IsSelected).Select(x => x.Entity.UserMenuItemType).First();
                }
            }
            else
            {

                if (DashboardSideView != null && DashboardSideView.Vessels != null)
                {
                    foreach (var selectedVessel in DashboardSideView.Vessels)
                    {
                        if (selectedVessel.Items.Any(x => x.IsSelected))
                        {
                            returnValue = selectedVessel.Entity.UserMenuItemType;
                            return returnValue;
                        }
                    }
                    foreach (var selectedVessel in DashboardSideView.Vessels)
                    {
                        foreach (var selectedVesselVessel in selectedVessel.Items)
                        {
                            if (selectedVesselVessel.Items != null && selectedVesselVessel.Items.Any(x => x.IsSelected))
                            {
                                returnValue = selectedVessel.Entity.UserMenuItemType;
                                return returnValue;
                            }
                        }
                    }
                }
                // Reached when the side view or its vessel list is null, or when nothing is
                // selected at any level.
                returnValue = UserMenuItemType.None;
            }
            return returnValue;
        }

        #endregion Filters
    }
}
