/*
 * Wraps a ChangeEntityAccrualRequest for editing and exposes its company, order number, freight
 * and goods balances and justification as bindable properties that write through to the entity.
 * Each setter changes the entity and marks the wrapper dirty only when the value really differs.
 * While an entity is present, the setter raises change notification on every call, even when the
 * value is unchanged. A validation rule makes Justification mandatory whenever
 * IsJustificationRequired is true. Saving sends the whole request to the purchasing data service
 * in one call.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common;
using EvraTo.Contracts.DtoClasses;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts.Common;
using System.Threading.Tasks;
using EvraTo.DataServices.ShipSure.DAL;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ChangeEntityAccrualRequestViewModel : BaseEntityWrapper<ChangeEntityAccrualRequest>
    {
        private decimal? _totalOutstandingAmount;
        private bool _isJustificationRequired;

        public string AccountingCompanyId
        {
            // When no entity is wrapped, reads return null and writes are dropped, including their
            // change notification.
            get => Entity != null ? Entity.AccountingCompanyId : default;
            set
            {
                if (Entity != null)
                {
                   
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AccountingCompanyId);
                }
            }
        }

        public string OrderNumber
        {
            get => Entity != null ? Entity.OrderNumber : default;
            set
            {
                if (Entity != null)
                {
                    
                    if (!object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.OrderNumber);
                }
            }
        }

        public decimal FreightBalance
        {
            get => Entity != null ? Entity.FreightBalance : decimal.Zero;
            set
            {
                if (Entity != null)
                {
                    
                    // object.Equals compares the boxed decimals by value, so setting 5.00 over 5.0
                    // counts as no change and does not mark the wrapper dirty.
                    if (!object.Equals(Entity.FreightBalance, value))
                    {
                        Entity.FreightBalance = value;
                        AddConditionalIsDirty();
                        // This runs after the entity holds the new balance and before the
                        // notification, so an implementation in another part of the class sees the
                        // updated value. A partial method with no body anywhere does nothing.
                        OnFreightBalanceChanged();
                    }

                    RaisePropertyChanged(() => this.FreightBalance);
                }
            }
        }

        public decimal GoodsServiceBalance
        {
            get => Entity != null ? Entity.GoodsServiceBalance : decimal.Zero;
            set
            {
                if (Entity != null)
                {
                   
                    if (!object.Equals(Entity.GoodsServiceBalance, value))
                    {
                        Entity.GoodsServiceBalance = value;
                        AddConditionalIsDirty();
                        OnGoodsServiceBalanceChanged();
                    }

                    RaisePropertyChanged(() => this.GoodsServiceBalance);
                }
            }
        }

        public string Justification
        {
            get => Entity != null ? Entity.Justification : default;
            set
            {
                if (Entity != null)
                {
                    
                    if (!object.Equals(Entity.Justification, value))
                    {
                        Entity.Justification = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Justification);
                }
            }
        }

        private void CreateValidationRules()
        {
            // The rule is keyed by the Justification property name and returns an error text when
            // the value fails, or null when it passes. For example, with IsJustificationRequired
            // true, a Justification of "   " fails and "x" passes.
            this.ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => this.Justification), () =>
            {
                if (IsJustificationRequired && string.IsNullOrWhiteSpace(this.Justification))
                {
                    return "Justification is mandatory.";
                }

                return null;
            });
        }

        protected override async Task<UpdateResponse<ChangeEntityAccrualRequest>> ExecuteSave(ChangeEntityAccrualRequest entity, CancellationToken token)
        {
            // success starts as true. A null entity skips the service call and still yields a
            // response with OperationSuccess true and a null Result.
            var success = true;
            if (entity != null)
            {
                try
                {
                    // If the call is cancelled, the exception is caught here and success keeps its
                    // starting true. The method then returns a successful response carrying the
                    // entity instead of throwing.
                    success = await VMService.DataService.PurchasingDataserviceAPI.ChangeEntityAccruals(entity, token);
                }
                catch (OperationCanceledException)
                {
                }
            }
            // A false result from the service becomes a null response rather than one with
            // OperationSuccess false.
            return !success ? default : new UpdateResponse<ChangeEntityAccrualRequest> { OperationSuccess = success, Result = entity };
        }

        partial void OnFreightBalanceChanged();
        partial void OnGoodsServiceBalanceChanged();

        /// <summary>
        /// This flag is kept on the view model, not the entity, so changing it never marks the
        /// wrapper dirty and is not part of what ExecuteSave sends. The setter notifies on every
        /// assignment, including one with the same value.
        /// </summary>
        public bool IsJustificationRequired
        {
            get { return _isJustificationRequired; }
            set
            {
                _isJustificationRequired = value;
                RaisePropertyChanged(() => IsJustificationRequired);
            }
        }
    }
}
