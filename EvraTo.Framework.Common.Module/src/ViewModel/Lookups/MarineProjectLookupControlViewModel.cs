/*
 * Supplies a paged search of a vessel's projects for the base lookup control and can also open a
 * project lookup dialog. GetItems needs both a vessel id and non-blank search text, sends them
 * with the page size and page number, and wraps each match in a
 * ProjectLookupSearchResponseViewModel. Both constructors register with the default Messenger for
 * SelectionMessage. Lookup passes this control's ID to the dialog as ParentId, and a returned
 * message is accepted only when its ContextId matches that ID. Cleanup unregisters the handler so
 * this instance stops receiving selection messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.Common.Model.BaseContracts;
namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class MarineProjectLookupControlViewModel : BaseLookupViewModel<ProjectLookupSearchResponseViewModel>
    {
        private String _vesselId;
        /// <summary>
        /// The base is built with the context only; the second constructor also passes a selection
        /// action and false.
        /// </summary>
        public MarineProjectLookupControlViewModel(INavigationContext context, String vesselId) : base(context)
        {
            _vesselId = vesselId;
            AllowLookup = true;
            // Registration keeps this instance as a Messenger recipient until Cleanup unregisters
            // it.
            Messenger.Default.Register<SelectionMessage<ProjectLookupSearchResponseViewModel>>(this, SelectedItemChanged);
        }

        public MarineProjectLookupControlViewModel(INavigationContext context, Action<ProjectLookupSearchResponseViewModel> selectionAction, String vesselId) : base(context, selectionAction, false)
        {
            _vesselId = vesselId;
            AllowLookup = true;
            Messenger.Default.Register<SelectionMessage<ProjectLookupSearchResponseViewModel>>(this, SelectedItemChanged);
        }

        protected override async Task<ScrollResult<List<ProjectLookupSearchResponseViewModel>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            PagedResponse<List<ProjectLookupSearchResponse>> data = null;

            // With no vessel id or blank text, the service is not called; this method does not
            // raise the busy counter on any path.
            if (!String.IsNullOrWhiteSpace(searchText) && !String.IsNullOrWhiteSpace(_vesselId))
            {
                try
                {
                    // Paging is copied field by field from the PagedRequest into the project
                    // search request rather than wrapped in a CorePagedRequest.
                    var searchRequest = new ProjectLookupSearchRequest() {PageSize = request.PageSize, PageNumber = request.PageNumber, VesselId =  _vesselId, ProjectDescription = searchText};
                    data = await VMService.DataService.VesselServiceCoreAPI.GetProjectLookupSearch(searchRequest, token);
                }
                catch (OperationCanceledException)
                {

                }

                // An empty list is treated like a cancelled call and falls through to EmptyResult.
                if (data != null && data.Result != null && data.Result.Any())
                {
                    var result = data.Result.Select(x => new ProjectLookupSearchResponseViewModel(x, NavigationContext, false)).ToList();
                    return new ScrollResult<List<ProjectLookupSearchResponseViewModel>>(result, data.TotalPages, data.TotalRecords,
                        data.PageSize, data.PageNumber);
                }
            }
            
            return ScrollResult<List<ProjectLookupSearchResponseViewModel>>.EmptyResult();

        }

        protected override void Lookup()
        {
            if (CanLookup())
            {
                CommonViewNavigationParameter parameter = new CommonViewNavigationParameter();
                // ID lets SelectedItemChanged tell this control's reply apart from messages meant
                // for other project lookups open at the same time.
                parameter.ParentId = ID;
                parameter.VesselId = _vesselId;
                // The text already typed in the control is passed as ProjectName to the dialog.
                parameter.ProjectName = CurrentTextSearch;
                VMService.ModuleNavigationService.Common.NavigateMarineProjectLookupDialogView(NavigationContext, parameter);
            }
        }

        private void SelectedItemChanged(SelectionMessage<ProjectLookupSearchResponseViewModel> message)
        {
            // A message carrying another control's ContextId is ignored, so several project
            // lookups can share the one message type.
            if (message != null && message.ContextId == this.ID)
            {
                SelectedItem = message.SelectedItem;
            }
        }

        public override void Cleanup()
        {
            // Must match the registration in the constructors; until this runs, the Messenger
            // keeps delivering selection messages to this instance.
            Messenger.Default.Unregister<SelectionMessage<ProjectLookupSearchResponseViewModel>>(this, SelectedItemChanged);
            base.Cleanup();
        }

        public String VesselId
        {
            get { return _vesselId; }
            set
            {
                // Read by GetItems and Lookup when they run, so a change affects only later
                // searches and dialogs; the change notification lets bound views update.
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
    }
}
