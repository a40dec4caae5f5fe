/*
 * Manages a company's early-payment discounts in a dialog. Refresh reads the company id and a save
 * callback from its parameter and builds a discount collection that calls RaiseCommandChanges when
 * it changes. Save is enabled only while the navigation context is dirty. ExecuteSave sends every
 * discount entity in the collection. On success it alerts, runs the callback, clears the dirty
 * state and closes the dialog; on failure or cancellation it shows an error alert.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Accounts.ManageDiscount
{
    public partial class ManageCommonDiscountsDialogViewModel : BaseNavigationViewModel
    {
        private string _companyId;
        private Action _onSave;
        private CommonEarlyPaymentDiscountCollectionViewModel _discountCollection;
        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand
                    ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        /// <summary>
        /// The payment terms open the dialog with their company and what refreshes their discounts
        /// after a save; the company's discounts are loaded here.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            // The expected parameter is an object array holding the company id string at index 0
            // and an Action at index 1; any other parameter keeps the previous values, but the
            // collection is still rebuilt.
            var parameters = parameter as object[];
            if (parameters != null)
            {
                _companyId = parameters[0] as string;
                _onSave = parameters[1] as Action;
            }

            // A new collection is created on every refresh and given RaiseCommandChanges, so edits
            // inside it re-query SaveCommand.
            DiscountCollection = new CommonEarlyPaymentDiscountCollectionViewModel(NavigationContext, _companyId, RaiseCommandChanges);
            DiscountCollection.Refresh();
        }

        private bool CanSave()
        {
            // Being dirty is tracked on the shared navigation context, not on this view model.
            return this.NavigationContext != null && this.NavigationContext.IsDirty;
        }

        private async Task ExecuteSave()
        {
            if (this.CanSave())
            {
                List<CompanyEarlyPaymentDiscountDetail> request = new List<CompanyEarlyPaymentDiscountDetail>();
                // The request holds every discount in the collection, not only changed ones; if
                // the collection is empty, nothing is sent and no alert appears.
                request.AddRange(DiscountCollection.Select(x => x.Entity));

                if (request.Any())
                {
                    this.AddIsBusy();
                    this.ReleaseCurrentCancelationToken();
                    System.Threading.CancellationToken token = this.CreateCurrentCancelationToken();
                    UpdateResponse<List<CompanyEarlyPaymentDiscountDetail>> response = null;
                    try
                    {
                        SaveCompanyDiscountRequest req = new SaveCompanyDiscountRequest();
                        req.Request = request;
                        req.RefetchAfterSave = true;
                        response = await this.VMService.DataService.PurchasingDataserviceAPI.SaveCompanyDiscount(req, token);
                    }
                    catch (OperationCanceledException)
                    {

                    }
                    finally
                    {
                        this.RemoveIsBusy();
                    }
                    // A cancelled call leaves response null, so cancellation is reported with the
                    // same error alert as a failed save.
                    if (response != null && response.OperationSuccess)
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Success, "Discount(s) saved successfully.");
                        if (_onSave != null)
                        {
                            // The caller's callback runs before the dirty flags are cleared and
                            // the dialog closes.
                            _onSave();
                        }
                        this.DiscountCollection.RemoveIsDirty();
                        this.ClearIsDirty();
                        this.CloseAfterSave();
                    }
                    else
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Error, "Discount(s) save failed.");
                    }
                }
            }
        }

        /// <summary>
        /// Closing is refused while a save is running, on top of the base class's own conditions.
        /// </summary>
        public override bool CanClose()
        {
            return base.CanClose() && !IsBusy;
        }

        public override void RaiseCommandChanges()
        {
            if (this.SaveCommand != null)
            {
                this.SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            _saveCommand = null;
            if (_discountCollection != null)
            {
                _discountCollection.Cleanup();
                _discountCollection = null;
            }
            base.Cleanup();
        }

        public CommonEarlyPaymentDiscountCollectionViewModel DiscountCollection
        {
            get { return _discountCollection; }
            set
            {
                _discountCollection = value;
                RaisePropertyChanged(() => DiscountCollection);
            }
        }

        /// <summary>
        /// The command needs a void Action, so this wrapper awaits the save task.
        /// </summary>
        private async void Save()
        {
            await ExecuteSave();
        }
    }
}
