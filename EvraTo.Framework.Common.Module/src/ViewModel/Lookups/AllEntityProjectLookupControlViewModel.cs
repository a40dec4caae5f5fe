/*
 * Implements an entity project lookup control that searches projects by description, with no
 * company filter. GetItems uses ProjectName in place of the typed text when it is set and forces a
 * page size of 5000. It stores the built request in ProjectLookupSearchRequest and queries the
 * sales order service. Lookup opens a dialog and passes it this control's ID as ParentId along
 * with the current text. Selections come back as SelectionMessage broadcasts on the default
 * Messenger, which the constructor registers for. Only messages whose ContextId equals ID set
 * SelectedItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.Model.SalesOrder;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class AllEntityProjectLookupControlViewModel : BaseLookupViewModel<EntityProjectLookupViewModel>
    {
        #region Fields
        public Action OnSelectedItemChange;
        private string _projectName;
        /// <summary>
        /// Holds the most recent request built by GetItems, exposed through
        /// ProjectLookupSearchRequest.
        /// </summary>
        private EntityProjectLookupSearchPreviewRequest _projectLookupSearchRequest;
        #endregion

        #region Properties

        public string ProjectName
        {
            get
            {
                return _projectName;
            }
            set
            {
                _projectName = value;
            }
        }

        public EntityProjectLookupSearchPreviewRequest ProjectLookupSearchRequest
        {
            get
            {
                return _projectLookupSearchRequest;
            }
            set
            {
                _projectLookupSearchRequest = value;
            }
        }
        #endregion

        #region Constructor

        public AllEntityProjectLookupControlViewModel(INavigationContext context, Action<EntityProjectLookupViewModel> selectionAction)
            : base(context, selectionAction, false)
        {
            AllowLookup = true;
            // Registration is per instance on the shared Messenger.Default; filtering by context
            // happens in SelectedItemChanged.
            Messenger.Default.Register<SelectionMessage<EntityProjectLookupViewModel>>(this, SelectedItemChanged);
        }

        #endregion Constructor

        #region Methods
        private void SelectedItemChanged(SelectionMessage<EntityProjectLookupViewModel> message)
        {
            // Messages carrying another ContextId are ignored; Lookup sends ID to the dialog as
            // ParentId, so this check ties replies to this control.
            if (message != null && message.ContextId == ID)
            {
                SelectedItem = message.SelectedItem;
            }
        }

        #endregion

        #region Override

        protected async override Task<ScrollResult<List<EntityProjectLookupViewModel>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            // A non-blank ProjectName overrides the typed text; for example, ProjectName "Alpha"
            // with typed text "Be" searches for "Alpha".
            if (!string.IsNullOrWhiteSpace(ProjectName ))
                searchText = ProjectName;;

            PagedResponse<List<EntityProjectLookupSearchResponse>> response = null;
            // The caller's PagedRequest is changed in place, so the 5000 sent in the search
            // request matches the PageRequest stored alongside it.
            request.PageSize = 5000;
            var req = new EntityProjectLookupSearchRequest()
            {
                IsQuickSearch = true,
                PageSize = request.PageSize,
                PageNumber = request.PageNumber,
                ProjectDescription = searchText
            };
            
            // The wrapper carries both the service-level request and the original paging request,
            // and it stays in the property after the call.
            ProjectLookupSearchRequest = new EntityProjectLookupSearchPreviewRequest
            {
                EntityProjectLookupSearchRequest = req,
                PageRequest = request
            };
            
            try
            {
                // The caller's token is passed through; a cancellation raises
                // OperationCanceledException, which is swallowed and leaves response null.
                response = await VMService.DataService.SalesOrderServiceCoreAPI.GetEntityProjectsByDescription(ProjectLookupSearchRequest, token);
            }
            catch (OperationCanceledException)
            {               
            }

            // An empty result list is handled like a missing response and yields the empty scroll
            // result.
            if (response != null && response.Result != null && response.Result.Any())
            {
                var result = response.Result.Select(x => new EntityProjectLookupViewModel(x, NavigationContext, false)).ToList();                
                // The paging totals are copied from the response, not computed from the mapped
                // list.
                return new ScrollResult<List<EntityProjectLookupViewModel>>(result, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
            }
            return ScrollResult<List<EntityProjectLookupViewModel>>.EmptyResult();
        }

        protected override void Lookup()
        {
            if (CanLookup())
            {
                var commonViewNavigationParameter = new CommonViewNavigationParameter();
                commonViewNavigationParameter.ParentId = ID;
                // The dialog receives the text currently typed in the control, not the ProjectName
                // property.
                commonViewNavigationParameter.ProjectName = CurrentTextSearch;
                VMService.ModuleNavigationService.SalesInvoicing.AllEntityProjectCodeLookupDialogView(NavigationContext, commonViewNavigationParameter);
            }
        }
        public override void Cleanup()
        {
            // Clears the public callback and the stored request before the base cleanup runs.
            OnSelectedItemChange = null;
            if(_projectLookupSearchRequest !=null)
            {
                _projectLookupSearchRequest = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
