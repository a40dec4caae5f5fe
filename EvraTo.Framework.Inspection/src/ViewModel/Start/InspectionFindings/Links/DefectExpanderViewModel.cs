/*
 * Manages the defects linked to one inspection finding inside an expander: it loads the linked
 * defect work orders and corrective actions, shows a total count in the title, and lets the user
 * add a new defect or pick an existing one. Refreshes, link results and add-defect requests arrive
 * as Messenger messages addressed by this expander's ID. Picked defects are held locally and only
 * written to the server when SaveLinksData runs for the finding. A saved link that the user flags
 * as deleted is unmapped on the server at once, and the list is then reloaded. Callbacks passed in
 * by the owner are told about changes in the count and the content.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Inspection.ViewModel.Start.Findings;
using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;
using LinkedDefectWorkOrderDetailViewModel = EvraTo.Framework.Common.Module.ViewModelBase.LinkedDefectWorkOrderDetailViewModel;

namespace EvraTo.Framework.Inspection.ViewModel.Start.InspectionFindings.Links
{
    /// <summary>
    /// Only one real defect may be linked per finding. When the list has no real entries, a
    /// placeholder entry flagged IsAddButton stands in for the add button.
    /// </summary>
    public class DefectExpanderViewModel : InspectionLinkExpanderViewModel
    {
        #region Private Members
        /// <summary>
        /// Owner callback, run when the set of linked defects changes locally (a link added or an
        /// unsaved link removed).
        /// </summary>
        private Action _onChanged;
        /// <summary>
        /// Owner callback, run after a refresh finishes and whenever local edits change the number
        /// of linked defects.
        /// </summary>
        private Action _onCountUpdated;

        /// <summary>
        /// Id of the finding taken from the shared object. When it is blank the finding is unsaved,
        /// so nothing is fetched and deletions stay local.
        /// </summary>
        private string _findingId;
        /// <summary>
        /// Supplies the vessel id, the vessel name, the finding detail and the save callback. Most
        /// methods dereference it without a null check, so it must be non-null for loading, linking
        /// and navigation.
        /// </summary>
        private FindingsDialogParameters _sharedObject;

        private SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel> _defectList;
        private SpecialisedObservableCollection<LinkedDefectCorrectiveActionResponseViewModel> _defectCorrectiveActionList;

        private RelayCommand _addDefectCommand;
        private RelayCommand _linkDefectCommand;
        #endregion

        #region Public Properties
        public SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel> DefectList
        {
            get { return _defectList; }
            set { Set(() => DefectList, ref _defectList, value); }
        }
        public SpecialisedObservableCollection<LinkedDefectCorrectiveActionResponseViewModel> DefectCorrectiveActionList
        {
            get { return _defectCorrectiveActionList; }
            set { Set(() => DefectCorrectiveActionList, ref _defectCorrectiveActionList, value); }
        }
        public RelayCommand AddDefectCommand
        {
            get { return _addDefectCommand ?? (_addDefectCommand = new RelayCommand(AddDefect, CanAddDefect)); }
        }
        public RelayCommand LinkDefectCommand
        {
            get { return _linkDefectCommand ?? (_linkDefectCommand = new RelayCommand(LinkDefect, CanLinkDefect)); }
        }

        /// <summary>
        /// Lets Refresh skip OnSaveAction on the first refresh and run it on every later one.
        /// </summary>
        private bool _isFirstLoad = true;
        #endregion

        #region Constructors

        /// <summary>
        /// The messages for Refresh and NavigateAddDefect share the token ID but have different
        /// payload types, bool and Dictionary. Messenger dispatches by type, so they do not
        /// collide.
        /// </summary>
        public DefectExpanderViewModel(INavigationContext context, FindingsDialogParameters sharedObject, Action onChanged, Action onCountUpdated) : base(context, "Defect")
        {
            _sharedObject = sharedObject;
            _onChanged = onChanged;
            _onCountUpdated = onCountUpdated;

            if (_sharedObject != null)
            {
                _findingId = _sharedObject.DefId;
            }

            SetInfoIconText();

            Messenger.Default.Register<bool>(this, ID, Refresh);
            Messenger.Default.Register<List<DefectWorkBasketResponseViewModel>>(this, $"{ID}LinkDefect", OnDefectLinked);
            Messenger.Default.Register<Dictionary<string, object>>(this, ID, NavigateAddDefect);

        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Releases the previous cancellation token and creates a new one, so an older refresh that
        /// is still running is tied to a stale token. Both lists load in parallel, and the count,
        /// the placeholder and the commands are updated only after both have finished.
        /// </summary>
        private async Task RefreshAsync()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            await Task.WhenAll(GetDefectList(token), GetLinkedDefectCorrectiveActionDetails(token));

            OnRefreshComplete();
        }
        /// <summary>
        /// The busy counter is raised before the call and lowered in finally, so it stays balanced
        /// on success, cancellation or exception. A blank finding id or a cancelled request leaves
        /// result null, and the list becomes empty instead of null.
        /// </summary>
        private async Task GetDefectList(CancellationToken token)
        {
            AddIsBusy();
            LinkedModuleDetailRequest request = new LinkedModuleDetailRequest()
            {
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.VesselModuleDefect),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Defects),
                SourceId = _findingId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Findings),
                VesselId = _sharedObject.VesselId
            };
            List<LinkedDefectWorkOrderDetail> result = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(_findingId))
                    result = await VMService.DataService.SSMarineAPI.GetLinkedDefectWorkOrders(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                DefectList = new SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel>(result.Select(wo => new LinkedDefectWorkOrderDetailViewModel(wo, NavigationContext) { VesselId = _sharedObject.VesselId, OnDeletedChanged = OnDeleteChanged }));
            }
            else
            {
                DefectList = new SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel>();
            }

            // Each refresh builds a new collection, so the range-changed handler is attached to
            // that new instance. It keeps the placeholder and the count in step with later range
            // edits.
            DefectList.CollectionRangeChanged += DefectList_CollectionRangeChanged;
        }
        /// <summary>
        /// Loads the corrective actions linked to the finding. This load does not touch the busy
        /// counter, and a blank finding id or a cancellation gives an empty collection.
        /// </summary>
        private async Task GetLinkedDefectCorrectiveActionDetails(CancellationToken token)
        {
            List<LinkedDefectCorrectiveActionResponse> result = null;
            LinkedDefectCorrectiveActionRequest request = new LinkedDefectCorrectiveActionRequest()
            {
                VlkIdAssociationType = EnumsHelper.GetKeyValue(VesselModuleAssociationType.LinkedCorrectiveActionCAR),
                LinkedPkIds = new List<string>() { _findingId },
                LinkedTable = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Findings),
                VesselId = _sharedObject.VesselId
            };

            try
            {
                if (!string.IsNullOrWhiteSpace(_findingId))
                    result = await VMService.DataService.SSDefectManagerAPI.GetLinkedDefectCorrectiveActionDetails(request, token);
            }
            catch (OperationCanceledException)
            {
            }

            if (result != null && result.Any())
            {
                DefectCorrectiveActionList = new SpecialisedObservableCollection<LinkedDefectCorrectiveActionResponseViewModel>(
                    result.Select(x => new LinkedDefectCorrectiveActionResponseViewModel(x, NavigationContext))
                );
            }
            else
            {
                DefectCorrectiveActionList = new SpecialisedObservableCollection<LinkedDefectCorrectiveActionResponseViewModel>();
            }
        }
        private void DefectList_CollectionRangeChanged(object sender, NotifyCollectionRangeChangedEventArgs<LinkedDefectWorkOrderDetailViewModel> e)
        {
            InsertAddButton();
            SetExpanderCount();
        }
        /// <summary>
        /// Order matters: the placeholder is settled before counting, and the owner is told only
        /// after the title is set. The command states are re-evaluated last because CanAddDefect
        /// depends on the finding detail.
        /// </summary>
        public void OnRefreshComplete()
        {
            InsertAddButton();
            SetExpanderCount();
            ShowExpander();

            _onCountUpdated?.Invoke();

            RaiseCommandChange();
        }
        /// <summary>
        /// Checking the backing fields avoids creating commands that no view has bound yet.
        /// </summary>
        private void RaiseCommandChange()
        {
            if (_addDefectCommand != null)
                AddDefectCommand.RaiseCanExecuteChanged();

            if (_linkDefectCommand != null)
                LinkDefectCommand.RaiseCanExecuteChanged();
        }
        /// <summary>
        /// Sums real defects (the placeholder excluded), all corrective actions, and any
        /// LinkedDefects carried by the shared object. For example, 1 real defect, 2 corrective
        /// actions and 1 shared linked defect give a title count of 4.
        /// </summary>
        private void SetExpanderCount()
        {
            int count = DefectList == null ? 0 : DefectList.Count(x => !x.IsAddButton);
            count += DefectCorrectiveActionList == null ? 0 : DefectCorrectiveActionList.Count();
            if (_sharedObject != null && _sharedObject.LinkedDefects != null)
            {
                count += _sharedObject.LinkedDefects.Count;
            }
            SetTitle(count);
        }
        /// <summary>
        /// RefreshAsync is started but not awaited, so OnSaveAction can run before the reload
        /// completes. UnMapDefectAsync also calls this, so a successful unmap after the first load
        /// triggers the owner's save action.
        /// </summary>
        public void Refresh(bool obj)
        {
            var task = RefreshAsync();
            if (_sharedObject != null && _sharedObject.OnSaveAction != null &&
                !_isFirstLoad)
            {
                _sharedObject.OnSaveAction.Invoke();
            }

            _isFirstLoad = false;
        }
        /// <summary>
        /// Does nothing for a blank finding id. When no entries changed, the request is null and no
        /// call is made, so response stays null and no alert appears. Success is judged only by a
        /// non-null response.
        /// </summary>
        private async Task LinkDefectAsync(string findingId)
        {
            if (!string.IsNullOrWhiteSpace(findingId))
            {

                VesselModuleAssociationRequest linkRequest = GetDefectVesselModuleAssociationRequest(findingId);
                UpdateResponse<bool> response = null;
                AddIsBusy();
                try
                {
                    if (linkRequest != null && linkRequest.ModuleAssociations != null && linkRequest.ModuleAssociations.Any())
                        response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(linkRequest, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null)
                {
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Success, "Defect linked successfully.");

                    if (_sharedObject != null && _sharedObject.OnSaveAction != null)
                    {
                        _sharedObject.OnSaveAction.Invoke();
                    }
                }
            }
        }
        /// <summary>
        /// Picks entries that need a server change: no VmaId and not deleted means a new link, and
        /// a VmaId with the deleted flag means an existing link to remove. The placeholder has no
        /// VmaId and is flagged deleted, so it fits neither case and is never sent. Example: A (no
        /// VmaId, kept) and B (VmaId set, deleted) both go out, with B's IsDeleted set to true.
        /// </summary>
        private VesselModuleAssociationRequest GetDefectVesselModuleAssociationRequest(string findingId)
        {
            if (DefectList != null && DefectList.Any())
            {
                var moduleAssociationDetails = DefectList.Where(x => (string.IsNullOrWhiteSpace(x.VmaId) && !x.IsDeleted) || (!string.IsNullOrWhiteSpace(x.VmaId) && x.IsDeleted));

                if (moduleAssociationDetails != null && moduleAssociationDetails.Any())
                {
                    VesselModuleAssociationRequest moduleRequest = new VesselModuleAssociationRequest()
                    {
                        SourcePkId = findingId,
                        ModuleAssociations = moduleAssociationDetails.Select(detail => new Framework.Common.Model.Marine.VesModuleAssociationDetail()
                        {
                            VmaId = detail.VmaId,
                            RelatedId = detail.DefectId,
                            VesId = _sharedObject.VesselId,
                            SourceId = findingId,
                            SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Findings),
                            RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Defects),
                            AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.VesselModuleDefect),
                            IsDeleted = detail.IsDeleted
                        }).ToList()
                    };
                    return moduleRequest;
                }
            }

            return null;
        }
        /// <summary>
        /// Handles the Dictionary message sent to this expander's ID. Both keys must be present: a
        /// missing key throws KeyNotFoundException, and a non-bool flag throws
        /// InvalidCastException. Navigation happens only when a vessel is known and a component was
        /// chosen, and the finding's detail is passed on to prefill the new defect.
        /// </summary>
        private void NavigateAddDefect(Dictionary<string, object> parameter)
        {
            var args = parameter;
            if (args != null)
            {
                ComponentCategoryTreeResponseViewModel ComponentTreeResponse = args["ComponentTreeResponse"] as ComponentCategoryTreeResponseViewModel;
                bool ComponentSelectionMandatory = (bool)args["ComponentSelectionMandatory"];

                if (!string.IsNullOrWhiteSpace(_sharedObject.VesselId) && ComponentTreeResponse != null)
                {
                    VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefectFromInspection(
                        NavigationContext,
                        ComponentTreeResponse.CategoryId,
                        ComponentTreeResponse.ComponentId,
                        _sharedObject.VesselId,
                        _sharedObject.VesselName,
                        null,
                        _sharedObject.DamageFormLabel,
                        ComponentTreeResponse.ParentComponentId,
                        ComponentSelectionMandatory,
                        _sharedObject.Detail.Description,
                        _sharedObject.Detail.RankName,
                        _sharedObject.Detail.RankId,
                        _sharedObject.Detail.RiskAssessmentCategoryId,
                        _sharedObject.Detail.DateIssued,
                        _sharedObject.Detail.DateDue,
                        _sharedObject.DefId,
                        ID);
                }
            }
        }
        /// <summary>
        /// Unlike CanAddDefect, linking depends only on the permission key and not on whether the
        /// finding is cleared.
        /// </summary>
        private bool CanLinkDefect()
        {
            var keyInfo = VMService.ModuleService.GetSecurityKey("Inspection", "FD070605-7744-443C-BCDE-F066877C7BD4");
            return keyInfo.Permission;
        }
        /// <summary>
        /// The one-defect rule counts only real entries, so the placeholder does not block linking.
        /// </summary>
        private void LinkDefect()
        {
            if (DefectList != null && DefectList.Count(x => !x.IsAddButton) > 0)
            {
                VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Warning, "Only 1 defect can be linked to a finding.");
            }
            else
            {
                VMService.ModuleNavigationService.Common.NavigateLinkVesselDefectsDialog(NavigationContext, GetDefectParameters());
            }
        }
        /// <summary>
        /// The ParentId lets the link dialog address its reply to this expander, which listens on
        /// "{ID}LinkDefect". DefectIds lists the already linked defect ids, or is null when there
        /// are none. IsFinalSave is true only for a saved finding, and IsSingleSelect enforces one
        /// pick.
        /// </summary>
        private Dictionary<string, object> GetDefectParameters()
        {
            var ves = new VesModuleAssociationDetail()
            {
                SourceId = _findingId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Findings),
                RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Defects),
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.VesselModuleDefect),
                VesId = _sharedObject.VesselId
            };

            var parameterDictionary = new Dictionary<string, object>
                                    { {"ParentId", ID },
                                      {"VesselId", _sharedObject.VesselId },
                                      {"VesselName", _sharedObject.VesselName },
                                      {"DefectIds", _defectList != null && _defectList.Any(x => !x.IsAddButton) ? _defectList.Where(x => !x.IsAddButton).Select(defect => defect.DefectId).ToList() : null },
                                      { "IsFinalSave", !string.IsNullOrWhiteSpace(_findingId) },
                                      {"IsSingleSelect", true },
                                      { "VesModuleAssociation", ves }
                                    };
            return parameterDictionary;
        }
        /// <summary>
        /// Adding is allowed only while the finding detail exists and has no DateCleared, and then
        /// only if the permission key grants it.
        /// </summary>
        private bool CanAddDefect()
        {
            if (_sharedObject != null && _sharedObject.Detail != null && !_sharedObject.Detail.DateCleared.HasValue)
            {
                var keyInfo = VMService.ModuleService.GetSecurityKey("Inspection", "FD070605-7744-443C-BCDE-F066877C7BD4");
                return keyInfo.Permission;
            }

            return false;
        }

        /// <summary>
        /// Opens the component tree with this expander's ID as ParentId. NavigateAddDefect is
        /// registered under that same ID for the Dictionary message that carries the chosen
        /// component.
        /// </summary>
        private void AddDefect()
        {
            if (DefectList != null && DefectList.Count(x => !x.IsAddButton) > 0)
            {
                VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Warning, "Only 1 defect can be linked to a finding.");
            }
            else
            {
                var parameterDictionary = new Dictionary<string, object>{
                                                { "VesselId", _sharedObject.VesselId },
                                                { "VesselName", _sharedObject.VesselName },
                                                { "ChangeSystemArea", false },
                                                { "ComponentSelectionMandatory", false },
                                                { "ParentId", ID },
                                                { "SystemAreaOriginModule", EnumsHelper.GetKeyValue( VesselModules.Inspection) }
                                            };

                VMService.ModuleNavigationService.Common.NavigateSystemAreaComponentTreeView(NavigationContext, parameterDictionary);
            }
        }
        /// <summary>
        /// Maps each picked work-basket defect into a detail view model with no VmaId, so
        /// GetDefectVesselModuleAssociationRequest treats it as a new link when the finding is
        /// saved. Nothing happens if the list has not been loaded yet.
        /// </summary>
        private void OnDefectLinked(List<DefectWorkBasketResponseViewModel> defects)
        {
            if (DefectList != null)
            {
                DefectList.AddRange(defects.Select(defect =>
                {
                    var item = new LinkedDefectWorkOrderDetailViewModel(new LinkedDefectWorkOrderDetail()
                    {
                        CurrentDueDate = defect.Entity.OriginalDueDate,
                        DefectId = defect.Entity.DwoId,
                        DefectNo = defect.Entity.DefectNumber,
                        DefectStatus = defect.Status,
                        DefectTitle = defect.Entity.DefectName,
                        PlannedFor = defect.Entity.SiteTypeDescription,
                        ComponentName = defect.Entity.ComponentName,
                        DefectCategory = defect.Entity.Category,
                        Responsibility = defect.Entity.Responsibility,
                        DalIdCocStatus = defect.Entity.DalIdCocStatus
                    }, NavigationContext);

                    item.VesselId = _sharedObject.VesselId;
                    item.OnDeletedChanged = OnDeleteChanged;
                    return item;
                }));
                // Marks the expander dirty because the new links exist only locally until
                // SaveLinksData sends them.
                AddIsDirty();
                _onCountUpdated?.Invoke();
                _onChanged?.Invoke();
            }
        }

        /// <summary>
        /// Acts only on the first entry flagged deleted. A saved finding with a saved link is
        /// unmapped on the server. An entry without a VmaId is removed locally, and the placeholder
        /// and count are rebuilt. An entry with a VmaId under an unsaved finding fits neither
        /// branch and stays flagged. The placeholder is itself flagged deleted, so when present it
        /// can be the entry picked here; it is then removed and InsertAddButton adds a fresh one.
        /// </summary>
        private void OnDeleteChanged()
        {
            if (DefectList != null && DefectList.Any(x => x.IsDeleted))
            {
                var item = DefectList.FirstOrDefault(x => x.IsDeleted);
                if (!string.IsNullOrWhiteSpace(_findingId) && item != null && !string.IsNullOrWhiteSpace(item.VmaId))
                {
                    var task = UnMapDefectAsync(item.VmaId);
                }
                else if (item != null && string.IsNullOrWhiteSpace(item.VmaId))
                {
                    DefectList.Remove(item);
                    InsertAddButton();
                    SetExpanderCount();
                    _onCountUpdated?.Invoke();
                    _onChanged?.Invoke();
                }
            }
        }

        /// <summary>
        /// The link type key is sent as VlkId alongside the vessel and the association id. A
        /// failure alert appears for a cancelled request, a null response or a false Result. On
        /// success the lists are reloaded through Refresh.
        /// </summary>
        private async Task UnMapDefectAsync(string vmaId)
        {
            UpdateResponse<bool> response = null;
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.DeleteVesModuleAssociationLink(new DeleteVesModuleAssociationLinkRequest()
                {
                    VesId = _sharedObject.VesselId,
                    VmaId = vmaId,
                    VlkId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.VesselModuleDefect)
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Result)
            {
                VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Success, "Defect Unmapped successfully");
                Refresh(true);
            }
            else
            {
                VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Failure, "Unmapping Defect failed");
            }
        }

        /// <summary>
        /// Drops any existing placeholder first so there is never more than one. A new one is added
        /// only when no real entries remain, flagged IsAddButton and IsDeleted so it is skipped by
        /// counting and by the association request.
        /// </summary>
        private void InsertAddButton()
        {
            if (DefectList != null)
            {
                DefectList.Remove(DefectList.FirstOrDefault(x => x.IsAddButton));
                if (DefectList != null && DefectList.Count(x => !x.IsAddButton) == 0)
                    DefectList.Add(new LinkedDefectWorkOrderDetailViewModel(new LinkedDefectWorkOrderDetail(), NavigationContext, false) { IsAddButton = true, IsDeleted = true });
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Entry point for the owner when the finding is saved: it passes the finding id, which may
        /// be newly assigned, because _findingId can still be blank for a new finding.
        /// </summary>
        public async Task SaveLinksData(string findingId)
        {
            await LinkDefectAsync(findingId);
        }

        /// <summary>
        /// Clears the collections, the shared object and the owner callbacks before the base
        /// cleanup. After this, methods that read _sharedObject or the lists must not run.
        /// </summary>
        public override void Cleanup()
        {
            if (_defectList != null)
            {
                _defectList.Cleanup();
                _defectList = null;
            }

            if (_defectCorrectiveActionList != null)
            {
                _defectCorrectiveActionList.Cleanup();
                _defectCorrectiveActionList = null;
            }

            if (_sharedObject != null)
            {
                _sharedObject.Cleanup();
                _sharedObject = null;
            }

            _onChanged = null;
            _onCountUpdated = null;

            base.Cleanup();
        }

        #endregion
    }
}
