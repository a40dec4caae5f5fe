/*
 * Holds the start view model's private helpers for row visibility, sample data, navigation and
 * sentinel scores. HandleVisibility walks every row in VesselDefectDetails and clears its
 * selection flags and arrow flags, using the id passed in together with the _vesselId and
 * _previousVesId fields to pick which category, planned-for, system-area and VOI rating entries
 * are reset. The navigation helpers turn a row or SelectedVessel into a UserMenuItem or
 * DefectManagerStartParameter and pass it to VMService.ModuleNavigationService.
 * GetVesselSentinelValue fetches scores for a list of vessel ids and writes each one onto the
 * matching row, sharing the busy counter and current cancellation token with the rest of the view
 * model.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls;
using NavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;
using EvraTo.Framework.Resource.Common;
using EvraTo.Framework.Resource.Common.Marine.DPIR;
using EvraTo.Framework.Common;

using DefectsResource = EvraTo.Framework.Resource.Common.Marine.Defects;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using Unity;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using System.Security.Policy;
using Telerik.Windows.Data;

#endregion


namespace EvraTo.Framework.DefectManager.ViewModel.Start
{
    public partial class DefectManagerStartViewModel : BaseNavigationViewModel
    {
        #region Private Functions

        /// <summary>
        /// Resets the expanded and arrow state on every vessel row, leaving at most the entries
        /// whose id matches the given id untouched. In the category, planned-for and system-area
        /// lists, an entry keeps its flag only when its id equals id; any other entry is cleared if
        /// it belongs to _vesselId. When _previousVesId equals _vesselId, every entry in those
        /// lists is cleared whatever its id. Example: with id "C1" and different previous and
        /// current vessels, a category "C1" on _vesselId keeps its flag while "C2" on _vesselId is
        /// cleared.
        /// </summary>
        private void HandleVisibility(string id)
        {
            // Iterates a list copy of the collection rather than the collection itself.
            foreach (var item in VesselDefectDetails.ToList())
            {
                // The five section selection flags are cleared unconditionally so no row stays
                // expanded after this call.
                item.IsSystemAreaSelected = false;
                item.IsCategoryTypeSelected = false;
                item.IsPlannedForTypeSelected = false;
                item.IsVOIRatingDetailsSelected = false;
                item.IsDaughterVesselDetailsSelected = false;
                // Each summary tile is optional on a row, so each is null-checked before its arrow
                // flag is cleared.
                if (item.Order != null)
                    item.Order.ArrowFlag = false;
                if (item.OpenDefect != null)
                    item.OpenDefect.ArrowFlag = false;
                if (item.OffHireRequired != null)
                    item.OffHireRequired.ArrowFlag = false;
                if (item.DefectRescheduled != null)
                    item.DefectRescheduled.ArrowFlag = false;
                if (item.PendingCoc != null)
                    item.PendingCoc.ArrowFlag = false;
                if (item.ApprovedCoc != null)
                    item.ApprovedCoc.ArrowFlag = false;
                if (item.ApprovedCocInDueDays != null)
                    item.ApprovedCocInDueDays.ArrowFlag = false;
                if (item.DaughterOpenDefect != null)
                    item.DaughterOpenDefect.ArrowFlag = false;
                if (item.DaughterOverdueDefect != null)
                    item.DaughterOverdueDefect.ArrowFlag = false;
                if (item.DaughterDueIn30DaysDefect != null)
                    item.DaughterDueIn30DaysDefect.ArrowFlag = false;
                if (item.DaughterCriticalDefect != null)
                    item.DaughterCriticalDefect.ArrowFlag = false;

                if (item.CategoriesList != null && item.CategoriesList.Any())
                {
                    // Selects entries that are not the chosen category and belong to the current
                    // vessel; entries of other vessels are left as they are.
                    var selectedFalse = item.CategoriesList.Where(y => y.CategoryId != id && y.VesselId == _vesselId);
                    if (selectedFalse != null && selectedFalse.Any())
                        selectedFalse.ToList().ForEach(z => z.CategoryType.ArrowFlag = false);
                    // When the same vessel is chosen again, the final ForEach below clears every
                    // category entry, including the one matching id.
                    if (_previousVesId == _vesselId)
                    {
                        var selectedP = item.CategoriesList.Where(y => y.CategoryId != id && y.VesselId == _previousVesId);
                        if (selectedP != null && selectedP.Any())
                            selectedP.ToList().ForEach(z => z.CategoryType.ArrowFlag = false);
                        // Dereferences CategoryType on every entry, so each entry is expected to
                        // have one.
                        item.CategoriesList.ToList().ForEach(m => m.CategoryType.ArrowFlag = false);
                    }

                }

                if (item.PlannedForList != null && item.PlannedForList.Any())
                {
                    // Same rule as for categories, keyed on SiteTypeId.
                    var selectedFalsePlan = item.PlannedForList.Where(y => y.SiteTypeId != id && y.VesselId == _vesselId);
                    if (selectedFalsePlan != null && selectedFalsePlan.Any())
                        selectedFalsePlan.ToList().ForEach(z => z.PlannedForType.ArrowFlag = false);
                    if (_previousVesId == _vesselId)
                    {
                        var selectedPPlan = item.PlannedForList.Where(y => y.SiteTypeId != id && y.VesselId == _previousVesId);
                        if (selectedPPlan != null && selectedPPlan.Any())
                            selectedPPlan.ToList().ForEach(z => z.PlannedForType.ArrowFlag = false);
                        // Clears all planned-for entries whenever the vessel has not changed.
                        item.PlannedForList.ToList().ForEach(m => m.PlannedForType.ArrowFlag = false);
                    }

                }

                if (item.SystemAreaList != null && item.SystemAreaList.Any())
                {
                    // Same rule as for categories, keyed on SystemAreaGroupId.
                    var selectedFalseSys = item.SystemAreaList.Where(y => y.SystemAreaGroupId != id && y.VesselId == _vesselId);
                    if (selectedFalseSys != null && selectedFalseSys.Any())
                        selectedFalseSys.ToList().ForEach(z => z.SystemAreaType.ArrowFlag = false);
                    if (_previousVesId == _vesselId)
                    {
                        var selectedPSys = item.SystemAreaList.Where(y => y.SystemAreaGroupId != id && y.VesselId == _previousVesId);
                        if (selectedPSys != null && selectedPSys.Any())
                            selectedPSys.ToList().ForEach(z => z.SystemAreaType.ArrowFlag = false);
                        // Clears all system-area entries whenever the vessel has not changed.
                        item.SystemAreaList.ToList().ForEach(m => m.SystemAreaType.ArrowFlag = false);
                    }
                }
                if (item.VOIRatingDetailsList != null && item.VOIRatingDetailsList.Any())
                {
                    // This filter selects entries whose VOIRatingId equals id, so on the current
                    // vessel the chosen rating is the one cleared while the other ratings keep
                    // their flags.
                    var selectedFalseVoi = item.VOIRatingDetailsList.Where(y => y.VesselId == _vesselId && y.VOIRatingId == id);
                    if (selectedFalseVoi != null && selectedFalseVoi.Any())
                        selectedFalseVoi.ToList().ForEach(z => z.VOIRatingType.ArrowFlag = false);
                    if (_previousVesId == _vesselId)
                    {
                        // In the unchanged-vessel branch the comparison is not-equal like the
                        // other lists, and the ForEach below then clears every rating entry
                        // anyway.
                        var selectedPVoi = item.VOIRatingDetailsList.Where(y => y.VOIRatingId != id && y.VesselId == _previousVesId);
                        if (selectedPVoi != null && selectedPVoi.Any())
                            selectedPVoi.ToList().ForEach(z => z.VOIRatingType.ArrowFlag = false);
                        item.VOIRatingDetailsList.ToList().ForEach(m => m.VOIRatingType.ArrowFlag = false);
                    }
                }
                // These three tiles clear their arrow state through SetArrowFlagFalse rather than
                // through an ArrowFlag property.
                if (item.Open != null)
                {
                    item.Open.SetArrowFlagFalse();
                }
                if (item.DueInThirtyDays != null)
                {
                    item.DueInThirtyDays.SetArrowFlagFalse();
                }
                if (item.Overdue != null)
                {
                    item.Overdue.SetArrowFlagFalse();
                }
            }
        }

        /// <summary>
        /// Replaces VesselDefectDetails with a new collection holding one hard-coded vessel row,
        /// built with contexts from NavigationContext.DesignContext(). Any rows already in the
        /// property are dropped.
        /// </summary>
        private void GetDummyData()
        {
            // Assigning a new collection rather than clearing the old one means bindings see a
            // replaced property, not a reset.
            VesselDefectDetails = new SpecialisedObservableCollection<DefectDashboardResponseViewModel>(NavigationContext.DesignContext());
            var vessel1 = new DefectDashboardResponseViewModel(NavigationContext.DesignContext())
            {
                VesselName = "ATHENIAN POENIX",
                VesselId = "GLAS00002905",
                VesselDescription = "Bulk Carrier",
                VesselBuiltDate = new DateTime(1995, 02, 08),
                IsNextPositionAvailable = true,
                DefectRescheduled = new LandingPageDetails() { ValueData = 3 },
                OpenDefect = new LandingPageDetails() { ValueData = 7 },
                OffHireRequired = new LandingPageDetails() { ValueData = 2 },
                Order = new LandingPageDetails() { ValueData = 10 },
                CategoriesList = new SpecialisedObservableCollection<DefectCategoryViewModel>(NavigationContext.DesignContext())
                {
                    new DefectCategoryViewModel(new DefectCategory()
                    {
                        Category ="Failure",
                        Count = 3,
                    },NavigationContext.DesignContext()),
                    new DefectCategoryViewModel(new DefectCategory()
                    {
                        Category ="Repair",
                        Count = 2,
                    },NavigationContext.DesignContext()),
                    new DefectCategoryViewModel(new DefectCategory()
                    {
                        Category ="Modification",
                        Count = 6,
                    },NavigationContext.DesignContext())
                },
                PlannedForList = new SpecialisedObservableCollection<DefectSiteTypeResponseViewModel>(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
                {
                    new DefectSiteTypeResponseViewModel(new DefectSiteTypeResponse()
                    {
                        SiteType ="At Port",
                        Count = 3
                    },NavigationContext.DesignContext()),
                    new DefectSiteTypeResponseViewModel(new DefectSiteTypeResponse()
                    {
                        SiteType ="At Sea",
                        Count = 2
                    },NavigationContext.DesignContext()),
                     new DefectSiteTypeResponseViewModel(new DefectSiteTypeResponse()
                    {
                        SiteType ="Layover",
                        Count = 4
                    },NavigationContext.DesignContext()),
                    new DefectSiteTypeResponseViewModel(new DefectSiteTypeResponse()
                    {
                        SiteType ="Drydock",
                        Count = 6
                    },NavigationContext.DesignContext()),
                },
                SystemAreaList = new SpecialisedObservableCollection<DefectSystemAreaViewModel>(NavigationContext.DesignContext())
                {
                    new DefectSystemAreaViewModel(new DefectSystemArea()
                    {
                        SystemAreaGroupShortCode ="NAV/SAF",
                        Count = 4
                    },EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()),
                    new DefectSystemAreaViewModel(new DefectSystemArea()
                    {
                        SystemAreaGroupShortCode ="CC/WB/MOOR",
                        Count = 6
                    },NavigationContext.DesignContext()),
                     new DefectSystemAreaViewModel(new DefectSystemArea()
                    {
                        SystemAreaGroupShortCode ="ENG",
                        Count = 9
                    },NavigationContext.DesignContext()),
                    new DefectSystemAreaViewModel(new DefectSystemArea()
                    {
                        SystemAreaGroupShortCode ="OTH",
                        Count = 2
                    },NavigationContext.DesignContext()),
                }

            };
            

            // Only one sample vessel is added, so the collection ends with a count of one.
            VesselDefectDetails.Add(vessel1);

        }

        /// <summary>
        /// Opens the vessel listing for the given id; a null, empty or whitespace id does nothing.
        /// </summary>
        private void NavigateVesselDetails(string vesselId)
        {
            if (!string.IsNullOrWhiteSpace(vesselId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(vesselId.ToString());
            }
        }
        /// <summary>
        /// Opens the vessel position list using the row's id and name; a null row does nothing.
        /// </summary>
        private void NavigatePositionList(DefectDashboardResponseViewModel selectedVessel)
        {
            if (selectedVessel != null)
            {
                VMService.ModuleNavigationService.PositionList.NavigateVesselPosition(selectedVessel.VesselId, selectedVessel.VesselName);
            }
        }
        /// <summary>
        /// Closes the row's actions menu and opens the defect manager for that vessel.
        /// selectedVessel must not be null, because IsActionsOpen is set before any check.
        /// </summary>
        private void NavigateVesselDefectManager(DefectDashboardResponseViewModel selectedVessel)
        {
            selectedVessel.IsActionsOpen = false;
            var vessel = GetSelectedVesselMenuItem(selectedVessel);
            // The second argument is passed as null.
            VMService.ModuleNavigationService.DefectManager.NavigateToDefectManager(vessel, null);
        }
        /// <summary>
        /// Wraps a row as a vessel-type UserMenuItem, with the vessel name as display text and the
        /// vessel id as identifier, or returns null for a null row.
        /// </summary>
        private UserMenuItem GetSelectedVesselMenuItem(DefectDashboardResponseViewModel selectedVessel)
        {
            if (selectedVessel != null)
            {
                var userMenu = new UserMenuItem()
                {
                    DisplayText = selectedVessel.VesselName,
                    Identifier = selectedVessel.VesselId,
                    UserMenuItemType = UserMenuItemType.Vessel

                };

                return userMenu;
            }
            return null;
        }
        /// <summary>
        /// Loads sentinel scores for the given vessel ids and attaches each to the row with the
        /// same VesselId. Rows with no matching score keep their current VesselSentinelValue. Other
        /// exceptions from the API propagate to the caller after the busy counter is released.
        /// </summary>
        private async Task GetVesselSentinelValue(List<string> vesselIds)
        {
            // Scores are skipped entirely in vessel view, and this return happens before
            // AddIsBusy, so the busy counter is untouched.
            if (IsVesselView)
            {
                return;
            }
            
            AddIsBusy();
            // The token from any earlier request is released before a new one is created for this
            // request.
            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();
            List<Common.Model.Sentinel.VesselSentinelScoreResponse> vesselSentinelValues = null;
            try
            {
                // A null or empty id list makes no API call, so vesselSentinelValues stays null
                // and the update below is skipped.
                if (vesselIds != null && vesselIds.Any())
                {
                    vesselSentinelValues = await VMService.DataService.SSSentinelAPI.GetVesselSentinelScore(vesselIds, cancellationToken);
                }
                
            }
            catch (OperationCanceledException)
            {
                // A cancelled request returns without touching any row; the finally block still
                // runs first.
                return;
            }
            finally
            {
                // Running in finally keeps AddIsBusy and RemoveIsBusy paired on success,
                // cancellation and failure.
                RemoveIsBusy();
            }

            if (vesselSentinelValues != null && vesselSentinelValues.Any() && VesselDefectDetails != null && VesselDefectDetails.Any())
            {
                foreach (var vessel in VesselDefectDetails)
                {
                    // If the response has several entries for one vessel, only the first is used.
                    var vesselSentinelValue = vesselSentinelValues.FirstOrDefault(x => x.VesselId == vessel.VesselId);
                    if (vesselSentinelValue != null)
                    {
                        vessel.VesselSentinelValue = new VesselSentinelScoreResponseViewModel(vesselSentinelValue, NavigationContext);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the open-orders defect dialog for the current selection. VesselId is set only when
        /// SelectedVessel is a vessel-type menu item; for any other type it is null and the fleet
        /// id and menu type carry the scope. VesselName is taken from DisplayText whatever the item
        /// type, and is null when nothing is selected.
        /// </summary>
        private void ViewDefectListWithOpenOrders()
        {
            var navigationValue = new DefectManagerStartParameter()
            {
                VesselId = (SelectedVessel != null && SelectedVessel.UserMenuItemType == UserMenuItemType.Vessel) ? SelectedVessel.Identifier : null,
                UserMenuType = GetVesselMenuType(),
                FleetId = GetFleetId(),
                VesselName = SelectedVessel?.DisplayText
            };

            // The dialog receives this view model's NavigationContext together with the parameter
            // built above.
            VMService.ModuleNavigationService.DefectManager.NavigateToDefectOpenOrdersDialogView(NavigationContext, navigationValue);
        }
        #endregion



    }
}
