/*
 * Loads certificate previews for one vessel's port stay and wraps each in a
 * PortCertificateViewModel. The constructor builds a fixed request filter and a port-type menu
 * item. SetParameters then fills in the vessel identifier, a 30-day date range and the pos id, so
 * it has to run before Refresh for the request to carry those values. Refresh fetches with that
 * filter, computes each preview's end-of-window date, appends the wrapped items and then invokes
 * OnRefreshComplete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PortPlanning.ViewModel.Data
{
    public class PortRenewedCertificatesCollection : BaseEntityCollection<PortCertificateViewModel>
    {
        /// <summary>
        /// Invoked at the end of every Refresh, even when the fetch was cancelled or returned
        /// nothing. Cleanup sets it to null.
        /// </summary>
        public Action OnRefreshComplete;
        private DateTime? _portStartDate;
        private CertificatePreviewFilter _requestFilter = null;
        private UserMenuItem _selectedVessel = null;

        public PortRenewedCertificatesCollection(INavigationContext context) : base(context)
        {
            OnInitialise();
        }

        #region Data Service
        protected override async Task Refresh(CancellationToken token)
        {
            // Stays null if the fetch is cancelled, so nothing is added below but completion is
            // still signalled.
            List<CertificatePreview> result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.PortPlanningService.GetRenewedVesselCertificates(_requestFilter, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // Sits in finally, so the AddIsBusy call is balanced even when the fetch throws.
                RemoveIsBusy();
            }

            ProcessResult(result);
            if (result != null && result.Any())
            {
                AddRange(result.Select(c => new PortCertificateViewModel(c, NavigationContext)));
            }
            RaiseOnRefreshComplete();
        }
        #endregion
         
        #region Private Methods
        /// <summary>
        /// Changes the previews in place: EndOfWindowDate becomes DateTo plus WindowAfterExpiry
        /// months, and a missing window counts as 0. For example, DateTo 15 Mar with a window of 3
        /// gives 15 Jun, and DateTo 31 Jan with a window of 1 is clamped by AddMonths to the last
        /// day of February. Previews without DateTo are left unchanged.
        /// </summary>
        private void ProcessResult(List<CertificatePreview> result)
        {
            if (result != null && result.Any(r => r.DateTo.HasValue))
            {
                result.Where(r => r.DateTo.HasValue).ToList().ForEach(r => { r.EndOfWindowDate = r.DateTo.Value.AddMonths(r.WindowAfterExpiry.HasValue ? r.WindowAfterExpiry.Value : 0); });
            }
        }

        private void OnInitialise()
        {
            InitialiseRequestFilter();
            InitialiseSelectedVessel();
        }

        private void InitialiseRequestFilter()
        {
            _requestFilter = new CertificatePreviewFilter
            {
                RangeType = CertificateRangeType.ExpiringActual,
                IncludeWindow = true,
                IsCertificateActive = true,
                IsDeleted = false,
                IsCertificatesChanged = false,
                RequireShipVisit = true
            };
        }

        private void InitialiseSelectedVessel()
        {
            _selectedVessel = new UserMenuItem
            {
                UserMenuItemType = DataServices.Shared.Enumerations.Common.UserMenuItemType.Port
            };

        }
        public void SetParameters(string vesselId, DateTime? startDate, string posId)
        {
            if (_selectedVessel != null)
            {
                _selectedVessel.Identifier = vesselId;
            }
            _portStartDate = startDate;
            if (_requestFilter != null)
            {
                // The date part alone is used. A start of 10 Mar 14:30 gives FromDate 10 Mar and
                // ToDate 9 Apr. With no start date, the range runs from today's local date.
                _requestFilter.FromDate = _portStartDate.HasValue ? _portStartDate.Value.Date : DateTime.Now.Date;
                _requestFilter.ToDate = _portStartDate.HasValue ? _portStartDate.Value.Date.AddDays(30) : DateTime.Now.Date.AddDays(30);
                // This is the same _selectedVessel instance, so the vessel id set above travels
                // with the request.
                _requestFilter.MenuItem = _selectedVessel;
                _requestFilter.PosId = posId;
            }
        }
        #endregion
        #region Commands
        private void RaiseOnRefreshComplete()
        {
            if (OnRefreshComplete != null)
            {
                OnRefreshComplete();
            }
        }
        #endregion
        #region Basic method override

        /// <summary>
        /// Drops the completion callback before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            OnRefreshComplete = null;
            base.Cleanup();
        }
        #endregion
    }
}
