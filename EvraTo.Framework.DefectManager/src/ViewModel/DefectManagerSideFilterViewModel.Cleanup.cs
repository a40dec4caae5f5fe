/*
 * Tears down the defect side filter view model and reads the user's multi-select filter choices
 * back out as lists of ids. Cleanup first unhooks this view model's handlers from the filter and
 * vessel tree, then cleans up and releases each child view model, collection and command, and
 * calls the base cleanup last. Each GetSelected method finds the MenuItemMultiSelection in Filters
 * whose Label matches a constant and returns the ids of its checked items only when the selection
 * is partial; otherwise it returns null, which callers read as no restriction. Because they test
 * _filters first, calling them after Cleanup yields null.
 */
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using EvraTo.Framework.Common.Model.Marine.VesselOperationalIndex;
using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;

namespace EvraTo.Framework.DefectManager.ViewModel
{
    public partial class DefectManagerSideFilterViewModel : BaseFilterViewModel
    {
        /// <summary>
        /// Every member block is guarded by a null check, so fields that were never created or were
        /// already released are skipped rather than dereferenced.
        /// </summary>
        public override void Cleanup()
        {
            // Commands and the two callbacks are only dropped, not cleaned up, so later UI
            // bindings or callers no longer reach delegates that would use the released fields
            // below.
            _reportedDateListCommand = null;
            OnVoiFiltersSet = null;
            if (VesselLookup != null)
            {
                // The vessel lookup is cleaned up before its reference is dropped, so its own
                // resources are released and not just orphaned.
                VesselLookup.Cleanup();
                VesselLookup = null;
            }

            if (_filter != null)
            {
                // Unsubscribing before Cleanup and nulling removes the delegate through which the
                // filter holds a reference to this instance, so it cannot call RaiseFilterChange
                // during or after teardown.
                _filter.RaiseFilterChanged -= RaiseFilterChange;
                _filter.Cleanup();
                _filter = null;
            }

            if (_vessels != null)
            {
                // Same reason as the filter: removing VesselTreeInitialised stops the vessel tree
                // from calling back into this partly released view model.
                _vessels.Initialised -= VesselTreeInitialised;
                _vessels.Cleanup();
                _vessels = null;
            }

            if (ApplyFilterAction != null)
            {
                ApplyFilterAction = null;
            }

            if (_priorityList != null)
            {
                _priorityList.Cleanup();
                _priorityList = null;
            }

            if (_statusList != null)
            {
                _statusList.Cleanup();
                _statusList = null;
            }

            if (_categoryList != null)
            {
                _categoryList.Cleanup();
                _categoryList = null;
            }

            if (_typeList != null)
            {
                _typeList.Cleanup();
                _typeList = null;
            }

            if (_voiRatingList != null)
            {
                _voiRatingList.Cleanup();
                _voiRatingList = null;
            }

            if (_filterTypeList != null)
            {
                // These filter collections are emptied with Clear before the field is dropped, so
                // any other holder of the same instance also sees it empty.
                _filterTypeList.Clear();
                _filterTypeList = null;
            }

            if (_filterStatusList != null)
            {
                _filterStatusList.Clear();
                _filterStatusList = null;
            }

            if (_filterCategoryList != null)
            {
                _filterCategoryList.Clear();
                _filterCategoryList = null;
            }

            if (_filterPriorityList != null)
            {
                _filterPriorityList.Clear();
                _filterPriorityList = null;
            }

            if (_filterVOIList != null)
            {
                _filterVOIList.Clear();
                _filterVOIList = null;
            }

            if (_showDue != null)
            {
                _showDue.Cleanup();
                _showDue = null;
            }

            if (_showOverdue != null)
            {
                _showOverdue.Cleanup();
                _showOverdue = null;
            }

            if (_addeddInDamageForm != null)
            {
                _addeddInDamageForm.Cleanup();
                _addeddInDamageForm = null;
            }

            if (_isCritical != null)
            {
                _isCritical.Cleanup();
                _isCritical = null;
            }

            if (_isGuaranteeClaim != null)
            {
                _isGuaranteeClaim.Cleanup();
                _isGuaranteeClaim = null;
            }

            if (_isDefect != null)
            {
                _isDefect.Cleanup();
                _isDefect = null;
            }

            if (_filters != null)
            {
                _filters.Cleanup();
                _filters = null;
            }

            if (_isOffHire != null)
            {
                _isOffHire.Cleanup();
                _isOffHire = null;
            }

            if (_isShowOpenCoc != null)
            {
                _isShowOpenCoc.Cleanup();
                _isShowOpenCoc = null;
            }

            if (_isShowApprovedCoc != null)
            {
                _isShowApprovedCoc.Cleanup();
                _isShowApprovedCoc = null;
            }

            if (_isShowRescheduledDefects != null)
            {
                _isShowRescheduledDefects.Cleanup();
                _isShowRescheduledDefects = null;
            }

            if (_additionalFilters != null)
            {
                _additionalFilters.Cleanup();
                _additionalFilters = null;
            }

            if (_systemAreaDetail != null)
            {
                // The system area detail is cleared like the filter collections, while the system
                // area list view model beside it gets a full Cleanup.
                _systemAreaDetail.Clear();
                _systemAreaDetail = null;
            }

            if (_systemAreaList != null)
            {
                _systemAreaList.Cleanup();
                _systemAreaList = null;
            }

            if (_showAllDefects != null)
            {
                _showAllDefects.Cleanup();
                _showAllDefects = null;
            }

            if (_showAllFilter != null)
            {
                _showAllFilter.Cleanup();
                _showAllFilter = null;
            }

            if (_selectedReportedDate != null)
            {
                _selectedReportedDate.Cleanup();
                _selectedReportedDate = null;
            }

            if (_reportedDateList != null)
            {
                if (_reportedDateList.Any())
                {
                    // The reported-date entries are cleaned one by one because the list itself has
                    // no Cleanup; the Any check only skips the ForEach call when the list is
                    // empty.
                    _reportedDateList.ForEach(r => r.Cleanup());
                }

                _reportedDateList = null;
            }

            if (_daughterTree != null)
            {
                _daughterTree.Cleanup();
                _daughterTree = null;
            }
            _showDateFilterCommand = null;

            // The base cleanup runs last, after this class has released everything it owns.
            base.Cleanup();
        }

        public List<string> GetSelectedStatuses()
        {            
            // Returns null when the filters are gone or no multi-select menu carries the status
            // label, so a missing menu means no status restriction.
            if(_filters is null || !Filters!.Any(x => x is MenuItemMultiSelection f && f.Label == Constant.StatusFilterName))
            {
                return null;
            }

            // The FirstOrDefault result is cast with as, so it is null when no match is found. For
            // example, with four status items of which two are checked, 4 is not 2 and the two
            // checked DalIds are returned. With all four checked the counts match and null is
            // returned. With none checked, 4 is not 0 and an empty list is returned, not null. A
            // null Items also yields null.
            var selections = (Filters.Where(x => x is MenuItemMultiSelection f && f.Label == Constant.StatusFilterName).FirstOrDefault() as MenuItemMultiSelection);
            //if there are checked items but not all then return a list of the selected filters
            if (selections is { Items: { } } && selections.Items.Count() != selections.Items.Where(x => x.IsChecked).Count())
            {
                // Each checked item must be a MenuItemCheckbox of DefectWorkOrderAttribute; for
                // any other item type the as cast gives null and reading Entity throws a
                // NullReferenceException.
                return selections.Items.Where(x => x.IsChecked).Select(y => (y as MenuItemCheckbox<DefectWorkOrderAttribute>).Entity.DalId)
                    .ToList();
            }

            //else return no filter so that all viewModel are returned
            return null;
        }
        /// <summary>
        /// Same partial-selection rule as the status filter, applied to the menu labelled with the
        /// type filter name, returning DalId values.
        /// </summary>
        public List<string> GetSelectedTypes()
        {
            if (_filters is null || !Filters!.Any(x => x is MenuItemMultiSelection f && f.Label == Constant.TypeFilterName))
            {
                return null;
            }

            var selections = (Filters.Where(x => x is MenuItemMultiSelection f && f.Label == Constant.TypeFilterName).FirstOrDefault() as MenuItemMultiSelection);
            //if there are checked items but not all then return a list of the selected filters
            if (selections is { Items: { } } && selections.Items.Count() != selections.Items.Where(x => x.IsChecked).Count())
            {
                return selections.Items.Where(x => x.IsChecked).Select(y => (y as MenuItemCheckbox<DefectWorkOrderAttribute>).Entity.DalId)
                    .ToList();
            }

            //else return no filter so that all viewModel are returned
            return null;
        }

        /// <summary>
        /// Same partial-selection rule again, for the category menu; checked items must also wrap
        /// DefectWorkOrderAttribute to yield their DalId.
        /// </summary>
        public List<string> GetSelectedCategories()
        {
            if (_filters is null || !Filters!.Any(x => x is MenuItemMultiSelection f && f.Label == Constant.CategoryFilterName))
            {
                return null;
            }

            var selections = (Filters.Where(x => x is MenuItemMultiSelection f && f.Label == Constant.CategoryFilterName).FirstOrDefault() as MenuItemMultiSelection);
            //if there are checked items but not all then return a list of the selected filters
            if (selections is { Items: { } } && selections.Items.Count() != selections.Items.Where(x => x.IsChecked).Count())
            {
                return selections.Items.Where(x => x.IsChecked).Select(y => (y as MenuItemCheckbox<DefectWorkOrderAttribute>).Entity.DalId)
                    .ToList();
            }

            //else return no filter so that all viewModel are returned
            return null;
        }

        /// <summary>
        /// Same rule for the system area menu, but its checkboxes wrap Lookup entities, so the
        /// result is their Identifier values rather than DalIds.
        /// </summary>
        public List<string> GetSelectedSystemAreas()
        {
            if (_filters is null || !Filters!.Any(x => x is MenuItemMultiSelection f && f.Label == Constant.SystemAreaFilterName))
            {
                return null;
            }

            var selections = (Filters.Where(x => x is MenuItemMultiSelection f && f.Label == Constant.SystemAreaFilterName).FirstOrDefault() as MenuItemMultiSelection);
            //if there are checked items but not all then return a list of the selected filters
            if (selections is { Items: { } } && selections.Items.Count() != selections.Items.Where(x => x.IsChecked).Count())
            {
                // The cast here is to MenuItemCheckbox of Lookup; a checked item of another type
                // makes Entity a null dereference.
                return selections.Items.Where(x => x.IsChecked).Select(y => (y as MenuItemCheckbox<Lookup>).Entity.Identifier)
                    .ToList();
            }

            //else return no filter so that all viewModel are returned
            return null;
        }

        /// <summary>
        /// Same rule for the VOI rating menu, whose checkboxes wrap VoiRatingResponse; the returned
        /// ids are VrmId values.
        /// </summary>
        public List<string> GetSelectedVoiRatings()
        {
            if (_filters is null || !Filters!.Any(x => x is MenuItemMultiSelection f && f.Label == Constant.VOIFilterName))
            {
                return null;
            }

            var selections = (Filters.Where(x => x is MenuItemMultiSelection f && f.Label == Constant.VOIFilterName).FirstOrDefault() as MenuItemMultiSelection);
            //if there are checked items but not all then return a list of the selected filters
            if (selections is { Items: { } } && selections.Items.Count() != selections.Items.Where(x => x.IsChecked).Count())
            {
                // All items checked gives null, some checked gives their VrmIds, and none checked
                // gives an empty list.
                return selections.Items.Where(x => x.IsChecked).Select(y => (y as MenuItemCheckbox<VoiRatingResponse>).Entity.VrmId)
                    .ToList();
            }

            //else return no filter so that all viewModel are returned
            return null;
        }
    }
}
