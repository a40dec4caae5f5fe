/*
 * Wraps a purchase order response entity and forwards its order date, entry date and amount to the
 * wrapped Entity. It also adds date-only filter values, a company/order key and a command for
 * company details. The async lookup fetches a company through the data service under a fresh
 * cancellation token and keeps the busy indicator raised while it waits. It then stores the result
 * as a details view model. Cleanup disposes that child view model and the cached command before
 * the base cleanup runs.
 */
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    public partial class EntProjectPurchaseOrderResponseViewModel : BaseEntityWrapper<EntProjectPurchaseOrderResponse>
    {
        #region Class Variables
        /// <summary>
        /// Details view model built by GetCompanyDetailId; this wrapper owns it and cleans it up in
        /// Cleanup.
        /// </summary>
        private CompanyEntityDetailsViewModel _companySDocDetail;
        /// <summary>
        /// Cached command created on first access to GetCompanyDetailCommand and cleared in
        /// Cleanup.
        /// </summary>
        private RelayCommand<string> _getCompanyDetailCommand;

        /// <summary>
        /// Both filter values truncate to midnight so a grid can filter by calendar day regardless
        /// of time.
        /// </summary>
        public DateTime? DateEnteredFilter => Entity != null && Entity.DateEntered.HasValue ? Entity.DateEntered?.Date : null;
        public DateTime? OrderDateFilter => Entity != null && Entity.OrderDate.HasValue ? Entity.OrderDate?.Date : null;

        /// <summary>
        /// Null unless CoyId and OrderNo are both non-blank; "A1" and "77" give "A1-77".
        /// </summary>
        public string CoyAndOrder =>
            string.IsNullOrWhiteSpace(CoyId) || string.IsNullOrWhiteSpace(OrderNo) ? null : CoyId + "-" + OrderNo;

        public DateTime? OrderDate
        {
            get { return Entity == null ? null : Entity.OrderDate; }
            set
            {
                if (Entity != null)
                {
                    // Only a differing value is written and marked dirty; the property-changed
                    // event is raised either way while an entity exists.
                    if (!Equals(Entity.OrderDate, value))
                    {
                        Entity.OrderDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderDate);
                }
            }
        }

        public DateTime? DateEntered
        {
            get { return Entity == null ? null : Entity.DateEntered; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DateEntered, value))
                    {
                        Entity.DateEntered = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DateEntered);
                }
            }
        }

        public decimal? Amount
        {
            // Unlike the non-nullable amounts on the invoice wrappers, a missing entity reads as
            // null here rather than 0.
            get { return Entity == null ? null : Entity.Amount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Amount);
                }
            }
        }

        #endregion
        #region Command Methods
        /// <summary>
        /// Built lazily on first read and then reused, so every binding gets the same command
        /// instance.
        /// </summary>
        public RelayCommand<string> GetCompanyDetailCommand => _getCompanyDetailCommand ?? (_getCompanyDetailCommand = new RelayCommand<string>(GetCompanyDetail));
        #endregion
        #region Private Methods
        private async Task GetCompanyDetailId(string companyId)
        {
            CompanyEntityDetails Company = null;

            AddIsBusy();
            // The previous token is released before a new one is created, so this request runs
            // under its own token.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            try
            {
                // If the request is cancelled, the exception is swallowed and Company stays null.
                // Any other exception propagates after the finally block and leaves
                // CompanySDocDetail unchanged.
                Company = await VMService.DataService.ShipsureMaintainerService.GetCompanyWithPaths(companyId, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                // The busy count is lowered in finally, so it is balanced on success, on
                // cancellation and on failure.
                RemoveIsBusy();
            }

            // A null result, including after cancellation, still yields an empty details view
            // model, so bindings never see a null detail object after this point.
            CompanySDocDetail = Company != null ? new CompanyEntityDetailsViewModel(Company, NavigationContext) : new CompanyEntityDetailsViewModel(NavigationContext);
        }
        #endregion
        #region Clean Up
        public override void Cleanup()
        {
            if (_companySDocDetail != null)
            {
                // The child view model is cleaned up before the reference is dropped so it does
                // not keep its own resources alive.
                _companySDocDetail.Cleanup();
                _companySDocDetail = null;
            }

            _getCompanyDetailCommand = null;

            // Base cleanup runs last, after this wrapper's own members have been released.
            base.Cleanup();
        }
        #endregion
    }
}
