/*
 * Pages vessel certificate previews for the port-planning view and wraps each one in a
 * PortCertificateViewModel. The constructor builds a default filter and a vessel menu item.
 * SetParameters must then fill in the vessel id, the 30-day date window and the position id,
 * because GetItems queries the vessel certificate API with that filter for each page. Selection
 * changes are passed on to the OnSelectionChanged callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PortPlanning.ViewModel.Data
{
    /// <summary>
    /// Propertise and methods to handle Certificates in port-planning module
    /// </summary>
    public class PortCertificateCollectionViewModel : BaseScrollCollection<PortCertificateViewModel>
    {
        /// <summary>
        /// Start of the port window. When it is null, the date window and each item's PortFromDate
        /// fall back to today.
        /// </summary>
        private DateTime? _portStartDate;
        private CertificatePreviewFilter _requestFilter;
        /// <summary>
        /// This is the same object that SetParameters puts into the filter's MenuItem, so setting
        /// the vessel id here changes what the filter sends.
        /// </summary>
        private UserMenuItem _selectedVessel;
        public Action OnSelectionChanged;
        public PortCertificateCollectionViewModel(INavigationContext context) : base(context, false)
        {
            // AutoPage is set before OnInitialise, so the filter and vessel item exist before
            // SetParameters or any paging call uses them.
            base.AutoPage = true;
            OnInitialise();
        }
        #region Protected Methods
        /// <summary>
        /// Returns an empty result when no filter exists, when the request is cancelled (the
        /// cancellation is swallowed), or when the service gives no result list. Otherwise it keeps
        /// the service's paging figures.
        /// </summary>
        protected override async Task<ScrollResult<List<PortCertificateViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<CertificatePreview>> result = null;
            try
            {
                if (_requestFilter != null)
                {
                    var corepageRequest = new CorePagedRequest<CertificatePreviewFilter>(request, _requestFilter);
                    result = await VMService.DataService.VesselServiceCoreAPI.GetVesselCertificatesPaged(corepageRequest, token);
                }
            }
            catch (OperationCanceledException) { }
            if (result != null && result.Result != null)
            {
                var data = result.Result.Select(x => new PortCertificateViewModel(x, NavigationContext)
                {
                    PortFromDate = _portStartDate != null ? _portStartDate.Value.Date : DateTime.Now.Date
                }).ToList();
                return new ScrollResult<List<PortCertificateViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<PortCertificateViewModel>>.EmptyResult();
        }
        protected override void OnSelectedItemChanged()
        {
            RaiseOnSelectionChanged();
        }
        #endregion
        #region Private Methods/Operational Methods
        private void OnInitialise()
        {
            InitialiseRequestFilter();
            InitialiseSelectedVessel();
        }
        private void InitialiseRequestFilter()
        {
            // Defaults ask for active, non-deleted certificates of every range type, with window
            // data, that need a ship visit.
            _requestFilter = new CertificatePreviewFilter
            {
                RangeType = CertificateRangeType.All,
                IncludeWindow = true,
                IsCertificateActive = true,
                IsDeleted = false,
                IsCertificatesChanged = false,
                RequireShipVisit = true
            };
        }
        private void InitialiseSelectedVessel()
        {
            _selectedVessel = new UserMenuItem()
            {
                UserMenuItemType = UserMenuItemType.Vessel
            };
        }
        /// <summary>
        /// Only updates the filter and does not reload. A start date d gives a window from d to d
        /// plus 30 days, and no start date gives today to today plus 30 days. Dates are truncated
        /// to midnight.
        /// </summary>
        public void SetParameters(string vesselId, DateTime? startDate, string posId = null)
        {
            if (_selectedVessel != null)
            {
                _selectedVessel.Identifier = vesselId;
            }
            _portStartDate = startDate;
            if (_requestFilter != null)
            {
                _requestFilter.FromDate = _portStartDate != null ? _portStartDate.Value.Date : DateTime.Now.Date;
                _requestFilter.ToDate = _portStartDate != null ? _portStartDate.Value.Date.AddDays(30) : DateTime.Now.Date.AddDays(30);
                _requestFilter.MenuItem = _selectedVessel;
                _requestFilter.PosId = posId;
            }
        }
        #endregion
        private void RaiseOnSelectionChanged()
        {
            if (OnSelectionChanged != null)
            {
                OnSelectionChanged();
            }
        }
        /// <summary>
        /// The callback is cleared before the base cleanup, so selection changes raised during
        /// teardown reach no subscriber.
        /// </summary>
        public override void Cleanup()
        {
            OnSelectionChanged = null;
            base.Cleanup();
        }
    }
}
