/*
 * Shows and maintains the defects, requisitions and defect corrective actions linked to one
 * inspection finding, as a tab inside the findings dialog. The constructor copies the finding's
 * identifiers from the dialog parameters and subscribes to messenger tokens. It then starts a load
 * that runs three service queries in parallel, and each query adds its row count to LinkCount. The
 * link and add commands open selection dialogs with ParentId set to this tab's ID; their replies
 * arrive as messages that append rows locally, mark the tab dirty and call the owner's callback.
 * SaveLinksData later writes the current defect list, then the requisition list, as association
 * mappings for a given finding id.
 */
namespace EvraTo.Framework.Inspection.ViewModel.Start.Findings
{
    using Common.Module.ViewModel.DefectManager;
    using Common.Services;
    using Common.ViewModel;
    using Contracts.Custom.Common;
    using Contracts.DtoClasses;
    using DataServices.Shared.Contracts;
    using DataServices.Shared.Enumerations;
    using DataServices.Shared.Enumerations.Common;
    using DataServices.Shared.Enumerations.Vessel;
    using Framework.Common.Module.Patterns.Tabs;
    using Framework.Common.Module.ViewModelBase;
    using Framework.Common.Model;
    using Framework.Common.Model.Marine.Common;
    using Framework.Common.Model.Marine.DefectManager;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;

    /// <summary>
    /// Defines the <see cref="FindingLinksTabViewModel" />
    /// </summary>
    /// <seealso cref="TabItemViewModel" />
    public class FindingLinksTabViewModel : TabItemViewModel
    {
        #region private fields
        /// <summary>
        /// Callback taken from the constructor and invoked after rows are linked through messages
        /// and after RefreshTabs. It is assigned only when the caller passes a non-null action.
        /// </summary>
        private Action _raiseCommandChanges;
        private FindingsDialogParameters _findingsParameter;
        private string _vesselId;
        private string _vesselName;
        /// <summary>
        /// Stays null when the dialog parameters carry no finding. A null or whitespace id makes
        /// every loader skip its service call and produce an empty list, and makes the parameter
        /// builders send IsFinalSave false.
        /// </summary>
        private string _findingId = null;
        /// <summary>
        /// Copied from the finding's DateCleared. Any non-null value makes CanAddDefect return
        /// false.
        /// </summary>
        private DateTime? _findingClearedDate = null;
        private string _parentId;
        /// <summary>
        /// Sum of rows across the lists. RefreshLinkedListing resets it to 0 and each loader adds
        /// its own count, while the message handlers recompute it from RequisitionList and
        /// DefectList only.
        /// </summary>
        private int _linkCount;
        private SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> _requisitionList;
        private SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel> _defectList;
        private SpecialisedObservableCollection<LinkedDefectCorrectiveActionResponseViewModel> _defectCorrectiveActionList;
        private bool _isViewMode;
        private bool _isInspectionClosed;
        private string _damageFormLabel;
        private InspectionFindingLite _findingEntity;
        #endregion private fields

        #region public fields
        public int LinkCount
        {
            get => _linkCount;
            set => Set(() => LinkCount, ref _linkCount, value);
        }

        /// <summary>
        /// Replaced as a whole by GetRequisitionList on every reload, so bindings see a property
        /// change rather than a cleared collection. It stays null until the first load finishes.
        /// </summary>
        public SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> RequisitionList { get => _requisitionList; set => Set(() => RequisitionList, ref _requisitionList, value); }
        /// <summary>
        /// Also read by LinkDefect to enforce the single-defect rule and by LinkDefectAsync to
        /// build the saved mappings. It stays null until GetDefectList has run.
        /// </summary>
        public SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel> DefectList { get => _defectList; set => Set(() => DefectList, ref _defectList, value); }

        public SpecialisedObservableCollection<LinkedDefectCorrectiveActionResponseViewModel> DefectCorrectiveActionList { get => _defectCorrectiveActionList; set => Set(() => DefectCorrectiveActionList, ref _defectCorrectiveActionList, value); }
        public bool IsViewMode { get => _isViewMode; set => Set(() => IsViewMode, ref _isViewMode, value); }
        public bool IsInspectionClosed { get => _isInspectionClosed; set => Set(() => IsInspectionClosed, ref _isInspectionClosed, value); }
        /// <summary>
        /// Unlike the other properties it raises no change notification. It is set once in the
        /// constructor and passed to the add-defect navigation.
        /// </summary>
        public string DamageFormLabel { get => _damageFormLabel; set => _damageFormLabel = value; }
        /// <summary>
        /// Filled from the dialog parameters. NavigateAddDefect reads its description, rank, risk
        /// category and dates to prefill a new defect, so it must be non-null by then.
        /// </summary>
        public InspectionFindingLite FindingEntity { get => _findingEntity; set => Set(() => FindingEntity, ref _findingEntity, value); }
        #endregion public fields

        #region Commands
        /// <summary>
        /// Each command is created lazily on first access and cached, so bindings always get the
        /// same instance with its CanExecute predicate attached. The other two commands follow the
        /// same pattern.
        /// </summary>
        RelayCommand _linkOrderCommand;
        public RelayCommand LinkOrderCommand
        {
            get
            {
                if (_linkOrderCommand == null)
                    _linkOrderCommand = new RelayCommand(LinkOrder, CanLinkOrder);
                return _linkOrderCommand;
            }
        }

        RelayCommand _addDefectCommand;
        public RelayCommand AddDefectCommand
        {
            get
            {
                if (_addDefectCommand == null)
                    _addDefectCommand = new RelayCommand(AddDefect, CanAddDefect);
                return _addDefectCommand;
            }
        }
        RelayCommand _linkDefectCommand;
        public RelayCommand LinkDefectCommand
        {
            get
            {
                if (_linkDefectCommand == null)
                    _linkDefectCommand = new RelayCommand(LinkDefect, CanLinkDefect);
                return _linkDefectCommand;
            }
        }
        #endregion Commands

        #region Constructors

        /// <summary>
        /// All finding-dependent state comes from findingParameter. When it or its Finding is null,
        /// the ids stay null and the tab loads empty lists.
        /// </summary>
        public FindingLinksTabViewModel(INavigationContext navigationContext, FindingsDialogParameters findingParameter, Action raiseCommandChanges) : base(navigationContext, "LINKS", true)
        {
            // Uses the configured defect form name when the module service and global settings
            // exist and the name is not blank. Otherwise it falls back to the literal "TEC01".
            DamageFormLabel = VMService.ModuleService?.GlobalSettings != null &&
                    !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName) ? VMService.ModuleService.GlobalSettings.DefectFormName : "TEC01";
            if (raiseCommandChanges != null)
            {
                _raiseCommandChanges = raiseCommandChanges;
            }

            _findingsParameter = findingParameter;
            // Only this branch sets IsViewMode and FindingEntity. Without a finding both keep
            // their defaults.
            if (_findingsParameter != null && _findingsParameter.Finding != null)
            {
                _findingId = _findingsParameter.Finding.DefId;
                _vesselId = _findingsParameter.Finding.VesselId;
                _vesselName = _findingsParameter.Finding.VesselName;
                _findingClearedDate = _findingsParameter.Finding.DateCleared;
                IsViewMode = _findingsParameter.IsInViewMode;
                _findingEntity = _findingsParameter.Finding;
            }
            // These two tokens are not tied to ID, so every live tab instance receives them and
            // removes any row whose key matches the message string.
            Messenger.Default.Register<string>(this, "UnmapLocalRequisition", UnmapLocalRequisition);
            Messenger.Default.Register<string>(this, "UnmapLocalDefect", UnmapLocalDefect);
            // These tokens are prefixed with ID, the same value passed as ParentId to the link
            // dialogs, so the lists of one tab react only to messages sent on its own tokens.
            Messenger.Default.Register<List<Framework.Common.Module.ViewModelBase.DefectWorkBasketResponseViewModel>>(this, $"{ID}LinkDefect", OnDefectLinked);
            Messenger.Default.Register<List<Framework.Common.Module.ViewModel.PMSOrders.VesselOrderSearchResponseViewModel>>(this, $"{ID}LinkRequisition", OnRequisitionLinked);
            // Two registrations share the ID token and are told apart by message type: a
            // dictionary goes to NavigateAddDefect and a bool goes to RefreshTabs.
            Messenger.Default.Register<Dictionary<string, object>>(this, ID, NavigateAddDefect);
            Messenger.Default.Register<bool>(this, ID, RefreshTabs);
            Messenger.Default.Register<bool>(this, "RefreshLinkedListing", RefreshTabs);
            // Refresh is async void, so the constructor returns before any list is loaded and the
            // lists stay null until their loaders finish.
            Refresh(_findingsParameter);
        }

        #endregion Constructors

        /// <summary>
        /// Ignores the parameter and reloads all three lists. Because the method is async void,
        /// callers cannot await it.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            await RefreshLinkedListing();
        }

        #region Event Handlers

        /// <summary>
        /// Converts each selected work-basket defect into a linked-defect row and appends it.
        /// Nothing happens if DefectList has not been loaded yet. The rows are only local until
        /// SaveLinksData persists them.
        /// </summary>
        private void OnDefectLinked(List<Framework.Common.Module.ViewModelBase.DefectWorkBasketResponseViewModel> defects)
        {
            if (_defectList != null)
            {
                DefectList.AddRange(defects.Select(defect => new LinkedDefectWorkOrderDetailViewModel(new Contracts.Custom.Common.LinkedDefectWorkOrderDetail()
                {
                    CurrentDueDate = defect.Entity.OriginalDueDate,
                    DateCompleted = defect.Entity.ActualCompleteDate,
                    DefectId = defect.Entity.DwoId,
                    DefectNo = defect.Entity.DefectNumber,
                    DefectStatus = defect.Status,
                    DefectTitle = defect.Entity.DefectName,
                    LinkedRequisitionCount = defect.Entity.RescheduleCount,
                    PlannedFor = defect.Entity.SiteTypeDescription
                }, NavigationContext)
                {
                    // A null IsCritical on the source entity is treated as not critical.
                    IsCritical = defect.Entity.IsCritical ?? false,
                    DefectStatusDescription = defect.StatusDescription,
                    DefectStatusId = defect.StatusId
                }));
                // Marks the tab as having unsaved changes and lets the owner re-evaluate its
                // commands. The count is then rebuilt from the two editable lists, e.g. 1 defect
                // and 2 requisitions give 3.
                AddIsDirty();
                _raiseCommandChanges();
                LinkCount = RequisitionList.Count + DefectList.Count;
            }
        }
        /// <summary>
        /// Enumerates a copy of the list so that removing rows from _requisitionList does not
        /// invalidate the enumeration. Every row whose OrderNumberAndCoyId equals the message
        /// string is removed, so duplicates all go.
        /// </summary>
        private void UnmapLocalRequisition(string orderNumberAndCoyId)
        {
            SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> data = new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>(NavigationContext);
            data.AddRange(_requisitionList);
            if (data != null && data.Any())
            {
                foreach (var dt in data)
                {
                    if (dt.OrderNumberAndCoyId == orderNumberAndCoyId)
                    {
                        _requisitionList.Remove(dt);
                    }
                }
            }
            LinkCount = RequisitionList.Count + DefectList.Count;
        }
        /// <summary>
        /// Same copy-then-remove approach as UnmapLocalRequisition, matching on DefectNo. All rows
        /// with that number are removed.
        /// </summary>
        private void UnmapLocalDefect(string defectNo)
        {
            SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel> defct = new SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel>(NavigationContext);
            defct.AddRange(_defectList);
            if (defct != null && defct.Any())
            {
                foreach (var dt in defct)
                {
                    if (dt.DefectNo == defectNo)
                    {
                        _defectList.Remove(dt);
                    }
                }
            }
            LinkCount = RequisitionList.Count + DefectList.Count;
        }

        /// <summary>
        /// Ignores null or empty selections and does nothing before the requisition list has
        /// loaded. Each order search result becomes a linked requisition row.
        /// </summary>
        private void OnRequisitionLinked(List<Framework.Common.Module.ViewModel.PMSOrders.VesselOrderSearchResponseViewModel> requisitions)
        {
            if (_requisitionList != null && requisitions != null && requisitions.Any())
            {
                // DepartmentName fills both Department and DepartmentShortCode. SystemAreaId and
                // ComponentId map to PgrId and PtrId.
                _requisitionList.AddRange(requisitions.Select(req => new LinkedOrderRequisitionDetailViewModel(new EvraTo.Framework.Common.Model.Marine.PMSOrders.LinkedOrderRequisitionDetail()
                {
                    CoyId = req.CoyId,
                    Department = req.DepartmentName,
                    DepartmentShortCode = req.DepartmentName,
                    ExpectedDeliveryDate = req.ExpectDeliveryDate,
                    ExpectedPort = req.ExpectedDeliveryPort,
                    OrderDate = req.OrderDate,
                    OrderId = req.OrdId,
                    OrderNumber = req.OrderNumber,
                    OrderTitle = req.OrderName,
                    PgrId = req.SystemAreaId,
                    PtrId = req.ComponentId,
                    RequestedDate = req.RequestedDate,
                    Status = req.PurchaseOrderStatus
                }, NavigationContext)
                {
                    VesselId = req.VesselId,
                }));
                AddIsDirty();
                _raiseCommandChanges();
                LinkCount = RequisitionList.Count + DefectList.Count;
            }
        }

        /// <summary>
        /// Broadcasts on RefreshTabsToken, then starts a reload without awaiting it. The owner's
        /// callback therefore runs before the new lists arrive.
        /// </summary>
        private void RefreshTabs(bool obj)
        {
            Messenger.Default.Send(true, "RefreshTabsToken");
            var task = RefreshLinkedListing();
            _raiseCommandChanges();
        }
        #endregion Event Handlers

        #region Helper Methods
        /// <summary>
        /// Resets the count first because each loader adds to LinkCount rather than setting it. For
        /// example, 1 defect, 2 requisitions and 0 corrective actions finish at 3, in whatever
        /// order the loaders complete.
        /// </summary>
        private async Task RefreshLinkedListing()
        {
            LinkCount = 0;
            // Releases the previous token and creates a fresh one for this load. All three loaders
            // share the new token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            await Task.WhenAll(GetLinkedDefectCorrectiveActionDetails(token), GetDefectList(token), GetRequisitionList(token));
        }

        #endregion Helper Methods

        #region Link Defect

        /// <summary>
        /// Allowed only by the user's permission on this security key, which CanAddDefect also
        /// checks.
        /// </summary>
        private bool CanLinkDefect()
        {
            return VMService.ModuleService.GetSecurityKey("Inspection", "FD070605-7744-443C-BCDE-F066877C7BD4").Permission;
        }

        /// <summary>
        /// Enforces one defect per finding. Rows linked locally but not yet saved also count, so a
        /// second link attempt shows an info alert instead of opening the dialog.
        /// </summary>
        private void LinkDefect()
        {
            if (DefectList != null && DefectList.Count > 0)
                VMService.DialogService.AlertOnUI(MessageType.Info, "Only 1 defect can be linked to a finding.");
            else
            {
                VMService.ModuleNavigationService.Common.NavigateLinkVesselDefectsDialog(NavigationContext, GetDefectParameters());
            }
        }

        #endregion Link Defect

        #region Add Defect

        /// <summary>
        /// All four conditions must hold: the finding is not cleared, a finding is present, the
        /// finding has no DwoId, and the user has the permission. For example, a finding whose
        /// DwoId is already set cannot add a defect.
        /// </summary>
        private bool CanAddDefect()
        {
            return (_findingClearedDate == null && _findingsParameter != null && _findingsParameter.Finding != null &&
                string.IsNullOrWhiteSpace(_findingsParameter.Finding.DwoId) &&
                VMService.ModuleService.GetSecurityKey("Inspection", "FD070605-7744-443C-BCDE-F066877C7BD4").Permission);
        }

        /// <summary>
        /// Opens the system area and component tree with ParentId set to this tab's ID.
        /// NavigateAddDefect, registered on the ID token for dictionaries, expects the
        /// ComponentTreeResponse and ComponentSelectionMandatory keys in the reply.
        /// </summary>
        private void AddDefect()
        {
            Dictionary<string, object> parameter = new Dictionary<string, object>()
                    {
                        {"VesselId", _vesselId },
                        {"VesselName", _vesselName },
                        {"ChangeSystemArea", false},
                        {"ComponentSelectionMandatory", false},
                        {"ParentId", this.ID },
                        {"SystemAreaOriginModule", EnumsHelper.GetKeyValue(VesselModules.Inspection) }
                    };
            VMService.ModuleNavigationService.Common.NavigateSystemAreaComponentTreeView(NavigationContext, parameter);
        }

        #endregion Add Defect

        #region Link Order

        private bool CanLinkOrder()
        {
            return VMService.ModuleService.GetSecurityKey("Inspection", "64C3191C-97C4-4D6C-BF8F-7C07A7FBF849").Permission;
        }

        private void LinkOrder()
        {
            VMService.ModuleNavigationService.Common.NavigateLinkVesselRequisitionDialog(NavigationContext, GetRequisitionParameters());
        }

        #endregion Link Order

        /// <summary>
        /// Builds the parameters for the link-defect dialog, including an association descriptor
        /// from the finding to the vessel defect. The two branches differ only in IsFinalSave,
        /// which is true when the finding already has an id.
        /// </summary>
        private Dictionary<string, object> GetDefectParameters()
        {
            VesModuleAssociationDetail association = new VesModuleAssociationDetail()
            {
                SourceId = _findingId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.InspectionFinding),
                RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VesselDefect),
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.InspectionDefectLinked),
                VesId = _vesselId
            };

            if (!string.IsNullOrWhiteSpace(_findingId))
            {
                return new Dictionary<string, object>()
                {
                    { "ParentId", this.ID},
                    {"VesselId", _vesselId },
                    {"VesselName", _vesselName },
                    {"DefectIds", _defectList != null && _defectList.Any() ? _defectList.Select(defect=>defect.DefectId).ToList() : null },
                    { "IsFinalSave",true },
                    { "IsSingleSelect",true },
                    { "VesModuleAssociation", association }
                };
            }
            else
            {
                return new Dictionary<string, object>()
                {
                    { "ParentId", this.ID},
                    {"VesselId", _vesselId},
                    {"VesselName", _vesselName },
                    {"DefectIds", _defectList != null && _defectList.Any() ? _defectList.Select(defect=>defect.DefectId).ToList() : null },
                    { "IsFinalSave",false },
                    { "IsSingleSelect",true },
                    { "VesModuleAssociation", association }
                };
            }
        }

        /// <summary>
        /// Mirrors GetDefectParameters for orders. It passes the linked order ids under
        /// LinkedRequisition and uses the order association type and table.
        /// </summary>
        private Dictionary<string, object> GetRequisitionParameters()
        {
            VesModuleAssociationDetail association = new VesModuleAssociationDetail()
            {
                SourceId = _findingId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.InspectionFinding),
                RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VesselOrder),
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.InspectionOrderLinked),
                VesId = _vesselId
            };

            if (!string.IsNullOrWhiteSpace(_findingId))
            {
                return new Dictionary<string, object>()
                {
                    { "ParentId", this.ID},
                    {"VesselId", _vesselId},
                    {"VesselName", _vesselName },
                    {"LinkedRequisition", _requisitionList != null && _requisitionList.Any() ? _requisitionList.Select(order=>order.OrderId).ToList() : null },
                    { "IsFinalSave",true },
                    { "IsSingleSelect",true },
                    { "VesModuleAssociation", association }
                };
            }
            else
            {
                return new Dictionary<string, object>()
                {
                    { "ParentId", this.ID},
                    {"VesselId", _vesselId},
                    {"VesselName", _vesselName },
                    {"LinkedRequisition", _requisitionList != null && _requisitionList.Any() ? _requisitionList.Select(order=>order.OrderId).ToList() : null },
                    { "IsFinalSave",false },
                    { "IsSingleSelect",true },
                    { "VesModuleAssociation", association}
                };
            }
        }

        /// <summary>
        /// Raises the busy state and lowers it in finally, so the count stays balanced even on
        /// cancellation. A cancelled or skipped call leaves result null, which produces an empty
        /// list.
        /// </summary>
        private async Task GetDefectList(CancellationToken token)
        {
            AddIsBusy();
            Contracts.Custom.Common.LinkedModuleDetailRequest request = new Contracts.Custom.Common.LinkedModuleDetailRequest()
            {
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.InspectionDefectLinked),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VesselDefect),
                SourceId = _findingId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.InspectionFinding),
                VesselId = _vesselId,
                IsSource = true
            };
            List<Contracts.Custom.Common.LinkedDefectWorkOrderDetail> result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_findingId))
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetLinkedDefectWorkOrders(request, token);
                }
            }
            catch (OperationCanceledException)
            {
                //Since we are using the token for the servicerequest cancellation, this block must be implemented in every such call
            }
            finally
            {
                RemoveIsBusy();
            }
            // Each loaded row is stamped with the vessel id and has CanUnlinkCocDefect turned off.
            if (result != null && result.Any())
            {
                DefectList = new SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel>(result.Select(wo => new LinkedDefectWorkOrderDetailViewModel(wo, NavigationContext)
                {
                    VesselId = _vesselId,
                    CanUnlinkCocDefect = false
                }));
            }
            else
            {
                DefectList = new SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel>();
            }
            // Adds to the running total rather than replacing it, since the other loaders also
            // contribute during the same refresh.
            LinkCount = LinkCount + (DefectList?.Count() ?? 0);
        }

        /// <summary>
        /// Same shape as GetDefectList, but it queries the purchasing service for linked orders.
        /// The request here sets no IsSource flag.
        /// </summary>
        private async Task GetRequisitionList(CancellationToken token)
        {
            AddIsBusy();
            Contracts.Custom.Common.LinkedModuleDetailRequest request = new Contracts.Custom.Common.LinkedModuleDetailRequest()
            {
                AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.InspectionOrderLinked),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VesselOrder),
                SourceId = _findingId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.InspectionFinding),
                VesselId = _vesselId
            };
            List<EvraTo.Framework.Common.Model.Marine.PMSOrders.LinkedOrderRequisitionDetail> result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_findingId))
                {
                    result = await VMService.DataService.PurchasingDataserviceAPI.GetLinkedOrders(request, token);
                }
            }
            catch (OperationCanceledException)
            {
                //Since we are using the token for the servicerequest cancellation, this block must be implemented in every such call
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                RequisitionList = new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>(result.Select(wo => new LinkedOrderRequisitionDetailViewModel(wo, NavigationContext)
                {
                    VesselId = _vesselId
                }));
            }
            else
            {
                RequisitionList = new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>();
            }
            // Adds the requisition rows to the total started at 0 by RefreshLinkedListing.
            LinkCount = LinkCount + (RequisitionList?.Count() ?? 0);
        }

        /// <summary>
        /// Handles the component tree reply for a new defect. Both dictionary keys must be present,
        /// and ComponentSelectionMandatory must hold a bool, or the indexer or cast throws.
        /// </summary>
        private void NavigateAddDefect(Dictionary<string, object> parameter)
        {
            if (parameter != null)
            {
                ComponentCategoryTreeResponseViewModel componentTree = parameter["ComponentTreeResponse"] as ComponentCategoryTreeResponseViewModel;
                bool componentSelectionMandatory = (bool)parameter["ComponentSelectionMandatory"];

                // Navigates only when a vessel id is known and the reply carries a component tree.
                // The new defect form is prefilled from FindingEntity and tagged with this tab's
                // ID.
                if (!string.IsNullOrWhiteSpace(_vesselId) && componentTree != null)
                {
                    VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefectFromInspection(NavigationContext,
                        componentTree.CategoryId, componentTree.ComponentId, _vesselId, _vesselName, null, DamageFormLabel, componentTree.ParentComponentId,
                       componentSelectionMandatory, FindingEntity.Description, FindingEntity.Rank, FindingEntity.RankId, FindingEntity.RiskAssessmentCategoryId, FindingEntity.DateIssued,
                       FindingEntity.DateDue, FindingEntity.DefId, ID, null);
                }
            }
        }

        #region Save

        /// <summary>
        /// Sends one mapping per requisition row, carrying order id, company id and order number.
        /// When the list is null or empty no request is sent and no alert is shown.
        /// </summary>
        private async Task LinkRequisitionAsync(string findingId)
        {
            VesselModuleAssociationRequest request = new VesselModuleAssociationRequest();
            VesModuleAssociationDetail association = new VesModuleAssociationDetail()
            {
                SourceId = findingId,
                SourceName = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselModuleAssociationTable.InspectionFinding),
                RelatedTo = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VesselOrder),
                AssociationTypeId = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselModuleAssociationType.InspectionOrderLinked),
                VesId = _vesselId
            };
            request.SourcePkId = association?.SourceId;
            if (RequisitionList != null && RequisitionList.Any())
            {
                request.ModuleAssociations = RequisitionList.ToList().Select(x => x).ToList().Select(detail =>
               new Framework.Common.Model.Marine.VesModuleAssociationDetail()
               {
                   AssociationTypeId = association.AssociationTypeId,
                   RelatedTo = association.RelatedTo,
                   RelatedId = detail.OrderId,
                   SourceName = association.SourceName,
                   VesId = _vesselId,
                   SourceId = association.SourceId,
                   CoyId = detail.CoyId,
                   OrderNo=detail.OrderNumber
               }).ToList();
            }
            if (request.ModuleAssociations != null && request.ModuleAssociations.Any())
            {
                UpdateResponse<bool> response = null;
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                    //Since we are using the token for the servicerequest cancellation, this block must be implemented in every such call
                }
                finally
                {
                    RemoveIsBusy();
                }
                // Any non-null response counts as success. The success alert is shown and true is
                // sent on the _parentId token.
                if (response != null)
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Success, "Requisition linked successfully.");
                    Messenger.Default.Send(true, _parentId);
                }
            }
        }

        /// <summary>
        /// Same save flow as LinkRequisitionAsync, but with one mapping per defect row keyed by
        /// DefectId and no company or order fields.
        /// </summary>
        private async Task LinkDefectAsync(string findingId)
        {
            VesselModuleAssociationRequest request = new VesselModuleAssociationRequest();
            VesModuleAssociationDetail association = new VesModuleAssociationDetail()
            {
                SourceId = findingId,
                SourceName = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselModuleAssociationTable.InspectionFinding),
                RelatedTo = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VesselDefect),
                AssociationTypeId = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselModuleAssociationType.InspectionDefectLinked),
                VesId = _vesselId
            };
            request.SourcePkId = association?.SourceId;

            if (DefectList != null && DefectList.Any())
            {
                request.ModuleAssociations = DefectList.ToList().Select(detail =>
               new Framework.Common.Model.Marine.VesModuleAssociationDetail()
               {
                   AssociationTypeId = association.AssociationTypeId,
                   RelatedTo = association.RelatedTo,
                   RelatedId = detail.DefectId,
                   SourceName = association.SourceName,
                   VesId = _vesselId,
                   SourceId = association.SourceId
               }).ToList();
            }
            if (request.ModuleAssociations != null && request.ModuleAssociations.Any())
            {
                UpdateResponse<bool> response = null;
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                    //Since we are using the token for the servicerequest cancellation, this block must be implemented in every such call
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (response != null)
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Success, "Defect linked successfully.");
                    Messenger.Default.Send(true, _parentId);
                }
            }
        }

        /// <summary>
        /// Uses the findingId argument rather than _findingId for the mappings. Defects are saved
        /// before requisitions, one after the other, and each save shows its own success alert.
        /// </summary>
        public async Task SaveLinksData(string findingId)
        {
            await LinkDefectAsync(findingId);
            await LinkRequisitionAsync(findingId);
        }

        #endregion Save

        #region Defect Corrective Action

        /// <summary>
        /// Loads corrective actions linked to this single finding. Like the other loaders, it skips
        /// the service call when the id is blank and then falls back to an empty list.
        /// </summary>
        private async Task GetLinkedDefectCorrectiveActionDetails(CancellationToken token)
        {
            List<LinkedDefectCorrectiveActionResponse> result = null;
            LinkedDefectCorrectiveActionRequest request = new LinkedDefectCorrectiveActionRequest()
            {
                VlkIdAssociationType = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselModuleAssociationType.InspectionDefectCorrectiveAction),
                LinkedPkIds = new List<string> { _findingId },
                LinkedTable = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselModuleAssociationTable.InspectionFinding),
                VesselId = _vesselId
            };
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_findingId))
                {
                    result = await VMService.DataService.SSDefectManagerAPI.GetLinkedDefectCorrectiveActionDetails(request, token);
                }
            }
            catch (OperationCanceledException)
            {
                //Since we are using the token for the servicerequest cancellation, this block must be implemented in every such call
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                DefectCorrectiveActionList = new SpecialisedObservableCollection<LinkedDefectCorrectiveActionResponseViewModel>(result.Select(x => new LinkedDefectCorrectiveActionResponseViewModel(x, NavigationContext)));
            }
            else
            {
                DefectCorrectiveActionList = new SpecialisedObservableCollection<LinkedDefectCorrectiveActionResponseViewModel>();
            }
            // Adds the corrective action count, so LinkCount after a refresh covers all three
            // lists.
            LinkCount = LinkCount + (DefectCorrectiveActionList?.Count() ?? 0);
        }

        #endregion Defect Corrective Action
        /// <summary>
        /// Unregisters the two ID-token handlers, cleans up the corrective action list and drops
        /// the reference, then runs the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<Dictionary<string, object>>(this, ID, NavigateAddDefect);
            Messenger.Default.Unregister<bool>(this, ID, RefreshTabs);

            if (_defectCorrectiveActionList != null)
            {
                _defectCorrectiveActionList.Cleanup();
                _defectCorrectiveActionList = null;
            }
            base.Cleanup();
        }
    }
}
