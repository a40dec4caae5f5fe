/*
 * Supplies one vessel's location audit-log entries to a paged, scrolling list. The base collection
 * asks for each page through GetItems. This class wraps the page request with the vessel id,
 * fetches the page from the vessel core API, and maps each record into a
 * PPMAuditLogDetailViewModel that shares the collection's navigation context. The parameterless
 * constructor adds sample rows only in design mode, so the designer has content without calling a
 * service.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Common;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ManageLocations
{
    public class LocationAuditLogDetailScrollCollection : BaseScrollCollection<PPMAuditLogDetailViewModel>
    {
        /// <summary>
        /// Vessel filter for every page request. When it is null, empty or whitespace, GetItems
        /// makes no service call and returns an empty result.
        /// </summary>
        string _vesselId;

        public LocationAuditLogDetailScrollCollection(INavigationContext navigationContext, string vesselId) : base(navigationContext, false)
        {
            _vesselId = vesselId;
        }
        /// <summary>
        /// Design-time constructor. Outside design mode it builds an empty collection on a design
        /// context, and GetItems then returns empty pages because no vessel id is set.
        /// </summary>
        public LocationAuditLogDetailScrollCollection() : base(Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            if (IsInDesignMode)
            {
                var context = Common.Services.Default.NavigationContext.DesignContext();
                base.AddRange(new List<PPMAuditLogDetailViewModel>
                {
                    new PPMAuditLogDetailViewModel(new PPMAuditLogDetail{ LogDateLocal = DateTime.Now, Event = "Location Mapped", FieldDescription = "Electrical Store location mapped", NewValue = "Bosun Store", UserName = "John" }, context),
                    new PPMAuditLogDetailViewModel(new PPMAuditLogDetail{ LogDateLocal = DateTime.Now, Event = "Location Remapped", FieldDescription = "Electrical Store location remapped", NewValue = "Forward Store", OldValue = "Bosun Store", UserName = "Alex Carter" }, context),
                    new PPMAuditLogDetailViewModel(new PPMAuditLogDetail{ LogDateLocal = DateTime.Now, Event = "Location Updated", FieldDescription = "Location renamed", NewValue = "Deck Stores Locker", OldValue = "Electrical Store", UserName = "John" }, context),
                    new PPMAuditLogDetailViewModel(new PPMAuditLogDetail{ LogDateLocal = DateTime.Now, Event = "New location added", FieldDescription = "New location added to Forward Store", NewValue = "Cargo Deck", UserName = "John" }, context)
                });
            }
        }

        /// <summary>
        /// Wraps the base page request in a CorePagedRequest that carries the vessel id, then
        /// awaits the API. A cancellation is swallowed, which leaves result null. Any other
        /// exception still propagates after the finally block.
        /// </summary>
        protected override async Task<ScrollResult<List<PPMAuditLogDetailViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<PPMAuditLogDetail>> result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    CorePagedRequest<string> corePagedRequest = new CorePagedRequest<string>(request, _vesselId);
                    result = await VMService.DataService.VesselServiceCoreAPI.GetLocationAuditLog(corePagedRequest, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs whether the call completes, is canceled or throws, so the busy state is
                // released on every path.
                RemoveIsBusy();
            }

            // A blank vessel id, a canceled call or a response with a null Result all end in
            // EmptyResult. Otherwise the total pages, total records, page size and page number
            // come straight from the response, so the base sees the server's paging.
            if (result != null && result.Result != null)
            {
                var data = result.Result.Select(x => new PPMAuditLogDetailViewModel(x, NavigationContext)).ToList();
                return new ScrollResult<List<PPMAuditLogDetailViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<PPMAuditLogDetailViewModel>>.EmptyResult();
        }
    }
}
