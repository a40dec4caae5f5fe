/*
 * Runs a certificate search for a lookup control. Typed text goes to the vessel service's
 * certificate search along with the stored vessel type id, and each certificate returned is
 * wrapped for display. The constructor may seed a selection. GetItems reads the vessel type id
 * when it is called, so changing VesselTypeId affects only later searches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class CertificateLookupControlViewModel : BaseLookupViewModel<CertificateLookupWrapper>
    {
        /// <summary>
        /// Sent as the filter on every search. A null value is passed through unchanged.
        /// </summary>
        private string _vesselTypeId;

        /// <summary>
        /// A null certificate leaves the base class's current selection untouched.
        /// </summary>
        public CertificateLookupControlViewModel(INavigationContext navigationContext, CertificateLookupWrapper certificate, string vesselTypeId, Action<CertificateLookupWrapper> selectionAction) : base(navigationContext, selectionAction, false)
        {
            _vesselTypeId = vesselTypeId;
            if (certificate != null)
            {
                _selectedItem = certificate;
            }
        }

        /// <summary>
        /// Empty text makes no service call. All matches come back as one page whose size equals
        /// the count, e.g. 7 results give 1 page, 7 records, page size 7.
        /// </summary>
        protected override async Task<ScrollResult<List<CertificateLookupWrapper>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            if (!string.IsNullOrEmpty(searchText))
            {
                var certificates = await VMService.DataService.VesselServiceCoreAPI.SearchCertificates(new SearchCertificatesRequest() { SearchText = searchText, VesselTypeId = _vesselTypeId }, token);
                // A null response falls through to the empty result rather than throwing.
                if (certificates != null)
                {
                    var certificateList = certificates.Select(x => new CertificateLookupWrapper(x)).ToList();
                    return new ScrollResult<List<CertificateLookupWrapper>>(certificateList, 1, certificateList.Count, certificateList.Count, 1);
                }
            }

            return ScrollResult<List<CertificateLookupWrapper>>.EmptyResult();
        }

        public string VesselTypeId
        {
            get { return _vesselTypeId; }
            set
            {
                // The setter assigns the value and raises the change notification even when the
                // value is unchanged. It does not start a new search.
                _vesselTypeId = value;
                RaisePropertyChanged(() => VesselTypeId);
            }
        }
    }
}
