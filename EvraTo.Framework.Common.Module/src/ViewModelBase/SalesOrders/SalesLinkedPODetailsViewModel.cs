/*
 * Wraps a purchase order linked to a sales order. It exposes the order date with dirty tracking
 * and a combined company-and-order label. A lazily created command leads to an async lookup that
 * loads the company's details into CompanySDocDetail, using a busy flag and a fresh cancellation
 * token. Cleanup releases the child company view model and the cached command.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using INavigationService = EvraTo.Framework.Common.Services.INavigationService;

namespace EvraTo.Framework.Common.Module.ViewModelBase.SalesOrders
{
    public partial class SalesLinkedPODetailsViewModel:BaseEntityWrapper<SalesLinkedPODetails>
    {

        #region Fields

        private CompanyEntityDetailsViewModel _companySDocDetail;

        #endregion
        #region Properties

        public DateTime? OrderDate
        {
            get => Entity?.OrderDate;
            set  {
                
                if (Entity != null)
                {
                    // The entity is written and marked dirty only on a real change, but
                    // PropertyChanged is raised whenever an entity exists.
                    if (!Equals(Entity.OrderDate, value))
                    {
                        Entity.OrderDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderDate);

                }}
        }

        public string CoyIdAndOrderNumber
        {
            // Unlike OrderDate, this reads Entity without a null check, so it needs Entity set;
            // CoyId "ABC" and OrderNo "123" give "ABC - 123".
            get => Entity.CoyId+" - "+Entity.OrderNo;
           
        }


        #endregion

        private RelayCommand<string> _getCompanyDetailCommand;
        public RelayCommand<string> GetCompanyDetailCommand
        {
            // Created on first read and cached until Cleanup clears it.
            get { return _getCompanyDetailCommand ?? (_getCompanyDetailCommand = new RelayCommand<string>(GetCompanyDetail)); }
        }
        private async Task GetCompanyDetailId(string companyId)
        {
            EvraTo.Framework.Common.Model.Accounts.CompanyEntityDetails Company = null;

            this.AddIsBusy();

            // Swaps the current cancellation token for a new one, which is passed to the lookup.
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();
            // Cancellation is swallowed and leaves Company null. Other exceptions propagate, but
            // finally still clears the busy flag.
            try
            {
                Company = await VMService.DataService.ShipsureMaintainerService.GetCompanyWithPaths(companyId, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            // Either way CompanySDocDetail gets a new instance: filled from the found company, or
            // empty when the lookup returned nothing or was cancelled.
            if (Company != null)
            {
                CompanySDocDetail = new CompanyEntityDetailsViewModel(Company, NavigationContext);
            }
            else
            {
                CompanySDocDetail = new CompanyEntityDetailsViewModel(NavigationContext);
            }
        }
        public override void Cleanup()
        {
            // The child view model is cleaned up before the reference is dropped.
            if (_companySDocDetail != null)
            {
                _companySDocDetail.Cleanup();
                _companySDocDetail = null;
            }

            _getCompanyDetailCommand = null;

            base.Cleanup();
        }
    }
}
