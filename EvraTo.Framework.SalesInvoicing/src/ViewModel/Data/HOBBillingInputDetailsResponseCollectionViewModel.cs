/*
 * Pages HOB billing input detail rows for one supplier company into a scrolling collection and
 * wraps each row in a view model. SetParameter stores optional customer and vessel filters, which
 * are only read when GetItems builds the next page request. A single request object is reused for
 * every page. Selection changes are forwarded to the caller's callback.
 */
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public class HOBBillingInputDetailsResponseCollectionViewModel : BaseScrollCollection<HOBBillingInputDetailsResponseViewModel>
    {
        #region Fields
        private string _coyId;
        private string _customerCmpId;
        private string _customerCoyId;
        private Action _onSelectedItemChanged;
        private HOBBillingInputDetailsReq hOBBillingInputDetailsReq;
        private string _vesselId;
        #endregion

        #region Constructor
        public HOBBillingInputDetailsResponseCollectionViewModel(string coyId, Action onSelectedItemChanged)
           : base(false)
        {
            // The field is always null at this point, so a request object is always created here.
            if (hOBBillingInputDetailsReq == null)
            {
                this.hOBBillingInputDetailsReq = new HOBBillingInputDetailsReq();
            }

            this._coyId = coyId;
            this._onSelectedItemChanged = onSelectedItemChanged;
            this.AutoPage = true;
        }
        #endregion
        #region Method
        protected override async Task<ScrollResult<List<HOBBillingInputDetailsResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // The search part of the request is created on first use and then reused, with its
            // filters overwritten on each page.
            if (this.hOBBillingInputDetailsReq.hOBBillingInputDetailsSearchReq == null)
            {
                this.hOBBillingInputDetailsReq.hOBBillingInputDetailsSearchReq = new HOBBillingInputDetailsSearchReq();
            }
            // Without a supplier company id or paging request, nothing is fetched and an empty
            // result is returned.
            if (request != null && !string.IsNullOrWhiteSpace(_coyId))
            {
                EvraTo.DataServices.Shared.PagedResponse<List<HOBBillingInputDetailsResponse>> data = null;
                try
                {
                    this.hOBBillingInputDetailsReq.PagedRequest = request;
                    this.hOBBillingInputDetailsReq.hOBBillingInputDetailsSearchReq.SupplierCoyId = _coyId;
                    // Blank filter values are sent as null rather than as empty strings.
                    this.hOBBillingInputDetailsReq.hOBBillingInputDetailsSearchReq.CustomerCoyId = !string.IsNullOrWhiteSpace(_customerCoyId) ? _customerCoyId : null;
                    this.hOBBillingInputDetailsReq.hOBBillingInputDetailsSearchReq.CustomerCmpId = !string.IsNullOrWhiteSpace(_customerCmpId) ? _customerCmpId : null;
                    this.hOBBillingInputDetailsReq.hOBBillingInputDetailsSearchReq.VesselId = !string.IsNullOrWhiteSpace(_vesselId) ? _vesselId : null;
                    data = await VMService.DataService.SSFinanceAPI.GetHOBBillingInputDetails(this.hOBBillingInputDetailsReq, token);
                }
                catch (OperationCanceledException)
                { }

                if (data != null && data.Result != null)
                {
                    var vms = data.Result.Select(x => new HOBBillingInputDetailsResponseViewModel(x, NavigationContext)).ToList();
                    return new ScrollResult<List<HOBBillingInputDetailsResponseViewModel>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }
            return ScrollResult<List<HOBBillingInputDetailsResponseViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemsChanged(IEnumerable<HOBBillingInputDetailsResponseViewModel> items)
        {
            _onSelectedItemChanged?.Invoke();
        }

        /// <summary>
        /// Only stores the filters; they take effect on the next page fetch.
        /// </summary>
        public void SetParameter(string custCmpId, string custCoyId, string vesId)
        {
            this._customerCmpId = custCmpId;
            this._customerCoyId = custCoyId;
            this._vesselId = vesId;
        }
        public override void Cleanup()
        {
            if (this.hOBBillingInputDetailsReq != null)
            {
                // Once the request is nulled, GetItems would fail, so no page may be fetched after
                // Cleanup.
                this.hOBBillingInputDetailsReq = null;
            }

            if (this._onSelectedItemChanged != null)
            {
                this._onSelectedItemChanged = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
