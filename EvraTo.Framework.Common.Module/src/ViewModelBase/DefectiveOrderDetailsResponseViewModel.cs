/*
 * Wraps one defective-order response so its fields can be bound, and derives a status colour from
 * its status and priority. Two commands hang off it: one opens the order in purchasing, and the
 * other loads the order's linked defects the first time it is used. That load runs two service
 * requests together under a fresh cancellation token. Each request appends view models to a shared
 * working list, which is then published as one sorted collection. Cleanup releases the commands,
 * the shown collection and any leftover working items before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using VesselModuleAssociationTable = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VesselModuleAssociationTable;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DefectiveOrderDetailsResponseViewModel : BaseEntityWrapper<DefectiveOrderDetailsResponse>
    {
        /// <summary>
        /// Passes isStartMarkingDirty through to the base wrapper; the other base arguments are
        /// fixed here.
        /// </summary>
        public DefectiveOrderDetailsResponseViewModel(DefectiveOrderDetailsResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Convenience overload that always passes true for isStartMarkingDirty.
        /// </summary>
        public DefectiveOrderDetailsResponseViewModel(DefectiveOrderDetailsResponse entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        #region Member Variables
        /// <summary>
        /// Working buffer that both linked-defect requests fill during a load; it is emptied once
        /// its items move into the shown collection.
        /// </summary>
        private List<LinkedDefectDetailsResponseViewModel> _defectList;
        /// <summary>
        /// Backing field for LinkedDefectList; null means the linked defects have not been
        /// requested yet, which is what GetLinkedDefects checks.
        /// </summary>
        private SpecialisedObservableCollection<LinkedDefectDetailsResponseViewModel> _linkedDefectList;
        private RelayCommand _linkedDefectCommand;
        private RelayCommand _navigateOrderDetailsCommand;
        #endregion

        #region Properties
        /// <summary>
        /// Every mirrored property follows this pattern: with no entity, the getter returns the
        /// type default and the setter does nothing. Otherwise a differing value is written to the
        /// entity and AddConditionalIsDirty is called, while the change notification is raised even
        /// when the value was equal.
        /// </summary>
        public string OrderId { get { return Entity == null ? default(string) : Entity.OrderId; } set { if (Entity != null) { if (!Equals(Entity.OrderId, value)) { Entity.OrderId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => OrderId); } } }

        public string CoyId { get { return Entity == null ? default(string) : Entity.CoyId; } set { if (Entity != null) { if (!Equals(Entity.CoyId, value)) { Entity.CoyId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CoyId); } } }

        public string OrderNo { get { return Entity == null ? default(string) : Entity.OrderNo; } set { if (Entity != null) { if (!Equals(Entity.OrderNo, value)) { Entity.OrderNo = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => OrderNo); } } }

        public EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority Priority { get { return Entity == null ? default(EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority) : Entity.Priority; } set { if (Entity != null) { if (!Equals(Entity.Priority, value)) { Entity.Priority = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Priority); } } }

        public EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus? Status { get { return Entity == null ? default(EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus?) : Entity.Status; } set { if (Entity != null) { if (!Equals(Entity.Status, value)) { Entity.Status = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Status); } } }

        public string OrderName { get { return Entity == null ? default(string) : Entity.OrderName; } set { if (Entity != null) { if (!Equals(Entity.OrderName, value)) { Entity.OrderName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => OrderName); } } }

        public EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType OrderType { get { return Entity == null ? default(EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType) : Entity.OrderType; } set { if (Entity != null) { if (!Equals(Entity.OrderType, value)) { Entity.OrderType = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => OrderType); } } }

        public string DepShortcode { get { return Entity == null ? default(string) : Entity.DepShortcode; } set { if (Entity != null) { if (!Equals(Entity.DepShortcode, value)) { Entity.DepShortcode = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DepShortcode); } } }

        public string DeptName { get { return Entity == null ? default(string) : Entity.DeptName; } set { if (Entity != null) { if (!Equals(Entity.DeptName, value)) { Entity.DeptName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DeptName); } } }

        public string AccountId { get { return Entity == null ? default(string) : Entity.AccountId; } set { if (Entity != null) { if (!Equals(Entity.AccountId, value)) { Entity.AccountId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => AccountId); } } }

        public string AccountDesc { get { return Entity == null ? default(string) : Entity.AccountDesc; } set { if (Entity != null) { if (!Equals(Entity.AccountDesc, value)) { Entity.AccountDesc = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => AccountDesc); } } }

        public DateTime? DateEntered { get { return Entity == null ? default(DateTime?) : Entity.DateEntered; } set { if (Entity != null) { if (!Equals(Entity.DateEntered, value)) { Entity.DateEntered = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DateEntered); } } }

        public DateTime? OrderDate { get { return Entity == null ? default(DateTime?) : Entity.OrderDate; } set { if (Entity != null) { if (!Equals(Entity.OrderDate, value)) { Entity.OrderDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => OrderDate); } } }

        public string PortName { get { return Entity == null ? default(string) : Entity.PortName; } set { if (Entity != null) { if (!Equals(Entity.PortName, value)) { Entity.PortName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PortName); } } }

        public DateTime? ExpectedDeliveryDate { get { return Entity == null ? default(DateTime?) : Entity.ExpectedDeliveryDate; } set { if (Entity != null) { if (!Equals(Entity.ExpectedDeliveryDate, value)) { Entity.ExpectedDeliveryDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ExpectedDeliveryDate); } } }

        public DateTime? DateReceived { get { return Entity == null ? default(DateTime?) : Entity.DateReceived; } set { if (Entity != null) { if (!Equals(Entity.DateReceived, value)) { Entity.DateReceived = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DateReceived); } } }

        public int LinkedDefectCount { get { return Entity == null ? default(int) : Entity.LinkedDefectCount; } set { if (Entity != null) { if (!Equals(Entity.LinkedDefectCount, value)) { Entity.LinkedDefectCount = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => LinkedDefectCount); } } }

        public string VesselName { get { return Entity == null ? default(string) : Entity.VesselName; } set { if (Entity != null) { if (!Equals(Entity.VesselName, value)) { Entity.VesselName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VesselName); } } }

        public string DwoId { get { return Entity == null ? default(string) : Entity.DwoId; } set { if (Entity != null) { if (!Equals(Entity.DwoId, value)) { Entity.DwoId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DwoId); } } }

        public string VesId { get { return Entity == null ? default(string) : Entity.VesId; } set { if (Entity != null) { if (!Equals(Entity.VesId, value)) { Entity.VesId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VesId); } } }

        /// <summary>
        /// Has no setter and is computed only from Status and Priority, so the view sees a new
        /// colour only when it reads this property again.
        /// </summary>
        public KPI OrderStatusColor
        {
            get
            {
                // Example: a set Status with Emergency priority gives CriticalStockItems, a set
                // Status with any other priority gives OnTrack, and a null Status gives Neutral
                // whatever the priority.
                if (Status.HasValue)
                {
                    return Priority == EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority.Emergency ? KPI.CriticalStockItems : KPI.OnTrack;
                }
                else
                {
                    return KPI.Neutral;
                }
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Both commands are created on first read and then cached; Cleanup nulls the fields, so a
        /// later read builds a new command.
        /// </summary>
        public RelayCommand LinkedDefectCommand { get { return _linkedDefectCommand = _linkedDefectCommand ?? new RelayCommand(ShowLinkedDefect); } }
        public RelayCommand NavigateOrderDetailsCommand { get { return _navigateOrderDetailsCommand = _navigateOrderDetailsCommand ?? new RelayCommand(NavigateOrderDetails); } }

        private void NavigateOrderDetails()
        {
            // Navigation needs both the order number and the company id; if either is null, empty
            // or whitespace, the command does nothing.
            if (!string.IsNullOrWhiteSpace(OrderNo) && !string.IsNullOrWhiteSpace(CoyId))
            {
                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(OrderNo, CoyId);
            }
        }

        /// <summary>
        /// The linked defects load the first time their callout opens.
        /// </summary>
        private void ShowLinkedDefect()
        {
            // The task is discarded, so the command returns at once and the load finishes in the
            // background.
            _ = GetLinkedDefects();
        }

        private async Task GetLinkedDefects()
        {
            // Runs only while no collection exists; once one is created, even if it stays empty,
            // later calls return without fetching again.
            if (LinkedDefectList == null)
            {
                // Releases the current cancellation token and creates a new one, which both
                // requests below receive.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                // An empty collection is shown first, so the busy state set below has a bound
                // collection to appear on while the requests run.
                LinkedDefectList = new SpecialisedObservableCollection<LinkedDefectDetailsResponseViewModel>(NavigationContext);

                if (_defectList == null)
                {
                    _defectList = new List<LinkedDefectDetailsResponseViewModel>();
                }

                // Cleans up any view models still left in the working list before it is reused.
                if (_defectList != null && _defectList.Any())
                {
                    _defectList.ForEach(x => x.Cleanup());
                    _defectList.Clear();
                }

                LinkedDefectList.AddIsBusy();

                try
                {
                    // Both requests run at the same time and append to _defectList, so entries
                    // from the two sources are combined without de-duplication. A cancellation is
                    // swallowed here and inside each request; any other exception leaves this
                    // method after the finally block and skips the sorting step.
                    await Task.WhenAll(GetLinkedDefectsByOrderId(OrderId, token), GetLinkedDefectCorrectiveActionDetails(VesId, OrderId, token));
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // Runs on success, cancellation or failure, so the busy state set on the
                    // collection created above is cleared.
                    LinkedDefectList.RemoveIsBusy();
                }
                // With no results, the empty collection from above stays in place; otherwise it is
                // replaced by a new one ordered ascending by DefectWorkNumber.
                if (_defectList != null && _defectList.Any())
                {
                    LinkedDefectList = new SpecialisedObservableCollection<LinkedDefectDetailsResponseViewModel>(NavigationContext, _defectList.OrderBy(x => x.DefectWorkNumber).ToList());
                    // The view models now belong to the shown collection, which cleans them up
                    // with this view model. Only the working list is emptied.
                    _defectList.Clear();
                }
            }
        }
        private async Task GetLinkedDefectCorrectiveActionDetails(string vesselId, string orderId, CancellationToken token)
        {
            // Both ids are required; if either is blank, no request is made and nothing is added.
            if (!string.IsNullOrWhiteSpace(orderId) && !string.IsNullOrWhiteSpace(vesselId))
            {
                List<LinkedDefectCorrectiveActionResponse> result = null;

                // Asks for corrective actions linked to this single order, named by its id in the
                // listed table and scoped to the given vessel.
                LinkedDefectCorrectiveActionRequest request = new LinkedDefectCorrectiveActionRequest
                {
                    VlkIdAssociationType = VesselModuleAssociationType.SSHIP002.GetKeyValue(),
                    LinkedPkIds = new List<string>()
                    {
                        orderId
                    },
                    LinkedTable = VesselModuleAssociationTable.PNDORDERS.GetKeyValue(),
                    VesselId = vesselId
                };

                try
                {
                    // On cancellation, result stays null and nothing is added.
                    result = await VMService.DataService.SSDefectManagerAPI.GetLinkedDefectCorrectiveActionDetails(request, token);
                }
                catch (OperationCanceledException)
                {
                }

                if (result != null && result.Any())
                {
                    // Each corrective-action result is reshaped into a linked-defect response and
                    // tagged with the vessel id and IsCorrectiveActionLinked = true, neither of
                    // which is set on the defects from the purchasing request.
                    _defectList.AddRange(result.Select(defect => new LinkedDefectDetailsResponseViewModel
                        (new LinkedDefectDetailsResponse
                        {
                            Category = defect.Category,
                            Name = defect.DefectName,
                            CurrentDueDate = defect.DefectDueDate,
                            DefectWorkOrderId = defect.DwoId,
                            DefectWorkNumber = defect.DefectNumber,
                            SiteType = defect.PlannedFor,
                            Priority = defect.DefectStatus
                        }, NavigationContext) { VesselId = vesselId, IsCorrectiveActionLinked = true }));
                }
            }
        }
        /// <summary>
        /// Unlike the corrective-action request, this one is sent without checking the order id for
        /// blank values.
        /// </summary>
        private async Task GetLinkedDefectsByOrderId(string orderId, CancellationToken token)
        {
            List<LinkedDefectDetailsResponse> linkedDefects = null;
            try
            {
                linkedDefects = await VMService.DataService.PurchasingDataserviceAPI.GetLinkedDefectsByOrderId(new GetLinkedDefectsByOrderIdRequest() { OrderId = orderId }, token);
            }
            catch(OperationCanceledException)
            {
            }
            finally
            {

            }
            // A null or empty response adds nothing; each returned defect is wrapped with false as
            // the third constructor argument.
            if (linkedDefects != null && linkedDefects.Any())
            {
                _defectList.AddRange(linkedDefects.Select(x => new LinkedDefectDetailsResponseViewModel(x, NavigationContext, false)));
            }
        }
        #endregion

        /// <summary>
        /// After this runs, LinkedDefectList and _defectList are both null, so opening the callout
        /// again starts a fresh load.
        /// </summary>
        public override void Cleanup()
        {
            if(_linkedDefectCommand != null)
            {
                _linkedDefectCommand = null;
            }
            if(_navigateOrderDetailsCommand != null)
            {
                _navigateOrderDetailsCommand = null;
            }
            // Items that were moved into the shown collection are no longer in _defectList, so
            // this call is the only path that reaches them.
            if (LinkedDefectList != null)
            {
                LinkedDefectList.Cleanup();
                LinkedDefectList = null;
            }
            if (_defectList != null)
            {
                // Holds items only when a load is still running, or when a load ended with an
                // exception before its items were moved.
                if (_defectList.Any())
                {
                    _defectList.ForEach(x => x.Cleanup());
                    _defectList.Clear();
                }

                _defectList = null;
            }
            base.Cleanup();
        }

        public SpecialisedObservableCollection<LinkedDefectDetailsResponseViewModel> LinkedDefectList
        {
            get { return _linkedDefectList; }
            // Raises the notification on every assignment, which is how the sorted replacement
            // collection reaches the view.
            set
            {
                _linkedDefectList = value;
                RaisePropertyChanged(() => LinkedDefectList);
            }
        }
    }
}
