/*
 * Wraps a sales order customer detail entity and exposes its customer company id, company code and
 * order number with dirty tracking. Constructing it from an existing entity also loads
 * display-only data: GetCompanyDetailsByCmpId fetches the company for CustCmpId, takes the first
 * result's name, id and CoyId, and then starts GetCompanyAddress with that CoyId. Neither task is
 * awaited, so the constructor returns at once and CustomerName, CmpId and CustomerAddress fill in
 * later through change notification. Each call wraps its request in AddIsBusy/RemoveIsBusy and
 * treats cancellation as "no result".
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Enumerations;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase.EntityPO;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using Telerik.Windows.Data;
using System.Reflection.Emit;
using EvraTo.Framework.Common.Module.ViewModelBase.Invoicing;
using EvraTo.Framework.Common.Module.ViewModelBase.ShipsureMaintainer;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Company;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    /// <summary>
    /// To Handle the business logic for Sales Order Customer Detail.
    /// </summary>
    public partial class SalesOrderCustomerDetailViewModel : BaseEntityWrapper<SalesOrderCustomerDetail>
    {
        #region Properties

        /// <summary>
        /// Display-only values filled by the loads; they are not written to the entity and never
        /// mark it dirty.
        /// </summary>
        private string _customerName;

        private string _customerAddress;

        private string _cmpId;

        /// <summary>
        /// To get the company details
        /// </summary>
        /// <returns></returns>
        private async Task GetCompanyDetailsByCmpId()
        {
            // Stays null if the request is cancelled, and the block below is then skipped.
            List<CompanyDetailsResponse> cmpDetails = null;
            CompanyDetailsRequest request = new CompanyDetailsRequest()
            {
                CompanyIDs = new List<string>() { CustCmpId }
            };
            // The busy count rises here and the finally block lowers it again, even after a
            // cancellation.
            base.AddIsBusy();
            try
            {
                // Only OperationCanceledException is caught here.
                cmpDetails = await VMService.DataService.CompanyAPI.GetCompanyDetails(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                base.RemoveIsBusy();
            }

            // Stays empty when no company is found, and the address lookup below still runs with
            // this empty value.
            string cmpCoyId = string.Empty;

            if (cmpDetails != null && cmpDetails.Any())
            {
                // The Any check above means FirstOrDefault returns an element here; only the first
                // company in the response is used.
                CustomerName = cmpDetails.FirstOrDefault().Name;
                CmpId = cmpDetails.FirstOrDefault().CmpId;
                cmpCoyId = cmpDetails.Select(x => x.CoyId).FirstOrDefault();
            }

            // Started but not awaited, so this method completes without waiting for the address.
            Task getCompanyAddress = GetCompanyAddress(cmpCoyId);

        }

        /// <summary>
        /// To get the company address.
        /// </summary>
        /// <returns></returns>
        private async Task GetCompanyAddress(string cmpCoyId)
        {
            // Stays null on cancellation, which leaves CustomerAddress unchanged.
            CompanyAddress companyAddresses = null;
            base.AddIsBusy();
            try
            {
                // Looks the address up by the CoyId from the details call together with the
                // entity's CustCmpId.
                companyAddresses = await VMService.DataService.ShipsureMaintainerService.GetCompanyAddressByCoyCmpId(cmpCoyId, CustCmpId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                base.RemoveIsBusy();
            }

            if (companyAddresses != null)
            {
                // Appends each non-blank part followed by a newline, except the town, which is
                // followed by a space so that town and post code share a line; telephone, email
                // and VAT get labels. For example, name "A", town "B" and post code "C" give "A\nB
                // C\n". If every part is blank, the result is an empty string.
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
            // The setter raises change notification on every assignment, even when the value is
            // the same.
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
            // Returns null when no entity is wrapped.
            get { return Entity != null ? Entity.CustCmpId : default(string); }
            set
            {
                // Assignments are dropped when there is no entity; the entity is marked dirty only
                // on a real change, but notification is raised either way. This setter does not
                // reload the name or address.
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

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public SalesOrderCustomerDetailViewModel(SalesOrderCustomerDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// This is the only constructor that starts the company load; the new-entity constructors
        /// below do not.
        /// </summary>
        public SalesOrderCustomerDetailViewModel(SalesOrderCustomerDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Fire-and-forget: the task is stored in a local and not awaited.
            Task getCompanyDetails = GetCompanyDetailsByCmpId();
        }

        public SalesOrderCustomerDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new SalesOrderCustomerDetail.
        /// </summary>
        public SalesOrderCustomerDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SalesOrderCustomerDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        // important for XAML designer
        public SalesOrderCustomerDetailViewModel()
        {
        }

        /// <summary>
        /// Follows the same pattern as CustCmpId: dirty only on change, notification on every
        /// assignment, ignored when there is no entity.
        /// </summary>
        public string CustCoyId
        {
            get { return Entity != null ? Entity.CustCoyId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CustCoyId, value))
                    {
                        Entity.CustCoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CustCoyId);
                }
            }
        }

        /// <summary>
        /// Follows the same write-through pattern: dirty only on change, notification on every
        /// assignment, ignored when there is no entity.
        /// </summary>
        public string CustOrderNumber
        {
            get { return Entity != null ? Entity.CustOrderNumber : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CustOrderNumber, value))
                    {
                        Entity.CustOrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CustOrderNumber);
                }
            }
        }
    }
}
