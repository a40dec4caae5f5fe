/*
 * Backs a payroll client lookup control. The constructor fixes a filter for active clients plus
 * the caller's timesheet and vessel flags, and each page request writes the typed text into that
 * shared filter before it asks the gross payroll service for a page. Results are wrapped as scroll
 * items for the base lookup's paging. When the base class reports a new selection, the stored
 * action gets the item before the base handling runs. Cleanup sets SearchFilter to null, so
 * GetItems must not run after Cleanup because it writes SearchFilter.SearchText.
 */
using GalaSoft.MvvmLight.CommandWpf;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class PayrollClientLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<ClientSetUpResponseViewModel>>
    {
        /// <summary>
        /// Kept here as well as in the base so OnSelectedItemChanged can call it, and so Cleanup or
        /// the SelectionAction setter can clear or replace it.
        /// </summary>
        private Action<BaseScrollItem<ClientSetUpResponseViewModel>> _selectionAction;

        /// <summary>
        /// IsActive is always true; only the timesheet and vessel flags change from caller to
        /// caller. The same action goes to the base constructor and to the local field.
        /// </summary>
        public PayrollClientLookupControlViewModel(INavigationContext context, Action<BaseScrollItem<ClientSetUpResponseViewModel>> SelectionAction,bool isTimesheetApplicable,bool includeVessel)
            : base(context, SelectionAction)
        {
            AllowLookup = true;
            SearchFilter = new ClientSetUpListFilter()
            {
                IsActive = true,
                IsTimesheetApplicable = isTimesheetApplicable,
                IncludeVessel = includeVessel
            };
            _selectionAction = SelectionAction;
        }

        private void SelectedItemChanged(SelectionMessage<BaseScrollItem<ClientSetUpResponseViewModel>> message)
        {
            if (message != null)
            {
                SelectedItem = message.SelectedItem;
            }
        }

        /// <summary>
        /// Fetches one page. The filter is changed in place, so the text sent stays in SearchFilter
        /// afterwards. A cancelled call leaves response null and falls through to the empty result;
        /// any other exception propagates once the finally block has cleared busy.
        /// </summary>
        protected override async Task<ScrollResult<List<BaseScrollItem<ClientSetUpResponseViewModel>>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {

            SearchFilter.SearchText = searchText;
            PagedResponse<List<ClientSetUpResponse>> response = null;
            // Paired with RemoveIsBusy in the finally block, so the busy count is balanced on
            // success, cancellation and failure.
            AddIsBusy();
            try
            {
                response = await VMService.DataService.GrossPayrollServiceCoreAPI.GetClientSetUpListPaged(new CorePagedRequest<ClientSetUpListFilter>(request, SearchFilter), token);

            }
            catch (OperationCanceledException)
            {
                //Do not load as cancelled.

            }
            finally
            {
                RemoveIsBusy();
            }

            // A null response, a null Result or zero rows all give EmptyResult. Paging totals are
            // copied only when at least one row came back, so a page past the end with 40 total
            // records still returns empty.
            if (response != null && response.Result != null && response.Result.Any())
            {
                var baseScrollItemList = response.Result.Select(x => new BaseScrollItem<ClientSetUpResponseViewModel>(new ClientSetUpResponseViewModel(x,NavigationContext))).ToList();

                return new ScrollResult<List<BaseScrollItem<ClientSetUpResponseViewModel>>>(baseScrollItemList, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);

            }


            return ScrollResult<List<BaseScrollItem<ClientSetUpResponseViewModel>>>.EmptyResult();

        }
        /// <summary>
        /// A null action is skipped. The stored action runs before the base handler.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if(_selectionAction != null)
            {
                _selectionAction(SelectedItem);
            }
            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// Clears the filter and the callback before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            SearchFilter = null;
            _selectionAction = null;
            base.Cleanup();
        }

        /// <summary>
        /// Changing the action here decides what OnSelectedItemChanged calls next, and the change
        /// is announced to bindings.
        /// </summary>
        public Action<BaseScrollItem<ClientSetUpResponseViewModel>> SelectionAction
        {
            get { return _selectionAction; }
            set
            {
                _selectionAction = value;
                RaisePropertyChanged(() => SelectionAction);
            }
        }

        private ClientSetUpListFilter _searchFilter;

        public ClientSetUpListFilter SearchFilter
        {
            get { return _searchFilter; }
            set
            {
                _searchFilter = value;
                RaisePropertyChanged(() => SearchFilter);
            }
        }

    }
}
