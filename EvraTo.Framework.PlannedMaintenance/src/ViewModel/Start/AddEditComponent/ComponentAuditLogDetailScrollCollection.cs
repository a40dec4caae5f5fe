/*
 * Serves one component's audit log as a paged, scrollable list. Paging is driven by GetItems,
 * which the base collection calls with a paged request and a cancellation token. When a component
 * id is set, it asks the VesselPMS data service for that page and wraps each returned record in a
 * view model. It returns those view models with the response's paging totals. Cancellation, a
 * blank id or a response without records all give an empty result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent
{
    public class ComponentAuditLogDetailScrollCollection : BaseScrollCollection<Common.Module.ViewModelBase.PPMAuditLogDetailViewModel>
    {
        /// <summary>
        /// Set only by the runtime constructor; when it is null or whitespace, GetItems makes no
        /// service call and returns an empty result.
        /// </summary>
        string _componentId;

        /// <summary>
        /// The id is only stored here; nothing is loaded until the base collection asks for a page.
        /// </summary>
        public ComponentAuditLogDetailScrollCollection(INavigationContext navigationContext, string componentId) : base(navigationContext, false)
        {
            this._componentId = componentId;
        }

        /// <summary>
        /// Design-time constructor, built on a design navigation context so a designer can create
        /// it without arguments.
        /// </summary>
        public ComponentAuditLogDetailScrollCollection() : base(Common.Services.Default.NavigationContext.DesignContext(), false)
        {
            if (IsInDesignMode)
            {
                var context = Common.Services.Default.NavigationContext.DesignContext();
                // Sample rows are added only in design mode, so at run time this instance starts
                // empty.
                this.AddRange(new List<Common.Module.ViewModelBase.PPMAuditLogDetailViewModel> {
                    new Common.Module.ViewModelBase.PPMAuditLogDetailViewModel(new PPMAuditLogDetail()
                    {
                        LogDateLocal= DateTime.Now, Event="Component Created", FieldDescription="Component Name", NewValue="Test Component", UserName="Sam Tester",
                    },context),
                    new Common.Module.ViewModelBase.PPMAuditLogDetailViewModel(new PPMAuditLogDetail()
                    {
                        LogDateLocal=DateTime.Now, Event="Component Updated", FieldDescription="Component Maker", NewValue="Maker 2", OldValue="Maker 1", UserName="Sam Tester"
                    }, context),
                    new Common.Module.ViewModelBase.PPMAuditLogDetailViewModel(new PPMAuditLogDetail()
                    {
                        LogDateLocal=DateTime.Now, Event="Schedule Task Created", FieldDescription="Job Mapped", NewValue="Test RWD job", UserName="Sam Tester"
                    }, context),
                    new Common.Module.ViewModelBase.PPMAuditLogDetailViewModel(new PPMAuditLogDetail()
                    {
                        LogDateLocal=DateTime.Now, Event="Schedule Task Updated", FieldDescription="Responsible Rank - 'Test RWD job'", NewValue="A/B", OldValue="Engine Administrator", UserName="Sam Tester"
                    }, context)
                });
            }
        }

        protected override async Task<ScrollResult<List<EvraTo.Framework.Common.Module.ViewModelBase.PPMAuditLogDetailViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Stays null when the id is blank or the request is cancelled, which sends control to
            // the empty result below.
            DataServices.Shared.PagedResponse<System.Collections.Generic.List<EvraTo.Contracts.Custom.Common.PPMAuditLogDetail>> result = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    result = await VMService.DataService.VesselPMSService.GetComponentAuditLogDetail(new EvraTo.Framework.Common.Model.Common.CorePagedRequest<Framework.Common.Model.VesselPMS.GetComponentAuditLogDetailRequest>(request, new Framework.Common.Model.VesselPMS.GetComponentAuditLogDetailRequest()
                    {
                        ComponentId = _componentId,
                    }), token).ConfigureAwait(true);
                }
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                // Runs on success, cancellation or any other exception, so the busy indicator is
                // cleared on every path; exceptions other than cancellation still propagate after
                // it.
                RemoveIsBusy();
            }

            // A response whose Result is null counts as no data, just like no response.
            if (result != null && result.Result != null)
            {
                var data = result.Result.Select(x => new Common.Module.ViewModelBase.PPMAuditLogDetailViewModel(x, NavigationContext)).ToList();
                // Paging figures are copied unchanged from the service response.
                return new ScrollResult<List<Common.Module.ViewModelBase.PPMAuditLogDetailViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }
            return ScrollResult<List<Common.Module.ViewModelBase.PPMAuditLogDetailViewModel>>.EmptyResult();
        }
    }
}
