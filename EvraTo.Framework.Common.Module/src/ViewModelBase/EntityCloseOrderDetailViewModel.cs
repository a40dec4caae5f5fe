/*
 * Wraps an EntityCloseOrderDetail for editing, exposing its order fields as properties that write
 * through to the entity and mark the model dirty only on real changes. Saving sends the entity
 * through the purchasing data service's close-order call. When the response carries a voucher
 * number, the user is alerted with it, and the response is returned unchanged. A validation rule
 * requires the notes field to be filled in.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using GalaSoft.MvvmLight.Command;
using System.Collections.Concurrent;
using EvraTo.Framework.Common.Model.Purchasing;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class EntityCloseOrderDetailViewModel : BaseEntityWrapper<EntityCloseOrderDetail>
    {
        #region "Public Properties"
        /// <summary>
        /// With no Entity, each getter yields null and each setter is ignored; otherwise
        /// PropertyChanged is raised on every set, and dirtiness is added only when the value
        /// differs.
        /// </summary>
        public string OrderNo { get => Entity?.OrderNo; set { if (Entity != null) { if (!object.Equals(Entity.OrderNo, value)) { Entity.OrderNo = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => OrderNo); } } }
        public string CoyId { get => Entity?.CoyId; set { if (Entity != null) { if (!object.Equals(Entity.CoyId, value)) { Entity.CoyId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CoyId); } } }
        public string CloseOrderNotes { get => Entity?.CloseOrderNotes; set { if (Entity != null) { if (!object.Equals(Entity.CloseOrderNotes, value)) { Entity.CloseOrderNotes = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CloseOrderNotes); } } }
        public string PsoId { get => Entity?.PsoId; set { if (Entity != null) { if (!object.Equals(Entity.PsoId, value)) { Entity.PsoId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PsoId); } } }
        public string VoucherNo { get => Entity?.VoucherNo; set { if (Entity != null) { if (!object.Equals(Entity.VoucherNo, value)) { Entity.VoucherNo = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VoucherNo); } } }

        #endregion
        /// <summary>
        /// The request is built with RefetchAfterSave set to true, and the Result in the response
        /// is then checked; a null response or null Result skips the alert and is returned as is.
        /// </summary>
        protected override async Task<UpdateResponse<EntityCloseOrderDetail>> ExecuteSave(EntityCloseOrderDetail entity, CancellationToken token)
        {
            var request = new CloseEntityOrderRequest() { Item = entity, RefetchAfterSave = true };
            var result = await VMService.DataService.PurchasingDataserviceAPI.CloseEntityOrder(request, token);
            if (result?.Result != null && !string.IsNullOrWhiteSpace(result?.Result?.VoucherNo))
            {
                // Example: a Result with VoucherNo V1 shows "RGRNI voucher: V1 created", while a
                // blank or whitespace voucher number shows nothing.
                VMService.DialogService.Alert("RGRNI voucher: " + result?.Result?.VoucherNo + " created");
            }
            return result;
        }

        private void CreateValidationRules()
        {
            // Returns string.Empty rather than null when notes are present; there is no IsDirty
            // check, so an untouched blank entry already fails.
            AddPropertyValidation(() => CloseOrderNotes, () => string.IsNullOrWhiteSpace(CloseOrderNotes) ? "Reason cannot be blank." : string.Empty);
        }
    }
}
