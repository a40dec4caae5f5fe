/*
 * Shows the orders awaiting authorisation for one user whose id arrives in the navigation
 * parameters, with a command that opens a chosen order in purchasing. Refresh stores the user id
 * and picks the display currency. It then swaps in a fresh cancellation token, fetches the pending
 * orders and wraps each one in an OrderPreviewViewModel tied to this view's navigation context.
 * Cleanup drops the command and empties the list.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.TrackAndPendingOrder
{
    public class TrackedAndPendingOrdersByUserViewModel : BaseNavigationViewModel
    {
		private SpecialisedObservableCollection<OrderPreviewViewModel> _authorisationPendingOrderList;
        /// <summary>
        /// Kept across refreshes: a later parameter dictionary without the user-id key reuses the
        /// previous id.
        /// </summary>
        private string _usrId;
        private string _currency;

        public SpecialisedObservableCollection<OrderPreviewViewModel> AuthorisationPendingOrderList
        {
            get { return _authorisationPendingOrderList; }
            set { Set(() => AuthorisationPendingOrderList, ref _authorisationPendingOrderList, value); }
        }

        public string Currency
        {
            get { return _currency; }
            set { Set(() => Currency, ref _currency, value); }
        }

        /// <summary>
        /// Declared async void, so the caller resumes at the first await and cannot await
        /// completion. A parameter that is not a string-to-object dictionary skips the load and
        /// only reaches base.Refresh. Otherwise base.Refresh runs after the fetch has finished or
        /// been cancelled.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> input = parameter as Dictionary<string, object>;
                if (input.ContainsKey(PassKeys.SelectedUserId.ToString()))
                {
                    this._usrId = input[PassKeys.SelectedUserId.ToString()].ToString();
                }

                // Group currency from global settings is used when settings exist and the value is
                // non-blank; otherwise the currency falls back to "USD".
                if (this.VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(this.VMService.ModuleService.GlobalSettings.GroupCurrency))
                {
                    this.Currency = this.VMService.ModuleService.GlobalSettings.GroupCurrency;
                }
                else
                {
                    this.Currency = "USD";
                }

                // The previous token is released before a new one is made, so this refresh's fetch
                // runs under its own token.
                this.ReleaseCurrentCancelationToken(); var token = CreateCurrentCancelationToken();
                // Starts as an empty list, so a cancelled fetch leaves it non-null; the bound list
                // is then replaced by an empty collection rather than kept.
                List<EvraTo.DataServices.Shared.Contracts.Purchasing.OrderPreview> pendingResult = new List<EvraTo.DataServices.Shared.Contracts.Purchasing.OrderPreview>();
                // With no user id known, no request is made and the existing list stays as it is.
                if (!string.IsNullOrWhiteSpace(_usrId))
                {
                    this.AddIsBusy();
                    try
                    {
                        pendingResult = await this.VMService.DataService.PurchasingDataserviceAPI.GetAuthorisePendingOrderByUserId(_usrId, token);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        this.RemoveIsBusy();
                    }
                    if (pendingResult != null)
                    {
                        this.AuthorisationPendingOrderList = new SpecialisedObservableCollection<OrderPreviewViewModel>(pendingResult.Select(x => new OrderPreviewViewModel(x, this.NavigationContext)));
                    }
                }
            }
            base.Refresh(parameter);
        }

        private RelayCommand<OrderPreviewViewModel> _navigateOrderCommand;
        public RelayCommand<OrderPreviewViewModel> NavigateOrderCommand
        {
            get { return _navigateOrderCommand ?? (_navigateOrderCommand = new RelayCommand<OrderPreviewViewModel>(NavigateOrder)); }
        }

        /// <summary>
        /// Does nothing unless the item, its order number and its accounting company id are all
        /// present, since both values are passed to the purchasing navigation.
        /// </summary>
        private void NavigateOrder(OrderPreviewViewModel selectedTrackedOrder)
        {
            if (selectedTrackedOrder != null &&
                !string.IsNullOrEmpty(selectedTrackedOrder.OrderNumber) &&
                !string.IsNullOrEmpty(selectedTrackedOrder.AccountingCompanyId))
            {
                this.VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(selectedTrackedOrder.OrderNumber, selectedTrackedOrder.AccountingCompanyId);
            }
        }

        public override void Cleanup()
        {
            this._navigateOrderCommand = null;

            // The collection is emptied before the reference is dropped, so a view still bound to
            // that instance sees it empty.
            if (this.AuthorisationPendingOrderList != null)
            {
                this.AuthorisationPendingOrderList.Clear();
                this.AuthorisationPendingOrderList = null;
            }

            base.Cleanup();
        }
    }
}
