/*
 * Wraps a shipment confirmation detail and derives display data from its status id: a
 * traffic-light indicator and, through a lookup call, the status name and description. The lookup
 * asks the purchasing data service for the sales order status attributes. It then copies the name
 * and description of the entry whose id matches the entity's status. The busy indicator is raised
 * for the duration of the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.SalesOrder;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    public partial class EntityConfirmShipmentResponseViewModel :
      BaseEntityWrapper <ConfirmShipmentDetailRequest>

    {
        #region Fields

        private string _orderName;
        private DateTime? _quoteCreatedDate;
        private DateTime? _orderDate;
        private string _coyName;
        private string _statusName;
        private string _statusDescription;
        private string _currencyId;

        #endregion

        #region Properties

        public KPI SalesOrderLineStatus
        {
            get
            {
                // Only the partially delivered status shows yellow. Every other id, including
                // unknown ones, shows green. An entity must be wrapped, because it is read without
                // a null check.
                if (Entity.StatusId == EnumsHelper.GetKeyValue(EntitySalesOrderStatus.PartiallyDelivered))
                {
                    return KPI.Yellow;
                }
                return KPI.Green;
            }
        }

        #endregion

        #region Methods

        private async void OnStatusIdChanged()
        {
            List<PurchasingAttributeLookupCodeDetail> _purchAttributeLookupDetails = null;
            AddIsBusy();
            // The previous token is released before a new one is created, so each lookup runs
            // under its own token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                var request = new GetPurchAttributeByLookupCodeRequest
                {
                    LookupCodeList = new List<PurchAttributeLookupCode>
                    {
                        PurchAttributeLookupCode.SalesOrderStatus
                    }
                };

                _purchAttributeLookupDetails = await VMService.DataService.PurchasingDataserviceAPI.GetPurchAttributeByLookupCode(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs on success, on cancellation and on any other exception, so every AddIsBusy
                // is matched by a RemoveIsBusy.
                RemoveIsBusy();
            }
            // A cancelled call leaves the list null, so the status name and description keep their
            // previous values.
            if (_purchAttributeLookupDetails != null
                && _purchAttributeLookupDetails.Any())
            {
                foreach (var item in _purchAttributeLookupDetails)
                {
                    // The loop does not stop at a match, so if several entries share the id, the
                    // last one wins.
                    if (Entity.StatusId == item.PatId)
                    {
                        StatusName = item.PatName;
                        StatusDescription = item.PatDescription;
                    }
                }
            }
        }

        #endregion
    }
}
