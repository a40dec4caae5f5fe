/*
 * Implements an entity project lookup control that searches projects by description within a
 * single accounting company identified by CoyId. Either constructor or SetParameters sets the
 * company. GetItems returns the empty result while CoyId is blank. Otherwise it uses ProjectName
 * in place of the typed text when set, forces a page size of 500, stores the built request in
 * ProjectLookupSearchRequest, and queries the sales order service under a busy indicator. Lookup
 * opens a dialog with this control's ID, the company and the current text. Selections return as
 * SelectionMessage broadcasts on the default Messenger, and only those whose ContextId equals ID
 * set SelectedItem.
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
    public class EntityProjectLookupControlViewModel : BaseLookupViewModel<EntityProjectLookupViewModel>
    {
        #region Fields
        public Action OnSelectedItemChange;
        /// <summary>
        /// The company that scopes every search; while it is blank, GetItems makes no call and
        /// returns nothing.
        /// </summary>
        private string _coyId;
        private string _projectName;
        /// <summary>
        /// Holds the most recent request built by GetItems, exposed through
        /// ProjectLookupSearchRequest.
        /// </summary>
        private EntityProjectLookupSearchPreviewRequest _projectLookupSearchRequest;
        #endregion

        #region Properties

        public string CoyId
        {
            get
            {
                return _coyId;
            }
            set
            {
                _coyId = value;
            }
        }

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
        /// <summary>
        /// Passes no selection callback to the base, so a selection reaches this control only
        /// through the messenger registration below.
        /// </summary>
        public EntityProjectLookupControlViewModel(INavigationContext context, string coyId): base(context, null, false)
        {
            CoyId = coyId;
            AllowLookup = true;
            Messenger.Default.Register<SelectionMessage<EntityProjectLookupViewModel>>(this, SelectedItemChanged);
        }

        /// <summary>
        /// coyId is optional; when it is omitted, searches stay empty until CoyId or SetParameters
        /// supplies a company.
        /// </summary>
        public EntityProjectLookupControlViewModel(INavigationContext context, Action<EntityProjectLookupViewModel> selectionAction,string coyId = null)
            : base(context, selectionAction, false)
        {
            CoyId = coyId;
            AllowLookup = true;
            Messenger.Default.Register<SelectionMessage<EntityProjectLookupViewModel>>(this, SelectedItemChanged);
        }
        #endregion Constructor

        #region Methods
        /// <summary>
        /// Limits the lookup to the projects of another accounting company.
        /// </summary>
        public void SetParameters(string coyId)
        {
            // Only stores the id; results already shown are not re-fetched here, and the new
            // company applies from the next GetItems call.
            CoyId = coyId;
        }

        private void SelectedItemChanged(SelectionMessage<EntityProjectLookupViewModel> message)
        {
            // Messages with another ContextId are ignored; Lookup sends ID to the dialog as
            // ParentId.
            if (message != null && message.ContextId == ID)
            {
                SelectedItem = message.SelectedItem;
            }
        }

        #endregion

        #region Override

        protected async override Task<ScrollResult<List<EntityProjectLookupViewModel>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            // A non-blank ProjectName replaces the typed text; for example, ProjectName "Alpha"
            // with typed text "Be" searches for "Alpha".
            if (!string.IsNullOrWhiteSpace(ProjectName))
                searchText = ProjectName; ;

            // With CoyId null or whitespace, no request is built and the method returns
            // EmptyResult, whatever the text.
            if (!string.IsNullOrWhiteSpace(CoyId))
            {
                PagedResponse<List<EntityProjectLookupSearchResponse>> response = null;
                // The caller's PagedRequest is changed in place, so the 500 sent in the search
                // request matches the stored PageRequest.
                request.PageSize = 500;
                var req = new EntityProjectLookupSearchRequest()
                {
                    IsQuickSearch = true,
                    PageSize = request.PageSize,
                    PageNumber = request.PageNumber,
                    CoyId = CoyId,
                    ProjectDescription = searchText
                };

                // The wrapper pairs the service-level request with the original paging request and
                // stays in the property after the call.
                ProjectLookupSearchRequest = new EntityProjectLookupSearchPreviewRequest
                {
                    EntityProjectLookupSearchRequest = req,
                    PageRequest = request
                };

                // Raised before the call and lowered in finally, so the busy count stays balanced
                // on success, cancellation or exception.
                AddIsBusy();
                try
                {
                    // The token comes from CreateCurrentCancelationToken rather than the token
                    // parameter; a cancellation is swallowed and leaves response null.
                    response = await VMService.DataService.SalesOrderServiceCoreAPI.GetEntityProjectLookupSearch(ProjectLookupSearchRequest, CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // An empty list is handled like a missing response and falls through to the empty
                // result.
                if (response != null && response.Result != null && response.Result.Any())
                {
                    var result = response.Result.Select(x => new EntityProjectLookupViewModel(x, NavigationContext, false)).ToList();
                    return new ScrollResult<List<EntityProjectLookupViewModel>>(result, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
                }
            }
            return ScrollResult<List<EntityProjectLookupViewModel>>.EmptyResult();
        }

        protected override void Lookup()
        {
            if (CanLookup())
            {
                var commonViewNavigationParameter = new CommonViewNavigationParameter();
                commonViewNavigationParameter.ParentId = ID;
                // The dialog receives the company and the text currently typed in the control,
                // even when the company is blank.
                commonViewNavigationParameter.AccountingCompanyId = _coyId;
                commonViewNavigationParameter.ProjectName = CurrentTextSearch;
                VMService.ModuleNavigationService.SalesInvoicing.EntityProjectCodeLookupDialogView(NavigationContext, commonViewNavigationParameter);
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
