/*
 * Keeps a scrollable, paged list of expense category mapping detail view models and lets the user
 * add or edit entries through a dialog. The base class pulls rows through GetItems, which makes
 * one paged service call and wraps each record in a view model. Both the add and the edit command
 * open the same dialog, and both pass OnMappingDetailsSaved as its callback. When the dialog
 * reports a saved id, that callback fetches just that record and either swaps it into the list or
 * appends it. Each service call is wrapped in AddIsBusy and RemoveIsBusy, so the busy count stays
 * balanced.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model.BaseContracts;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.CrewExpenses;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModelBase.CrewMaintenance.CrewExpenseManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Global.Messages;
using EvraTo.Framework.Resource.Global.Strings;
using EvraTo.Framework.Resource.Global.Statics;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpensesModule.Data
{
    public class ExpenseCategoryMappingDetailsCollection : BaseScrollCollection<ExpenseCategoryMappingDetailsViewModel>
    {
        #region Commands

        private RelayCommand _addMappingDetailsCommand;
        public RelayCommand AddMappingDetailsCommand
        {
            get
            {
                // Built on first access and reused after that, until Cleanup clears the field.
                return _addMappingDetailsCommand ?? (_addMappingDetailsCommand = new RelayCommand(AddMappingDetails));
            }
        }

        private RelayCommand _editMappingDetailsCommand;
        public RelayCommand EditMappingDetailsCommand
        {
            get
            {
                // The command is enabled only while CanEditMappingDetails holds, and
                // OnSelectedItemChanged makes it check again.
                return _editMappingDetailsCommand ?? (_editMappingDetailsCommand = new RelayCommand(EditMappingDetails, CanEditMappingDetails));
            }
        }

        #endregion

        public ExpenseCategoryMappingDetailsCollection(INavigationContext context)
            : base(context, false)
        {
            AutoPage = true;
        }

        #region Add Edit 

        private void AddMappingDetails()
        {
            // No entity is passed here, while EditMappingDetails passes the selected one, so
            // OnMappingDetailsSaved gets the resulting id in both cases.
            VMService.ModuleNavigationService.CrewMaintenance.NavigateAddEditExpenseCategoryMappingDetailsDailogView(NavigationContext, null, OnMappingDetailsSaved);
        }

        private void OnMappingDetailsSaved(int eacId)
        {
            // An id of 0 is taken to mean nothing was saved, so nothing is refreshed. The returned
            // task is kept in a local and never awaited, so the callback returns at once while the
            // refresh goes on.
            if (eacId != 0)
            {
                //SingleRefresh
                var refreshTask = SingleRefreshExpenseCategoryMappingDetails(eacId);
            }
        }

        private async Task SingleRefreshExpenseCategoryMappingDetails(int eacId)
        {
            // This token is passed into every page request made by the helper below.
            var token = GetCurrentCancellationToken();

            var searchRequest = new ExpenseCategoryMappingSearchRequest
            {
                EacId = eacId
            };
            List<ExpenseCategoryMappingDetails> data = null;
            AddIsBusy();
            try
            {
                // The helper collects the records from every page that matches this EacId, but
                // only the first record is used further down.
                data = await SharedFunctions.GetTotalItemsFromPagedAPIAsync(searchRequest, req => VMService.DataService.CrewExpensesService.GetExpenseCategoryActivityMappingDetailsPaged(req, token));
            } 
            catch (OperationCanceledException) 
            {
                //Do nothing
            }
            finally
            {
                // RemoveIsBusy runs in finally, so it pairs with AddIsBusy even when the call is
                // cancelled. In that case data stays null and the list is left as it was.
                RemoveIsBusy();
            }

            if (data != null && data.Any())
            {
                var itemToRefresh = new ExpenseCategoryMappingDetailsViewModel(data.First(), NavigationContext, false);
                var index = -1;
                // Rows are matched by EacId. For example, if id 42 sits at position 3, the old
                // view model is cleaned up and the new one goes into slot 3. If no row has that
                // id, the new one is added at the end.
                var existingItem = this.FirstOrDefault(x => x.EacId == itemToRefresh.EacId);
                if (existingItem != null)
                {
                    index = IndexOf(existingItem);
                }

                if (index >= 0)
                {
                    //Remove old item and add updated item
                    existingItem.Cleanup();
                    this[index] = itemToRefresh;
                }
                else
                {
                    //Add item if it is not in the listing
                    Add(itemToRefresh);
                }
            }
        }

        private bool CanEditMappingDetails()
        {
            return SelectedItem != null && SelectedItem.Entity != null;
        }
        private void EditMappingDetails()
        {
            // The same check as CanEditMappingDetails is made again, so running the command
            // directly cannot pass a null entity.
            if (SelectedItem != null && SelectedItem.Entity != null)
            {
                VMService.ModuleNavigationService.CrewMaintenance.NavigateAddEditExpenseCategoryMappingDetailsDailogView(NavigationContext, SelectedItem.Entity, OnMappingDetailsSaved);
            }
        }

        #endregion

        #region Overrides
        protected override async Task<ScrollResult<List<ExpenseCategoryMappingDetailsViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<ExpenseCategoryMappingDetails>> result = null;
            AddIsBusy();
            try
            {
                // The method builds its own request with a PageSize of 1200 and uses
                // GetCurrentCancellationToken.
                result = await VMService.DataService.CrewExpensesService.GetExpenseCategoryActivityMappingDetailsPaged(new ExpenseCategoryMappingSearchRequest { PageSize = 1200 }, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                //Do nothing
            }
            finally
            {
                RemoveIsBusy();
            }
            // A null response, a cancelled call or an empty page all end in EmptyResult.
            if (result != null && result.Result != null && result.Result.Any())
            {
                var data = result.Result.Select(x => new ExpenseCategoryMappingDetailsViewModel(x, NavigationContext)).ToList();
                // The paging figures come straight from the service response.
                return new ScrollResult<List<ExpenseCategoryMappingDetailsViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<ExpenseCategoryMappingDetailsViewModel>>.EmptyResult();
        }
        protected override void OnSelectedItemChanged()
        {
            if (SelectedItem != null)
            {
                // The null-conditional covers the case where the edit command has not been created
                // yet.
                _editMappingDetailsCommand?.RaiseCanExecuteChanged();
            }
            base.OnSelectedItemChanged();
        }
        
        public override void Cleanup()
        {
            // Clearing the fields means any later access builds new commands.
            _addMappingDetailsCommand = null;
            _editMappingDetailsCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
