/*
 * Wraps an UpdateDeliveryDetailsRequest so a supplier's delivery confirmation for an order can be
 * edited and saved. Setters write through to the entity, mark it dirty on a real change and raise
 * PropertyChanged; changes to the confirmation date, expected delivery date and supplier reference
 * also call the owner's RaiseParentCommandChanges callback. The expected delivery date first
 * passes a hook that rejects past dates, and ExecuteSave sends the wrapped entity to the
 * purchasing data service and reports its boolean result.
 */
using GalaSoft.MvvmLight;
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Entities that link the request data to the UI
    /// </summary>
    public class UpdateDeliveryDetailsRequestViewModel : BaseEntityWrapper<UpdateDeliveryDetailsRequest>
    {
        #region Public members
        /// <summary>
        /// Set by the owning view model; every call site null-checks it, so leaving it unset just
        /// skips the notification.
        /// </summary>
        public Action RaiseParentCommandChanges;
        #endregion

        #region Members

      
        /// <summary>
        /// Gets or sets the AccountingCompanyId, which acts as the AccountingId
        /// </summary>
        public string AccountingCompanyId
        {
            get
            {
                return Entity?.AccountingCompanyId;
            }
            set
            {


                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        // AccountingCompanyId is stored as given; no lookup or format check
                        // happens here.
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);

                }
            }
        }


        /// <summary>
        /// Gets or sets the OrderNumber
        /// </summary>
        public string OrderNumber
        {
            get
            {
                return Entity?.OrderNumber;
            }
            set
            {


                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNumber);

                }
            }
        }

        /// <summary>
        /// Gets or sets the supplier confirmation date
        /// </summary>
        public DateTime? ConfirmationDate
        {
            get
            {
                return Entity != null ? Entity.ConfirmationDate : default(DateTime?);
            }
            set
            {


                if (Entity != null)
                {
                    // Setting ConfirmationDate to null also counts as a change from a stored date
                    // and notifies the owner; no past-date rule applies here, unlike
                    // ExpectedDeliveryDate.
                    if (!object.Equals(Entity.ConfirmationDate, value))
                    {
                        Entity.ConfirmationDate = value;
                        AddConditionalIsDirty();
                        // The owner is notified only after the entity holds the new date, so
                        // anything it re-evaluates sees the updated value.
                        OnConfirmationDateChanged();
                    }
                    RaisePropertyChanged(() => ConfirmationDate);

                }
            }
        }


        /// <summary>
        /// Gets or sets the ExpectedDeliveryDate
        /// </summary>
        public DateTime? ExpectedDeliveryDate
        {
            get
            {
                return Entity != null ? Entity.ExpectedDeliveryDate : default(DateTime?);
            }
            set
            {


                if (Entity != null)
                {
                    // The hook may replace value before the comparison: a rejected past date
                    // becomes the stored date, the Equals check then finds no change, and only
                    // PropertyChanged is raised, giving the bound control the stored value back.
                    OnExpectedDeliveryDateChanging(ref value);
                    if (!object.Equals(Entity.ExpectedDeliveryDate, value))
                    {
                        Entity.ExpectedDeliveryDate = value;
                        AddConditionalIsDirty();
                        OnExpectedDeliveryDateChanged();
                    }
                    RaisePropertyChanged(() => ExpectedDeliveryDate);

                }
            }
        }


        /// <summary>
        /// Gets or sets the ExpectedDeliveryPortId
        /// </summary>
        public string ExpectedDeliveryPortId
        {
            get
            {
                return Entity?.ExpectedDeliveryPortId;
            }
            set
            {


                if (Entity != null)
                {
                    if (!object.Equals(Entity.ExpectedDeliveryPortId, value))
                    {
                        Entity.ExpectedDeliveryPortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpectedDeliveryPortId);

                }
            }
        }


        /// <summary>
        /// Gets or sets the supplier reference number
        /// </summary>
        public string PoSupConfirmationRef
        {
            get
            {
                return Entity?.PoSupConfirmationRef;
            }
            set
            {


                if (Entity != null)
                {
                    if (!object.Equals(Entity.PoSupConfirmationRef, value))
                    {
                        Entity.PoSupConfirmationRef = value;
                        AddConditionalIsDirty();
                        OnPoSupConfirmationRefChanged();
                    }
                    RaisePropertyChanged(() => PoSupConfirmationRef);

                }
            }
        }


        #endregion

        #region Private methods

        private void OnConfirmationDateChanged()
        {
            if (RaiseParentCommandChanges != null)
            {
                RaiseParentCommandChanges();
            }
        }
        /// <summary>
        /// Compares calendar days only: with today being 10 March, 10 March at any hour is
        /// accepted, while 9 March is swapped for the current ExpectedDeliveryDate and an alert is
        /// shown. A null value always passes.
        /// </summary>
        private void OnExpectedDeliveryDateChanging(ref DateTime? value)
        {
            if (value.HasValue)
            {
                if (value.Value.Date < DateTime.Today.Date)
                {
                    value = ExpectedDeliveryDate;
                    VMService.DialogService.Alert("Cannot select past date");
                }
            }
        }
        private void OnExpectedDeliveryDateChanged()
        {
            // Calls back to the owner when the stored date is empty, today or later.
            if ((ExpectedDeliveryDate.HasValue && ExpectedDeliveryDate.Value.Date >= DateTime.Today.Date) || !ExpectedDeliveryDate.HasValue)
            {
                if (RaiseParentCommandChanges != null)
                {
                    RaiseParentCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gives the same owner notification as the two date hooks, triggered by a new supplier
        /// reference.
        /// </summary>
        private void OnPoSupConfirmationRefChanged()
        {
            if (RaiseParentCommandChanges != null)
            {
                RaiseParentCommandChanges();
            }
        }

        #endregion
        #region Overrides

        /// <summary>
        /// The wrapped Entity is sent with the token, and the service's true or false becomes
        /// OperationSuccess.
        /// </summary>
        protected override async System.Threading.Tasks.Task<UpdateResponse<UpdateDeliveryDetailsRequest>> ExecuteSave(UpdateDeliveryDetailsRequest entity, System.Threading.CancellationToken token)
        {
            // save the supplier confirmation
            bool result = await VMService.DataService.PurchasingDataserviceAPI.UpdateDeliverySummary(Entity, token);
            return new UpdateResponse<UpdateDeliveryDetailsRequest>()
            {
                OperationSuccess = result
            };

        }

        #endregion

        #region Validation rules
        /// <summary>
        /// Registers a rule under the ExpectedDeliveryDate property name that returns a message
        /// when the date is missing and null when a date is present.
        /// </summary>
        private void AddValidationRules()
        {
            ValidationRules.Add(ObservableObject.GetPropertyName(() => ExpectedDeliveryDate), () =>
            {
                if (!ExpectedDeliveryDate.HasValue)
                {
                    return "Expected delivery date is mandatory.";
                }
                else
                {
                    return null;
                }
            });

        }
        #endregion
    }
}
