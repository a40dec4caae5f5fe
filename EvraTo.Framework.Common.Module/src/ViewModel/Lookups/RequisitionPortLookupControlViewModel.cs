/*
 * Backs a port picker for requisitions. Typed text goes to the vessel service's paged port search,
 * and each result is wrapped in a PortLookupWrapper. Lookup opens a PortLookupDialog whose
 * OnSelectedPortChanged event feeds SelectedItem. Callers can also set the selection from a port
 * id, by fetching that port's details, or from a name, by taking the first search hit. An optional
 * country id, given only by the third constructor, is passed to the dialog. Cleanup releases the
 * dialog view model.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class RequisitionPortLookupControlViewModel : BaseLookupViewModel<PortLookupWrapper>
    {
        private readonly string _vesselId;
        private string _countryId;
        private PortLookupViewModel _portLookupViewModel;
        /// <summary>
        /// Only this constructor lets the caller choose the base's first-result default selection;
        /// the others pass false. In all three, the initial port is written to the field directly
        /// rather than through SelectedItem.
        /// </summary>
        public RequisitionPortLookupControlViewModel(INavigationContext context, 
            PortLookupWrapper port, 
            string vesselId,
            Action<PortLookupWrapper> selectionAction, 
            bool enableFirstResultDefaultSelection)
            : base(context, selectionAction, enableFirstResultDefaultSelection)
        {
            AllowLookup = true;
            _selectedItem = port;
            _vesselId = vesselId;
        }
        public RequisitionPortLookupControlViewModel(INavigationContext context, 
            PortLookupWrapper port, 
            string vesselId,
            Action<PortLookupWrapper> selectionAction)
            : base(context, selectionAction, false)
        {
            AllowLookup = true;
            _selectedItem = port;
            _vesselId = vesselId;
        }

        public RequisitionPortLookupControlViewModel(INavigationContext context,
            PortLookupWrapper port,
            string vesselId,
            Action<PortLookupWrapper> selectionAction,
            string countryId)
            : base(context, selectionAction, false)
        {
            AllowLookup = true;
            _selectedItem = port;
            _vesselId = vesselId;
            _countryId = countryId;
        }

        public string CountryId
        {
            get { return _countryId; }
        }

        protected override async Task<ScrollResult<List<PortLookupWrapper>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            var searchPortRequest = new SearchPortRequest() { PortName = searchText ?? "", CountryId = _countryId ?? ""};
            try
            {
                // The service is called with the raw search text and the caller's paging request.
                // A cancelled call, a null response or a null Result all end in the empty result.
                var data = await VMService.DataService.VesselServiceAPI.SearchPortsPaged(searchText, request, token);
                if (data != null && data.Result != null)
                {
                    var vms = data.Result.Select(x => new PortLookupWrapper(x)).ToList();
                    return new ScrollResult<List<PortLookupWrapper>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }
            catch (OperationCanceledException) { }
            return ScrollResult<List<PortLookupWrapper>>.EmptyResult();
        }

        protected override void Lookup()
        {
            if (CanLookup())
            {
                // A fresh dialog view model is built on each lookup with the current text, vessel
                // id and country id. Only the latest one is kept, for Cleanup.
                _portLookupViewModel = new PortLookupViewModel(NavigationContext, CurrentTextSearch, _vesselId, _countryId, null , false);
                _portLookupViewModel.OnSelectedPortChanged += SelectedItemChanged;
                VMService.DialogService.ShowInContext("Common", "PortLookupDialog", _portLookupViewModel, NavigationContext);
            }
        }
        
        /// <summary>
        /// The busy counter is raised before the fetch and lowered in finally, so it is cleared
        /// whether the call completes, is cancelled or throws. A null port leaves the current
        /// selection unchanged. Exceptions other than cancellation still propagate after the
        /// finally block runs.
        /// </summary>
        public async Task UpdateSelectionFromId(string id)
        {
            AddIsBusy();
            try
            {
                var port = await VMService.DataService.VesselServiceCoreAPI.GetPortDetailById(id, GetCurrentCancellationToken());
                if (port != null)
                {
                    SelectedItem = new PortLookupWrapper(port);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Reuses GetItems with a default PagedRequest and selects the first match. No matches
        /// leave the selection unchanged, and a cancelled search is swallowed.
        /// </summary>
        public async Task UpdateSelectionFromName(string Name)
        {
            try
            {
                var search = await GetItems(new PagedRequest(), Name, GetCurrentCancellationToken());
                if (search != null && search.Result != null && search.Result.Any())
                {
                    SelectedItem = search.Result.FirstOrDefault(); 
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// A null port from the dialog is ignored, so clearing in the dialog does not clear this
        /// picker.
        /// </summary>
        private void SelectedItemChanged(PortLookupWrapper selectedPort)
        {
            if (selectedPort != null)
            {
                this.SelectedItem = selectedPort;
            }
        }

        /// <summary>
        /// The dialog view model is cleaned up and dropped before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_portLookupViewModel != null)
            {
                _portLookupViewModel.Cleanup();
                _portLookupViewModel = null;
            }
            base.Cleanup();
        }
    }
}
