/*
 * Wraps a request that updates an order's confirmation and expected delivery dates. The setters
 * write through the wrapped Entity and mark it dirty only on a real change. An expected delivery
 * date before today is refused and swapped back to the current value before it reaches the entity.
 * Accepted date changes call the RaiseParentCommandChanges callback so an owner can react, and
 * saving sends the wrapped Entity to the purchasing data service.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class EntityUpdateDeliveryDetailsRequestViewModel : BaseEntityWrapper<EntityUpdateDeliveryDetailsRequest>
    {
        /// <summary>
        /// Set by the owner. Each call site invokes it with a null check, so leaving it unset is
        /// harmless.
        /// </summary>
        public Action RaiseParentCommandChanges;

        #region Properties
        public string AccountingCompanyId
        {
            get => Entity?.AccountingCompanyId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }
        public string OrderNumber
        {
            get => Entity?.OrderNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }

        public DateTime? ConfirmationDate
        {
            get => Entity?.ConfirmationDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ConfirmationDate, value))
                    {
                        Entity.ConfirmationDate = value;
                        AddConditionalIsDirty();
                        OnConfirmationDateChanged();
                    }
                    RaisePropertyChanged(() => ConfirmationDate);
                }
            }
        }
        public DateTime? ExpectedDeliveryDate
        {
            get => Entity?.ExpectedDeliveryDate;
            set
            {
                if (Entity != null)
                {
                    // Runs before the equality check and may replace value, so a refused date
                    // never reaches the entity.
                    OnExpectedDeliveryDateChanging(ref value);
                    if (!Equals(Entity.ExpectedDeliveryDate, value))
                    {
                        Entity.ExpectedDeliveryDate = value;
                        AddConditionalIsDirty();
                        OnExpectedDeliveryDateChanged();
                    }
                    RaisePropertyChanged(() => ExpectedDeliveryDate);
                }
            }
        }
        #endregion

        #region Methods

        private void OnConfirmationDateChanged()
        {
            RaiseParentCommandChanges?.Invoke();
        }
        void OnExpectedDeliveryDateChanging(ref DateTime? value) 
        {
            // Only the calendar day counts: any time today passes, while yesterday is refused. A
            // null value always passes, which clears the date.
            if (value.HasValue && value.Value.Date < DateTime.Today.Date)
            {
                // The value falls back to the stored date, so the equality check sees no change
                // and nothing is marked dirty. PropertyChanged is still raised, which lets a bound
                // control show the old date again.
                value = ExpectedDeliveryDate;
                VMService.DialogService.Alert("Cannot select past date");
            }
        }
        private void OnExpectedDeliveryDateChanged()
        {          
            // && binds tighter than ||, so this reads as "set to today or later, or cleared".
            if (ExpectedDeliveryDate.HasValue && ExpectedDeliveryDate.Value.Date >= DateTime.Today.Date ||  !this.ExpectedDeliveryDate.HasValue)                 
            {
                RaiseParentCommandChanges?.Invoke();
            }
        }
        #endregion

        #region interface implements
        protected override async Task<UpdateResponse<EntityUpdateDeliveryDetailsRequest>> ExecuteSave(EntityUpdateDeliveryDetailsRequest entity, CancellationToken token)
        {
            // Sends the wrapper's Entity rather than the parameter. The service's boolean becomes
            // OperationSuccess, and the response carries no Result.
            var result =  await VMService.DataService.PurchasingDataserviceAPI.UpdateEntityDeliverySummary(base.Entity, token);
            return new UpdateResponse<EntityUpdateDeliveryDetailsRequest> { OperationSuccess = result };
        }
		
        private void AddValidationRules()
        {
            ValidationRules.Add(ObservableObject.GetPropertyName(() => ExpectedDeliveryDate), () => (!ExpectedDeliveryDate.HasValue) ? "Expected delivery date is mandatory." : null);
        }
        #endregion

    }
}
