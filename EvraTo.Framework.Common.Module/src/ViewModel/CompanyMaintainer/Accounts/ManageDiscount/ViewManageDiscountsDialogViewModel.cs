/*
 * Shows one early-payment discount detail in a dialog. Refresh accepts only a NavigationModel that
 * wraps a discount detail view model. It takes over that model's parent navigation context, copies
 * the entity into a new detail view model, sets the title from the entity's view type and then
 * loads the company's entity details. Any other parameter goes straight to the base refresh.
 * Cleanup releases the held view models and company details.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Accounts.ManageDiscount
{
    public partial class ViewManageDiscountsDialogViewModel : BaseNavigationViewModel
    {
        private CommonOfficeAvailableMappedCollectionViewModel _availableOffices;
        private CompanyEarlyPaymentDiscountDetailViewModel _discountDetail;
        private CompanyEntityDetails _companyDetail;
        private string _viewTitle;

        /// <summary>
        /// The dialog's heading, set from the view type of the discount being shown.
        /// </summary>
        public string ViewTitle
        {
            get { return _viewTitle; }
            set { Set(() => ViewTitle, ref _viewTitle, value); }
        }
        protected async override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // Any other parameter type skips all setup and only reaches base.Refresh.
                if (parameter is NavigationModel<CompanyEarlyPaymentDiscountDetailViewModel>)
                {
                    var x = (NavigationModel<CompanyEarlyPaymentDiscountDetailViewModel>)parameter;
                    // The dialog shares the parent's navigation context instead of using its own.
                    this.NavigationContext = x.ParentContext;
                    this._discountDetail = new CompanyEarlyPaymentDiscountDetailViewModel(NavigationContext);
                    // The shown entity is a copy, so the caller's entity is not changed through
                    // this dialog; only the fields set in CloneProperties carry over.
                    _discountDetail.Entity = this.CloneProperties(x.State.Entity);

                    // The view type and company name come from the original entity, because the
                    // copy does not include them.
                    switch ((x.State.Entity).ViewType)
                    {
                        case Model.EarlyPaymentViewType.All:
                            this.ViewTitle = $"View Credit Days Information For {x.State.Entity.CompanyEntity.CompanyName}";
                            break;
                        case Model.EarlyPaymentViewType.Client:
                            this.ViewTitle = $"View Client Credit Days Information For {x.State.Entity.CompanyEntity.CompanyName}";
                            break;
                        case Model.EarlyPaymentViewType.Supplier:
                            this.ViewTitle = $"View Supplier Credit Days Information For {x.State.Entity.CompanyEntity.CompanyName}";
                            break;
                        // An unlisted view type leaves ViewTitle at its previous value.
                        default:

                            break;
                    }

                    // Refresh is async void, so its caller continues at this await; base.Refresh
                    // runs only after the company lookup finishes or is cancelled.
                    await this.GetCompanyDetailsAsync(this._discountDetail.CmpId);
                }
            }

            base.Refresh(parameter);
        }

        /// <summary>
        /// Copies the listed scalar fields one by one and builds a separate office id list.
        /// </summary>
        private CompanyEarlyPaymentDiscountDetail CloneProperties(CompanyEarlyPaymentDiscountDetail discountDetailEntity)
        {
            CompanyEarlyPaymentDiscountDetail retval = new CompanyEarlyPaymentDiscountDetail();
            retval.PddId = discountDetailEntity.PddId;
            retval.IsDeleted = discountDetailEntity.IsDeleted;
            retval.Days = discountDetailEntity.Days;
            retval.Discount = discountDetailEntity.Discount;
            retval.CmpId = discountDetailEntity.CmpId;
            retval.IsForAllOffice = discountDetailEntity.IsForAllOffice;
            // The copy always gets its own list, which is left empty when the source list is null
            // or empty, so the two entities never share it.
            retval.ApplicableOfficeIds = new List<string>();
            if (discountDetailEntity.ApplicableOfficeIds != null && discountDetailEntity.ApplicableOfficeIds.Any())
            {
                retval.ApplicableOfficeIds.AddRange(discountDetailEntity.ApplicableOfficeIds.Select(x => x));
            }
            return retval;
        }

        private async Task GetCompanyDetailsAsync(string companyId)
        {
            base.ReleaseCurrentCancelationToken();
            CancellationToken token = base.CreateCurrentCancelationToken();
            base.AddIsBusy();
            // Cleared before the fetch so details from an earlier refresh are not shown; after a
            // cancelled fetch it stays null.
            this.CompanyDetail = null;
            try
            {
                // A new token is made for each lookup; the busy flag is removed in finally, so it
                // is cleared after success, cancellation or any other exception.
                this.CompanyDetail = await this.VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(companyId, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                base.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Cleans up the owned view models and drops the company details before the base cleanup
        /// runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_discountDetail != null)
            {
                _discountDetail.Cleanup();
                _discountDetail = null;
            }
            if (_availableOffices != null)
            {
                _availableOffices.Cleanup();
                _availableOffices = null;
            }
            if (_companyDetail != null)
            {
                _companyDetail = null;
            }
            base.Cleanup();
        }

        public CompanyEntityDetails CompanyDetail
        {
            get { return _companyDetail; }
            set
            {
                _companyDetail = value;
                RaisePropertyChanged(() => CompanyDetail);
            }
        }
    }
}
