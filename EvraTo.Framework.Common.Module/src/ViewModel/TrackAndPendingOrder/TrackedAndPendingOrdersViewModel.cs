/*
 * Loads, for one company and vessel passed in the navigation parameters, the tracked orders and
 * the orders awaiting authorisation, and offers a command per list that opens a chosen order in
 * purchasing. Refresh reads the ids and a mode flag, then sets the title and currency. Inside one
 * busy scope and under one fresh cancellation token, it fetches tracked orders through
 * GetTrackDetail and then the pending orders, wrapping each result in an item view model. The mode
 * flag only chooses the title; both lists are loaded. CoyId and VesId expose the fields Refresh
 * fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.TrackAndPendingOrder
{
    public class TrackedAndPendingOrdersViewModel : BaseNavigationViewModel
    {
        private SpecialisedObservableCollection<TrackedOrderDetailsResponseViewModel> _trackedOrderList;
        private SpecialisedObservableCollection<OrderPreviewViewModel> _authorisationPendingOrderList;
        private bool _isTrackedOrder;
        /// <summary>
        /// Also written by the CoyId property. Refresh only overwrites it when the parameter
        /// dictionary carries the key, so a value set earlier survives a refresh without it; _vesId
        /// follows the same rule.
        /// </summary>
        private string _coyId;
        private string _vesId;
        private string _currency;

        public SpecialisedObservableCollection<TrackedOrderDetailsResponseViewModel> TrackedOrderList
        {
            get { return _trackedOrderList; }
            set { Set(() => TrackedOrderList, ref _trackedOrderList, value); }
        }

        public SpecialisedObservableCollection<OrderPreviewViewModel> AuthorisationPendingOrderList
        {
            get { return _authorisationPendingOrderList; }
            set { Set(() => AuthorisationPendingOrderList, ref _authorisationPendingOrderList, value); }
        }


        public bool IsTrackedOrder
        {
            get { return _isTrackedOrder; }
            set { Set(() => IsTrackedOrder, ref _isTrackedOrder, value); }
        }

        public string Currency
        {
            get { return _currency; }
            set { Set(() => Currency, ref _currency, value); }
        }
        
        /// <summary>
        /// Declared async void, so the caller continues at the first await, and base.Refresh runs
        /// only after both fetches have finished or been cancelled. Anything other than a
        /// string-to-object dictionary goes straight to base.Refresh.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> input = parameter as Dictionary<string, object>;

                if (input.ContainsKey(PassKeys.CoyId.ToString()))
                {
                    this._coyId = input[PassKeys.CoyId.ToString()].ToString();
                }

                if (input.ContainsKey(PassKeys.VesselId.ToString()))
                {
                    this._vesId = input[PassKeys.VesselId.ToString()].ToString();
                }

                if (input.ContainsKey(PassKeys.IsTrackedOrder.ToString()))
                {
                    // The stored value must be a boxed bool, since the direct cast throws
                    // InvalidCastException for any other type; a missing key keeps the previous
                    // mode.
                    IsTrackedOrder = (bool)input[PassKeys.IsTrackedOrder.ToString()];
                }

                if (IsTrackedOrder)
                {
                    this.Title = "Tracked Orders";
                }
                else
                {
                    this.Title = "Authorise Pending Orders";
                }
                // Group currency from global settings is used when present and non-blank;
                // otherwise "USD".
                if (this.VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(this.VMService.ModuleService.GlobalSettings.GroupCurrency))
                {
                    this.Currency = this.VMService.ModuleService.GlobalSettings.GroupCurrency;
                }
                else
                {
                    this.Currency = "USD";
                }
                try
                {
                    this.AddIsBusy();
                    // One token per refresh, made after releasing the previous one and passed to
                    // both the tracked and the pending request.
                    this.ReleaseCurrentCancelationToken(); var token = CreateCurrentCancelationToken();

                    // Tracked orders need both ids; if either is blank, that fetch is skipped and
                    // TrackedOrderList keeps its earlier contents.
                    if (!string.IsNullOrWhiteSpace(_coyId) && !string.IsNullOrWhiteSpace(_vesId))
                    {
                        await GetTrackDetail(_coyId, _vesId, token);
                    }

                    // Unlike the tracked request, this one is sent whatever the id fields hold,
                    // including null or blank values.
                    EvraTo.Framework.Common.Model.Purchasing.GetAuthorisePendingOrderByCoyRequest request = new EvraTo.Framework.Common.Model.Purchasing.GetAuthorisePendingOrderByCoyRequest
                    {
                        CoyId = _coyId,
                        VesId = _vesId
                    };

                    var pendingResult = await this.VMService.DataService.PurchasingDataserviceAPI.GetAuthorisePendingOrderByCoy(request, token);

                    // A null result keeps the current list; otherwise the list is replaced by a
                    // new collection rather than updated in place.
                    if (pendingResult != null)
                    {
                        this.AuthorisationPendingOrderList = new SpecialisedObservableCollection<OrderPreviewViewModel>(pendingResult.Select(x => new OrderPreviewViewModel(x, this.NavigationContext)));
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
            base.Refresh(parameter);
        }

        /// <summary>
        /// Its parameters shadow the fields of the same names. It opens its own busy scope nested
        /// inside Refresh's and catches its own cancellation, so Refresh still goes on to the
        /// pending-order request. trackedResult starts empty, so after a cancellation
        /// TrackedOrderList becomes an empty collection.
        /// </summary>
        private async Task GetTrackDetail(string _coyId, string _vesId, System.Threading.CancellationToken token)
        {
            List<EvraTo.Framework.Common.Model.Purchasing.TrackedOrderDetailsResponse> trackedResult = new List<EvraTo.Framework.Common.Model.Purchasing.TrackedOrderDetailsResponse>();

            EvraTo.Framework.Common.Model.Purchasing.TrackedOrderByCoyRequest request = new EvraTo.Framework.Common.Model.Purchasing.TrackedOrderByCoyRequest
            {
                CoyId = _coyId,
                VesId = _vesId
            };
            this.AddIsBusy();
            try
            {
                trackedResult = await this.VMService.DataService.PurchasingDataserviceAPI.GetTrackedOrderByCoy(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }
            if (trackedResult != null)
            {
                this.TrackedOrderList = new SpecialisedObservableCollection<TrackedOrderDetailsResponseViewModel>(trackedResult.Select(x => new TrackedOrderDetailsResponseViewModel(x, this.NavigationContext)));
            }
        }

        private RelayCommand<TrackedOrderDetailsResponseViewModel> _navigateOrderCommand;
        public RelayCommand<TrackedOrderDetailsResponseViewModel> NavigateOrderCommand
        {
            get { return _navigateOrderCommand ?? (_navigateOrderCommand = new RelayCommand<TrackedOrderDetailsResponseViewModel>(NavigateOrder)); }
        }

        private RelayCommand<OrderPreviewViewModel> _navigateAuthOrderCommand;
        public RelayCommand<OrderPreviewViewModel> NavigateAuthOrderCommand
        {
            get { return _navigateAuthOrderCommand ?? (_navigateAuthOrderCommand = new RelayCommand<OrderPreviewViewModel>(NavigateAuthOrder)); }
        }

        /// <summary>
        /// Does nothing unless the item, its order number and its accounting company id are all
        /// present. It then hands the order number and company id to the purchasing navigation.
        /// </summary>
        private void NavigateOrder(TrackedOrderDetailsResponseViewModel selectedTrackedOrder)
        {
            if (selectedTrackedOrder != null &&
                !string.IsNullOrEmpty(selectedTrackedOrder.OrderNumber) &&
                !string.IsNullOrEmpty(selectedTrackedOrder.AccountingCompanyId))
            {
                this.VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(selectedTrackedOrder.OrderNumber, selectedTrackedOrder.AccountingCompanyId);
            }
        }

        /// <summary>
        /// Same checks and target as NavigateOrder, for items from the pending-authorisation list.
        /// </summary>
        private void NavigateAuthOrder(OrderPreviewViewModel selectedTrackedOrder)
        {
            if (selectedTrackedOrder != null &&
                !string.IsNullOrEmpty(selectedTrackedOrder.OrderNumber) &&
                !string.IsNullOrEmpty(selectedTrackedOrder.AccountingCompanyId))
            {               
                this.VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(selectedTrackedOrder.OrderNumber, selectedTrackedOrder.AccountingCompanyId);
            }
        }

        /// <summary>
        /// Only the tracked list has Cleanup called on it before being cleared; the pending list is
        /// just cleared. Each is emptied before its reference is dropped, so a view still bound to
        /// it sees it empty.
        /// </summary>
        public override void Cleanup()
        {
            this._navigateOrderCommand = null;

            if (this.TrackedOrderList != null)
            {
                this.TrackedOrderList.Cleanup();
                this.TrackedOrderList.Clear();
                this.TrackedOrderList = null;
            }

            if (this.AuthorisationPendingOrderList != null)
            {                
                this.AuthorisationPendingOrderList.Clear();
                this.AuthorisationPendingOrderList = null;
            }
            this._navigateAuthOrderCommand = null;

            base.Cleanup();
        }

        /// <summary>
        /// Writes the field and always raises change notification, even for an unchanged value,
        /// unlike the Set-based properties. Refresh writes _coyId and _vesId directly, so it raises
        /// no CoyId or VesId notification.
        /// </summary>
        public string CoyId
        {
            get { return _coyId; }
            set
            {
                _coyId = value;
                RaisePropertyChanged(() => CoyId);
            }
        }

        public string VesId
        {
            get { return _vesId; }
            set
            {
                _vesId = value;
                RaisePropertyChanged(() => VesId);
            }
        }
    }
}
