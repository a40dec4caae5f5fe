/*
 * Holds the spares required by one work order as editable rows, loads them from the planned
 * maintenance service and saves the changed ones as blocked spare allocations. The constructor's
 * navigation parameter fixes the vessel, component, scheduled task, work order and source type
 * ids, which every request and every row's parameter reuse. Rows arrive in two ways: RefreshItems
 * loads them for the work order, and AddAddtionalParts receives part lists sent under this
 * collection's ID, the same ID that LinkPart passes to the link spare view. Both paths compute
 * each row's cost and hook its PropertyChanged, so that any edit calls OnValueChanged and
 * recomputes IsAnyMarkedForOrder.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.BlockSpares
{
    public partial class WorkOrderRequiredPartCollection : BaseEditableCollection<WorkOrderRequiredSpareDetailViewModel>
    {
        #region Fields

        /// <summary>
        /// Copied from the navigation parameter. The parameter's SourceId is the work order id, and
        /// its SourceTypeId is sent as MlaIdSource.
        /// </summary>
        private string _vesselId;
        private string _componentId;
        private string _scheduleTaskId;
        private string _workOrderId;
        private string _allocateSpareSourceId;
        #endregion

        #region Properties
        private bool _isAnyMarkedForOrder;

        /// <summary>
        /// Public callback, invoked on every row property change through RaiseCommandChanges. It
        /// may be null.
        /// </summary>
        public Action OnValueChanged;
        /// <summary>
        /// Sum of the row totals. It is set only when UpdateTotalSparesCost is called.
        /// </summary>
        private decimal? _totalCostSpares;
        #endregion

        #region Constructors
        /// <summary>
        /// Registers for part lists sent with this collection's ID as the token, so only messages
        /// addressed to this instance add rows. With a null parameter all ids stay null and
        /// RefreshItems loads nothing.
        /// </summary>
        public WorkOrderRequiredPartCollection(INavigationContext context, PMSNavigationParameter parameter)
            : base(context)
        {
            Messenger.Default.Register<EntityChangedMessage<List<SearchPartResponseViewModel>>>(this, ID, AddAddtionalParts);
            if (parameter != null)
            {
                _vesselId = parameter.VesselId;
                _componentId = parameter.ComponentId;
                _scheduleTaskId = parameter.ScheduleTaskId;
                _workOrderId = parameter.SourceId;
                _allocateSpareSourceId = parameter.SourceTypeId;
            }
        }

        /// <summary>
        /// Designer constructor. At runtime it creates an empty collection with the design
        /// navigation context and no ids.
        /// </summary>
        public WorkOrderRequiredPartCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                Add(new WorkOrderRequiredSpareDetailViewModel(new WorkOrderRequiredSpareDetail(), NavigationContext) { PartName = "Balancing Cylinder", MakerReferenceNumber = "90201-0220", DrawingPosition = "075", PendingOrdersQuantity = 5, QuantityROB = 2, QuantityRequired = 1, IsCritical = true });
                Add(new WorkOrderRequiredSpareDetailViewModel(new WorkOrderRequiredSpareDetail(), NavigationContext) { PartName = "Ball Bearing", MakerReferenceNumber = "90201-0220", DrawingPosition = "072", PendingOrdersQuantity = 6, QuantityROB = 1, QuantityRequired = 1 });
                Add(new WorkOrderRequiredSpareDetailViewModel(new WorkOrderRequiredSpareDetail(), NavigationContext) { PartName = "Circlip", MakerReferenceNumber = "90401-0183/118", DrawingPosition = "118", PendingOrdersQuantity = 0, QuantityROB = 3, QuantityRequired = 1 });
                Add(new WorkOrderRequiredSpareDetailViewModel(new WorkOrderRequiredSpareDetail(), NavigationContext) { PartName = "Circlip", MakerReferenceNumber = "90401-0183/035", DrawingPosition = "202", PendingOrdersQuantity = 5, QuantityROB = 1, QuantityRequired = 1 });
                Add(new WorkOrderRequiredSpareDetailViewModel(new WorkOrderRequiredSpareDetail(), NavigationContext) { PartName = "Circlip", MakerReferenceNumber = "90401-0183/595", DrawingPosition = "202", PendingOrdersQuantity = 2, QuantityROB = 2, QuantityRequired = 2, IsCritical = true });
                Add(new WorkOrderRequiredSpareDetailViewModel(new WorkOrderRequiredSpareDetail(), NavigationContext) { PartName = "Coupling Intermediate ring KS", MakerReferenceNumber = "072", DrawingPosition = "90401-0183/11", PendingOrdersQuantity = 2, QuantityROB = 4, QuantityRequired = 2 });
                Add(new WorkOrderRequiredSpareDetailViewModel(new WorkOrderRequiredSpareDetail(), NavigationContext) { PartName = "Flat Gasket", MakerReferenceNumber = "072", DrawingPosition = "90401-0183/11", PendingOrdersQuantity = 9, QuantityROB = 4, QuantityRequired = 2 });
                Add(new WorkOrderRequiredSpareDetailViewModel(new WorkOrderRequiredSpareDetail(), NavigationContext) { PartName = "Gasket", MakerReferenceNumber = "90401-0183/084", DrawingPosition = "90401-0183/11", PendingOrdersQuantity = 1, QuantityROB = 1, QuantityRequired = 2 });
            }
        }
        #endregion

        #region BaseEditableCollection Methods
        /// <summary>
        /// Clears the dirty flags of the collection and its navigation context before loading, so
        /// freshly loaded rows do not count as unsaved edits.
        /// </summary>
        public override async Task RefreshItems(CancellationToken token)
        {
            ClearIsDirty();
            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                NavigationContext.ClearIsDirty();
            }

            AddIsBusy();
            List<WorkOrderRequiredSpareDetail> responseList = null;
            WorkOrderRequiredSpareRequest request = new WorkOrderRequiredSpareRequest
            {
                VesselId = _vesselId,
                WorkOrderId = _workOrderId,
                MlaIdSource = _allocateSpareSourceId
            };

            try
            {
                // Without a work order id the service is not called and no rows are added.
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    responseList = await VMService.DataService.VesselPMSService.GetWorkOrderRequiredSpares(request, token);
                }
            }
            catch (OperationCanceledException)
            {
                // Ignore If the task is cancelled
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled call or an empty result adds nothing. The busy indicator has already
            // been removed before any rows are added.
            if (responseList != null && responseList.Any())
            {
                // Every loaded row gets the same navigation parameter, built from the collection's
                // ids.
                var parameter = new PMSNavigationParameter { VesselId = _vesselId, ComponentId = _componentId, SourceTypeId = _allocateSpareSourceId, SourceId = _workOrderId };
                AddRange(responseList.Select(x => new WorkOrderRequiredSpareDetailViewModel(NavigationContext, x, parameter)));
                // Runs over a snapshot of all current items, computing each row's total and
                // subscribing its PropertyChanged to RaiseCommandChanges.
                Items.ToList().ForEach((WorkOrderRequiredSpareDetailViewModel spare) =>
                {
                    spare.CalculateTotalCost();
                    spare.PropertyChanged += (sender, eventArgs) =>
                    {
                        RaiseCommandChanges();
                    };
                });
            }
        }

        /// <summary>
        /// Called on every row change. It notifies the owner through OnValueChanged first, then
        /// recomputes the reorder flag.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            OnValueChanged?.Invoke();
            CheckAnySpareMarkedForReorder();
        }
        #endregion

        #region Privates Methods
        private void CheckAnySpareMarkedForReorder()
        {
            // False when Items is null or empty, and true as soon as one row is marked for
            // reorder.
            IsAnyMarkedForOrder = Items != null && Items.Any(x => x.IsMarkedForReorder);
        }

        private void AddAddtionalParts(EntityChangedMessage<List<SearchPartResponseViewModel>> partsList)
        {
            // A null message, a null list or an empty list is ignored.
            if (partsList != null && partsList.Entity != null && partsList.Entity.Any())
            {
                // Parts added this way get a PropertyChanged handler and a CalculateTotalCost
                // call, like the rows loaded in RefreshItems.
                var newParts = partsList.Entity.Select(x => TransformData(x)).ToList();
                AddRange(newParts);
                newParts.ForEach((WorkOrderRequiredSpareDetailViewModel spare) =>
                {
                    spare.CalculateTotalCost();
                    spare.PropertyChanged += (sender, eventArgs) =>
                    {
                        RaiseCommandChanges();
                    };
                });
            }
        }

        private WorkOrderRequiredSpareDetailViewModel TransformData(SearchPartResponseViewModel part)
        {
            // Copies the part's identity, price and stock figures into a new detail and ties it to
            // this work order through SourceId. Fields that are not copied keep their defaults.
            WorkOrderRequiredSpareDetail detail = new WorkOrderRequiredSpareDetail()
            {
                PartId = part.PartId,
                PartName = part.PartName,
                VesselInventoryId = part.VesselInventoryId,
                MakerReferenceNumber = part.MakerReferenceNumber,
                DrawingPosition = part.DrawingPosition,
                PlateSheetNumber = part.PlateSheetNumber,
                EstimatedPrice = part.EstimatedPrice,
                QuantityROB = part.QuantityROB,
                TotalBlockedQuantity = part.TotalBlockedQuantity,
                IsRenewSpares = Convert.ToBoolean(part.IsRenewSpares),
                SourceId = _workOrderId
            };

            PMSNavigationParameter parameter = new PMSNavigationParameter { VesselId = _vesselId, ComponentId = _componentId, SourceTypeId = _allocateSpareSourceId, SourceId = _workOrderId };
            // This constructor takes only the parameter, and the detail is assigned through Entity
            // afterwards.
            return new WorkOrderRequiredSpareDetailViewModel(NavigationContext, parameter) { Entity = detail };
        }
        #endregion

        #region Commands
        private RelayCommand _linkSpareCommand;
        public RelayCommand LinkSpareCommand
        {
            get
            {
                return _linkSpareCommand ?? (_linkSpareCommand = new RelayCommand(LinkPart));
            }
        }
        /// <summary>
        /// Links the part.
        /// </summary>
        private void LinkPart()
        {
            // spareIdList stays null when there are no rows. Otherwise it lists every row's
            // PartId, duplicates included.
            List<string> spareIdList = null;
            if (Items != null && Items.Any())
            {
                spareIdList = Items.Select(x => x.PartId).ToList();
            }

            // ParentId carries this collection's ID, the same token under which the constructor
            // registered AddAddtionalParts.
            PMSNavigationParameter pmsParameter = new PMSNavigationParameter { VesselId = _vesselId, ComponentId = _componentId, ParentId = ID, MappedSpareIds = spareIdList, IsMapSpare = false };
            VMService.ModuleNavigationService.Common.NavigateToLinkSpareView(NavigationContext, pmsParameter);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Sends only rows whose IsDirty flag is set. If there are no rows, or none is dirty, no
        /// request is made and the method returns false.
        /// </summary>
        public async Task<bool> SaveBlockSparesDetail()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var _cancelationTokenSource = CreateCurrentCancelationToken();

            // Build Request
            BlockedSpareDetailRequest request = null;
            UpdateResponse<List<WorkOrderRequiredSpareDetail>> response = null;
            if (Items != null && Items.Any())
            {
                var changedSpares = Items.Where(x => x.IsDirty);
                if (changedSpares != null && changedSpares.Any())
                    request = new BlockedSpareDetailRequest
                    {
                        PstId = _scheduleTaskId,
                        VesselId = _vesselId,
                        PtrId = _componentId,
                        MlaIdSource = _allocateSpareSourceId,
                        BlockSpareDetail = new List<WorkOrderRequiredSpareDetail>(Items.Where(x => x.IsDirty).Select(x => x.Entity))
                    };
            }

            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.VesselPMSService.SaveBlockedSpareDetails(request, _cancelationTokenSource);
                }
            }
            catch (OperationCanceledException)
            {
                // Ignore If the task is cancelled
            }
            finally
            {
                RemoveIsBusy();
            }
            // Returns true only when the service reports success. A cancelled call, a skipped call
            // or a failed operation returns false without showing a message.
            if (response != null && response.OperationSuccess)
            {
                string message = "Spares allocated successfully.";
                // The purchase basket sentence is added when any row, dirty or not, is marked for
                // reorder.
                if (Items != null && Items.Any(x => x.IsMarkedForReorder))
                {
                    message += " Parts marked for order added to Purchase Basket successfully.";
                }
                VMService.DialogService.AlertOnUI(MessageType.Success,
                    message);
                return true;
            }
            return false;
        }

        public void UpdateTotalSparesCost()
        {
            // Rows without a total are skipped, so totals of 10, null and 5.5 give 15.5. With no
            // rows the sum is 0, not null.
            TotalCostSpares = Items.Where(x => x.TotalCost.HasValue).Sum(x => x.TotalCost.GetValueOrDefault());
        }
        #endregion

        /// <summary>
        /// These setters only change the field. RefreshItems and the save request read the new
        /// value the next time they run.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public string ComponentId
        {
            get { return _componentId; }
            set
            {
                _componentId = value;
                RaisePropertyChanged(() => ComponentId);
            }
        }

        public string WorkOrderId
        {
            get { return _workOrderId; }
            set
            {
                _workOrderId = value;
                RaisePropertyChanged(() => WorkOrderId);
            }
        }

        /// <summary>
        /// Kept in step with the rows by CheckAnySpareMarkedForReorder on each row change.
        /// </summary>
        public bool IsAnyMarkedForOrder
        {
            get { return _isAnyMarkedForOrder; }
            set
            {
                _isAnyMarkedForOrder = value;
                RaisePropertyChanged(() => IsAnyMarkedForOrder);
            }
        }

        public decimal? TotalCostSpares
        {
            get { return _totalCostSpares; }
            set
            {
                _totalCostSpares = value;
                RaisePropertyChanged(() => TotalCostSpares);
            }
        }
    }
}
