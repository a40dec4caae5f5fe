/*
 * Loads one accounting company into a one-tab prepayment dialog. Initialise builds the tab
 * collection; RefreshAsync then reads "CoyId" from a string dictionary, sets the title, awaits the
 * company lookup and gives the resulting detail to each tab before selecting the first. If Items
 * is still null when RefreshAsync runs, no tab receives the company. The tab reports its selection
 * back through OnTabSelection, which sets IsPrepaymentTabSelected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Ledger.ViewModel.Start.PrepaymentConsolidated
{
    /// <summary>
    /// Dialog hosting the consolidated prepayment tab for one accounting company, chosen by the
    /// "CoyId" entry in its parameter.
    /// </summary>
    public class PrepaymentsConsolidatedDialogViewModel : BaseNavigationViewModel
    {
        private string _coyDisplayName;
        private bool _isPrepaymentTabSelected;
        private TabCollectionViewModel _items;
        private AccountingCompanyDetail _acccompanyDetail;

        public string CoyDisplayName
        {
            get { return _coyDisplayName; }
            set { Set(() => CoyDisplayName, ref _coyDisplayName, value); }
        }

        public bool IsPrepaymentTabSelected
        {
            get { return _isPrepaymentTabSelected; }
            set { Set(() => IsPrepaymentTabSelected, ref _isPrepaymentTabSelected, value); }
        }

        public TabCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        public AccountingCompanyDetail AcccompanyDetail
        {
            get { return _acccompanyDetail; }
            set { Set(() => AcccompanyDetail, ref _acccompanyDetail, value); }
        }

        public PrepaymentsConsolidatedDialogViewModel()
            : base("Prepayments", "Prepayments", (BaseIconViewModel)null)
        {
        }

        protected override void Initialise()
        {
            // Only one tab is created here, so the loop in RefreshAsync hands the company to just
            // this tab and Items.First() selects it.
            Items = new TabCollectionViewModel(NavigationContext, new TabItemViewModel[]
            {
                new PrepaymentsConsolidatedTabViewModel(NavigationContext, OnTabSelection)
            });
            base.Initialise();
        }

        public override async Task RefreshAsync(object parameter)
        {
            // A null parameter or one of another type skips the lookup, but existing tabs still
            // receive whatever company detail is already held.
            if (parameter is Dictionary<string, string> parameters)
            {
                string coyId = null;
                if (parameters.ContainsKey("CoyId"))
                {
                    coyId = parameters["CoyId"];
                }

                if (!string.IsNullOrWhiteSpace(coyId))
                {
                    // Title and Description get the same text, e.g. id "C01" gives "Prepayments -
                    // C01".
                    Title = Description = "Prepayments - " + coyId;
                }

                // The company must finish loading before the tabs are given their parameter.
                await GetAccCompany(coyId);
            }

            if (Items != null && Items.Any())
            {
                foreach (TabItemViewModel item in Items)
                {
                    // The detail stays null until a lookup succeeds. A missing or blank id, a
                    // cancelled call or a null result keeps the previous value.
                    item.Parameter = _acccompanyDetail;
                }

                Items.First().IsSelected = true;
            }
        }

        private async Task GetAccCompany(string coyId)
        {
            if (string.IsNullOrWhiteSpace(coyId))
            {
                return;
            }

            AccCompanyDetail entity = null;
            // An earlier lookup sharing the current token is cancelled before this one starts.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            try
            {
                AddIsBusy();
                entity = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(coyId, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Cancellation leaves entity null, so nothing changes. Other exceptions are not caught
            // and pass up through RefreshAsync.
            if (entity != null)
            {
                // The name is trimmed with null kept as null, and the company counts as inactive
                // only when CoyInactive is exactly 1.
                AcccompanyDetail = new AccountingCompanyDetail
                {
                    BaseCurrency = entity.CoyCurr,
                    AccountingCompanyId = entity.CoyId,
                    AccountingCompanyName = entity.CoyCmpName != null ? entity.CoyCmpName.Trim() : entity.CoyCmpName,
                    AccountingCompanyType = entity.CoyCoyType,
                    IsInactive = entity.CoyInactive == 1
                };
                // A null company name yields text ending in "C01 - " with nothing after the dash.
                CoyDisplayName = $"{entity.CoyId} - {entity.CoyCmpName?.Trim()}";
            }
        }

        private void OnTabSelection(bool isPrepaymentTabSelected)
        {
            IsPrepaymentTabSelected = isPrepaymentTabSelected;
        }
    }
}
