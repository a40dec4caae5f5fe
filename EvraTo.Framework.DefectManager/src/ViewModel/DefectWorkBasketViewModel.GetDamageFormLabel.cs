/*
 * Builds the starting state of the defect work basket page, wires up its child view models, and
 * provides the commands and navigation behind the basket's menu. GetDamageFormLabel reads the
 * global settings to get the form label and the reschedule-rule flag. It turns either the incoming
 * work basket request or a current-quarter default into a DefectManagerStartParameter, records
 * that through SetURL, and then creates or refreshes the side filter, the work order collection
 * and the task list. Those child views call back into this class through the delegates attached
 * here. The parameterless SetURL later rebuilds the recorded parameter from the live filter and
 * the selected work order.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using System.ComponentModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using System.Linq;
using System.Threading;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.DefectManager.ViewModel.Data;

namespace EvraTo.Framework.DefectManager.ViewModel
{
    public partial class DefectWorkBasketViewModel : BaseNavigationViewModel
    {
        #region Private Method

        /// <summary>
        /// Sets up the page in this order: settings, then the start parameter, then the URL, then
        /// the filter view, then the work order collection and task list. The filter and the
        /// collection both read DamageFormLabel and _canCheckDefectRescheduleRules, so those are
        /// resolved first. Calling this again reuses the existing filter view unless it is null or
        /// _isFromDashboard is set, and it always reuses an existing work order collection and task
        /// list.
        /// </summary>
        private async Task GetDamageFormLabel()
        {
            //Get Global Settings
            ReleaseCurrentCancelationToken();
            var _token = CreateCurrentCancelationToken();
            GlobalSettings globalSetting = null;
            // The busy counter is raised here and lowered in the finally block, so it drops again
            // even when the settings call is cancelled or throws.
            AddIsBusy();
            try
            {
                // If the call is cancelled, the exception is swallowed and globalSetting stays
                // null. The label then falls back to the constant and
                // _canCheckDefectRescheduleRules keeps its previous value.
                globalSetting = await VMService.UserSessionData.GetGlobalSettings();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (globalSetting != null && !string.IsNullOrWhiteSpace(globalSetting.DefectFormName))
            {
                this.DamageFormLabel = globalSetting.DefectFormName;
            }
            else
            {
                this.DamageFormLabel = Constant.Tec01;
            }

            // The reschedule-rule flag is taken only from loaded settings, and is handed to the
            // work order collection when that collection is first created below.
            if (globalSetting != null)
                _canCheckDefectRescheduleRules = globalSetting.CheckDefectRescheduleRules;

            DefectManagerStartParameter parameter = null;

            // This branch runs on first load (no filter view yet) or when arriving from the
            // dashboard. It builds a complete parameter from scratch, which later seeds a
            // brand-new filter view.
            if (DefectsFilterView == null || _isFromDashboard)
            {
                // With no incoming request, the default shows all defects in the current calendar
                // quarter, with the due and overdue toggles off.
                if (parameter == null && _defectWorkBasketRequest == null)
                {
                    parameter = new DefectManagerStartParameter();
                    parameter.DamageFormLabel = this.DamageFormLabel;
                    parameter.ShowDue = false;
                    parameter.ShowOverdue = false;
                    parameter.ShowAllDefects = true;

                    // Worked example: in May, month 5 hits the 4-6 case, so StartDate is April 1
                    // and EndDate is July 1 minus one day, which is June 30 at midnight.
                    DateTime currentDate = DateTime.Now;
                    switch (currentDate.Month)
                    {
                        case 1:
                        case 2:
                        case 3:
                            parameter.StartDate = new DateTime(DateTime.Now.Year, 1, 1);
                            break;
                        case 4:
                        case 5:
                        case 6:
                            parameter.StartDate = new DateTime(DateTime.Now.Year, 4, 1);
                            break;
                        case 7:
                        case 8:
                        case 9:
                            parameter.StartDate = new DateTime(DateTime.Now.Year, 7, 1);
                            break;
                        case 10:
                        case 11:
                        case 12:
                            parameter.StartDate = new DateTime(DateTime.Now.Year, 10, 1);
                            break;
                    }
                    parameter.EndDate = parameter.StartDate.Value.AddMonths(3).AddDays(-1);
                }
                else if (_defectWorkBasketRequest != null)
                {
                    parameter = new DefectManagerStartParameter();
                    parameter.DamageFormLabel = this.DamageFormLabel;
                    parameter.ShowDue = _defectWorkBasketRequest.IsDue;
                    parameter.AddeddInDamageForm = _defectWorkBasketRequest.AddedInDamageForm;
                    parameter.ShowOverdue = _defectWorkBasketRequest.IsOverdue;
                    parameter.IsCritical = _defectWorkBasketRequest.IsCritical;
                    parameter.ShowAllDefects = _defectWorkBasketRequest.IsShowAllDefect;
                    parameter.DefectCategories = new List<string>();
                    parameter.DefectStatuses = new List<string>();
                    parameter.DefectPlannedFor = new List<string>();
                    parameter.DefectSystemAreaIds = new List<string>();

                    if (_defectWorkBasketRequest.Category != null && _defectWorkBasketRequest.Category.Any())
                    {
                        parameter.DefectCategories.AddRange(_defectWorkBasketRequest.Category);
                    }
                    if (_defectWorkBasketRequest.Status != null && _defectWorkBasketRequest.Status.Any())
                    {
                        parameter.DefectStatuses.AddRange(_defectWorkBasketRequest.Status);
                    }
                    if (_defectWorkBasketRequest.DefectSystemAreaId != null && _defectWorkBasketRequest.DefectSystemAreaId.Any())
                    {
                        parameter.DefectSystemAreaIds.AddRange(_defectWorkBasketRequest.DefectSystemAreaId);
                    }
                    if (_defectWorkBasketRequest.Type != null && _defectWorkBasketRequest.Type.Any())
                    {
                        parameter.DefectPlannedFor.AddRange(_defectWorkBasketRequest.Type);
                    }
                    if (_defectWorkBasketRequest.CocStatus != null && _defectWorkBasketRequest.CocStatus.Any())
                    {
                        // Each COC flag is true when any entry in the request's status list equals
                        // the key value of the matching DefectCocStatus member. A list containing
                        // both values sets both flags.
                        parameter.IsShowOpenCoc = _defectWorkBasketRequest.CocStatus.Any(x => x == EnumsHelper.GetKeyValue(DefectCocStatus.Open));
                        parameter.IsShowApprovedCoc = _defectWorkBasketRequest.CocStatus.Any(x => x == EnumsHelper.GetKeyValue(DefectCocStatus.Approved));
                    }
                    if (_defectWorkBasketRequest.FlagStatus != null && _defectWorkBasketRequest.FlagStatus.Any())
                    {
                        // Flag statuses are compared against the same DefectCocStatus key values
                        // as the COC statuses.
                        parameter.IsShowOpenFlag = _defectWorkBasketRequest.FlagStatus.Any(x => x == EnumsHelper.GetKeyValue(DefectCocStatus.Open));
                        parameter.IsShowApprovedFlag = _defectWorkBasketRequest.FlagStatus.Any(x => x == EnumsHelper.GetKeyValue(DefectCocStatus.Approved));
                    }
                    // An explicit date range is used only when both ends are present. Otherwise
                    // the request's NewReportedDate is passed instead, and StartDate and EndDate
                    // stay unset.
                    if (_defectWorkBasketRequest.FromDate != null && _defectWorkBasketRequest.ToDate != null)
                    {
                        parameter.StartDate = Convert.ToDateTime(_defectWorkBasketRequest.FromDate);
                        parameter.EndDate = Convert.ToDateTime(_defectWorkBasketRequest.ToDate);
                    }
                    else
                    {
                        parameter.NewReportedDate = _defectWorkBasketRequest.NewReportedDate;
                    }
                    parameter.IsOffHire = _defectWorkBasketRequest.IsOffHire;
                    parameter.AddeddInDamageForm = _defectWorkBasketRequest.AddedInDamageForm;
                    parameter.IsGuaranteeClaim = _defectWorkBasketRequest.GuaranteeClaimRequired;
                    parameter.IsDefect = _defectWorkBasketRequest.IsDefect;
                    parameter.IsShowRescheduled = _defectWorkBasketRequest.IsShowRescheduledDefects;
                }
            }
            else
            {
                // When a filter view already exists, a request is applied with ShowAllDefects
                // forced to false. Here FromDate and ToDate are applied independently. The COC,
                // flag and rescheduled options and NewReportedDate are not copied in this branch.
                if (_defectWorkBasketRequest != null)
                {
                    if (parameter == null)
                        parameter = new DefectManagerStartParameter();
                    parameter.DamageFormLabel = DamageFormLabel;
                    parameter.ShowDue = _defectWorkBasketRequest.IsDue;
                    parameter.ShowOverdue = _defectWorkBasketRequest.IsOverdue;
                    parameter.IsCritical = _defectWorkBasketRequest.IsCritical;
                    if (_defectWorkBasketRequest.FromDate != null)
                        parameter.StartDate = Convert.ToDateTime(_defectWorkBasketRequest.FromDate);
                    if (_defectWorkBasketRequest.ToDate != null)
                        parameter.EndDate = Convert.ToDateTime(_defectWorkBasketRequest.ToDate);
                    parameter.AddeddInDamageForm = _defectWorkBasketRequest.AddedInDamageForm;
                    parameter.ShowAllDefects = false;
                    parameter.DefectCategories = new List<string>();
                    parameter.DefectStatuses = new List<string>();
                    parameter.DefectSystemAreaIds = new List<string>();
                    parameter.DefectPlannedFor = new List<string>();
                    if (_defectWorkBasketRequest.Category != null && _defectWorkBasketRequest.Category.Any())
                    {
                        parameter.DefectCategories.AddRange(_defectWorkBasketRequest.Category);
                    }
                    if (_defectWorkBasketRequest.Status != null && _defectWorkBasketRequest.Status.Any())
                    {
                        parameter.DefectStatuses.AddRange(_defectWorkBasketRequest.Status);
                    }
                    if (_defectWorkBasketRequest.DefectSystemAreaId != null && _defectWorkBasketRequest.DefectSystemAreaId.Any())
                    {
                        parameter.DefectSystemAreaIds.AddRange(_defectWorkBasketRequest.DefectSystemAreaId);
                    }
                    if (_defectWorkBasketRequest.Type != null && _defectWorkBasketRequest.Type.Any())
                    {
                        parameter.DefectPlannedFor.AddRange(_defectWorkBasketRequest.Type);
                    }

                    parameter.IsOffHire = _defectWorkBasketRequest.IsOffHire;
                    parameter.AddeddInDamageForm = _defectWorkBasketRequest.AddedInDamageForm;
                    parameter.IsGuaranteeClaim = _defectWorkBasketRequest.GuaranteeClaimRequired;
                    parameter.IsDefect = _defectWorkBasketRequest.IsDefect;
                }
                else
                {
                    // With no request, the same current-quarter default as the first branch is
                    // rebuilt.
                    if (parameter == null)
                        parameter = new DefectManagerStartParameter();

                    parameter = new DefectManagerStartParameter();
                    parameter.DamageFormLabel = this.DamageFormLabel;
                    parameter.ShowDue = false;
                    parameter.ShowOverdue = false;
                    parameter.ShowAllDefects = true;
                    DateTime currentDate = DateTime.Now;
                    switch (currentDate.Month)
                    {
                        case 1:
                        case 2:
                        case 3:
                            parameter.StartDate = new DateTime(DateTime.Now.Year, 1, 1);
                            break;
                        case 4:
                        case 5:
                        case 6:
                            parameter.StartDate = new DateTime(DateTime.Now.Year, 4, 1);
                            break;
                        case 7:
                        case 8:
                        case 9:
                            parameter.StartDate = new DateTime(DateTime.Now.Year, 7, 1);
                            break;
                        case 10:
                        case 11:
                        case 12:
                            parameter.StartDate = new DateTime(DateTime.Now.Year, 10, 1);
                            break;
                    }
                    parameter.EndDate = parameter.StartDate.Value.AddMonths(3).AddDays(-1);
                }
            }

            // Applied after either branch, whenever a request exists.
            if (parameter != null && _defectWorkBasketRequest != null)
            {
                parameter.IsSelectAllStatus = _defectWorkBasketRequest.IsSelectAllStatus;
            }

            // The selected vessel is attached to the parameter so that both the recorded URL and
            // the filter view know which vessel is in scope.
            if (this._selectedVessel != null && parameter != null)
            {
                parameter.SelectedVessel = this._selectedVessel;
                parameter.VesselId = this._selectedVessel.Identifier;
            }

            // The page is tagged with the selected vessel's identifier, or with an empty string
            // when no vessel or identifier is set.
            var pageTags = new Tags<string>(SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier) ? SelectedVessel.Identifier : string.Empty);
            SetURL(new PageSourceParameters
            {
                PageTags = ContextDataHelper.GenerateSourceTags(pageTags, null, null, true),
                NavigationDetails = new PageSourceNavigationDetails
                {
                    ModuleName = "DefectManager",
                    ViewName = "DefectWorkBasketView",
                    Param = parameter
                }
            });
            // Same condition as the parameter branch above. DefectsFilterView has not changed
            // since then, so a freshly built parameter goes to a new filter view, and a
            // request-based or default one refreshes the existing view.
            if (DefectsFilterView == null || _isFromDashboard)
            {
                // For the daughter-craft vessel view, the vessel id and name are written into the
                // parameter (empty strings when no vessel is selected), and it is marked as coming
                // from the dashboard before the filter view is built from it.
                if (IsDaughterCraftApplicable && IsVesselView)
                {
                    parameter.VesselId = this.SelectedVessel != null ? this.SelectedVessel.Identifier : string.Empty;
                    parameter.VesselName = this.SelectedVessel != null ? this.SelectedVessel.DisplayText : string.Empty;
                    parameter.IsFromDashboard = true;
                }
                // The filter view calls OnVoiFiltersSet once its VOI filters are ready, which lets
                // OnVoiFilterSet tick the request's VOI ratings.
                DefectsFilterView = new DefectManagerSideFilterViewModel(parameter, this.NavigationContext)
                {
                    OnVoiFiltersSet = () => OnVoiFilterSet()
                };

                // The vessel list starts open only outside the vessel view and only when no vessel
                // is selected yet.
                DefectsFilterView.IsVesselsOpen = !IsVesselView && SelectedVessel == null;

                if (DefectsFilterView.Filter != null && DefectsFilterView.Filter.MenuItem == null)
                {
                    DefectsFilterView.Filter.MenuItem = SelectedVessel;
                }

                // Applying the filter loads defects through GetVesselDefects. The handler is
                // attached only when this new instance is created, so refreshing an existing view
                // does not attach it again.
                DefectsFilterView.ApplyFilterAction += new Action<DefectManagerStartParameter>(GetVesselDefects);
            }
            else
            {
                // Arriving from the technical manager dashboard, or from locating a component,
                // loads the defects right away with the new parameter, in addition to refreshing
                // the filter view.
                if (_isFromTechnicalManagerDashboard || _locateComponent)
                {
                    DefectsFilterView.Filter.MenuItem = SelectedVessel;
                    GetVesselDefects(parameter);
                }
                DefectsFilterView.Refresh(parameter);
            }

            #region Defect Work Order Collection
            // The collection is built only once. Its refresh callback, selection, locate and reset
            // handlers are attached at that point.
            if (DefectWorkOrders == null)
            {
                DefectWorkOrders = new DefectWorkOrderCollectionViewModel(NavigationContext, _vesselId
                    , null, this.DamageFormLabel, ID, () => RefreshData());
                DefectWorkOrders.RaiseSelectedItemsChanged += new Action<List<DefectWorkBasketResponseViewModel>>(OnSelectedItemChanged);
                DefectWorkOrders.LocateDefectAction += new Action<DefectWorkBasketResponseViewModel>(LocateDefect);
                DefectWorkOrders.ResetFilterAction += new Action(ResetFilter);
                // Copied only at creation, so later runs of this method leave an existing
                // collection's rule flag as it was.
                DefectWorkOrders.CanCheckDefectRescheduleRules = _canCheckDefectRescheduleRules;

                DefectWorkOrders.OnSelectionChanged = () => OnSelectionChanged();
            }

            // A pending work order id or defect number from navigation is pushed into the
            // collection on every run, including when the collection already existed.
            if (!string.IsNullOrWhiteSpace(_defectWorkOrderId))
            {
                DefectWorkOrders.DefectWorkOrderId = _defectWorkOrderId;
            }

            if (_defectWorkBasketRequest != null && !string.IsNullOrWhiteSpace(_defectWorkBasketRequest.DefectNumber))
            {
                DefectWorkOrders.DefectNumber = _defectWorkBasketRequest.DefectNumber;
            }

            if (this.DefectTaskLists == null)
            {
                this.DefectTaskLists = new DefectTaskListViewModel(NavigationContext, this._vesselId);
            }
            #endregion

        }

        /// <summary>
        /// Rebuilds the recorded navigation parameter from the current state: either the live
        /// filter's selections or the current-quarter default. It then adds the DwoId of the first
        /// selected work order, or clears DwoId when nothing is selected.
        /// </summary>
        private void SetURL()
        {
            var parameters = new DefectManagerStartParameter();
            if (_defectsFilterView != null)
            {
                CopyPresentFilters(parameters, _defectsFilterView);
            }
            else
            {
                BuildDefaultParameter(parameters);
            }

            var pageTags = new Tags<string>(SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier) ? SelectedVessel.Identifier : string.Empty);
            // Only the first selected work order is recorded, even when several are selected.
            if (_defectWorkOrders != null && _defectWorkOrders.Any(d => d.IsSelected))
            {
                var defectWorkBasketResponse = _defectWorkOrders.FirstOrDefault(d => d.IsSelected);
                if (defectWorkBasketResponse != null && parameters != null)
                {
                    parameters.DwoId = defectWorkBasketResponse.DwoId;
                }
            }
            else if (parameters != null)
            {
                parameters.DwoId = null;
            }
            SetURL(new PageSourceParameters
            {
                PageTags = ContextDataHelper.GenerateSourceTags(pageTags, null, null, true),
                NavigationDetails = new PageSourceNavigationDetails
                {
                    ModuleName = "DefectManager",
                    ViewName = "DefectWorkBasketView",
                    Param = parameters
                }
            });
        }

        /// <summary>
        /// Fills the given parameter in place with the all-defects, current-quarter default and the
        /// selected vessel. SetURL always passes a fresh instance, so the null branch is not
        /// reached from there.
        /// </summary>
        private void BuildDefaultParameter(DefectManagerStartParameter startParameter)
        {
            if (startParameter == null)
            {
                startParameter = new DefectManagerStartParameter();
            }
            startParameter.DamageFormLabel = DamageFormLabel;
            startParameter.ShowDue = false;
            startParameter.ShowOverdue = false;
            startParameter.ShowAllDefects = true;
            // Maps a month to the first month of its quarter. For example, August gives ((8 - 1) /
            // 3) * 3 + 1 = 2 * 3 + 1 = 7, so the quarter starts on July 1.
            int startMonth = ((DateTime.Now.Month - 1) / 3) * 3 + 1;
            startParameter.StartDate = new DateTime(DateTime.Now.Year, startMonth, 1);
            // Unlike GetDamageFormLabel, which subtracts a day, this ends one second before the
            // next quarter. July 1 therefore gives September 30 at 23:59:59.
            startParameter.EndDate = startParameter.StartDate.Value.AddMonths(3).AddSeconds(-1);
            if (this._selectedVessel != null && startParameter != null)
            {
                startParameter.SelectedVessel = this._selectedVessel;
                startParameter.VesselId = this._selectedVessel.Identifier;
            }
        }

        /// <summary>
        /// Called back by the filter view. It ticks the request's VOI rating ids only when there is
        /// a request with at least one id and the filter view exists.
        /// </summary>
        private void OnVoiFilterSet()
        {
            if (_defectWorkBasketRequest != null && _defectWorkBasketRequest.VoiRatingIds != null && _defectWorkBasketRequest.VoiRatingIds.Any() && _defectsFilterView != null)
            {
                _defectsFilterView.UpdateVoiListChecks(_defectWorkBasketRequest.VoiRatingIds.ToList());
            }
        }

        /// <summary>
        /// Builds the "Add" drop-down with Defect and Guarantee Claim entries, shown at small and
        /// medium display sizes. The whole menu is enabled only when the module service grants
        /// permission for that security key.
        /// </summary>
        private void CreateDefectMenuItem()
        {
            ManageCreateDefect = new MenuItem();
            var menuItem = new MenuItemDropDownButton("Add", "PlusGeometry",
               new MenuItem[]
               {
                    new MenuItem
                    {
                         Command = NavigateCreateDefect,
                         Label = "Defect",
                         Icon="ArrowRightGeometry"
                    },
                    new MenuItem
                    {
                         Command = NavigateGuaranteeClaim,
                         Label = "Guarantee Claim",
                         Icon="ArrowRightGeometry"
                    }
               })
            { DisplaySize = DisplaySize.SmallAndMedium };
            ManageCreateDefect.Items.Add(menuItem);

            ManageCreateDefect.IsEnabled = this.VMService.ModuleService.GetSecurityKey("DefectManager",
                    "51C96FEF-C2D0-464A-8BC3-51837DC18280").Permission;
        }

        /// <summary>
        /// Both create commands stay disabled until something is selected in the category/component
        /// tree.
        /// </summary>
        private bool CanNavigateToCreateDefect()
        {
            return SelectedCategoryComponent != null;
        }

        /// <summary>
        /// Opens the system area/component picker when the selection can't identify a target. That
        /// happens when nothing is selected, when both the category and component ids are blank, or
        /// when the trimmed ParentId equals the CategoryId. Otherwise it opens the add/edit defect
        /// dialog for the selection. Both paths read SelectedVessel, so a vessel must already be
        /// selected.
        /// </summary>
        private void NavigateToCreateDefect()
        {
            if (SelectedCategoryComponent == null
                || (string.IsNullOrWhiteSpace(SelectedCategoryComponent.CategoryId)
                && string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId))
                ||
                (!string.IsNullOrWhiteSpace(SelectedCategoryComponent.ParentId)
                && !string.IsNullOrWhiteSpace(SelectedCategoryComponent.ParentId.Trim())
                && SelectedCategoryComponent.ParentId.Trim().Equals(SelectedCategoryComponent.CategoryId)))
            {
                // The picker opens with component selection optional, so choosing only a system
                // area is enough. ID is passed as the parent so the result can return to this
                // basket.
                var input = new Dictionary<string, object>
                {
                    { "VesselId", SelectedVessel.Identifier },
                    { "VesselName", SelectedVessel.DisplayText },
                    { "ChangeSystemArea", false },
                    { "ComponentSelectionMandatory", false },
                    { "SystemAreaOriginModule",EnumsHelper.GetKeyValue(VesselModules.Maintenance)},
                    { "ParentId",ID}
                };
                // The hierarchy template key is added only when one is known, so the picker gets
                // no empty template id.
                if (!string.IsNullOrWhiteSpace(_hierarchyTemplateId))
                {
                    input.Add("HierarchyTemplateId", _hierarchyTemplateId);
                }
                VMService.ModuleNavigationService.Common.NavigateSystemAreaComponentTreeView(NavigationContext, input);
            }
            else
            {
                if (SelectedCategoryComponent != null)
                {
                    AddDefectNavigationViewParameters lParameter = new AddDefectNavigationViewParameters()
                    {
                        ParentId = ID,
                        SystemAreaId = SelectedCategoryComponent.CategoryId,
                        ComponentId = SelectedCategoryComponent.ComponentId,
                        VesselId = SelectedVessel.Identifier,
                        VesselName = SelectedVessel.DisplayText,
                        DamageFormLabel = DamageFormLabel,
                        ParentComponentIdKey = SelectedCategoryComponent.ParentComponentId,
                        IsGuaranteeClaim = false,
                        OnVOIRatingSave = () => RefreshData()
                    };

                    VMService.ModuleNavigationService.DefectManager.NavigateToAddEditDefectDialog(NavigationContext, lParameter);
                }
            }
        }

        private bool CanNavigateToGuaranteeClaim()
        {
            return SelectedCategoryComponent != null;
        }

        /// <summary>
        /// Unlike the defect path, the picker opens whenever no component id is set and requires a
        /// component to be chosen. _isGuaranteeClaim is set before either branch and stays true
        /// after this returns.
        /// </summary>
        private void NavigateToGuaranteeClaim()
        {
            _isGuaranteeClaim = true;
            if (SelectedCategoryComponent == null || string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId))
            {
                var input = new Dictionary<string, object>
                {
                    { "VesselId", SelectedVessel.Identifier },
                    { "VesselName", SelectedVessel.DisplayText },
                    { "ChangeSystemArea", false },
                    { "ComponentSelectionMandatory", true },
                    { "SystemAreaOriginModule",EnumsHelper.GetKeyValue(VesselModules.Maintenance)},
                    { "ParentId",ID}
                };

                VMService.ModuleNavigationService.Common.NavigateSystemAreaComponentTreeView(NavigationContext, input);
            }
            else
            {
                if (SelectedCategoryComponent != null)
                {
                    VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(NavigationContext,
                        ID,
                        SelectedCategoryComponent.CategoryId,
                        SelectedCategoryComponent.ComponentId,
                        SelectedVessel.Identifier,
                        SelectedVessel.DisplayText,
                        null,
                        _damageFormLabel, SelectedCategoryComponent.ParentComponentId, _isGuaranteeClaim);
                }
            }
        }

        /// <summary>
        /// Fetches the work order statistics only when a vessel is selected. The busy counter is
        /// released in finally. A cancellation is swallowed.
        /// </summary>
        private async Task GetDefectWorkOrderStatistics(string vesselId, CancellationToken token)
        {
            List<DefectWorkOrderStatistic> result = null;
            AddIsBusy();
            try
            {
                if (SelectedVessel != null)
                {
                    result = await VMService.DataService.SSDefectManagerAPI.GetDefectWorkOrderStatistics(vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The statistics list is replaced only by a non-empty result. A cancelled, skipped or
            // empty fetch leaves the previous statistics on screen.
            if (result != null && result.Any())
            {
                DefectStatisticList = new SpecialisedObservableCollection<DefectWorkOrderStatisticViewModel>(NavigationContext, result.Select(x => new DefectWorkOrderStatisticViewModel(x, NavigationContext)));
            }
        }

        /// <summary>
        /// Refreshing is blocked while the page is busy and until a tree item is selected.
        /// </summary>
        private bool CanRefresh()
        {
            return !IsBusy && SelectedCategoryComponent != null;
        }

        /// <summary>
        /// Starts RefreshAsync without awaiting it, so the command returns at once.
        /// </summary>
        private void Refresh()
        {
            Task task = RefreshAsync();
        }

        private async System.Threading.Tasks.Task RefreshAsync()
        {
            // The completion handler is subscribed before Refresh is called, so a refresh that
            // finishes straight away still lowers the busy counter.
            DefectWorkOrders.OnRefreshComplete += RemoveDefectsIsBusy;
            DefectWorkOrders.Refresh();
        }

        /// <summary>
        /// Unsubscribes itself first, so each subscription made by RefreshAsync lowers the busy
        /// counter exactly once.
        /// </summary>
        private void RemoveDefectsIsBusy()
        {
            DefectWorkOrders.OnRefreshComplete -= RemoveDefectsIsBusy;
            RemoveIsBusy();
        }
        #endregion
    }
}
