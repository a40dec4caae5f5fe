/*
 * Keeps the list of purchase requisitions linked to one defect work order and adds, edits and
 * unlinks them. Rows come from three sources: the server's saved mappings, requisitions picked in
 * the link dialog, and requisitions created elsewhere. The last two arrive as messages on the MVVM
 * Light default messenger. Unlinking only flags a row as deleted, and every recount of
 * LinkedRequisitionCount skips flagged rows. A flagged placeholder row that acts as the add button
 * is kept at the end of the list. RequisitionChanged and OnRefreshComplete tell the owner when the
 * links or the count change.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Model.VesselDetails;

namespace EvraTo.Framework.DefectManager.ViewModel.Data
{
    public class DefectRequisitionCollectionViewModel : BaseEntityCollection<DefectRequisitionViewModel>
    {
        /// <summary>
        /// Invoked after rows are unlinked, a link or mapping message is handled, or a delete is
        /// confirmed or cancelled. Cleanup sets it to null.
        /// </summary>
        public Action RequisitionChanged;
        /// <summary>
        /// Invoked from the LinkedRequisitionCount setter, so it runs on every recount.
        /// </summary>
        public Action OnRefreshComplete;

        #region Fields

        /// <summary>
        /// The caller's dictionary itself, not a copy. LinkRequisition writes keys into it and
        /// Cleanup empties it, so the caller sees both changes.
        /// </summary>
        Dictionary<string, object> _parameter;
        /// <summary>
        /// Order ids chosen in the link dialog, which RefreshList sends to the server.
        /// </summary>
        List<string> _orderIds;
        string _vesselId;
        string _defectWorkOrderId;
        int _linkedRequisitionCount;
        bool _isDropDownOpen;
        /// <summary>
        /// Supplies the work order id and the component and category ids used for navigation.
        /// Cleanup calls its Cleanup, so this collection ends its lifetime.
        /// </summary>
        DefectWorkOrderViewModel _sharedObject;

        #endregion

        #region Property

        public List<string> OrderIds
        {
            get
            {
                return _orderIds;
            }
            set
            {
                Set(() => OrderIds, ref _orderIds, value);
            }
        }

        public int LinkedRequisitionCount
        {
            get
            {
                return _linkedRequisitionCount;
            }
            set
            {
                Set(() => LinkedRequisitionCount, ref _linkedRequisitionCount, value);
                // Runs after every assignment, even when the value is unchanged.
                if (OnRefreshComplete != null)
                {
                    OnRefreshComplete();
                }
            }
        }

        public bool IsDropDownOpen
        {
            get
            {
                return _isDropDownOpen;
            }
            set
            {
                Set(() => IsDropDownOpen, ref _isDropDownOpen, value);
            }
        }

        #endregion

        #region Commands

        GalaSoft.MvvmLight.Command.RelayCommand _linkRequisitionCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand LinkRequisitionCommand
        {
            get
            {
                // Each command is created on first access and cached until Cleanup clears the
                // field.
                return _linkRequisitionCommand ?? (_linkRequisitionCommand = new GalaSoft.MvvmLight.Command.RelayCommand(LinkRequisition));
            }
        }

        GalaSoft.MvvmLight.Command.RelayCommand _checkSparesCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand CheckSparesCommand
        {
            get
            {
                return _checkSparesCommand ?? (_checkSparesCommand = new GalaSoft.MvvmLight.Command.RelayCommand(NavigateCheckSpares));
            }
        }

        GalaSoft.MvvmLight.Command.RelayCommand _sparesCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand SparesCommand
        {
            get
            {
                return _sparesCommand ?? (_sparesCommand = new GalaSoft.MvvmLight.Command.RelayCommand(AddSpares));
            }
        }

        GalaSoft.MvvmLight.Command.RelayCommand _consumablesCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand ConsumablesCommand
        {
            get
            {
                return _consumablesCommand ?? (_consumablesCommand = new GalaSoft.MvvmLight.Command.RelayCommand(AddConsumables));
            }
        }

        GalaSoft.MvvmLight.Command.RelayCommand _servicesCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand ServicesCommand
        {
            get
            {
                return _servicesCommand ?? (_servicesCommand = new GalaSoft.MvvmLight.Command.RelayCommand(AddService));
            }
        }

        #endregion

        #region Constructor

        public DefectRequisitionCollectionViewModel(INavigationContext context, Dictionary<string, object> parameters,
            DefectWorkOrderViewModel sharedObject, string vesselId) : base(context)
        {
            // The string tokens select which messages reach this instance. Both handlers receive a
            // list of strings, which is why the registrations are unregistered by the same token
            // in Cleanup.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<List<string>>(this, "Create Requisition", RequisitionCreated);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<List<string>>(this, "LinkRequisitions", LinkedRequisition);

            _parameter = parameters;
            _vesselId = vesselId;
            // sharedObject is dereferenced here, so the constructor needs a non-null work order.
            _defectWorkOrderId = sharedObject.DwoId;
            _sharedObject = sharedObject;
        }

        #endregion

        #region Overrides

        protected override List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>
            {
                #region Edit

                new MenuItem()
                {
                    Label = "Edit",
                    Command = EditCommand,
                    Icon = new Common.Model.Icons.ResourceIcon(Constant.EditGeometry),
                    EllipseSize = 15,
                },

                #endregion

                #region Delete

                new MenuItem()
                {
                    Label = "Unlink",
                    Command = DeleteCommand,
                    Icon = new Common.Model.Icons.ResourceIcon("UnMapGeometry"),
                },

                #endregion
            };
        }

        /// <summary>
        /// Enabled only when exactly one row is checked and not flagged, and that row's status key
        /// matches the Temporary purchase order status. For example, two checked temporary rows
        /// give a count of 2, so editing stays disabled.
        /// </summary>
        protected override bool CanEdit()
        {
            bool isEditEnabled = false;
            if (Items != null && Items.Any(x => x.IsChecked && !x.IsDeleted))
            {
                // Both sides are compared as key strings from EnumsHelper, not as enum values.
                string temporaryStatus = EnumsHelper.GetKeyValue(Items.Where(x => x.IsChecked && !x.IsDeleted).FirstOrDefault().Status.Value).ToString();

                if (!string.IsNullOrWhiteSpace(temporaryStatus))
                {
                    isEditEnabled = temporaryStatus.Equals(
                        EnumsHelper.GetKeyValue(PurchaseOrderStatus.Temporary).ToString());
                }
            }

            return Items != null
                && Items.Count(x => x.IsChecked && !x.IsDeleted) == 1
                && isEditEnabled;
        }

        /// <summary>
        /// The parameter is ignored. The row to edit is the first checked row that is not flagged.
        /// </summary>
        protected override void ExecuteEdit(DefectRequisitionViewModel selectedItem)
        {
            if (Items != null && Items.Any(x => x.IsChecked && !x.IsDeleted))
            {
                DefectRequisitionViewModel selectedRequisition = Items.Where(x => x.IsChecked && !x.IsDeleted).FirstOrDefault();
                // Spare is the fallback. An order type outside the three branches below is sent as
                // Spare.
                PurchaseOrderType orderType = PurchaseOrderType.Spare;

                #region Spares

                if (selectedRequisition.OrderType == PurchaseOrderType.Spare)
                {
                    orderType = PurchaseOrderType.Spare;
                }

                #endregion

                #region Consumables

                else if (selectedRequisition.OrderType == PurchaseOrderType.Consumable)
                {
                    orderType = PurchaseOrderType.Consumable;
                }

                #endregion

                #region Services

                else if (selectedRequisition.OrderType == PurchaseOrderType.Service)
                {
                    orderType = PurchaseOrderType.Service;
                }

                #endregion

                // Edit mode with the existing order number reopens that requisition in place of
                // creating a new one.
                OrderLineParameters param = new OrderLineParameters(NavigationContext)
                {
                    VesselId = _vesselId,
                    ComponentId = selectedRequisition.PtrId,
                    SystemAreaId = selectedRequisition.PgrId,
                    OrderType = orderType,
                    OrderNumber = selectedRequisition.OrderNumber,
                    IsEditMode = true,
                    NavigateToOrderLine = false
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateCreateRequisition(param);
            }
        }

        /// <summary>
        /// Checked rows are enough to unlink. Unlike editing, the status does not matter.
        /// </summary>
        protected override bool CanDelete()
        {
            return Items != null && Items.Any(x => x.IsChecked && !x.IsDeleted);
        }

        /// <summary>
        /// The returned task is already complete and carries no result. All of the work happens in
        /// the dialog callback.
        /// </summary>
        protected override Task ExecuteDelete(DefectRequisitionViewModel selectedItem)
        {
            if (Items != null && Items.Any(x => x.IsChecked && !x.IsDeleted))
            {
                VMService.DialogService.Confirm("Are you sure to remove the selected requisition(s)?", (confirmed) =>
                {
                    #region Yes

                    if (confirmed.HasValue && confirmed.Value)
                    {
                        // Every checked row is flagged, including rows that were already flagged.
                        // Nothing is sent to the server here, and flagged rows stay in Items.
                        if (Items != null && Items.Any(x => x.IsChecked))    // Batch remove
                        {
                            var requisitions = Items.Where(x => x.IsChecked).ToList();
                            requisitions.ForEach(x => x.IsDeleted = true);
                        }
                    }

                    // The recount and the notification run whether or not the user confirmed.
                    if (Items != null)
                    {
                        LinkedRequisitionCount = Items.Count(x => !x.IsDeleted);
                    }

                    if (RequisitionChanged != null)
                    {
                        RequisitionChanged();
                    }

                    #endregion
                });
            }

            return Task.FromResult<DefectRequisitionViewModel>(null);
        }

        /// <summary>
        /// Reloads saved mappings and then recounts. The add button is inserted last so it stays at
        /// the end of the list.
        /// </summary>
        protected override async Task Refresh(CancellationToken token)
        {
            await GetMappedRequisition();

            LinkedRequisitionCount = Items != null && Items.Any() ? Items.Count(x => !x.IsDeleted) : 0;
            InsertAddButton();
        }

        /// <summary>
        /// After any range change to the list, the add button is moved back to the end.
        /// </summary>
        protected override void OnCollectionRangeChanged(NotifyCollectionChangedAction action, List<DefectRequisitionViewModel> items)
        {
            base.OnCollectionRangeChanged(action, items);
            InsertAddButton();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads the requisitions chosen in the link dialog and appends them as new rows. If the
        /// call is cancelled, the result stays null and the list is left unchanged.
        /// </summary>
        async Task RefreshList(CancellationToken token)
        {
            List<DefectRequisition> requisition = null;
            AddIsBusy();
            try
            {
                GetRequisitionToMapRequest request = new GetRequisitionToMapRequest()
                {
                    OrderIds = OrderIds,
                    DwoId = _defectWorkOrderId
                };
                requisition = await VMService.DataService.VesselServiceCoreAPI.GetRequisitionToMap(request, token);
            }
            catch (OperationCanceledException)
            {
                //Just return
            }
            finally
            {
                RemoveIsBusy();
            }

            if (requisition != null && requisition.Any())
            {
                if (Items != null)
                {
                    AddRange(requisition.Select(x => new DefectRequisitionViewModel(x, NavigationContext, false)
                    {
                        VesselId = _vesselId,
                        DwoId = _defectWorkOrderId,
                        OnUnlinked = UnlinkRequisition
                    }).ToList());

                    // Every row, old and new, gets SetStartMarkDirty after the append.
                    Items.ToList().ForEach(x => x.SetStartMarkDirty());

                    LinkedRequisitionCount = Items != null && Items.Any() ? Items.Count(x => !x.IsDeleted) : 0;
                }
            }
        }

        /// <summary>
        /// The refresh is started and not awaited. GetMappedRequisition and GetRequisition use the
        /// same current-token slot, so starting one of these calls replaces the token an earlier
        /// call holds.
        /// </summary>
        public void RefreshRequisition()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            var task = RefreshList(token);
        }

        /// <summary>
        /// Fills the shared parameters for the link dialog: component, category, this list's ID as
        /// parent, and the order ids of rows that are not flagged.
        /// </summary>
        private void LinkRequisition()
        {
            if (_parameter != null)
            {
                _parameter["ComponentId"] = _sharedObject.PtrId;
                _parameter["CategoryId"] = _sharedObject.PgrId;
                _parameter["ParentId"] = ID;

                // The add button is flagged deleted, so it never appears among the linked ids. If
                // no live rows remain, a LinkedRequisition entry left from an earlier call is not
                // replaced.
                if (Items != null && Items.Any(x => !x.IsDeleted))
                {
                    if (_parameter.Any(x => x.Key.Equals("LinkedRequisition")))
                    {
                        // Removing and then adding overwrites the old list. Adding while the key
                        // still exists would throw.
                        _parameter.Remove("LinkedRequisition");
                        _parameter.Add("LinkedRequisition", Items.Where(y => !y.IsDeleted).Select(x => x.OrderId).ToList());
                    }
                    else
                    {
                        _parameter.Add("LinkedRequisition", Items.Where(y => !y.IsDeleted).Select(x => x.OrderId).ToList());
                    }
                }

                VMService.ModuleNavigationService.DefectManager.NavigateLinkRequisition(NavigationContext, _parameter);
            }
        }

        private void NavigateCheckSpares()
        {
            Dictionary<string, string> param = new Dictionary<string, string>()
            {
                { "VesselId", _vesselId },
                { "ComponentId", _sharedObject != null ? _sharedObject.PtrId : null },
            };

            VMService.ModuleNavigationService.DefectManager.NavigateCheckSpares(NavigationContext, param);
        }

        /// <summary>
        /// Passed to each row as OnUnlinked. It only flags the row, so the unlink stays pending in
        /// the list until the work order is saved elsewhere.
        /// </summary>
        private void UnlinkRequisition(DefectRequisitionViewModel requisition)
        {
            if (requisition != null)
            {
                requisition.IsDeleted = true;
            }

            if (Items != null)
            {
                LinkedRequisitionCount = Items.Count(x => !x.IsDeleted);
            }

            if (RequisitionChanged != null)
            {
                RequisitionChanged();
            }
        }

        /// <summary>
        /// Loads the server's saved mappings for this work order. Without a work order id, nothing
        /// is loaded.
        /// </summary>
        private async Task GetMappedRequisition()
        {
            if (!string.IsNullOrWhiteSpace(_defectWorkOrderId))
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                List<DefectRequisition> mappedRequisition = null;
                AddIsBusy();
                try
                {
                    mappedRequisition = await VMService.DataService.VesselServiceCoreAPI.GetMappedRequisition(_defectWorkOrderId, token);
                }
                catch (OperationCanceledException)
                {
                    //Just return
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled or empty result leaves the list unchanged.
                if (mappedRequisition != null && mappedRequisition.Any() && Items != null)
                {
                    if (Items.Any())
                    {
                        foreach (DefectRequisition existingRequisition in mappedRequisition)
                        {
                            // Rows already in the list with the same order id are dropped before
                            // the server's rows are added, so a repeat refresh does not show
                            // duplicates. Rows with other ids, such as links not yet saved, and
                            // rows flagged as unlinked are kept.
                            if (Items.Any(x => string.Equals(x.OrderId, existingRequisition.OrderId) && !x.IsDeleted))
                            {
                                // Only one matching unflagged row is removed for each server row.
                                Items.Remove(Items.Where(y => string.Equals(y.OrderId, existingRequisition.OrderId) && !y.IsDeleted).FirstOrDefault());
                            }
                        }
                    }

                    // Server rows whose order id matches a flagged row are not re-added, so a
                    // pending unlink survives a refresh. Example: Items holds A (flagged) and B,
                    // and the server returns A, B and C. B is removed and then re-added along with
                    // C, while A stays flagged and is not added again.
                    AddRange(mappedRequisition.Where(x => !Items.Any(y => y.IsDeleted && string.Equals(y.OrderId, x.OrderId))).Select(x => new DefectRequisitionViewModel(x, NavigationContext)
                    {
                        VesselId = _vesselId,
                        DwoId = _defectWorkOrderId,
                        OnUnlinked = UnlinkRequisition
                    }).ToList());
                }
            }
        }

        /// <summary>
        /// Reads the first two entries of the message as the order id and the order number, then
        /// asks the server to map that order to the work order.
        /// </summary>
        private async Task GetRequisition(List<string> detail)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            UpdateResponse<DefectRequisition> requisitionCreated = null;
            DefectRequisition request = new DefectRequisition()
            {
                DwoId = _defectWorkOrderId,
                OrderId = detail[0],
                OrderNumber = detail[1]
            };
            AddIsBusy();
            try
            {
                requisitionCreated = await VMService.DataService.VesselServiceCoreAPI.MapRequisitionToDefect(request, false, token);
            }
            catch (OperationCanceledException)
            {
                //Just return
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null response, including after a cancelled call, shows no alert and skips the
            // reload.
            if (requisitionCreated != null)
            {
                VMService.DialogService.AlertOnUI(
                    Common.Model.MessageType.Info,
                    "Requisition successfully mapped to defect.");

                // just refresh
                await GetMappedRequisition();
                LinkedRequisitionCount = Items != null && Items.Any() ? Items.Count(x => !x.IsDeleted) : 0;
            }
        }

        /// <summary>
        /// Handles the link dialog's reply. The ids are copied so that later changes to the
        /// sender's list do not affect OrderIds.
        /// </summary>
        private void LinkedRequisition(List<string> orderIds)
        {
            if (orderIds != null && orderIds.Any())
            {
                AddIsDirty();
                OrderIds = new List<string>(orderIds);

                RefreshRequisition();
            }

            // Runs even for an empty or null reply, so the owner is notified either way.
            RaiseCommandChanged();
        }

        /// <summary>
        /// Handles the message that a requisition was created.
        /// </summary>
        private void RequisitionCreated(List<string> detail)
        {
            if (detail != null && detail.Any())
            {
                // Not previously mapped
                if (!string.IsNullOrWhiteSpace(detail[0]) 
                    && !string.IsNullOrWhiteSpace(_defectWorkOrderId) 
                    && ((Items != null && !Items.Any()) || (Items != null && !Items.Any(x => string.Equals(x.OrderId, detail[0])))))
                {
                    var task = GetRequisition(detail);
                }
                else
                {
                    var task2 = GetMappedRequisition();
                }

                // The tasks above are not awaited, so this count reflects the list before they
                // finish. Later recounts happen in RefreshList, after a new mapping and through
                // the unlink paths.
                LinkedRequisitionCount = Items != null && Items.Any() ? Items.Count(x => !x.IsDeleted) : 0;
                RaiseCommandChanged();
            }
        }

        private void RaiseCommandChanged()
        {
            if (RequisitionChanged != null)
            {
                RequisitionChanged();
            }
        }

        /// <summary>
        /// Opens creation of a new requisition of the given type for this work order's component
        /// and system area, with no order number and edit mode off.
        /// </summary>
        private void CreateRequisition(PurchaseOrderType orderType)
        {
            OrderLineParameters param = new OrderLineParameters(NavigationContext)
            {
                VesselId = _vesselId,
                ComponentId = _sharedObject != null ? _sharedObject.PtrId : null,
                SystemAreaId = _sharedObject != null ? _sharedObject.PgrId : null,
                OrderType = orderType,
                OrderNumber = null,
                IsEditMode = false,
                NavigateToOrderLine = false,
                IsFromDefectManager = true
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateCreateRequisition(param);
        }

        #endregion

        #region Command Methods

        /// <summary>
        /// Each add command closes the type drop-down after starting navigation.
        /// </summary>
        private void AddSpares()
        {
            CreateRequisition(PurchaseOrderType.Spare);
            IsDropDownOpen = false;
        }

        private void AddConsumables()
        {
            CreateRequisition(PurchaseOrderType.Consumable);
            IsDropDownOpen = false;
        }

        private void AddService()
        {
            CreateRequisition(PurchaseOrderType.Service);
            IsDropDownOpen = false;
        }

        #endregion

        #region Insert Add Button

        /// <summary>
        /// Removes any existing add button and appends a new one, so exactly one stays at the end.
        /// It is flagged deleted so that counts, link lists and unlinks skip it.
        /// </summary>
        private void InsertAddButton()
        {
            if (Items != null)
            {
                Items.Remove(Items.FirstOrDefault(x => x.IsAddButton));
                Items.Add(new DefectRequisitionViewModel(new DefectRequisition(), NavigationContext, false)
                {
                    IsAddButton = true,
                    IsDeleted = true,
                });
            }
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Unregisters both message handlers so the default messenger stops delivering to this
        /// instance. It then releases the callbacks, commands, parameters and the shared work order
        /// before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<List<string>>(this, "Create Requisition", RequisitionCreated);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister<List<string>>(this, "LinkRequisitions", LinkedRequisition);

            if (RequisitionChanged != null)
            {
                RequisitionChanged = null;
            }

            if (_linkRequisitionCommand != null)
            {
                _linkRequisitionCommand = null;
            }

            if (_parameter != null)
            {
                _parameter.Clear();
                _parameter = null;
            }

            if (OrderIds != null)
            {
                // Clearing the list also empties any list that still points to the same OrderIds
                // instance.
                OrderIds.Clear();
                OrderIds = null;
            }

            if (_sharedObject != null)
            {
                _sharedObject.Cleanup();
                _sharedObject = null;
            }

            if (OnRefreshComplete != null)
            {
                OnRefreshComplete = null;
            }

            _checkSparesCommand = null;
            _sparesCommand = null;
            _servicesCommand = null;
            _consumablesCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
