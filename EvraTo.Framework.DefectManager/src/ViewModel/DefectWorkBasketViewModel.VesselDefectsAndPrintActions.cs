/*
 * Loads a vessel's defects into the work basket, browses its component tree, and supplies the
 * print and other-action menus. GetVesselDefects reads the vessel from the filter panel and starts
 * GetVesselDefectsAsync. That method loads position, header, statistics and tree data in parallel,
 * then creates or reuses the work order list, pushes the filter values onto it, and either
 * rebuilds the tree root for a new vessel or locates or refreshes. GetChildComponents and
 * GetComponentAreaHierarcyPath load children and the breadcrumb path for the selected tree node.
 * The vessel load, GetChildComponents and GetComponentAreaHierarcyPath share one current
 * cancellation token, and every AddIsBusy is paired with a RemoveIsBusy. Report commands are
 * enabled by the Can methods, which are re-checked whenever the selection changes.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using EvraTo.Framework.Common.Module;
using System.ComponentModel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModel.DaughterCraft;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.VesselDetails;

namespace EvraTo.Framework.DefectManager.ViewModel
{
    public partial class DefectWorkBasketViewModel : BaseNavigationViewModel
    {
        #region Methods

        #region Public Command Methods

        /// <summary>
        /// Copies the filter panel's dates and flag options onto the work order list, but only when
        /// both the panel and its Filter exist.
        /// </summary>
        private void SetDefectsSearchParameters()
        {
            if (this.DefectsFilterView != null && this.DefectsFilterView.Filter != null)
            {
                DefectWorkOrders.FromDate = this.DefectsFilterView.Filter.StartDate;
                DefectWorkOrders.ToDate = this.DefectsFilterView.Filter.EndDate;
                DefectWorkOrders.IsCritical = DefectsFilterView.Filter.IsCritical;
                DefectWorkOrders.ShowDue = DefectsFilterView.Filter.ShowDue;
                DefectWorkOrders.ShowOverdue = DefectsFilterView.Filter.ShowOverdue;
                DefectWorkOrders.AddInDamageForm = DefectsFilterView.Filter.AddeddInDamageForm;
                DefectWorkOrders.IsGuaranteeClaim = DefectsFilterView.Filter.IsGuaranteeClaim;
                DefectWorkOrders.IsDefect = DefectsFilterView.Filter.IsDefect;
                DefectWorkOrders.IsOffHire = DefectsFilterView.Filter.IsOffHire;
                DefectWorkOrders.IsShowOpenCoc = DefectsFilterView.Filter.IsShowOpenCoc;
                DefectWorkOrders.IsShowApprovedCoc = DefectsFilterView.Filter.IsShowApprovedCoc;
                DefectWorkOrders.IsShowRescheduled = DefectsFilterView.Filter.IsShowRescheduled;
                DefectWorkOrders.NewReportedDate = DefectsFilterView.Filter.NewReportedDate;
                DefectWorkOrders.IsShowOpenFlag = DefectsFilterView.Filter.IsShowOpenFlag;
                DefectWorkOrders.IsShowApprovedFlag = DefectsFilterView.Filter.IsShowApprovedFlag;
            }
            // These six values are set outside the filter check, so they reach the list even when
            // DefectsFilterView or its Filter is null.
            DefectWorkOrders.Priority = this._priorities;
            DefectWorkOrders.Status = this._statuses;
            DefectWorkOrders.Type = this._types;
            DefectWorkOrders.Category = this._categories;
            DefectWorkOrders.DefectSystemAreaIds = this._defectSystemAreas;
            DefectWorkOrders.VoiRatings = this._voiRatings;
        }

        
        /// <summary>
        /// The dictionary must hold both keys: the indexer throws KeyNotFoundException for a
        /// missing key, and the bool unboxing throws if the value is null or not a bool.
        /// </summary>
        private void NavigateAddDefect(Dictionary<string, object> parameter)
        {
            if (parameter != null)
            {
                _selectedTreeComponent = parameter["ComponentTreeResponse"] as ComponentCategoryTreeResponseViewModel;
                // This flag is stored on the view model and then passed to the dialog as
                // IsGuaranteeClaim.
                _isComponentSelectionMandatory = (bool)parameter["ComponentSelectionMandatory"];
                // If the vessel has no identifier or the tree value did not cast to a tree node,
                // nothing opens, but both fields above have already been overwritten.
                if (SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier) && _selectedTreeComponent != null)
                {
                    // The dialog gets the selected node's category as the system area, the node's
                    // own and parent component ids, and RefreshData as its OnVOIRatingSave
                    // callback.
                    AddDefectNavigationViewParameters dialogParams = new AddDefectNavigationViewParameters
                    {
                        ParentId = this.ID,
                        SystemAreaId = this._selectedTreeComponent.CategoryId,
                        ComponentId = _selectedTreeComponent.ComponentId,
                        VesselId = SelectedVessel.Identifier,
                        VesselName = SelectedVessel.DisplayText,
                        DamageFormLabel = DamageFormLabel,
                        ParentComponentIdKey = _selectedTreeComponent.ParentComponentId,
                        IsGuaranteeClaim = _isComponentSelectionMandatory, 
                        OnVOIRatingSave = new Action(RefreshData)
                    };

                    this.VMService.ModuleNavigationService.DefectManager.NavigateToAddEditDefectDialog(this.NavigationContext, dialogParams);
                }
            }

        }

        /// <summary>
        /// Builds a container item whose children are the small Refresh and Planning buttons, each
        /// bound to its command.
        /// </summary>
        private MenuItem GetOtherActions()
        {
            var items = new MenuItem();

            items.Items.Add(new MenuItem("Refresh", "Refresh", "RefreshGeometry", RefreshDefectsCommand) { DisplaySize = DisplaySize.Small });
            items.Items.Add(new MenuItem("Planning", "Planning", "ViewGeometry", PlanningCommand) { DisplaySize = DisplaySize.Small });

            return items;
        }
        /// <summary>
        /// Builds a single "Defects" dropdown holding five report entries; each entry's enabled
        /// state comes from the command behind it.
        /// </summary>
        private MenuItem GetPrintActions()
        {
            var items = new MenuItem();
            items.Items.Add(new MenuItemDropDownButton("Defects", "PrintGeometry", new MenuItem[] { new MenuItem("Defect Details", "Defect Details", null, DefectManagerDetailsReportCommand), new MenuItem("Defect List", "Defect List", null, DefectManagerListingReportCommand), new MenuItem("Defect Damage Detail", "Defect Damage Detail", null, DefectDamageDetailReportCommand), new MenuItem("Defect Damage List", "Defect Damage List", null, DefectDamageListReportCommand), new MenuItem("Defect Manager Reschedule Request", "Defect Manager Reschedule Request", null, DefectManagerRescheduleRequestCommand) }) { DisplaySize = DisplaySize.Small, EllipseSize = 18 });
            return items;
        }

        /// <summary>
        /// The details report needs a selected row and a vessel; unlike the listing checks, the
        /// vessel identifier is not tested here.
        /// </summary>
        private bool CanPrintDefectManagerDetailsReport()
        {
            return this.SelectedVessel != null && this.DefectWorkOrders != null && this.DefectWorkOrders.SelectedItem != null;
        }
        /// <summary>
        /// Starts the async report and keeps only the Task in a local, so the command handler
        /// returns without waiting for the report.
        /// </summary>
        private void PrintDefectManagerDetailsReport()
        {
            var task = PrintDefectManagerDetailsReportAsync();
        }
        /// <summary>
        /// The listing covers the whole list, so it needs a vessel with an identifier and the list,
        /// but no selected row.
        /// </summary>
        private bool CanPrintDefectManagerListingReport()
        {
            return this.SelectedVessel != null && !string.IsNullOrWhiteSpace(this.SelectedVessel.Identifier) && this.DefectWorkOrders != null;
        }
        private void PrintDefectManagerListingReport()
        {
            var task = PrintDefectManagerListingReportAsync();
        }
        private bool CanPrintDefectDamageListReport()
        {
            return this.SelectedVessel != null && !string.IsNullOrWhiteSpace(this.SelectedVessel.Identifier)  && this.DefectWorkOrders != null;
        }
        private void PrintDefectDamageListReport()
        {
            var task = PrintDefectDamageListReportAsync();
        }
        /// <summary>
        /// The damage detail report needs only a selected row; the vessel is not checked.
        /// </summary>
        private bool CanPrintDefectDamageDetailReport()
        {
            return  this.DefectWorkOrders != null && this.DefectWorkOrders.SelectedItem != null;
        }
        private void PrintDefectDamageDetailReport()
        {
            var task = PrintDefectDamageDetailReportAsync();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Create the progress indicator
        /// </summary>
        private void CreateProgess()
        {
            // The null check means the indicator is created once, and its completion handler is
            // subscribed only that one time.
            if (this.Progress == null)
            {
                this.Progress = new ProgressIndicator();
                this.Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// When progress completes, the indicator is handed to CleanupProgess.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// This runs only when the filter panel has either a vessel list or a daughter tree;
        /// otherwise the call does nothing.
        /// </summary>
        private void GetVesselDefects(object parameter)
        {
            if (this.DefectsFilterView != null && (this.DefectsFilterView.Vessels != null || this.DefectsFilterView.DaughterTree != null))
            {
                // Closes the vessel dropdown before the load starts.
                this.DefectsFilterView.IsVesselsOpen = false;
                if (this.DefectsFilterView.Filter != null)
                {
                    this.SelectedVessel = this.DefectsFilterView.Filter.MenuItem;
                    // If the filter has no vessel, one is built from the header detail already
                    // loaded, so a reload keeps the vessel currently shown.
                    if (SelectedVessel == null && VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null)
                    {
                        SelectedVessel = new UserMenuItem()
                        {
                            Identifier = VesselHeaderDetail.VesselDetail.Id,
                            DisplayText = VesselHeaderDetail.VesselDetail.Name
                        };
                    }
                }
                // Search details are reset before the load, and the async load runs without being
                // awaited here.
                ResetSearchParameterDetail();
                var task = GetVesselDefectsAsync(parameter);
            }
        }

        private async Task GetVesselDefectsAsync(object parameter)
        {
            #region busy update
            // This busy mark is removed on every exit path: on cancellation, on rethrown errors,
            // and before the list setup below.
            this.AddIsBusy();

            // Cancel any current operation then create a new token for the newly requested operation.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            #endregion
            // With no selected vessel, the four loads are skipped, but the code after them still
            // runs on whatever VesselHeaderDetail already holds.
            if (SelectedVessel != null)
            {
                try
                {
                    // The four loads run concurrently. If one is cancelled, the method returns
                    // quietly; any other failure is rethrown once the busy mark is removed. Only
                    // the position, statistics and tree checks receive the token.
                    await Task.WhenAll(new[]
                    {
                        GetVesselPosition(token),
                        GetVesselHeaderDetail(SelectedVessel.Identifier),
                        GetDefectWorkOrderStatistics(SelectedVessel.Identifier,token),
                        CheckNewSysteamAreaComponentTreeApplicable(SelectedVessel.Identifier, token)
                    });
                }
                catch (OperationCanceledException)
                {
                    this.RemoveIsBusy();
                    return;
                }
                catch
                {
                    this.RemoveIsBusy();
                    throw;
                }
            }            
            #region done busy update
            this.RemoveIsBusy();
            #endregion
            // Nothing below runs until a vessel header with detail is loaded.
            if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null)
            {
                // The list is created only once, and its handlers are wired only at creation, so
                // later loads reuse it without adding duplicate subscriptions.
                if (DefectWorkOrders == null)
                {
                    DefectWorkOrders = new EvraTo.Framework.DefectManager.ViewModel.Data.DefectWorkOrderCollectionViewModel(base.NavigationContext, VesselHeaderDetail.VesselDetail.Id, VesselHeaderDetail.VesselDetail.Name, DamageFormLabel,this.ID,new Action(RefreshData));

                    DefectWorkOrders.RaiseSelectedItemsChanged += OnSelectedItemChanged;
                    DefectWorkOrders.LocateDefectAction += LocateDefect;
                    DefectWorkOrders.ResetFilterAction += ResetFilter;
                    DefectWorkOrders.OnSelectionChanged = OnSelectionChanged;
                }

                // A pending work order id or defect number is passed to the list only when it is
                // non-blank.
                if (!string.IsNullOrWhiteSpace(_defectWorkOrderId))
                {
                    DefectWorkOrders.DefectWorkOrderId = _defectWorkOrderId;
                }

                if (_defectWorkBasketRequest != null && !string.IsNullOrWhiteSpace(_defectWorkBasketRequest.DefectNumber))
                {
                    DefectWorkOrders.DefectNumber = _defectWorkBasketRequest.DefectNumber;
                }


                // The task list is rebuilt on every load for the header's vessel id.
                DefectTaskLists = new DefectTaskListViewModel(base.NavigationContext, VesselHeaderDetail.VesselDetail.Id);
                // Additional filters are set before SetDefectsSearchParameters copies the
                // filter-panel values and field lists onto the list.
                SetAdditionalFilters();
                if (SelectedVessel != null && DefectsFilterView != null && DefectsFilterView.Filter != null)
                {
                    SetDefectsSearchParameters();
                }

                // The detail view model is kept across loads and created only if absent.
                if (DefectWorkOrderDetail == null)
                {
                    DefectWorkOrderDetail = new DefectWorkOrderDetailViewModel(this.NavigationContext, false);
                }

                // The detail menu entries are merged into the list's context menu once. If any
                // part is missing, _isInitialLoad stays true and the merge is tried again on the
                // next load.
                if(DefectWorkOrders != null && DefectWorkOrders.ContextMenu != null && DefectWorkOrderDetail != null && DefectWorkOrderDetail.ShowDetailsMenu != null && _isInitialLoad)
                {
                    DefectWorkOrders.ContextMenu.AddRange(DefectWorkOrderDetail.ShowDetailsMenu);
                    _isInitialLoad = false;
                }

                // The tree is rebuilt when the vessel differs from the last one loaded or when no
                // tree exists. For example, after loading "A", choosing "B" rebuilds; reloading
                // "A" with a tree present takes the else branch.
                if ((SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier) && !SelectedVessel.Identifier.Equals(_vesselId)) || CategoryComponent == null)
                {
                    // Remembering the vessel makes the next load of the same vessel take the else
                    // branch.
                    _vesselId = SelectedVessel.Identifier;

                    // This uses whatever token is current at this point, which is the one created
                    // above unless another operation has since replaced it.
                    await GetVesselSpecificAttributes(this.GetCurrentCancellationToken());
                    // The new root node is built from a response carrying only the vessel name.
                    var categoryComponent = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = VesselHeaderDetail.VesselDetail.Name }, this.NavigationContext);
                    if (CategoryComponent == null)
                    {
                        CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
                    }
                    // Old nodes are cleaned up before they are removed, then the single root is
                    // added and selected.
                    CategoryComponent.CleanupItems();
                    CategoryComponent.Clear();
                    CategoryComponent.Add(categoryComponent);
                    SelectedCategoryComponent = CategoryComponent.FirstOrDefault();
                    if (DefectWorkOrders != null)
                    {
                        DefectWorkOrders.VesselName = VesselHeaderDetail.VesselDetail.Name;
                        DefectWorkOrders.VesselId = VesselHeaderDetail.VesselDetail.Id;
                        // The list's vessel name, id and risk-and-safety flag are updated only
                        // when the vessel or tree changes, not on a plain refresh.
                        DefectWorkOrders.DefectRiskAndSafetyMandatory = _defectRiskAndSafetyMandatory;
                    }
                }
                else
                {
                    // For the same vessel, when a request names a component other than the
                    // selected node and the locate flag is set, that component is located once and
                    // the flag is cleared; otherwise the list is simply refreshed.
                    if (SelectedCategoryComponent != null && _defectWorkBasketRequest != null && SelectedCategoryComponent.ComponentId != _defectWorkBasketRequest.ComponentId && _locateComponent)
                    {
                        await LocateComponentAsync();
                        _locateComponent = false;
                    }
                    else
                    {
                        DefectWorkOrders.Refresh();
                    }
                }
                                 
            }

            // Raise Command changes.
            RaiseCommandChanges();
        }

        /// <summary>
        /// The list raises this handler when its selection changes. The three command refreshes
        /// below re-check the report and export commands that depend on the selection.
        /// </summary>
        private void OnSelectedItemChanged(List<DefectWorkBasketResponseViewModel> selectedItems)
        {
            if (_defectManagerDetailsReportCommand != null)
            {
                _defectManagerDetailsReportCommand.RaiseCanExecuteChanged();
            }
            if (_exportDefectWorkOrdersCommand != null)
            {
                _exportDefectWorkOrdersCommand.RaiseCanExecuteChanged();
            }
            if (_defectDamageDetailReportCommand != null)
            {
                _defectDamageDetailReportCommand.RaiseCanExecuteChanged();
            }
            // The detail view model is created if absent, because the else branch below sets its
            // visibility.
            if (DefectWorkOrderDetail == null)
            {
                DefectWorkOrderDetail = new DefectWorkOrderDetailViewModel(this.NavigationContext, false);
            }
            // Details are shown only for exactly one selected row with a current SelectedItem; no
            // selection or several selected rows hide them.
            if (DefectWorkOrders != null && DefectWorkOrders.SelectedItem != null && selectedItems != null && selectedItems.Any() && selectedItems.Count == 1)
            {
                IsShowDetails = true;
                // The selection is broadcast with this view's navigation context ID, or null when
                // there is no context.
                Messenger.Default.Send<SelectionMessage<DefectWorkBasketResponseViewModel>>(new SelectionMessage<DefectWorkBasketResponseViewModel>(DefectWorkOrders.SelectedItem, this.NavigationContext != null ? this.NavigationContext.ID : null, null));
                // When opened from the technical manager dashboard, the first single selection
                // opens the defect as if it were double-clicked, and the flag is cleared so this
                // happens only once.
                if (_isFromTechnicalManagerDashboard)
                {
                    DefectWorkOrders.DefectDoubleClickCommand.Execute(null);
                    _isFromTechnicalManagerDashboard = false;
                }
            }
            else
            {
                IsShowDetails = false;
                DefectWorkOrderDetail.IsVisible = false;
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// The previous position view model is cleaned up and cleared first, so an old position is
        /// not shown while the new one loads.
        /// </summary>
        private async Task GetVesselPosition(CancellationToken cancelToken)
        {
            List<VesselPosition> vesselPositions = null;
            VesselPosition nextPosition = null;
            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }

            try
            {
                // A cancelled request leaves the list null, and the code continues with the
                // fallback below.
                if (SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier))
                    vesselPositions = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new[] { SelectedVessel.Identifier }, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            // The earliest DateOfArrival is taken as the next position; for arrivals on the 5th
            // and the 3rd, the 3rd is chosen.
            if (vesselPositions != null && vesselPositions.Any())
                nextPosition = vesselPositions.OrderBy(x => x.DateOfArrival).FirstOrDefault();

            // With no position found, a placeholder is built from the vessel id and name. If the
            // vessel has no display text, VesselNextPosition stays null.
            if (SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier) && !string.IsNullOrWhiteSpace(SelectedVessel.DisplayText))
                VesselNextPosition = nextPosition != null ? new VesselPostionViewModel(nextPosition, NavigationContext) :
                    new VesselPostionViewModel(NavigationContext, SelectedVessel.Identifier, SelectedVessel.DisplayText);
        }
        /// <summary>
        /// The header view model is created once and retargeted on each call. Because the callback
        /// is assigned rather than added, repeated calls do not stack handlers.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext,this.ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            VesselHeaderDetail.ShowCraftDetails = true;
            VesselHeaderDetail.SelectedVesselChanged = OnSelectedCraftChanged;
            // This busy mark nests inside the caller's own, so the indicator stays on until both
            // are removed.
            this.AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            this.RemoveIsBusy();

        }

        /// <summary>
        /// Forwards a craft chosen in the header to the filter panel, ignoring null selections.
        /// </summary>
        private void OnSelectedCraftChanged(CraftHeaderDetailsResponseViewModel vessel)
        {
            if (DefectsFilterView != null && vessel != null)
            {
                DefectsFilterView.OnSelectedCraftChanged(vessel);
            }
        }
        /// <summary>
        /// Takes the previously loaded child components off the selected node before its children
        /// are loaded again.
        /// </summary>
        private void DetachChildComponents()
        {
            if (SelectedCategoryComponent != null && SelectedCategoryComponent.Childernodes != null && SelectedCategoryComponent.Childernodes.Any())
            {
                // Items are cleaned up before Clear, while they are still reachable through the
                // collection.
                SelectedCategoryComponent.Childernodes.CleanupItems();
                SelectedCategoryComponent.Childernodes.Clear();
            }
        }

        /// <summary>
        /// Gives each listed defect whose component is one of the loaded child nodes that child
        /// node as its component. Each row gets its own wrapper over the node's entity, as the
        /// work order list builds them, because a row cleans up its component with itself.
        /// </summary>
        private void AttachChildComponents(SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> childNodes, Dictionary<string, List<DefectWorkBasketResponseViewModel>> defectsByComponentId)
        {
            // Returns at once when there are no child nodes or no defects grouped by component.
            if (childNodes == null || defectsByComponentId == null || !defectsByComponentId.Any())
            {
                return;
            }

            foreach (var childNode in childNodes)
            {
                List<DefectWorkBasketResponseViewModel> defects;
                // Defects are matched by exact component id string; nodes with no id, or with no
                // matching defects, are skipped.
                if (childNode == null || string.IsNullOrWhiteSpace(childNode.ComponentId) || !defectsByComponentId.TryGetValue(childNode.ComponentId, out defects))
                {
                    continue;
                }

                foreach (var defect in defects)
                {
                    // Each defect's previous component wrapper is cleaned up before a new one is
                    // assigned.
                    if (defect.SelectedCategoryComponent != null)
                    {
                        defect.SelectedCategoryComponent.Cleanup();
                    }
                    defect.SelectedCategoryComponent = new ComponentCategoryTreeResponseViewModel(childNode.Entity, NavigationContext);
                }
            }
        }

        /// <summary>
        /// This runs only for a selected node with a component id and a vessel with an identifier;
        /// otherwise the children are left unchanged.
        /// </summary>
        private async Task GetChildComponents()
        {
            if (SelectedCategoryComponent != null && SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier) && !string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId))
            {
                // Old children are removed first, so reloading a node does not append duplicates.
                DetachChildComponents();
                this.AddIsBusy();

                // Taking over the shared token means a vessel load or path lookup still in flight
                // is cancelled in favour of this request.
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();
                List<ComponentCategoryTreeResponse> subComponents = null;
                try
                {
                    subComponents = await this.VMService.DataService.VesselServiceCoreAPI.GetSubComponents(new ComponentCategoryTreeRequest
                    {
                        VesselId = SelectedVessel.Identifier,
                        ParentComponentId = SelectedCategoryComponent.ComponentId
                    }, token);

                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    // A cancelled request leaves subComponents null, which leads to the else
                    // branch and no children.
                    this.RemoveIsBusy();
                }
                if (subComponents != null && subComponents.Any())
                {
                    if (SelectedCategoryComponent.Childernodes == null)
                    {
                        SelectedCategoryComponent.Childernodes = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
                    }
                    // Children are added in order of name.
                    foreach (var component in subComponents.OrderBy(x => x.Name))
                    {
                        SelectedCategoryComponent.Childernodes.Add(new ComponentCategoryTreeResponseViewModel(component, NavigationContext));
                    }
                    // Defects are grouped by component id, skipping null ids. For example, D1 and
                    // D2 on "C7" and D3 on "C9" give {"C7": [D1, D2], "C9": [D3]}; only groups
                    // that match a loaded child are attached.
                    var defectsByComponentId = new Dictionary<string, List<DefectWorkBasketResponseViewModel>>();
                    foreach (var defect in DefectWorkOrders)
                    {
                        if (defect.ComponentId == null)
                        {
                            continue;
                        }
                        if (defectsByComponentId.ContainsKey(defect.ComponentId))
                        {
                            defectsByComponentId[defect.ComponentId].Add(defect);

                        }
                        else
                        {
                            defectsByComponentId.Add(defect.ComponentId, new List<DefectWorkBasketResponseViewModel> { defect });
                        }
                    }
                    AttachChildComponents(SelectedCategoryComponent.Childernodes, defectsByComponentId);

                    // Raise Command Changes.
                    RaiseCommandChanges();
                }
                else
                {
                    // With no subcomponents, any remaining children are cleaned up and removed.
                    if (SelectedCategoryComponent.Childernodes != null && SelectedCategoryComponent.Childernodes.Any())
                    {
                        SelectedCategoryComponent.Childernodes.CleanupItems();
                        SelectedCategoryComponent.Childernodes.Clear();

                    }
                }
            }
        }
        /// <summary>
        /// The list calls this through OnSelectionChanged, set when the list is created, so each
        /// selection change updates the URL.
        /// </summary>
        void OnSelectionChanged()
        {
            SetURL();
        }

        private async Task GetComponentAreaHierarcyPath()
        {
            // The lookup needs a vessel that has already been loaded and a selected node with a
            // category id; otherwise the else branch builds the path locally.
            if (!string.IsNullOrWhiteSpace(_vesselId) && SelectedCategoryComponent != null && !string.IsNullOrWhiteSpace(SelectedCategoryComponent.CategoryId))

            {
                // The empty starting list means a cancelled lookup ends as "no hierarchy": the
                // list becomes null and the path becomes empty.
                List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
                this.AddIsBusy();
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();
                try
                {
                    // A node with a component id is looked up by that id, with no system area. A
                    // node without one is looked up by its parent component plus its own category
                    // as the system area.
                    componentHierarchy = await this.VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest
                    {
                        VesselId = SelectedVessel.Identifier,
                        ComponentId = string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId) ? SelectedCategoryComponent.ParentComponentId : SelectedCategoryComponent.ComponentId,
                        SystemAreaId = string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId) ? SelectedCategoryComponent.CategoryId : null
                    }, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                if (componentHierarchy != null && componentHierarchy.Any())
                {
                    ComponentAreaHierarchyList = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, this.NavigationContext)));
                    // Entries are ordered by Index, highest first, for both the list and the path
                    // text.
                    ComponentAreaHierarchyList = ComponentAreaHierarchyList.OrderByDescending(x => x.Index).ToList();
                }
                else
                {
                    ComponentAreaHierarchyList = null;
                }
                var _systemAreaPathAppending = "";

                if (componentHierarchy != null && componentHierarchy.Any())
                {
                    // For example, indexes 0 "Pump", 1 "Engine Room" and 2 "Machinery" give
                    // "Machinery > Engine Room > Pump".
                    _systemAreaPathAppending = string.Join(" > ", componentHierarchy.OrderByDescending(x => x.Index).Select(y => y.Name).ToList());

                }

                SystemAreaPath = _systemAreaPathAppending;
            }
            else
            {
                ComponentAreaHierarchyList = null;
                // Without a lookup, the path is the node's own name only when its SyaId is set;
                // otherwise it is empty.
                SystemAreaPath = SelectedCategoryComponent != null && !string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId) ? SelectedCategoryComponent.Name : "";
            }
            // A pending locate request is handled after the path is set, whichever branch ran, and
            // then the flag is cleared.
            if (_locateComponent)
            {
                await LocateComponentAsync();
                _locateComponent = false;
            }
        }
        #endregion

        #endregion
    }
}
