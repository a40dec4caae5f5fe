/*
 * Backs a port picker. GetItems turns the typed text and the optional country and location-type
 * filters into a paged port search, and wraps each port it gets back for the scrolling list.
 * Lookup opens a full dialog that starts from the same text and filters, and a port picked there
 * comes back through SelectedItemChanged. UpdateSelectionFromId and UpdateSelectionFromName set
 * SelectedItem directly; the name variant reuses GetItems and takes its first match. Cleanup
 * releases the dialog view model kept from the last Lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    /// <summary>
    /// Lookup for PortLookupViewModel
    /// </summary>
    public class PortLookupControlViewModel : BaseLookupViewModel<PortLookupWrapper>
    {
        /// <summary>
        /// Only passed on to the dialog in Lookup; GetItems does not use it as a search filter.
        /// </summary>
        private readonly string _vesselId;
        private string _countryId;
        /// <summary>
        /// Kept so Cleanup can release the dialog; each Lookup call replaces it with a new
        /// instance.
        /// </summary>
        private PortLookupViewModel _portLookupViewModel;
        /// <summary>
        /// In Lookup, a value that is not blank also sets the dialog's last argument to true.
        /// </summary>
        private string _plaIdLocationType;

        public string CountryId
        {
            get { return _countryId; }
            set { Set(() => CountryId, ref _countryId, value); }
        }

        public string PlaIdLocationType
        {
            get { return _plaIdLocationType; }
            set { Set(() => PlaIdLocationType, ref _plaIdLocationType, value); }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context"></param>
        /// <param name="port"></param>
        /// <param name="selectionAction"></param>
        /// <param name="enableFirstResultDefaultSelection"></param>
        public PortLookupControlViewModel(
              INavigationContext context
            , PortLookupWrapper port
            , string vesselId
            , Action<PortLookupWrapper> selectionAction
            , bool enableFirstResultDefaultSelection
        ) : base(context, selectionAction, enableFirstResultDefaultSelection)
        {
            AllowLookup = true;
            _selectedItem = port;
            _vesselId = vesselId;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context"></param>
        /// <param name="port"></param>
        /// <param name="onSelectedItemChanged"></param>
        public PortLookupControlViewModel(
              INavigationContext context
            , PortLookupWrapper port = null
            , string vesselId = null
            , Action<PortLookupWrapper> onSelectedItemChanged = null
        ) : base(context, onSelectedItemChanged, false)
        {
            AllowLookup = true;
            _selectedItem = port;
            _vesselId = vesselId;
        }


        public PortLookupControlViewModel(
              INavigationContext context
            , PortLookupWrapper port
            , string vesselId
            , Action<PortLookupWrapper> selectionAction
            , string countryId
        ) : base(context, selectionAction, false)
        {
            AllowLookup = true;
            _selectedItem = port;
            _vesselId = vesselId;
            // Only this constructor presets the country filter; the other two leave it null until
            // CountryId is set.
            _countryId = countryId;
        }

        /// <summary>
        /// Method to retrieve the text lookup results
        /// Only Used in Asynchronous Combobox
        /// </summary>
        protected override async Task<ScrollResult<List<PortLookupWrapper>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            // Null text and filters are sent as empty strings and never as null.
            var searchPortRequest = new SearchPortRequest
            {
                PortName = searchText ?? "",
                CountryId = _countryId ?? "",
                PlaIdLocationType = _plaIdLocationType ?? ""
            };
            try
            {
                var data = await VMService.DataService.VesselServiceCoreAPI.SearchPortsPaged(
                    new CorePagedRequest<SearchPortRequest>(request, searchPortRequest), 
                    token
                );

                // A null response, a null Result or an empty list all fall through to the empty
                // result below.
                if ((data != null && data.Result != null) && data.Result.Any())
                {
                    var vms = data.Result.Select(x => new PortLookupWrapper(x)).ToList();
                    return new ScrollResult<List<PortLookupWrapper>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }
            catch (OperationCanceledException) { }

            // Reached on cancellation as well as when nothing is found; any other exception from
            // the service passes to the caller.
            return ScrollResult<List<PortLookupWrapper>>.EmptyResult();

        }

        /// <summary>
        /// Method is used to open up a lookup dialog
        /// </summary>
        protected override void Lookup()
        {
            if (CanLookup())
            {
                // Passes the current typed text so the dialog opens on the same search, along with
                // the stored vessel, country and location-type values.
                _portLookupViewModel = new PortLookupViewModel(NavigationContext, CurrentTextSearch, _vesselId, _countryId, _plaIdLocationType, !string.IsNullOrWhiteSpace(_plaIdLocationType));
                // SelectedItemChanged ignores null, so if the dialog reports no port, the existing
                // selection stays as it is.
                _portLookupViewModel.OnSelectedPortChanged += SelectedItemChanged;
                VMService.DialogService.ShowInContext("Common", "PortLookupDialog", _portLookupViewModel, NavigationContext);
            }
        }

        /// <summary>
        /// Method is used to update selection from id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task UpdateSelectionFromId(string id)
        {
            // Paired with RemoveIsBusy in the finally block, so the busy count is released even
            // when the call throws.
            AddIsBusy();
            try
            {
                // If the port is null or the call is cancelled, the previous selection is left
                // unchanged.
                var port = await VMService.DataService.VesselServiceCoreAPI.GetPortDetailById(id, GetCurrentCancellationToken());
                if (port != null)
                    SelectedItem = new PortLookupWrapper(port);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Method is used to update selection from name
        /// </summary>
        /// <param name="Name"></param>
        /// <returns></returns>
        public async Task UpdateSelectionFromName(string Name)
        {
            AddIsBusy();
            try
            {
                // Uses a default PagedRequest, so only the first page is searched, and the current
                // country and location-type filters still apply. For example, if three ports match
                // the name, whichever one the service lists first becomes the selection.
                var search = await GetItems(new PagedRequest(), Name, GetCurrentCancellationToken());
                if (search != null && search.Result != null && search.Result.Any())
                {
                    SelectedItem = search.Result.FirstOrDefault();
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Method to bind selected item 
        /// </summary>
        /// <param name="selectedPort"></param>
        private void SelectedItemChanged(PortLookupWrapper selectedPort)
        {
            // Guards against a null from the dialog so it does not clear a selection that already
            // exists.
            if (selectedPort != null)
            {
                SelectedItem = selectedPort;
            }
        }

        public override void Cleanup()
        {
            // Releases the dialog view model before the base cleanup and clears the reference, so
            // a second Cleanup call skips this step.
            if (_portLookupViewModel != null)
            {
                _portLookupViewModel.Cleanup();
                _portLookupViewModel = null;
            }
            base.Cleanup();
        }
    }
}
