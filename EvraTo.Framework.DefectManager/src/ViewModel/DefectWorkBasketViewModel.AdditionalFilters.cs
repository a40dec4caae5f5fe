/*
 * Reads the defect work basket's filter menus into the view model's selection fields, and copies
 * the side filter's current settings onto a navigation start parameter. SetAdditionalFilters walks
 * six multi-selection menus in DefectsFilterView.Filters, matched by label. It leaves a field null
 * unless the user has narrowed that menu, in which case the field holds the identifiers of the
 * checked entries. CopyPresentFilters works from a separate DefectManagerSideFilterViewModel,
 * copying its dates, flags and selected-id lists plus the currently selected vessel. The two
 * methods share only the class's fields, and neither calls the other.
 */
using System;
using System.Linq;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using GalaSoft.MvvmLight.CommandWpf;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.DefectManager.ViewModel
{
    public partial class DefectWorkBasketViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Null in a field means no restriction for that menu, while a list, even an empty one,
        /// means only those identifiers. For example, a status menu with 5 items and all 5 checked
        /// gives null, 3 checked gives a list of those 3 ids, and none checked gives an empty list.
        /// </summary>
        private void SetAdditionalFilters()
        {
            // Clearing all six fields first means a menu that is missing, has no items or is fully
            // checked ends up null, rather than keeping ids from an earlier call.
            _priorities = null;
            _statuses = null;
            _types = null;
            _categories = null;
            _defectSystemAreas = null;
            _voiRatings = null;

            // The type test skips other kinds of filter entries before the cast, and
            // FirstOrDefault takes the first menu with this label, or null if there is none.
            MenuItemMultiSelection priority = (MenuItemMultiSelection)DefectsFilterView.Filters.Where(x => x is MenuItemMultiSelection && ((MenuItemMultiSelection)x).Label == Constant.PriorityFilterName).FirstOrDefault();

            if (priority != null && priority.Items != null && priority.Items.Any())
            {
                // A list is only built when the checked count differs from the total, so a fully
                // checked menu counts as unfiltered.
                if (!(priority.Items.Count() == priority.Items.Where(x => x.IsChecked == true).Count()))
                {
                    // Each item is cast to a checkbox over a work order attribute, and its DalId
                    // is taken, so every entry in this menu must be of that type.
                    _priorities = priority.Items.Where(x => x.IsChecked == true).Select(y => ((MenuItemCheckbox<DefectWorkOrderAttribute>)y).Entity.DalId).ToList();
                }
            }

            MenuItemMultiSelection status = (MenuItemMultiSelection)DefectsFilterView.Filters.Where(x => x is MenuItemMultiSelection && ((MenuItemMultiSelection)x).Label == Constant.StatusFilterName).FirstOrDefault();

            if (status != null && status.Items != null && status.Items.Any())
            {
                if (!(status.Items.Count() == status.Items.Where(x => x.IsChecked == true).Count()))
                {
                    _statuses = status.Items.Where(x => x.IsChecked == true).Select(y => ((MenuItemCheckbox<DefectWorkOrderAttribute>)y).Entity.DalId).ToList();
                }
            }

            MenuItemMultiSelection type = (MenuItemMultiSelection)DefectsFilterView.Filters.Where(x => x is MenuItemMultiSelection && ((MenuItemMultiSelection)x).Label == Constant.TypeFilterName).FirstOrDefault();

            if (type != null && type.Items != null && type.Items.Any())
            {
                if (!(type.Items.Count() == type.Items.Where(x => x.IsChecked == true).Count()))
                {
                    _types = type.Items.Where(x => x.IsChecked == true).Select(y => ((MenuItemCheckbox<DefectWorkOrderAttribute>)y).Entity.DalId).ToList();
                }
            }

            MenuItemMultiSelection category = (MenuItemMultiSelection)DefectsFilterView.Filters.Where(x => x is MenuItemMultiSelection && ((MenuItemMultiSelection)x).Label == Constant.CategoryFilterName).FirstOrDefault();

            if (category != null && category.Items != null && category.Items.Any())
            {
                if (!(category.Items.Count() == category.Items.Where(x => x.IsChecked == true).Count()))
                {
                    _categories = category.Items.Where(x => x.IsChecked == true).Select(y => ((MenuItemCheckbox<DefectWorkOrderAttribute>)y).Entity.DalId).ToList();
                }
            }
            
            MenuItemMultiSelection systemArea = (MenuItemMultiSelection)DefectsFilterView.Filters.Where(x => x is MenuItemMultiSelection && ((MenuItemMultiSelection)x).Label == Constant.SystemAreaFilterName).FirstOrDefault();

            if (systemArea != null && systemArea.Items != null && systemArea.Items.Any())
            {
                if (!(systemArea.Items.Count() == systemArea.Items.Where(x => x.IsChecked == true).Count()))
                {
                    // Unlike the four attribute menus above, system areas are lookups, and their
                    // Identifier is collected instead of a DalId.
                    _defectSystemAreas = systemArea.Items.Where(x => x.IsChecked == true).Select(y => ((MenuItemCheckbox<Lookup>)y).Entity.Identifier).ToList();
                }
            }

            MenuItemMultiSelection voi = (MenuItemMultiSelection)DefectsFilterView.Filters.Where(x => x is MenuItemMultiSelection && ((MenuItemMultiSelection)x).Label == Constant.VOIFilterName).FirstOrDefault();

            if (voi != null && voi.Items != null && voi.Items.Any())
            {
                if (!(voi.Items.Count() == voi.Items.Where(x => x.IsChecked == true).Count()))
                {
                    // VOI ratings are collected by their VrmId.
                    _voiRatings = voi.Items.Where(x => x.IsChecked == true).Select(y => ((MenuItemCheckbox<Framework.Common.Model.Marine.VesselOperationalIndex.VoiRatingResponse>)y).Entity.VrmId).ToList();
                }
            }
        }

        /// <summary>
        /// Fills the start parameter from the side filter's current state, so a navigation can
        /// carry the present filters forward.
        /// </summary>
        private void CopyPresentFilters(DefectManagerStartParameter startParameter, DefectManagerSideFilterViewModel filters)
        {
            if (startParameter == null || filters == null || filters.Filter == null)
            {
                // If any input is missing, the copy is skipped and BuildDefaultParameter receives
                // the start parameter as it is, which may be null.
                BuildDefaultParameter(startParameter);
            }
            else
            {
                startParameter.StartDate = filters.Filter.StartDate;
                startParameter.EndDate = filters.Filter.EndDate;
                startParameter.IsCritical = filters.Filter.IsCritical;
                startParameter.ShowDue = filters.Filter.ShowDue;
                startParameter.ShowOverdue = filters.Filter.ShowOverdue;
                startParameter.AddeddInDamageForm = filters.Filter.AddeddInDamageForm;
                startParameter.IsGuaranteeClaim = filters.Filter.IsGuaranteeClaim;
                startParameter.IsDefect = filters.Filter.IsDefect;
                startParameter.IsOffHire = filters.Filter.IsOffHire;
                startParameter.IsShowOpenCoc = filters.Filter.IsShowOpenCoc;
                startParameter.IsShowApprovedCoc = filters.Filter.IsShowApprovedCoc;
                startParameter.IsShowRescheduled = filters.Filter.IsShowRescheduled;
                startParameter.NewReportedDate = filters.Filter.NewReportedDate;
                startParameter.IsShowOpenFlag = filters.Filter.IsShowOpenFlag;
                startParameter.IsShowApprovedFlag = filters.Filter.IsShowApprovedFlag;
                startParameter.ShowAllDefects = filters.Filter.ShowAllDefects;

                // These lists come from the side filter's own getter methods, not from the fields
                // that SetAdditionalFilters fills.
                startParameter.DefectStatuses = filters.GetSelectedStatuses();
                startParameter.DefectPlannedFor = filters.GetSelectedTypes();
                startParameter.DefectCategories = filters.GetSelectedCategories();
                startParameter.DefectSystemAreaIds = filters.GetSelectedSystemAreas();
                startParameter.VoiRatingIds = filters.GetSelectedVoiRatings();

                // The vessel is only overwritten when one is selected, so otherwise the start
                // parameter keeps whatever vessel and VesselId it already held.
                if (_selectedVessel != null && startParameter !=null)
                {
                    startParameter.SelectedVessel = _selectedVessel;
                    startParameter.VesselId = _selectedVessel.Identifier;

                }
            }
        }
    }
}
