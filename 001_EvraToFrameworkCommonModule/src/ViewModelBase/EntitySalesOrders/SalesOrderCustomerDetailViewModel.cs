using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel.EntityPurchasing;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Module.Service;
using EvraTo.Framework.Common.Module.Views.EntitySalesOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Enumerations;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.CriteriaModel.Sales;
using EvraTo.Framework.Common.Model.CriteriaModel.Shared;
using EvraTo.Contracts.SalesOrder;
using EvraTo.Framework.Common.Module.ViewModel.Data.Sales;
using EvraTo.Framework.Common.Module.ViewModel.EntitySales;
using EvraTo.Framework.Common.Module.ViewModel.Search.SearchViewModels.DistributorAndCustomer;
using EvraTo.Framework.Common.Module.ViewModel.Search.SearchViewModels.Part;
using EvraTo.Framework.Common.Module.ViewModel.Search.SearchViewModels.ProjectMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.SearchContainer;
using EvraTo.Framework.Common.Module.ViewModel.ShipsureMaintainer.PartMaintainer;
using EvraTo.Framework.Common.Module.ViewModelBase.Commercial;
using EvraTo.Framework.Common.Module.ViewModelBase.EntityPO;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySales;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing.PartMaintainer;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing.PartMaintainer.Specification;
using EvraTo.Framework.Common.DataServices.CoreAPI;
using EvraTo.Framework.Common.DataServices.MaintainerAPI;
using EvraTo.Framework.Common.Module.Shared.Controls.Message;
using EvraTo.Framework.Common.DataServices.CoreAPI.Model.Sales;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing.PartMaintainer;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.PartMaintainer;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.PartMaintainer.SparePartSpecification;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.PartMaintainer.UdlCode;
using EvraTo.Framework.Common.Module.Shared.Controls.DropDown;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Commercial;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Data.EntityPurpose;
using EvraTo.Framework.Common.Module.ViewModel.Data.Invoicing;
using EvraTo.Framework.Common.Module.ViewModel.Data.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel.Data.ShipsureMaintainer.PartMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.Data.ShipsureMaintainer.PartMaintainer.UdlCode;
using EvraTo.Framework.Common.Module.ViewModel.Navigation;
using EvraTo.Framework.Common.Module.ViewModel.PartGroupMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.Search.SearchItems.Aggregator.Model;
using EvraTo.Framework.Common.Module.ViewModel.Search.SearchItems;
using EvraTo.Framework.Common.Module.ViewModel.Search.SearchItems.Model;
using EvraTo.Framework.Common.Module.ViewModel.Search.SearchViewModels.Commercial;
using EvraTo.Framework.Common.Module.ViewModel.Search.SearchViewModels.PurchaseOrder;
using EvraTo.Framework.Common.Module.ViewModel.Search.SearchViewModels.SearchDataContainer;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing.Equipment;
using EvraTo.Framework.Common.DataServices.CoreAPI.Model.Search;
using EvraTo.Framework.Common.Module.Controls;
using Telerik.Windows.Data;
using System.Reflection.Emit;
using EvraTo.Framework.Common.Module.ViewModelBase.Invoicing;
using EvraTo.Framework.Common.Model.Search;
using EvraTo.Framework.Common.Module.ViewModelBase.ShipsureMaintainer.PartMaintainer;
using EvraTo.Framework.Common.DataServices.Helpers;
using EvraTo.Framework.Common.Model.Invoicing;
using EvraTo.Framework.Common.Module.ViewModelBase.ShipsureMaintainer;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Company;
using EvraTo.Framework.Common.Model.CriteriaModel.Purchasing;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    /// <summary>
    /// To Handle the business logic for Sales Order Customer Detail.
    /// </summary>
    public partial class SalesOrderCustomerDetailViewModel : BaseEntityWrapper<SalesOrderCustomerDetail>
    {
        #region Properties

        private string _customerName;

        private string _customerAddress;

        private string _cmpId;

        /// <summary>
        /// To get the company details
        /// </summary>
        /// <returns></returns>
        private async Task GetCompanyDetailsByCmpId()
        {
            List<CompanyDetailsResponse> cmpDetails = null;
            CompanyDetailsRequest request = new CompanyDetailsRequest()
            {
                CompanyIDs = new List<string>() { CustCmpId }
            };
            // The busy counter is decremented in finally, so a cancelled or failed call cannot
            // leave the screen busy.
            base.AddIsBusy();
            try
            {
                // On cancellation cmpDetails stays null, and the fields below are left as they
                // were.
                cmpDetails = await VMService.DataService.CompanyAPI.GetCompanyDetails(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                base.RemoveIsBusy();
            }

            // When no company is found, an empty CoyId is still passed to the address lookup.
            string cmpCoyId = string.Empty;

            if (cmpDetails != null && cmpDetails.Any())
            {
                CustomerName = cmpDetails.FirstOrDefault().Name;
                CmpId = cmpDetails.FirstOrDefault().CmpId;
                cmpCoyId = cmpDetails.Select(x => x.CoyId).FirstOrDefault();
            }

            // The returned task is not awaited, so this method completes before the address
            // arrives, and exceptions from the address lookup are not observed here.
            Task getCompanyAddress = GetCompanyAddress(cmpCoyId);

        }

        /// <summary>
        /// To get the company address.
        /// </summary>
        /// <returns></returns>
        private async Task GetCompanyAddress(string cmpCoyId)
        {
            CompanyAddress companyAddresses = null;
            base.AddIsBusy();
            try
            {
                companyAddresses = await VMService.DataService.ShipsureMaintainerService.GetCompanyAddressByCoyCmpId(cmpCoyId, CustCmpId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                base.RemoveIsBusy();
            }

            // If the lookup returns nothing or is cancelled, the previous CustomerAddress is kept.
            if (companyAddresses != null)
            {
                // Blank parts are skipped. Town and post code share one line separated by a space,
                // and contact lines get labels, so an address with only a town and a country reads
                // "Town \nCountry\n".
                CustomerAddress =
                    (!string.IsNullOrWhiteSpace(companyAddresses.CmpName) ? companyAddresses.CmpName + "\n" : "") +
                    (!string.IsNullOrWhiteSpace(companyAddresses.CmpAddress) ? companyAddresses.CmpAddress + "\n" : "") +
                    (!string.IsNullOrWhiteSpace(companyAddresses.CmpTown) ? companyAddresses.CmpTown + " " : "") +
                    (!string.IsNullOrWhiteSpace(companyAddresses.CmpPostCode) ? companyAddresses.CmpPostCode + "\n" : "") +
                    (!string.IsNullOrWhiteSpace(companyAddresses.CmpState) ? companyAddresses.CmpState + "\n" : "") +
                    (!string.IsNullOrWhiteSpace(companyAddresses.CmpCountry) ? companyAddresses.CmpCountry + "\n" : "") +
                    (!string.IsNullOrWhiteSpace(companyAddresses.CmpTelephone) ? "Tel: " + companyAddresses.CmpTelephone + "\n" : "") +
                    (!string.IsNullOrWhiteSpace(companyAddresses.CmpEmail) ? "Email: " + companyAddresses.CmpEmail + "\n" : "") +
                    (!string.IsNullOrWhiteSpace(companyAddresses.CmpVATNumber) ? "VAT: " + companyAddresses.CmpVATNumber + "\n" : "");
            }
        }

        #endregion

        public string CustomerName
        {
            get { return _customerName; }
            set
            {
                _customerName = value;
                RaisePropertyChanged(() => CustomerName);
            }
        }

        public string CustomerAddress
        {
            get { return _customerAddress; }
            set
            {
                _customerAddress = value;
                RaisePropertyChanged(() => CustomerAddress);
            }
        }

        public string CmpId
        {
            get { return _cmpId; }
            set
            {
                _cmpId = value;
                RaisePropertyChanged(() => CmpId);
            }
        }

        public string CustCmpId
        {
            get { return Entity != null ? Entity.CustCmpId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CustCmpId, value))
                    {
                        Entity.CustCmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CustCmpId);
                }
            }
        }
    }
}
