/*
 * Builds and drives the start list's filters: the PSC detention multi-select, the inspection type
 * tree, and the "due in" day selection. The detention menu's own callback turns its checkbox state
 * into _detentionStatusList and _showDetainedVessels. When detained vessels are shown, it switches
 * off the VIR toggle and the COC filter and narrows the type tree to PSCJoint; otherwise it
 * reselects every type and refreshes. The two async loaders fetch options from the core API under
 * the busy counter, then apply start parameters or defaults to the selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Module.ViewModelBase.Inspections;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using InspectionType = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.InspectionType;

namespace EvraTo.Framework.Inspection.ViewModel.Start
{
    /// <remarks>
    /// This contains the Code for the Filters
    /// </remarks>
    public sealed partial class StartItemsViewModel : SideListViewModel<VesselInspectionItemViewModel>
    {
        /// <summary>
        /// Rebuilds the detention filter from _detentionStatusFilterList and returns it, or null
        /// when that list is null or empty.
        /// </summary>
        private MenuItemMultiSelection CreateDetentionStatusFilter()
        {
            // The old menu is cleaned up and dropped first, so a rebuild never leaves a previous
            // instance with live callbacks on the field.
            if (_detentionStatusFilter != null)
            {
                _detentionStatusFilter.Cleanup();
                _detentionStatusFilter = null;
            }

            if (_detentionStatusFilterList != null && _detentionStatusFilterList.Any())
            {
                _detentionStatusFilter = new MenuItemMultiSelection("PSC Detention", item =>
                {
                    // A missing "All" item gives a null list and hides detained vessels. A checked
                    // "All" gives a null list, meaning no restriction by status, but still sets
                    // _showDetainedVessels. An unchecked "All" gives the checked IalIds. Example:
                    // statuses A and B with only A checked gives [A.IalId] and shows detained
                    // vessels.
                    var mAll = _detentionStatusFilter.MultiSelectItems.FirstOrDefault(x => x.Label.Equals("All"));
                    _detentionStatusList = mAll != null && !mAll.IsChecked
                        ? _detentionStatusFilter.Items.Where(x => x.IsChecked).Select(y => ((MenuItemCheckbox<InspectionMaintainerAttributeDetail>)y).Entity.IalId).ToList()
                        : null;
                    _showDetainedVessels = mAll != null && mAll.IsChecked || _detentionStatusList != null && _detentionStatusList.Any();
                    if (_showDetainedVessels)
                    {
                        // The detention view excludes the VIR-only and COC filters, so both are
                        // cleared before the type tree is narrowed to PSCJoint.
                        if (_showVirTogg.IsChecked)
                        {
                            _showVirTogg.IsChecked = false;
                            _showVirOnly = false;
                        }

                        if (_cocFilter != null && _cocFilter.Items.Any(x => x.IsChecked))
                        {
                            UnCheckCOCFilter();
                        }

                        SetSelectedInspectionTypeFilter(InspectionType.PSCJoint, false);
                        SetInspectionTypeIdList();
                    }
                    else
                    {
                        SetSelectedInspectionTypeFilter(InspectionType.PSCJoint, true);
                        SetInspectionTypeIdList();
                        Refresh();
                    }
                }, CreateAllDetentionStatus())
                {
                    DisplaySize = DisplaySize.MultiSelectionDropdown,
                    Icon = "DueGeometry"
                };
                // Each status checkbox keeps the "All" item in step. Checking the last unchecked
                // status checks the first multi-select item, which is the "All" box passed in
                // above. Unchecking any status clears the multi-select items.
                foreach (var dentention in _detentionStatusFilterList)
                {
                    _detentionStatusFilter.Items.Add(new MenuItemCheckbox<InspectionMaintainerAttributeDetail>( dentention.AttributeName, null, (item, boolValue) =>
                    {
                        if (_detentionStatusFilter != null)
                        {
                            if (boolValue)
                            {
                                if (!_detentionStatusFilter.Items.Any(x => !x.IsChecked))
                                {
                                    var mAll = _detentionStatusFilter.MultiSelectItems.FirstOrDefault();
                                    mAll?.Check();
                                }
                            }
                            else
                            {
                                _detentionStatusFilter.UnSelectMulti();
                            }
                        }
                    })
                    {
                        Entity = dentention,
                        IsChecked = false
                    });
                }

            }

            // Start parameters asking for detained vessels preselect every status together with
            // "All", which leaves the list null so no status restriction applies.
            if (_startParameters != null && _detentionStatusFilter != null && _startParameters.IsShowDetained)
            {

                if (_detentionStatusFilter.MultiSelectItems.Any(x => x.Label.Equals("All")))
                {
                    _detentionStatusFilter.Items.ForEach(x => x.IsChecked = true);
                    _detentionStatusFilter.MultiSelectItems.FirstOrDefault(x => x.Label.Equals("All"))?.Check();
                    _detentionStatusList = null;
                }
            }
            
            // IsZeroItemsSelected is true only when items exist and none is checked, and
            // multi-select items exist and none of them is checked either.
            if (_detentionStatusFilter != null)
                _detentionStatusFilter.IsZeroItemsSelected = _detentionStatusFilter.Items.Any() && !_detentionStatusFilter.Items.Any(x => x.IsChecked) && _detentionStatusFilter.MultiSelectItems.Any() &&
                                                     !_detentionStatusFilter.MultiSelectItems.Any(x => x.IsChecked);

            return _detentionStatusFilter;
        }

        private MenuItemCheckbox CreateAllDetentionStatus()
        {
            var mAll = CreateTypeMultiCheckBoxItemDetentionStatusFilter("All", _detentionStatusFilterList);
            return mAll;
        }
        
        
        /// <summary>
        /// Creates a multi-select checkbox whose Entity is the given status list. Its callback
        /// reads _detentionStatusFilter when it runs, not when it is created, so the filter field
        /// must be set by then.
        /// </summary>
        private MenuItemCheckbox CreateTypeMultiCheckBoxItemDetentionStatusFilter(string name, List<EvraTo.Contracts.Custom.Maintainer.InspectionMaintainerAttributeDetail> detentionStatusList)
        {
            var mAll = new MenuItemCheckbox<List<EvraTo.Contracts.Custom.Maintainer.InspectionMaintainerAttributeDetail>>(name, null, (menuItem, isChecked) =>
            {
                var allTypes = _detentionStatusFilter.Items.OfType<MenuItemCheckbox<InspectionMaintainerAttributeDetail>>().ToList();
                
                var otherTypes = _detentionStatusFilter.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList();

                // For the "All" box this Entity is the whole _detentionStatusFilterList. The item
                // checkboxes hold entities taken from that same list, so Contains below matches
                // every one of them.
                var selectedTypes = ((MenuItemCheckbox<List<InspectionMaintainerAttributeDetail>>) menuItem).Entity;
                
                // Checking makes this box the only checked multi-select item and syncs each status
                // to membership in its list. Unchecking clears every status.
                if (isChecked)
                {
                    if (otherTypes != null && otherTypes.Any())
                    {
                        foreach (var type in otherTypes)
                        {
                            type.UnCheck();
                        }
                    }

                    if (selectedTypes != null && allTypes != null && allTypes.Any())
                    {
                        foreach (var type in allTypes)
                        {
                            if (selectedTypes.Contains(type.Entity))
                            {
                                type.Check();
                            }
                            else
                            {
                                type.UnCheck();
                            }
                        }
                    }
                }
                else
                {
                    if (allTypes != null && allTypes.Any())
                    {
                        foreach (var type in allTypes)
                        {
                            type.UnCheck();
                        }
                    }
                }
                
            })
            {
                Entity = detentionStatusList
            };


            return mAll;
        }
        
        /// <summary>
        /// Resets the detention state. The menu is only touched when at least one status is
        /// checked, and the "All" item must exist at that point.
        /// </summary>
        private void UnCheckDetentionStatusFilter()
        {
            _detentionStatusList = null;
            _showDetainedVessels = false;

            if (_detentionStatusFilter != null && _detentionStatusFilter.Items.Any(x => x.IsChecked))
            {
                _detentionStatusFilter.Items.ForEach(x => x.IsChecked = false);
                _detentionStatusFilter.MultiSelectItems.FirstOrDefault(x => x.Label.Equals("All")).IsChecked = false;

                _detentionStatusFilter.IsZeroItemsSelected = _detentionStatusFilter.Items.Any() && !_detentionStatusFilter.Items.Any(x => x.IsChecked) && _detentionStatusFilter.MultiSelectItems.Any() &&
                                                     !_detentionStatusFilter.MultiSelectItems.Any(x => x.IsChecked);

            }

        }
       

        /// <summary>
        /// Works on a three-level type tree. Passing true just selects all. Passing false unchecks
        /// the first two levels and leaves checked only the third-level nodes whose Identifier
        /// equals the key value of inspectionType. Nothing happens when the tree has no items.
        /// </summary>
        private void SetSelectedInspectionTypeFilter(InspectionType inspectionType, bool checkAll)
        {
            if (HeaderTypeInspectionTypeTree != null && HeaderTypeInspectionTypeTree.FilterItemsSource != null &&
                HeaderTypeInspectionTypeTree.FilterItemsSource.Any())
            {
                if (checkAll)
                {
                    HeaderTypeInspectionTypeTree.IsAllSelected = true;
                }
                else
                {
                    HeaderTypeInspectionTypeTree.IsAllSelected = false;
                    foreach (var typeOne in HeaderTypeInspectionTypeTree.FilterItemsSource)
                    {
                        typeOne.IsChecked = false;
                        if (typeOne.ChildItems != null && typeOne.ChildItems.Any())
                        {
                            foreach (var typeTwo in typeOne.ChildItems)
                            {
                                typeTwo.IsChecked = false;
                                if (typeTwo.ChildItems != null && typeTwo.ChildItems.Any())
                                {
                                    typeTwo.ChildItems.ToList().ForEach(x =>
                                    {
                                        x.IsChecked = string.Equals(x.Identifier, inspectionType.GetKeyValue());
                                    });
                                }
                            }
                        }
                    }
                }
                
            }
        }
        
        /// <summary>
        /// Loads the due-in options and picks the active one into _selectedDueCount and
        /// DueInDaysLabel.
        /// </summary>
        private async Task CreateDueInFilter(CancellationToken cancellationToken)
        {
            // The finally block keeps AddIsBusy and RemoveIsBusy paired even when the call is
            // cancelled or throws.
            AddIsBusy();

            try
            {
                // On cancellation the property keeps its previous value, and the selection below
                // then works on that earlier list.
                DueInTypeList = await VMService.DataService.VesselServiceCoreAPI.GetInspectionOverviewDueFilter(InspectionManagerOverviewFilter.ShowDue, cancellationToken);

            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            finally
            {
                RemoveIsBusy();
            }

            if (DueInTypeList != null && DueInTypeList.Any())
            {
                InspectionOverviewFilterResponse detail = null;
                // IsDue false takes the first option.
                if (_startParameters?.IsDue != null && _startParameters.IsDue == false)
                {
                    detail = DueInTypeList.FirstOrDefault();
                }
                else
                {
                    // IsDue true with InDays takes the option whose Value equals InDays, or the
                    // first one when none matches. IsDue true without InDays leaves detail null,
                    // so the current selection stays unchanged.
                    if (_startParameters?.IsDue != null && _startParameters.IsDue == true && _startParameters.InDays != null)
                    {
                        detail = DueInTypeList.Any(x => x.Value == _startParameters.InDays.Value)
                            ? DueInTypeList.Where(x => x.Value == _startParameters.InDays.Value).FirstOrDefault()
                            : DueInTypeList.FirstOrDefault();
                    }
                    else if ( _startParameters?.IsDue == null)
                        detail = DueInTypeList.Any(x => x.IsDefault)
                            ? DueInTypeList.Where(x => x.IsDefault).FirstOrDefault()
                            : (DueInTypeList.Any(x => x.Value == 30)
                                ? DueInTypeList.Where(x => x.Value == 30).FirstOrDefault()
                                : DueInTypeList.FirstOrDefault());
                }


                if (detail != null)
                {
                    _selectedDueCount = detail.Value;
                    DueInDaysLabel = detail.Description;
                }
            }
            
        }
        
        /// <summary>
        /// Applies a due option picked by the user and reloads the list. A null option changes
        /// nothing.
        /// </summary>
        private void FilterListWithDueDays(InspectionOverviewFilterResponse counter)
        {
            if (counter != null)
            {
                _selectedDueCount = counter.Value;
                DueInDaysLabel = counter.Description;
                Refresh();
            }
        }
        
        /// <summary>
        /// Fetches the inspection types available for the current vessel and rebuilds the type
        /// filter from them.
        /// </summary>
        private async Task GetInspectionTypeFilter(CancellationToken token)
        {
            AddIsBusy();
            
            try
            {
                _inspectionTypeFilterList = await VMService.DataService.VesselServiceCoreAPI.GetInspectionTypeFilterWithVesselType(new InspectionTypeDetailRequest{ Ves_Id = GetVesselId() }, token);
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            finally
            {
                RemoveIsBusy();
            }

            if (_inspectionTypeFilterList != null && _inspectionTypeFilterList.Any())
            {
                InitInspectionTypeFilter();
            }

            // CreateFilters runs whenever the tree exists, even after a cancelled or empty fetch,
            // so the filters are still rebuilt from the tree's current content.
            if (HeaderTypeInspectionTypeTree != null)
            {
                CreateFilters(HeaderTypeInspectionTypeTree);
            }
        }
    }
}
