/*
 * Holds the delivery addresses of one company as CompanyDeliveryAddressViewModel items for a list
 * view. Refresh fetches the company's addresses from PurchasingDataserviceAPI and wraps each
 * record whose DeaDeleted flag is not true. An empty or failed fetch clears the collection.
 * Deleting the selected item first asks for confirmation. A confirmed delete calls
 * DeleteDeliveryAddress with the selected item's DeaId, and on success it clears the navigation
 * dirty flag and reloads the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.DeliveryAddress
{
    public partial class CommonDeliveryAddressCollectionViewModel : BaseEntityCollection<CompanyDeliveryAddressViewModel>
    {
        public CommonDeliveryAddressCollectionViewModel(INavigationContext navigationContext, string companyId)
            : base(navigationContext)
        {
            // The id is fixed for the life of the collection, so every refresh queries the same
            // company.
            _companyId = companyId;
        }

        private readonly string _companyId;
        /// <summary>
        /// Returns as soon as the confirmation dialog is shown, so the delete itself happens later
        /// in the Closed callback. SelectedItem is read when the user answers, not when this method
        /// was called.
        /// </summary>
        protected override async Task ExecuteDelete(CompanyDeliveryAddressViewModel item)
        {
            DialogParameters dialogParameters = new DialogParameters()
            {
                Content = @"Are you sure you want to delete the selected item?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = async value =>
                {
                    // Only a true result, the user picking "Yes", goes on to delete; any other
                    // value, including null, returns.
                    if (!Equals(value, true))
                    {
                        return;
                    }

                    AddIsBusy();
                    bool success = false;
                    try
                    {
                        // A default token can never be signalled, so a confirmed delete cannot be
                        // cancelled.
                        CancellationToken token = new CancellationToken();
                        // Any exception from this call is caught below and leaves success false,
                        // so the user sees "delete failed".
                        success = await VMService.DataService.PurchasingDataserviceAPI.DeleteDeliveryAddress(SelectedItem.Entity.DeaId, token);
                    }
                    catch (Exception)
                    {

                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    if (success)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, $"{"Delivery Address"} deleted successfully");
                        if (NavigationContext != null)
                        {
                            NavigationContext.ClearIsDirty();
                        }

                        // Reloads from the service, so the deleted address disappears only when
                        // the server no longer returns it as undeleted.
                        Refresh();
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, $"{"Delivery Address"} delete failed");
                    }
                }
            };

            VMService.DialogService.Confirm(dialogParameters);
        }

        /// <summary>
        /// Loads all addresses for _companyId. The list starts empty, so a cancelled request takes
        /// the Clear branch below.
        /// </summary>
        protected override async Task Refresh(CancellationToken token)
        {
            List<CompanyDeliveryAddress> deliveryList = new List<CompanyDeliveryAddress>();
            AddIsBusy();
            try
            {
                deliveryList = await VMService.DataService.PurchasingDataserviceAPI.GetDeliveryAddressesByCompanyId(new GetDeliveryAddressesByCompanyIdRequest { CompanyId = this._companyId }, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // Non-empty results are filtered before wrapping. For example, three records whose
            // DeaDeleted is null, false and true give two view models, because only a true value
            // is skipped. A null or empty result clears the collection.
            if (deliveryList != null && deliveryList.Any())
            {
                this.AddRange(deliveryList.Where(y => !y.DeaDeleted.HasValue || !y.DeaDeleted.Value).Select(x => new CompanyDeliveryAddressViewModel(x,   NavigationContext)));
            }
            else
            {
                this.Clear();
            }
        }

        /// <summary>
        /// Read-only access to the company id given to the constructor.
        /// </summary>
        public string CompanyId
        {
            get { return _companyId; }
        }
    }
}
