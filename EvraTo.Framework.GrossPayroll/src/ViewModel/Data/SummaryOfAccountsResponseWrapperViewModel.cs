/*
 * Loads the post-to-account summary rows for one pay id and wraps each in an editable
 * AccountsResponseCollectionViewModel. RefreshItems fetches the rows through the gross payroll
 * service and shows the busy state while it waits. It then appends the wrapped rows and hooks
 * every row's property changes to a callback given at construction, so the owner can re-check its
 * commands. Validation is left to each row's own Validate. Cleanup drops the callback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using CommonServiceLocator;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    public class SummaryOfAccountsResponseWrapperViewModel : BaseEditableCollection<AccountsResponseCollectionViewModel>
    {
        #region Private Fields

        /// <summary>
        /// Owner callback, run on every property change of any row. It is null after Cleanup.
        /// </summary>
        private System.Action _raiseCommandChanges;
        private string _payId;
        private string _chartHeaderId;
        private string _cliCurrId;
        #endregion

        #region Constructor

        /// <summary>
        /// payId selects which rows are fetched. chartHeaderId and cliCurrId are only handed on to
        /// each row view model.
        /// </summary>
        public SummaryOfAccountsResponseWrapperViewModel(INavigationContext context, string payId, string chartHeaderId, string cliCurrId, System.Action onSelectionChanged)
            : base(context)
        {
            this._cliCurrId = cliCurrId;
            this._payId = payId;
            _chartHeaderId = chartHeaderId;
            this._raiseCommandChanges = onSelectionChanged;

           
        }

        /// <summary>
        /// Design-time constructor. Its fields stay null, so RefreshItems fetches nothing because
        /// the pay id is empty.
        /// </summary>
        public SummaryOfAccountsResponseWrapperViewModel(): base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode == true)
            {

            }
        }
        #endregion

        #region Protected Methods

        protected override bool ValidateItem(AccountsResponseCollectionViewModel item, IDictionary<string, object> oldValues)
        {
           // A row passes exactly when its own Validate returns true.
           return item.Validate();
        }

        #endregion

        #region Public Methods

        public async override Task RefreshItems(CancellationToken token)
        {
            // Without a pay id nothing is fetched, and the collection is left as it is.
            if (!string.IsNullOrEmpty(_payId))
            {
                List<SummaryOfAccountsResponse> items = null;
                AddIsBusy();
                try
                {
                    // On cancellation items stays null, so nothing is added. The finally block
                    // clears the busy state on success, on cancellation and before any other
                    // exception propagates.
                    items = await VMService.DataService.GrossPayrollServiceCoreAPI.GetDetailsForPostToAccount(_payId, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // A null or empty result adds no rows and attaches no handlers.
                if (items != null && items.Any())
                {
                    AddRange(new List<AccountsResponseCollectionViewModel>(items.Select(x => new AccountsResponseCollectionViewModel(x, NavigationContext, _chartHeaderId,_cliCurrId))));
                    if (Items != null &&  Items.Any())
                    {
                        // Attaches the handler to every item now in Items, not only to the rows
                        // just added.
                        Items.ToList().ForEach(x => x.PropertyChanged += item_PropertyChanged);
                    }


                   
                }
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Any property change on any row triggers the callback, whichever property it was.
        /// </summary>
        private void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_raiseCommandChanges != null)
            {
                _raiseCommandChanges();
            }
        }
        #endregion
        #region Cleanup

        /// <summary>
        /// Clearing the callback stops row changes from reaching the owner, even though the
        /// handlers stay attached to the rows.
        /// </summary>
        public override void Cleanup()
        {
            if (_raiseCommandChanges != null)
            {
                _raiseCommandChanges = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
