/*
 * A vessel lookup control searches vessels by name through the crewing service's paged vessel
 * lookup, optionally including historical vessels. It can also open the AllVesselLookupViewModel
 * dialog for a fuller search. Lookup seeds that dialog with the selected vessel's name, or with
 * the text typed so far. Lookup then subscribes to the dialog's selection callback, so the vessel
 * chosen there becomes this control's SelectedItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Crew;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class AllVesselLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<VesselDetails>>
    {
        private bool _isHistorical;
        private string _searchText;

        public Action<string> SearchTextChanged;

        public string SearchText { get { return _searchText; } }

        /// <summary>
        /// The selection callback is optional. The isHistorical flag is kept for both the inline
        /// search and the dialog.
        /// </summary>
        public AllVesselLookupControlViewModel(INavigationContext context, Action<BaseScrollItem<VesselDetails>> selectionAction = null, bool isHistorical = false) : base(context,selectionAction, false)
        {
            _isHistorical = isHistorical;
            this.AllowLookup = true;
            // The base lookup class receives 2 as its restricted search character count.
            this.RestrictedSearchCharacterCount = 2;            
        }

        protected override async Task<ScrollResult<List<BaseScrollItem<VesselDetails>>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            VesselSearchItem filter = new VesselSearchItem();
            // The name filter is the trimmed search text, so searchText must not be null here.
            filter.VesName = searchText.Trim();
            filter.IsHistorical = _isHistorical;
            var cancelToken = CreateCurrentCancelationToken();
            PagedResponse<List<VesselDetails>> data = await VMService.DataService.CrewingDataserviceAPI.GetVesselLookupPaged(new CorePagedRequest<VesselSearchItem>(request, filter), cancelToken);
            // A null Result gives the empty result. Otherwise the paging figures are copied from
            // the service response unchanged.
            if (data.Result != null)
            {
                var vms = data.Result.Select(x => new BaseScrollItem<VesselDetails>(x)).ToList();
                return new ScrollResult<List<BaseScrollItem<VesselDetails>>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }

            return ScrollResult<List<BaseScrollItem<VesselDetails>>>.EmptyResult();
        }

        protected override void Lookup()
        {
            if (CanLookup())
            {
                // The dialog starts with the selected vessel's name if a vessel with an entity is
                // selected, and with CurrentTextSearch otherwise.
                var vesselLoookupViewModel = new AllVesselLookupViewModel(
                NavigationContext, 
                SelectedItem != null && SelectedItem.Entity != null ? SelectedItem.Entity.VesselName : CurrentTextSearch,
                _isHistorical);

                vesselLoookupViewModel.OnSelectedVesselChange += SelectedItemChanged;
                // The dialog is shown in the "Common" module under the view name
                // "AllVesselLookupView", within this control's navigation context.
                VMService.DialogService.ShowInContext("Common", "AllVesselLookupView", vesselLoookupViewModel, NavigationContext);
            }
            // base.Lookup runs whether or not CanLookup allowed the dialog to open.
            base.Lookup();
        }

        private void SelectedItemChanged(BaseScrollItem<VesselDetails> selectedVessel)
        {
            // A null selection from the dialog leaves the current SelectedItem unchanged.
            if (selectedVessel != null)
            {
                SelectedItem = selectedVessel;
            }
        }
    }
}
