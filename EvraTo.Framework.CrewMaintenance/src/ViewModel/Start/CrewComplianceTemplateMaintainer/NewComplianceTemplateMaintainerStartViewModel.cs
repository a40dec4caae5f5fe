/*
 * Drives a three-tab compliance screen. Tab 0 is the template list and detail that the base class
 * builds through CreateSideList and CreateDetail. Tab 1 builds an editable substitution collection
 * on first visit, and tab 2 loads active rules on first visit if the user holds a security key.
 * Tab changes are refused while the navigation context is dirty. The lazily created commands get
 * their enabled state refreshed through RaiseCommandChanges when selection or dirty state changes.
 * Rules saved in dialogs come back through OnSaveExecuted, which merges, re-sorts and renumbers
 * the rule list.
 */
#region NameSpaces

using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Command;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewComplianceTemplateMaintainer.Substitution;

#endregion NameSpaces

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewComplianceTemplateMaintainer
{
    /// <summary>
    /// List/detail view model whose side list and detail are template view models, with the
    /// substitution and rule tabs held as extra collections beside them.
    /// </summary>
    public class NewComplianceTemplateMaintainerStartViewModel : ListDetailViewModel<ComplianceTemplateSummaryViewModel>
    {
        #region Fields

        /// <summary>
        /// Backing value for the tab switch: 0 is templates, 1 is substitutions, 2 is the rule
        /// maintainer, and any other value only raises the tab flags.
        /// </summary>
        private int _selectedTabIndex;

        private NewComplianceTemplateMaintainerStartItemsViewModel _complianceTemplateSideList;

        private NewComplianceTemplateMaintainerStartItemViewModel _complianceTemplateDetail;

        private NewSubstitutionEditableCollectionViewModel _substitutionCollection;

        /// <summary>
        /// Stays null until tab 2 is first opened with permission, or until GetActiveRulesAsync
        /// needs a target for its busy indicator.
        /// </summary>
        private SpecialisedObservableCollection<RuleMasterResponseViewModel> _ruleMaintainerList;

        /// <summary>
        /// Built on first read of RuleContextMenu and cleared in Cleanup.
        /// </summary>
        private List<MenuItem> _ruleContextMenu;

        #endregion Fields

        #region Interface Properties

        /// <summary>
        /// Both tab flags are raised after every setter call that reaches the else branch, so
        /// bindings follow the stored index.
        /// </summary>
        public bool IsSubstitutionTabSelected => SelectedTabIndex == 1;

        public bool IsRuleMaintainerTabSelected => SelectedTabIndex == 2;

        /// <summary>
        /// Property for Selected Tab Index
        /// </summary>
        public int SelectedTabIndex
        {
            get => _selectedTabIndex;
            set
            {
                // A dirty context blocks a real change of tab, so unsaved edits on the current tab
                // cannot be left behind silently.
                if (NavigationContext.IsDirty && _selectedTabIndex != value)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "The current record has changes! Save or Cancel to proceed.");
                    // Reassigning the stored value goes through the setter again, and because the
                    // index is unchanged it takes the else branch, where Set reports no change and
                    // only the two tab flags are raised.
                    SelectedTabIndex = _selectedTabIndex;
                }
                else
                {
                    // Set returns true only when the value actually changed, so the lazy creation
                    // below runs only on a real switch.
                    if (Set(() => SelectedTabIndex, ref _selectedTabIndex, value))
                    {
                        switch (value)
                        {
                            case 0:
                                // The side list gets true only while its own tab is shown, and
                                // false from the other two tabs.
                                ComplianceTemplateSideList?.RaiseCommandChanges(true);
                                break;
                            case 1:
                                // The substitution collection is created and loaded once, and its
                                // dirty-changed event is hooked here so the save and cancel
                                // commands can re-evaluate.
                                if (SubstitutionCollection == null)
                                {
                                    SubstitutionCollection = new NewSubstitutionEditableCollectionViewModel(NavigationContext);
                                    SubstitutionCollection.Refresh();
                                    SubstitutionCollection.NavigationContext.IsDirtyChanged += OnSunstitutionNavigationContextIsDirtyChanged;
                                }
                                ComplianceTemplateSideList?.RaiseCommandChanges(false);
                                break;
                            case 2:
                                // Without this key the method returns after Set has already stored
                                // 2, which skips the tab-flag notifications at the end of the
                                // setter.
                                if (!VMService.ModuleService.GetSecurityKey("CrewMaintenance", "125CCD86-078D-4CEE-8F4A-CFE684AF75B0").Permission)
                                {
                                    return;
                                }
                                if (_ruleMaintainerList == null)
                                {
                                    RuleMaintainerList = new SpecialisedObservableCollection<RuleMasterResponseViewModel>(NavigationContext);
                                    RuleMaintainerList.OnSelectedItemChanged += OnSeletedItemChanged;
                                    // Not awaited, so the rows appear when the request finishes
                                    // and the tab opens at once with an empty list.
                                    SetActiveRulesDataAsync();
                                }
                                ComplianceTemplateSideList?.RaiseCommandChanges(false);
                                break;
                            default:
                                break;
                        }
                    }
                    RaisePropertyChanged(() => IsSubstitutionTabSelected);
                    RaisePropertyChanged(() => IsRuleMaintainerTabSelected);
                }
            }
        }

        /// <summary>
        /// Assigned by CreateSideList, and used by the tab switch to turn its commands on or off.
        /// </summary>
        public NewComplianceTemplateMaintainerStartItemsViewModel ComplianceTemplateSideList
        {
            get => _complianceTemplateSideList;
            set => Set(() => ComplianceTemplateSideList, ref _complianceTemplateSideList, value);
        }

        /// <summary>
        /// Assigned as a side effect of CreateDetail so Cleanup can reach the detail.
        /// </summary>
        public NewComplianceTemplateMaintainerStartItemViewModel ComplianceTemplateDetail
        {
            get => _complianceTemplateDetail;
            set => Set(() => ComplianceTemplateDetail, ref _complianceTemplateDetail, value);
        }

        public NewSubstitutionEditableCollectionViewModel SubstitutionCollection
        {
            get => _substitutionCollection;
            set => Set(() => SubstitutionCollection, ref _substitutionCollection, value);
        }

        public SpecialisedObservableCollection<RuleMasterResponseViewModel> RuleMaintainerList
        {
            get => _ruleMaintainerList;
            set => Set(() => RuleMaintainerList, ref _ruleMaintainerList, value);
        }

        /// <summary>
        /// The security check runs once at first read, so the menu keeps the permission the user
        /// had at that moment.
        /// </summary>
        public List<MenuItem> RuleContextMenu => _ruleContextMenu ?? (_ruleContextMenu = InitialiseContextMenu());

        #endregion Interface Properties

        #region Interface Methods

        /// <summary>
        /// Command fields are created on first read, and Cleanup nulls them so a later read builds
        /// new ones.
        /// </summary>
        private RelayCommand _sunstitutionSaveCommand;

        public RelayCommand SunstitutionSaveCommand
        {
            // CanSubstitutionSave is checked again only when RaiseCommandChanges calls
            // RaiseCanExecuteChanged on this command.
            get { return _sunstitutionSaveCommand ?? (_sunstitutionSaveCommand = new RelayCommand(SubstitutionSave, CanSubstitutionSave)); }
        }

        private RelayCommand _sunstitutionCancelCommand;

        public RelayCommand SunstitutionCancelCommand
        {
            get { return _sunstitutionCancelCommand ?? (_sunstitutionCancelCommand = new RelayCommand(SubstitutionCancel, CanSubstitutionCancel)); }
        }

        private RelayCommand _addRuleCommand;

        public RelayCommand AddRuleCommand
        {
            // Created with no can-execute check, so adding a rule is always enabled.
            get { return _addRuleCommand ?? (_addRuleCommand = new RelayCommand(AddRule)); }
        }

        private RelayCommand _editRuleCommand;

        public RelayCommand EditRuleCommand
        {
            get { return _editRuleCommand ?? (_editRuleCommand = new RelayCommand(EditRule, CanEditRule)); }
        }

        private RelayCommand _copyRuleCommand;

        public RelayCommand CopyRuleCommand
        {
            get { return _copyRuleCommand ?? (_copyRuleCommand = new RelayCommand(CopyRule, CanCopyRule)); }
        }

        #endregion Interface Methods

        #region Construction and Initialisation

        /// <summary>
        /// In design mode only the design context is hooked and nothing is loaded. Otherwise the
        /// given context is hooked first and announced, then Initialise and Refresh run with the
        /// optional parameter.
        /// </summary>
        public NewComplianceTemplateMaintainerStartViewModel(INavigationContext navigationContext, object parameter = null) : base("Compliance Template Maintainer", "Compliance Template Maintainer", new ResourceIcon("SubmitForApprovalJobGeometry"))
        {
            if (IsInDesignMode)
            {
                // Code runs in Blend --> create design time data.
                HookContext(Common.Services.Default.NavigationContext.DesignContext());
            }
            else
            {
                HookContext(navigationContext);
                RaisePropertyChanged(() => NavigationContext);
                Initialise();
                Refresh(parameter);
            }
        }

        #endregion Construction and Initialisation

        #region Overriden Methods

        /// <summary>
        /// The created detail is kept in ComplianceTemplateDetail as well as returned to the base
        /// class.
        /// </summary>
        protected override INavigationChild CreateDetail()
        {
            return ComplianceTemplateDetail = new NewComplianceTemplateMaintainerStartItemViewModel(NavigationContext);
        }

        protected override INavigationChildCollection CreateSideList()
        {
            ComplianceTemplateSideList = new NewComplianceTemplateMaintainerStartItemsViewModel(NavigationContext);
            return ComplianceTemplateSideList;
        }

        /// <summary>
        /// Releases the current cancellation token and then re-evaluates only the commands already
        /// created. A null field means nothing is bound to that command yet.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            ReleaseCurrentCancelationToken();
            if (_sunstitutionCancelCommand != null)
            {
                _sunstitutionCancelCommand.RaiseCanExecuteChanged();
            }
            if (_sunstitutionSaveCommand != null)
            {
                _sunstitutionSaveCommand.RaiseCanExecuteChanged();
            }
            if (_editRuleCommand != null)
            {
                _editRuleCommand.RaiseCanExecuteChanged();
            }
            if (_copyRuleCommand != null)
            {
                _copyRuleCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Holds a single Edit entry when the user has the edit key, and is empty otherwise.
        /// </summary>
        private List<MenuItem> InitialiseContextMenu()
        {
            List<MenuItem> contextMenu = new List<MenuItem>();
            if (VMService.ModuleService.GetSecurityKey("CrewMaintenance", "F53AEEB1-07A6-46A8-BC10-AB82CE2EE82C").Permission)
            {
                contextMenu.Add(new MenuItem { Label = "Edit", Command = EditRuleCommand, Icon = new ResourceIcon("EditGeometry") });
            }
            return contextMenu;
        }

        /// <summary>
        /// Hooked to the rule list's selection change so Edit and Copy turn on or off as the user
        /// moves between rows.
        /// </summary>
        private void OnSeletedItemChanged(RuleMasterResponseViewModel collection)
        {
            RaiseCommandChanges();
        }

        #endregion Overriden Methods

        #region Rule Maintainer Methods

        /// <summary>
        /// A null rule id opens the dialog for a new rule. The saved rule is handed back to
        /// OnSaveExecuted.
        /// </summary>
        private void AddRule()
        {
            VMService.ModuleNavigationService.CrewMaintenance.NavigateAddEditComplianceRuleDialogViewView(NavigationContext, null, OnSaveExecuted);
        }

        private bool CanEditRule()
        {
            // Edit needs an existing list whose context is not dirty and a selected row whose
            // RuleType is exactly "USER". Any other type, or no selection, disables it.
            return RuleMaintainerList != null && RuleMaintainerList.NavigationContext != null && !RuleMaintainerList.NavigationContext.IsDirty && RuleMaintainerList.SelectedItem != null && RuleMaintainerList.SelectedItem.RuleType == "USER";
        }

        private void EditRule()
        {
            // The edit key is checked again at run time because CanEditRule does not check it.
            if (VMService.ModuleService.GetSecurityKey("CrewMaintenance", "F53AEEB1-07A6-46A8-BC10-AB82CE2EE82C").Permission)
            {
                VMService.ModuleNavigationService.CrewMaintenance.NavigateAddEditComplianceRuleDialogViewView(NavigationContext, RuleMaintainerList.SelectedItem.Id, OnSaveExecuted);
            }
        }

        private void CopyRule()
        {
            // The dialog receives a clone of the selected entity and the short codes of every rule
            // in the list, and it reports back through OnSaveExecuted.
            VMService.ModuleNavigationService.CrewMaintenance.NavigateCopyComplianceRuleDialogViewView(NavigationContext, RuleMaintainerList.SelectedItem.Entity.GetClone(), RuleMaintainerList.Select(x => x.RuleShortCode).ToList(), OnSaveExecuted);
        }

        /// <summary>
        /// Same checks as CanEditRule but without the rule-type test, so any selected rule can be
        /// copied.
        /// </summary>
        private bool CanCopyRule()
        {
            return RuleMaintainerList != null && RuleMaintainerList.NavigationContext != null && !RuleMaintainerList.NavigationContext.IsDirty && RuleMaintainerList.SelectedItem != null;
        }

        /// <summary>
        /// Merges a saved rule into the list. Null results, or a list never created, are ignored.
        /// </summary>
        private void OnSaveExecuted(RuleMasterResponse savedRule)
        {
            if (savedRule != null && RuleMaintainerList != null)
            {
                // A row with the same Id is replaced in place by a fresh view model. An unknown Id
                // is inserted at the top.
                var detail = RuleMaintainerList.FirstOrDefault(x => x.Id == savedRule.Id);
                if (detail != null)
                {
                    int index = RuleMaintainerList.IndexOf(detail);
                    RuleMaintainerList[index] = new RuleMasterResponseViewModel(savedRule, NavigationContext);
                }
                else
                {
                    RuleMaintainerList.Insert(0, new RuleMasterResponseViewModel(savedRule, NavigationContext));
                }

                var hasSortOrder = RuleMaintainerList.Any(x => x.SortOrder > 0);
                // When no rule has a positive SortOrder the order is left as it is, so a new rule
                // stays first.
                if (hasSortOrder)
                {
                    // Zero sorts as int.MaxValue, so unordered rules go last. For example, orders
                    // 3, 0, 1 become 1, 3, 0. OrderBy is stable, so zeros keep their relative
                    // order.
                    var sorted = RuleMaintainerList.OrderBy(x => x.SortOrder == 0 ? int.MaxValue : x.SortOrder).ToList();
                    RuleMaintainerList.Clear();
                    RuleMaintainerList.AddRange(sorted);
                }

                //Assinging Serial number for all records
                for (int i = 0; i < RuleMaintainerList.Count; i++)
                {
                    // Serial numbers are assigned after the final order is fixed, starting at 1.
                    RuleMaintainerList[i].SerialNumber = i + 1;
                }

                // Clears the list's dirty flag so Edit and Copy can be used again after the
                // dialog.
                if (RuleMaintainerList.NavigationContext != null && RuleMaintainerList.NavigationContext.IsDirty)
                {
                    RuleMaintainerList.NavigationContext.ClearIsDirty();
                }
                // Reselects by Id, because the row object may have just been replaced.
                RuleMaintainerList.SelectedItem = RuleMaintainerList.FirstOrDefault(x => x.Id == savedRule.Id);
            }
        }

        /// <summary>
        /// Fills the rule list once when tab 2 is first opened. A null or empty response leaves the
        /// list empty.
        /// </summary>
        private async void SetActiveRulesDataAsync()
        {
            var response = await GetActiveRulesAsync(null);
            if (response != null && response.Any())
            {
                //AB#50764 - Rule must be presented in the same order on both the Rule grid & MUS tile.
                var hasSortOrder = response.Any(x => x.SortOrder > 0);
                // Uses the same ordering rule as OnSaveExecuted, so rows appear the same way after
                // a load and after a save.
                if (hasSortOrder)
                {
                    var sorted = response.OrderBy(x => x.SortOrder == 0 ? int.MaxValue : x.SortOrder).ToList();
                    response.Clear();
                    response.AddRange(sorted);
                }

                //Assinging Serial number for all records
                int srNo = 1;
                // srNo is captured by the lambda and increments as AddRange enumerates, giving
                // 1..n in the sorted order.
                RuleMaintainerList.AddRange(response.Select(x => new RuleMasterResponseViewModel(x, NavigationContext) { SerialNumber = srNo++ }));
            }
        }

        /// <summary>
        /// Makes sure a list exists to carry the busy indicator, then fetches the rules. Returns
        /// null if the request was cancelled.
        /// </summary>
        private async Task<List<RuleMasterResponse>> GetActiveRulesAsync(int? ruleId)
        {
            List<RuleMasterResponse> response = null;
            // A list created here has no navigation context, unlike the one built in the tab
            // switch.
            if (RuleMaintainerList == null)
            {
                RuleMaintainerList = new SpecialisedObservableCollection<RuleMasterResponseViewModel>();
            }

            RuleMaintainerList.AddIsBusy();
            try
            {
                // SetActiveRulesDataAsync passes a null ruleId. The token comes from
                // CreateCurrentCancelationToken, and RaiseCommandChanges releases it.
                response = await VMService.DataService.ComplianceAPI.GetActiveRules(ruleId, true, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                // The busy count is removed in finally, so it is undone whether the call succeeds,
                // is cancelled or throws.
                RuleMaintainerList.RemoveIsBusy();
            }
            return response;
        }

        #endregion Rule Maintainer Methods

        #region Substitution Tab Methods

        /// <summary>
        /// Sends dirty rows together with removed rows in one request. With nothing to send it does
        /// nothing, and it does not refresh commands either.
        /// </summary>
        private async void SubstitutionSave()
        {
            if (SubstitutionCollection != null)
            {
                // Only rows flagged dirty are sent, as their entities.
                var request = SubstitutionCollection.Where(x => x.IsDirty).Select(y => y.Entity).ToList();
                if (SubstitutionCollection.RemoveSubstitutionDetails != null && SubstitutionCollection.RemoveSubstitutionDetails.Any())
                {
                    request.AddRange(SubstitutionCollection.RemoveSubstitutionDetails);
                }
                if (request != null && request.Any())
                {
                    SubstitutionCollection.AddIsBusy();
                    var responseSuccess = false;
                    try
                    {
                        // A cancelled request leaves responseSuccess false, which counts as not
                        // saved.
                        responseSuccess = await VMService.DataService.ComplianceAPI.SaveSubstitutions(request, CreateCurrentCancelationToken());
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        SubstitutionCollection.RemoveIsBusy();
                    }

                    // On failure no message is shown and the collection keeps its edits, so the
                    // user can try again.
                    if (responseSuccess)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Substitution saved successfully.");
                        if (NavigationContext != null)
                        {
                            NavigationContext.ClearIsDirty();
                        }
                        if (SubstitutionCollection != null)
                        {
                            // After a successful save the collection is replaced with a new
                            // instance and reloaded, which drops the removed-row list and the
                            // per-row dirty flags.
                            SubstitutionCollection = new NewSubstitutionEditableCollectionViewModel(NavigationContext);
                            SubstitutionCollection.Refresh();
                        }
                    }
                    // Runs whether or not the save succeeded, so Save and Cancel reflect the new
                    // dirty state.
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Save and Cancel are enabled only while the substitution collection's own context is
        /// dirty.
        /// </summary>
        private bool CanSubstitutionSave()
        {
            return SubstitutionCollection != null && SubstitutionCollection.NavigationContext != null && SubstitutionCollection.NavigationContext.IsDirty;
        }

        /// <summary>
        /// Asks for confirmation. On yes it clears the dirty flag and rebuilds the collection from
        /// the server, which discards all edits.
        /// </summary>
        private void SubstitutionCancel()
        {
            VMService.DialogService.Confirm("All changes will be lost. Do you want to continue?", (obj) =>
            {
                if (obj == true)
                {
                    if (NavigationContext != null)
                    {
                        NavigationContext.ClearIsDirty();
                    }
                    if (SubstitutionCollection != null)
                    {
                        SubstitutionCollection = new NewSubstitutionEditableCollectionViewModel(NavigationContext);
                        SubstitutionCollection.Refresh();
                    }
                    RaiseCommandChanges();
                }
            });
        }

        private bool CanSubstitutionCancel()
        {
            return SubstitutionCollection != null && SubstitutionCollection.NavigationContext != null && SubstitutionCollection.NavigationContext.IsDirty;
        }

        /// <summary>
        /// Hooked in the tab switch so any edit or reset of substitutions re-evaluates the
        /// commands.
        /// </summary>
        private void OnSunstitutionNavigationContextIsDirtyChanged(object sender, EventArgs e)
        {
            RaiseCommandChanges();
        }

        #endregion Substitution Tab Methods

        #region Cleanup

        /// <summary>
        /// Cleans up each child and clears the backing fields directly, so no property-changed
        /// events are raised during teardown.
        /// </summary>
        public override void Cleanup()
        {
            if (_complianceTemplateSideList != null)
            {
                _complianceTemplateSideList.Cleanup();
                _complianceTemplateSideList = null;
            }
            if (_complianceTemplateDetail != null)
            {
                _complianceTemplateDetail.Cleanup();
                _complianceTemplateDetail = null;
            }
            if (_substitutionCollection != null)
            {
                _substitutionCollection.Cleanup();
                _substitutionCollection = null;
            }
            if (_ruleMaintainerList != null)
            {
                _ruleMaintainerList.Cleanup();
                _ruleMaintainerList = null;
            }
            if (_ruleContextMenu != null)
            {
                _ruleContextMenu.Clear();
                _ruleContextMenu = null;
            }
            // Dropping the commands lets the lazy getters create new ones if the view model is
            // read again.
            _sunstitutionSaveCommand = null;
            _sunstitutionCancelCommand = null;
            _addRuleCommand = null;
            _editRuleCommand = null;
            _copyRuleCommand = null;
            // The base cleanup runs last, after this class has released its own children.
            base.Cleanup();
        }

        #endregion Cleanup
    }
}
