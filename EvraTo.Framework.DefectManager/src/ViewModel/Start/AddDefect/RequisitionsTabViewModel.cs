/*
 * A tab view model on the add-defect screen that lists the requisitions linked to a defect work
 * order, opens the planned-maintenance screens to raise spares, consumables or service
 * requisitions, and copies changed requisitions back onto the work order for saving. The
 * constructor registers two messenger handlers and builds the requisition collection only when a
 * work order is supplied. InitialiseAsync then loads the requisitions already mapped on the
 * server. Later "Create Requisition" and "LinkRequisitions" messages either map a new order or
 * reload the list. Cleanup must run to unregister those handlers and release the collection and
 * commands.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DefectManager.ViewModel.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect
{
    /// <summary>
    /// TabItemViewModel-Class "RequisitionsTabViewModel".
    /// </summary>
    public class RequisitionsTabViewModel : TabItemViewModel
    {
        #region Declaration
        /// <summary>
        /// Callback from the owner, invoked through RaiseCommandChanged when the collection reports
        /// a change or a link message arrives; Cleanup sets it to null.
        /// </summary>
        private Action OnChanged;
        private string _vesselId;
        private string _vesselName;
        private DefectWorkOrderViewModel _sharedObject;
        private DefectRequisitionCollectionViewModel _requisitionList;
        private bool _isDropDownOpen;
        #endregion

        #region Properties
        /// <summary>
        /// The work order this tab edits. PtrId, PgrId and DwoId feed the requests and navigation,
        /// and Entity.Requisition receives the data written by SetSaveData.
        /// </summary>
        public DefectWorkOrderViewModel SharedObject { get { return _sharedObject; } set { Set(() => SharedObject, ref _sharedObject, value); } }

        public DefectRequisitionCollectionViewModel RequisitionList { get { return _requisitionList; } set { Set(() => RequisitionList, ref _requisitionList, value); } }

        public bool IsDropDownOpen { get { return _isDropDownOpen; } set { Set(() => IsDropDownOpen, ref _isDropDownOpen, value); } }
        #endregion

        #region Command

        /// <summary>
        /// Commands are created lazily on first access; their CanExecute methods always return
        /// true, so the buttons are never disabled by this class.
        /// </summary>
        public RelayCommand SparesCommand { get { return _sparesCommand ?? (_sparesCommand = new RelayCommand(AddSpares, CanAddSpares)); } }
        private RelayCommand _sparesCommand;

        public RelayCommand ConsumablesCommand { get { return _consumablesCommand ?? (_consumablesCommand = new RelayCommand(AddConsumables, CanAddConsumables)); } }
        private RelayCommand _consumablesCommand;

        public RelayCommand ServicesCommand { get { return _servicesCommand ?? (_servicesCommand = new RelayCommand(AddService, CanAddService)); } }
        private RelayCommand _servicesCommand;

        #endregion Command

        #region Constructors

        /// <summary>
        /// The messenger tokens used in the two Register calls must match the Unregister calls in
        /// Cleanup, or the handlers stay registered.
        /// </summary>
        public RequisitionsTabViewModel(INavigationContext context, string vesselId, string vesselName, DefectWorkOrderViewModel sharedObject, Action onChanged) : base(context, "REQUISITION", true, false)
        {
            Messenger.Default.Register<List<string>>(this, "Create Requisition", RequisitionCreated);
            Messenger.Default.Register<List<string>>(this, "LinkRequisitions", LinkedRequisition);
            SharedObject = sharedObject;
            OnChanged = onChanged;
            _vesselId = vesselId;
            _vesselName = vesselName;
            // The key/value map carries vessel, component and category ids to the collection and
            // is built only when a work order exists.
            Dictionary<String, Object> keyValue = null;

            if (SharedObject != null)
            {
                keyValue = new Dictionary<string, object>()
                    {
                          { "VesselId",vesselId}, {"VesselName",vesselName},{"ComponentId",SharedObject.PtrId}, {"CategoryId",SharedObject.PgrId}
                    };
            }

            // Without a work order RequisitionList stays null, which is why most methods check it
            // before use.
            if (SharedObject != null) RequisitionList = new DefectRequisitionCollectionViewModel(NavigationContext, keyValue, SharedObject, _vesselId);
        }


        /// <summary>
        /// Design Constructor
        /// Note: Required for blend and at design time to create design instance of the view model.
        /// </summary>
        public RequisitionsTabViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "REQUISITION", true, false)
        {
            // Fills one sample row so designers render the list.
            if (IsInDesignMode)
            {
                RequisitionList = new DefectRequisitionCollectionViewModel(NavigationContext, null, null, null);
                RequisitionList.Add(new DefectRequisitionViewModel(new DefectRequisition(), Common.Services.Default.NavigationContext.DesignContext()) { AccountCode = "Acc-001" });
            }
        }
        #endregion Constructors

        #region Methods

        #region Public

        /// <summary>
        /// Initialise async
        /// </summary>
        /// <returns></returns>
        public override async Task InitialiseAsync()
        {
            // Loads the requisitions already mapped to this work order.
            await GetMappedRequisition();
        }

        /// <summary>
        /// Validate
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            // SetSaveData always returns true, so the tab's validity comes from base.Validate; the
            // call still runs first to stage the save data.
            return IsTabValid = SetSaveData() && base.Validate();
        }

        #endregion

        #region Private

        private async Task GetMappedRequisition()
        {
            // Without a DwoId there is nothing to look up, and the list is left as it is.
            if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.DwoId))
            {
                // The previous token is released before a new one is created for this request.
                ReleaseCurrentCancelationToken();

                var token = CreateCurrentCancelationToken();

                List<DefectRequisition> requisitionList = null;


                // The busy indicator is cleared in finally, so it is reset on success,
                // cancellation or any other exception.
                AddIsBusy();

                try
                {
                    requisitionList = await VMService.DataService.VesselServiceCoreAPI.GetMappedRequisition(SharedObject.DwoId, token);
                }
                catch (OperationCanceledException)
                {
                    //go ahead no issues
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled call leaves requisitionList null, so nothing is merged.
                if (requisitionList != null && requisitionList.Any() && RequisitionList != null)
                {
                    // Merge: for each server requisition the first local entry with the same
                    // OrderId is removed and replaced by a fresh view. For example, local A, B and
                    // server B, C give A, B (fresh), C; local-only entries survive.
                    if (RequisitionList.Any())
                    {
                        foreach (var existingRequisition in requisitionList)
                        {
                            //Delete Existing Items
                            if (RequisitionList.Any(x => x.OrderId.Equals(existingRequisition.OrderId)))
                                RequisitionList.Remove(RequisitionList.Where(y => y.OrderId.Equals(existingRequisition.OrderId)).FirstOrDefault());
                        }
                    }
                    RequisitionList.AddRange(requisitionList.Select(x => new DefectRequisitionViewModel(x, NavigationContext) { VesselId = _vesselId, DwoId = SharedObject.DwoId }).ToList());
                }

                if (RequisitionList.Any())
                {
                    // The shown count excludes entries marked deleted, e.g. three rows with one
                    // deleted gives 2.
                    RequisitionList.LinkedRequisitionCount = RequisitionList.Count(x => x.IsDeleted != true);
                }
                else
                {
                    RequisitionList.LinkedRequisitionCount = 0;
                }

                // Forwards collection changes to the owner's callback.
                RequisitionList.RequisitionChanged += RaiseCommandChanged;
            }
        }

        private void RaiseCommandChanged()
        {
            if (OnChanged != null) OnChanged();
        }

        /// <summary>
        /// Handles a "LinkRequisitions" message: the tab is marked dirty and the collection reloads
        /// using a copy of the given order ids. The owner is notified even when the list is empty
        /// or null.
        /// </summary>
        private void LinkedRequisition(List<string> orderIds)
        {
            if (orderIds != null && orderIds.Any() && RequisitionList != null)
            {
                AddIsDirty();
                RequisitionList.OrderIds = new List<string>(orderIds);
                RequisitionList.RefreshRequisition();
            }
            RaiseCommandChanged();
        }

        /// <summary>
        /// Handles a "Create Requisition" message where detail[0] is the order id and detail[1] the
        /// order number.
        /// </summary>
        private void RequisitionCreated(List<string> detail)
        {
            if (detail != null && detail.Any())
            {
                // Maps the order only when the order id and DwoId are present and the list exists
                // without an entry for that OrderId; otherwise it reloads the mapped list instead.
                if (!string.IsNullOrWhiteSpace(detail[0]) && SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.DwoId) && ((RequisitionList != null && !RequisitionList.Any()) || (RequisitionList != null && (!RequisitionList.Where(x => x.OrderId.Equals(detail[0])).Any()))))
                {
                    // The task is not awaited, so the count below is computed from the list as it
                    // is before the mapping call finishes.
                    var t = GetRequisition(detail);
                }
                else
                {
                    var t = GetMappedRequisition();
                }

                if (RequisitionList != null)
                {
                    if (RequisitionList.Any())
                    {
                        RequisitionList.LinkedRequisitionCount = RequisitionList.Count(x => x.IsDeleted != true);
                    }
                    else
                    {
                        RequisitionList.LinkedRequisitionCount = 0;
                    }
                }
            }
        }

        private async Task GetRequisition(List<string> detail)
        {
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            UpdateResponse<DefectRequisition> requisitionCreated = null;

            // Expects detail to hold at least two entries, since both the order id and the order
            // number are read.
            var request = new DefectRequisition() { DwoId = SharedObject.DwoId, OrderId = detail[0], OrderNumber = detail[1] };
            AddIsBusy();

            try
            {
                requisitionCreated = await VMService.DataService.VesselServiceCoreAPI.MapRequisitionToDefect(request, false, token);
            }
            catch (OperationCanceledException)
            {
                //go ahead no issues
            }
            finally
            {
                RemoveIsBusy();
            }

            // Cancellation leaves the response null, so the success alert and reload happen only
            // after a completed call.
            if (requisitionCreated != null)
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Requisition successfully mapped to defect.");

                var task = GetMappedRequisition();
            }
        }

        #region Add PMS

        /// <summary>
        /// Opens the create-requisition screen pre-filled with the work order's component and
        /// system area, flagged as coming from the defect manager.
        /// </summary>
        private void CreateRequisition(PurchaseOrderType orderType)
        {
            OrderLineParameters orderLineParameters = new OrderLineParameters(NavigationContext)
            {
                VesselId = _vesselId,
                ComponentId = SharedObject.PtrId,
                SystemAreaId = SharedObject.PgrId,
                OrderType = orderType,
                IsFromDefectManager = true,
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateCreateRequisition(orderLineParameters);
        }

        private bool CanAddService()
        {
            return true;
        }

        /// <summary>
        /// Opens the vessel service listing for a vendor-service order. Blank component id or name
        /// from the work order are passed as null.
        /// </summary>
        private void AddService()
        {
            OrderLineParameters orderLineParameters = new OrderLineParameters(NavigationContext)
            {
                VesselId = _vesselId,
                OrderType = PurchaseOrderType.VendorService,
                SystemAreaId = SharedObject.PgrId,
                ParentComponentId = SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.PtrId) ? SharedObject.PtrId : null,
                IsFromDefectManager = true,
                ComponentName = SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.ComponentName) ? SharedObject.ComponentName : null,
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateVesselServiceListingView(NavigationContext, orderLineParameters);
            // Closes the add menu after navigating.
            IsDropDownOpen = false;
        }

        private bool CanAddConsumables()
        {
            return true;
        }

        /// <summary>
        /// With a known component the requisition opens directly; otherwise the user first picks a
        /// component in the search screen for a consumables order.
        /// </summary>
        private void AddConsumables()
        {
            if (!string.IsNullOrWhiteSpace(SharedObject.PtrId))
            {
                CreateRequisition(PurchaseOrderType.Consumables);
            }
            else
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateSearchComponent(NavigationContext, _vesselId, PurchaseOrderType.Consumables, true);
            }
            IsDropDownOpen = false;
        }

        private bool CanAddSpares()
        {
            return true;
        }

        /// <summary>
        /// Same flow as AddConsumables, but for a spares order.
        /// </summary>
        private void AddSpares()
        {
            if (!string.IsNullOrWhiteSpace(SharedObject.PtrId))
            {
                CreateRequisition(PurchaseOrderType.Spares);
            }
            else
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateSearchComponent(NavigationContext, _vesselId, PurchaseOrderType.Spares, true);
            }
            IsDropDownOpen = false;
        }
        #endregion

        #endregion

        #region Saving

        /// <summary>
        /// Stages only changed requisitions onto the work order entity. Nothing is written when
        /// there is no work order, entity or list entry.
        /// </summary>
        public bool SetSaveData()
        {
            if (SharedObject != null && SharedObject.Entity != null && RequisitionList != null && RequisitionList.Any())
            {
                if (RequisitionList != null && RequisitionList.Any())
                {
                    // The entity's list is replaced on each call, so repeated validation does not
                    // duplicate entries.
                    SharedObject.Entity.Requisition = new List<DefectRequisition>();
                    // Keeps saved rows (DrqId set) that are marked deleted and new rows (no DrqId)
                    // that are not; a saved row that is not deleted is skipped, as is a new row
                    // already deleted.
                    SharedObject.Entity.Requisition.AddRange(RequisitionList
                        .Where(y => (!string.IsNullOrWhiteSpace(y.DrqId) && y.IsDeleted) || (string.IsNullOrWhiteSpace(y.DrqId) && !y.IsDeleted))
                        .Select(x => x.Entity).ToList());
                }
            }

            return true;
        }
        #endregion

        /// <summary>
        /// Clear All Dirty
        /// </summary>
        public void ClearAllIsDirty()
        {
            // Clears the dirty flag on the collection and on each row.
            if (RequisitionList != null)
            {
                RequisitionList.ClearIsDirty();
                if (RequisitionList.Any())
                {
                    RequisitionList.ToList().ForEach(x => x.ClearIsDirty());
                }
            }
        }
        /// <summary>
        /// Clean Up
        /// </summary>
        public override void Cleanup()
        {
            // Dirty flags are cleared first, then the messenger handlers are removed so no message
            // reaches this instance after it is torn down.
            ClearAllIsDirty();

            Messenger.Default.Unregister<List<string>>(this, "Create Requisition", RequisitionCreated);
            Messenger.Default.Unregister<List<string>>(this, "LinkRequisitions", LinkedRequisition);

            if (OnChanged != null)
            {
                OnChanged = null;
            }

            if (RequisitionList != null)
            {
                // The collection is cleaned up before the reference is dropped.
                RequisitionList.Cleanup();
                RequisitionList = null;
            }
            if (_sparesCommand != null)
            {
                _sparesCommand = null;
            }
            if (_consumablesCommand != null)
            {
                _consumablesCommand = null;
            }
            if (_servicesCommand != null)
            {
                _servicesCommand = null;
            }

            // Base cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }

        #endregion Methods
    }
}
