/*
 * Backs a crew-expense vessel lookup control that searches with the typed text and can also open a
 * full vessel search dialog. GetItems sends the same text as both company id and vessel name
 * through a shared preview view model, with its company-id check set by the constructor flag, and
 * wraps the matches as one page. A selection can also be set by vessel id, through a direct
 * service call, or by name, by reusing GetItems and taking the first match. Cleanup clears and
 * releases the preview view model, after which GetItems returns empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class CrewExpenseAllVesselLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<VesselDetailsForLookupViewModel>>
    {
        /// <summary>
        /// Reused by every search as both filter holder and fetcher; each call overwrites the
        /// filters set by the previous one.
        /// </summary>
        VesselDetailsLookupPreviewViewModel _vesselDetails;

        /// <summary>
        /// Copied from the constructor's fetchOnLoad argument and passed both to each search and to
        /// the dialog opened by Lookup.
        /// </summary>
        private bool _checkCoyId;
        
        public CrewExpenseAllVesselLookupControlViewModel(INavigationContext context, Action<BaseScrollItem<VesselDetailsForLookupViewModel>> selectedVesselChanged, bool fetchOnLoad) : base(context, selectedVesselChanged, false)
        {
            this.AllowLookup = true;
            this._vesselDetails = new VesselDetailsLookupPreviewViewModel(context);
            this._checkCoyId = fetchOnLoad;

        }

        protected override async Task<ScrollResult<List<BaseScrollItem<VesselDetailsForLookupViewModel>>>> GetItems(PagedRequest request, string searchText,
            System.Threading.CancellationToken token)
        {
            // Blank text returns nothing without a service call, as does a call after Cleanup has
            // released the preview view model.
            if (string.IsNullOrWhiteSpace(searchText) || this._vesselDetails == null)
            {
                return ScrollResult<List<BaseScrollItem<VesselDetailsForLookupViewModel>>>.EmptyResult();
            }
            try
            {
                this.AddIsBusy();
                // One text fills both filters, so it is offered to the search as a company id and
                // as a vessel name at once.
                _vesselDetails.VesselCoyId = _vesselDetails.VesselName = searchText;
                _vesselDetails.CheckCoyId = this._checkCoyId;
                List<VesselDetailsForLookup> result = null;
                // Any failure in the fetch is swallowed and leaves result null, and the finally
                // block releases the busy count either way.
                try
                {
                   result = await _vesselDetails.GetItems();
                }

                catch (Exception)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                // A null or empty result falls through to the empty result below; otherwise all
                // matches form one page, so 4 vessels give TotalPages 1 and TotalRecords 4.
                if (result != null && result.Any())
                {
                    PagedResponse<List<BaseScrollItem<VesselDetailsForLookupViewModel>>> data = new PagedResponse<List<BaseScrollItem<VesselDetailsForLookupViewModel>>>()
                    {
                        Result = result.Select(x => new BaseScrollItem<VesselDetailsForLookupViewModel>(new VesselDetailsForLookupViewModel(x, this.NavigationContext, false))).ToList(), TotalPages = 1, TotalRecords = result.Count, PageSize = 1
                    };
                    return new ScrollResult<List<BaseScrollItem<VesselDetailsForLookupViewModel>>>(data.Result, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }

            }
            catch (OperationCanceledException)
            {
                this.RemoveIsBusy();
            }
            return ScrollResult<List<BaseScrollItem<VesselDetailsForLookupViewModel>>>.EmptyResult();
        }

        protected override void Lookup()
        {
            if (this.CanLookup())
            {
                // The dialog receives the same company-id flag and reports the user's choice back
                // through SelectedItemChanged.
                this.VMService.ModuleNavigationService.Common.NavigateCrewExpenseAllVesselLookup(this.NavigationContext, this._checkCoyId, SelectedItemChanged);
            }
        }

        public async Task UpdateSelectionFromId(string id)
        {
            VesselDetails vessel = null;
            this.AddIsBusy();
            try
            {
                // A default token is passed, so this load cannot be cancelled from here.
                vessel = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselLightById(id, default(System.Threading.CancellationToken));
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
            // If no vessel came back or the call was cancelled, the current selection is left as
            // it was.
            if (vessel != null)
            {
                this.SelectedItem = new BaseScrollItem<VesselDetailsForLookupViewModel>()
                {
                    Entity = new VesselDetailsForLookupViewModel(new VesselDetailsForLookup()
                    {
                        AccountingCompanyId = vessel.AccountingCompanyId, VesselId = vessel.VesselId, VesselName = vessel.VesselName
                    }, this.NavigationContext)
                };
            }
        }

        public async Task UpdateSelectionFromName(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                // Reuses the typed-text search, so the name is also tried as a company id; if
                // there are several matches, the first becomes the selection.
                var search = await this.GetItems(new PagedRequest(), name, this.GetCurrentCancellationToken());
                if (search != null && search.Result.Any())
                {
                    this.SelectedItem = search.Result.FirstOrDefault();
                }
            }
        }

        private void SelectedItemChanged(object selectedVessel)
        {
            // The callback is typed as object, so anything other than a vessel view model is
            // ignored.
            if (selectedVessel is VesselDetailsForLookupViewModel vesselDetails)
            {
                this.SelectedItem = new BaseScrollItem<VesselDetailsForLookupViewModel>(vesselDetails, this.NavigationContext);
            }
        }

        public override void Cleanup()
        {
            if (this._vesselDetails != null)
            {
                this._vesselDetails.Clear();
                this._vesselDetails = null;
            }
            base.Cleanup();
        }
    }
}
