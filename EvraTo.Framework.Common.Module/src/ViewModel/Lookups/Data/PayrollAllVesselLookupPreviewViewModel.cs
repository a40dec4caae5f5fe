/*
 * Pages vessels for a payroll lookup into a scrolling list of plain scroll items. The filter comes
 * from the constructor or is set later through VesselFilter. On every fetch it is wrapped together
 * with the paging data into one request and sent to the gross payroll service. Selection changes
 * in the base collection are relayed through OnSelectedItemChange.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using System.Threading.Tasks;
using System.Threading;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts;
using System;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.DataServices.Shared.Contracts.Common;
using static CommonServiceLocator.ServiceLocator;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public partial class PayrollAllVesselLookupPreviewViewModel : BaseScrollCollection<BaseScrollItem<VesselDetails>>
    {
        public PayrollAllVesselLookupPreviewViewModel(VesselSearchItem vesselFilter)
        {
            _vesselFilter = vesselFilter;
        }


        private VesselSearchItem _vesselFilter;

        public Action OnSelectedItemChange;

        public VesselSearchItem VesselFilter
        {
            get => _vesselFilter; set => _vesselFilter = value;

        }
        protected override async Task<ScrollResult<List<BaseScrollItem<VesselDetails>>>> GetItems(PagedRequest request, CancellationToken token)
        {
            EvraTo.DataServices.Shared.PagedResponse<List<VesselDetails>> vesselList = null;
            // No filter check precedes the call, so a fetch is sent with whatever VesselFilter
            // holds, null included.
            AddIsBusy();
            var searchRequest = new CorePagedRequest<VesselSearchItem>(request, VesselFilter);
            try
            {
                vesselList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetAllVesselsLookup(searchRequest, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // Runs on success, cancellation or error, so once the awaited call is entered the
                // busy marker set above is removed.
                RemoveIsBusy();
            }

            // Cancelled calls, null responses and empty pages all end in EmptyResult.
            if (vesselList != null && vesselList.Result != null && vesselList.Result.Any())
            {
                var vms = vesselList.Result.Select(x => new BaseScrollItem<VesselDetails>(x)).ToList();

                return new ScrollResult<List<BaseScrollItem<VesselDetails>>>(vms, vesselList.TotalPages, vesselList.TotalRecords, vesselList.PageSize, vesselList.PageNumber);
            }
            return ScrollResult<List<BaseScrollItem<VesselDetails>>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {

            if (OnSelectedItemChange != null)
                OnSelectedItemChange();
        }

        public override void Cleanup()
        {

            // Only the filter is cleared here. A fetch after Cleanup would send a request built
            // around a null filter.
            if (VesselFilter != null)
            {
                _vesselFilter = null;
            }
            base.Cleanup();
        }
    }
}
