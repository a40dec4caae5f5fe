/*
 * Shows the goods-receipt feedback ratings for one purchase order. RefreshAsync reads an
 * accounting company id and an order number from a parameter dictionary and replaces
 * CurrentFeedbackList with an empty collection. When both values are present, it fetches the
 * ratings from the purchasing data service and wraps each one in a GoodReceiptsFeedbackViewModel.
 * Cleanup releases the collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Attributes;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.VesDeliveryFeedback
{
    [Export(ViewRegionNames.NavigationRegionName, typeof(VesDeliveryFeedback.SupplierVesselDeliveryFeedbackNavigationViewModel))]
    public class SupplierVesselDeliveryFeedbackNavigationViewModel : BaseNavigationViewModel
    {
        #region Variables

        private SpecialisedObservableCollection<GoodReceiptsFeedbackViewModel> _currentFeedbackList;

        #endregion

        #region Properties & Fields
        public SpecialisedObservableCollection<GoodReceiptsFeedbackViewModel> CurrentFeedbackList
        {
            get { return _currentFeedbackList; }
            set
            {
                Set(() => CurrentFeedbackList, ref _currentFeedbackList, value);
            }
        }
        #endregion

        #region RelayCommands

        #endregion

        #region Methods

        #region Protected

        public override async Task RefreshAsync(object parameter)
        {
            // A parameter that is not a Dictionary<string, object> leaves the current list
            // untouched. Missing keys become null.
            var dict = parameter as Dictionary<string, object>;
            if (dict != null)
            {
                var accountingCompanyId = dict.ContainsKey("AccountingCompanyId")
                    ? Convert.ToString(dict["AccountingCompanyId"]) : null;
                var orderNumber = dict.ContainsKey("OrderNumber")
                    ? Convert.ToString(dict["OrderNumber"]) : null;

                // The list is replaced before the check below, so a refresh with a blank id or
                // order number shows an empty list.
                CurrentFeedbackList = new SpecialisedObservableCollection<GoodReceiptsFeedbackViewModel>(NavigationContext);

                if (!string.IsNullOrWhiteSpace(accountingCompanyId) && !string.IsNullOrWhiteSpace(orderNumber))
                {
                    // Releases the previous token and creates a new one for this fetch.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();

                    List<GoodReceiptsFeedback> currentFeedbackList = null;
                    AddIsBusy();
                    try
                    {
                        var request = new GetOrderReceiptFeedbackRatingRequest()
                        {
                            AccountingCompanyId = accountingCompanyId,
                            OrderNumber = orderNumber
                        };
                        currentFeedbackList = await VMService.DataService.PurchasingDataserviceAPI.GetOrderReceiptFeedbackRating(request, token);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // A cancelled or empty fetch leaves the new collection empty.
                    if (currentFeedbackList != null && currentFeedbackList.Any())
                    {
                        CurrentFeedbackList.AddRange(currentFeedbackList.Select(x => new GoodReceiptsFeedbackViewModel(x, NavigationContext)).ToList());
                    }

                }
            }

            // Runs even when the parameter was not a dictionary or a value was blank.
            RaiseCommandChanges();
        }

        public override void RaiseCommandChanges()
        {
            base.RaiseCommandChanges();
        }
        public override void Cleanup()
        {
            // Assigns through the property, so bindings see the list become null.
            if(_currentFeedbackList != null)
            {
                _currentFeedbackList.Cleanup();
                CurrentFeedbackList = null;
            }
            base.Cleanup();
        }
        #endregion

        #region Private

        #endregion

        #endregion
    }
}
