/*
 * Wraps a DefectRequisition entity for data binding. Its nullable properties read from the entity
 * and write back to it, marking the wrapper dirty only on a real change. Commands are built on
 * first access and cached in fields. Editing is allowed only for draft requisitions and navigates
 * to requisition creation in edit mode. Linked defects are fetched once through a cancellable
 * service call while a busy indicator is raised, and Cleanup drops the cached state before the
 * base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class DefectRequisitionViewModel : BaseEntityWrapper<DefectRequisition>
    {
        SpecialisedObservableCollection<LinkedDefect> _linkedDefectList;
        private string _vesselId;
        private bool _isChecked;
        private bool _isAddButton;

        /// <summary>
        /// Picks a colour from the status and priority. With no status the result is Blue. With a
        /// status, First priority gives RED1 and any other priority gives Green. For example, a
        /// Draft order with First priority shows RED1.
        /// </summary>
        public KPI OrderStatusColor
        {
            get
            {
                if (Status.HasValue)
                {
                    if (Priority == PurchaseOrderPriority.First)
                    {
                        return KPI.RED1;
                    }
                    else
                        return KPI.Green;
                }
                else
                {
                    return KPI.Blue;
                }
            }
        }

        /// <summary>
        /// With no entity, the setter does nothing and raises no notification. With an entity, it
        /// raises the notification even when the value is unchanged, but marks the wrapper dirty
        /// only when the value differs. The properties below follow the same pattern.
        /// </summary>
        public PurchaseOrderStatus? Status { get => Entity != null ? Entity.Status : default(PurchaseOrderStatus?); set { if (Entity != null) { if (!Equals(Entity.Status, value)) { Entity.Status = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => this.Status); } } }

        public DateTime? RequestedDate { get => Entity != null ? Entity.RequestedDate : default(DateTime?); set { if (Entity != null) { if (!Equals(Entity.RequestedDate, value)) { Entity.RequestedDate = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => this.RequestedDate); } } }
        public DateTime? OrderDate { get => Entity != null ? Entity.OrderDate : default(DateTime?); set { if (Entity != null) { if (!Equals(Entity.OrderDate, value)) { Entity.OrderDate = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => this.OrderDate); } } }
        public DateTime? ExpectedDeliveryDate { get => Entity != null ? Entity.ExpectedDeliveryDate : default(DateTime?); set { if (Entity != null) { if (!Equals(Entity.ExpectedDeliveryDate, value)) { Entity.ExpectedDeliveryDate = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => this.ExpectedDeliveryDate); } } }
        public DateTime? ReceivedDate { get => Entity != null ? Entity.ReceivedDate : default(DateTime?); set { if (Entity != null) { if (!Equals(Entity.ReceivedDate, value)) { Entity.ReceivedDate = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => this.ReceivedDate); } } }
        public int? LinkedDefect { get => Entity != null ? Entity.LinkedDefect : default(int?); set { if (Entity != null) { if (!Equals(Entity.LinkedDefect, value)) { Entity.LinkedDefect = value; this.AddConditionalIsDirty(); } this.RaisePropertyChanged(() => this.LinkedDefect); } } }

        RelayCommand _linkedDefectCommand;
        public RelayCommand LinkedDefectCommand
        {
            get
            {
                // The command is created on the first read, and every later read returns the same
                // instance until Cleanup clears the field.
                return _linkedDefectCommand ?? (_linkedDefectCommand = new RelayCommand(this.ShowLinkedDefect));
            }
        }

        RelayCommand _navigateOrderDetailsCommand;
        public RelayCommand NavigateOrderDetailsCommand
        {
            get
            {
                return _navigateOrderDetailsCommand ?? (_navigateOrderDetailsCommand = new RelayCommand(this.NavigateOrderDetails));
            }
        }

        RelayCommand _unlinkCommand;
        public RelayCommand UnlinkCommand
        {
            get
            {
                return _unlinkCommand ?? (_unlinkCommand = new RelayCommand(this.Unlink));
            }
        }

        public Action<DefectRequisitionViewModel> OnUnlinked;

        /// <summary>
        /// A null Status never equals Draft, so a requisition with no status cannot be edited,
        /// whatever the base class allows.
        /// </summary>
        public override bool CanEdit()
        {
            return this.Status == EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.Draft && base.CanEdit();
        }

        protected override void ExecuteEdit(DefectRequisition entity)
        {
            // Component and system area come from PtrId and PgrId. IsEditMode opens the creation
            // screen on the existing order, and NavigateToOrderLine false keeps the screen from
            // going straight to an order line.
            var parameters = new OrderLineParameters(NavigationContext)
            {
                VesselId = _vesselId,
                ComponentId = this.PtrId,
                SystemAreaId = this.PgrId,

                OrderType = this.OrderType,
                OrderNumber = this.OrderNumber,

                IsEditMode = true,
                NavigateToOrderLine = false,

            };

            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateCreateRequisition(parameters);
        }

        private void NavigateOrderDetails()
        {
            // If the vessel, order number or CoyId is null or blank, the command silently does
            // nothing.
            if (!string.IsNullOrWhiteSpace(this.VesselId) && !string.IsNullOrWhiteSpace(this.OrderNumber) && !string.IsNullOrWhiteSpace(this.CoyId))
            {
                this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewVesselOrderDetails(this.VesselId, this.OrderNumber, this.CoyId, this.ID, this.PtrId, this.PgrId);
            }
        }

        private async Task GetLinkedDefects()
        {
            // The null check means the service is called only while no list exists. Once a list is
            // assigned, later calls return at once until Cleanup clears it.
            if (this.LinkedDefectList == null)
            {
                // The previous token is released before a new one is created, so the call uses a
                // fresh cancellation token.
                this.ReleaseCurrentCancelationToken();

                var token = this.CreateCurrentCancelationToken();
                List<LinkedDefect> linkedRequisition = null;

                // RemoveIsBusy is in the finally block, so the busy indicator is lowered even if
                // the call fails or is cancelled.
                this.AddIsBusy();

                try
                {
                    linkedRequisition = await this.VMService.DataService.VesselServiceCoreAPI.GetLinkedDefectForRequisition(new GetLinkedDefectForRequisitionRequest()
                    {
                        OrderId = this.OrderId,
                        DwoId = this.DwoId,
                    }, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    this.RemoveIsBusy();
                }

                // A null or empty result still produces an empty collection, so bindings get a
                // non-null list after a completed or cancelled load.
                if (linkedRequisition != null && linkedRequisition.Any())
                {
                    LinkedDefectList = new SpecialisedObservableCollection<LinkedDefect>(NavigationContext, linkedRequisition);
                }
                else
                {
                    LinkedDefectList = new SpecialisedObservableCollection<LinkedDefect>(NavigationContext);
                }
            }
        }

        public override void Cleanup()
        {
            if (this._linkedDefectCommand != null)
            {
                this._linkedDefectCommand = null;
            }

            if (this._navigateOrderDetailsCommand != null)
            {
                this._navigateOrderDetailsCommand = null;
            }

            // The collection is cleaned up before the reference is dropped. Setting it to null
            // also lets a later GetLinkedDefects call load again.
            if (this.LinkedDefectList != null)
            {
                this.LinkedDefectList.Cleanup();
                this.LinkedDefectList = null;
            }

            base.Cleanup();
        }
    }
}
