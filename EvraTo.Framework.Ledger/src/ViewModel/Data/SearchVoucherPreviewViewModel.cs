/*
 * Loads the ledger rows of one voucher for one accounting company a page at a time, for a
 * scrolling list. GetItems overrides the base collection's page loader and takes its data from one
 * of three sources: a design-time sample, an empty response for an "AUTO" voucher, or the accounts
 * service's voucher search. Every received page is added to a running list shared across calls.
 * The whole list is grouped by journal type code and transaction date, and only the new page's
 * rows are returned, each wrapped with its group. The argument constructor sets the company,
 * voucher and list before its Refresh call, and GetItems reads all three.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    /// <summary>
    /// Pages ledger transactions for one voucher and tags each row with its journal-type/date
    /// group.
    /// </summary>
    public class SearchVoucherPreviewViewModel : BaseScrollCollection<TransactionViewModelWrapper>
    {
        /// <summary>
        /// Company and voucher are sent with every service search. Only the argument constructor
        /// assigns them.
        /// </summary>
        private string _accountingCompanyId;
        private string _voucher;
        /// <summary>
        /// Running list of every row received since the last first page. Groups are built over all
        /// of it, so a group joined to a later page can also include rows from earlier pages.
        /// </summary>
        private List<GeneralLedgerTransactionDetail> _transactionList;

        /// <summary>
        /// AutoPage is set only after the first Refresh, so the initial load runs before automatic
        /// paging is switched on.
        /// </summary>
        public SearchVoucherPreviewViewModel(string accountingCompanyId, string voucher) : base(false)
        {
            _accountingCompanyId = accountingCompanyId;
            _voucher = voucher;
            // The list has to exist before Refresh, because GetItems clears it and appends to it.
            _transactionList = new List<GeneralLedgerTransactionDetail>();
            Refresh();
            AutoPage = true;
        }

        /// <summary>
        /// The parameterless constructor loads only at design time. At runtime it stays empty.
        /// </summary>
        public SearchVoucherPreviewViewModel() : base(false)
        {
            if (IsInDesignMode)
            {
                // No company or voucher is set on this path, and GetItems reads the static sample
                // instead.
                Refresh();
            }
        }
        /// <summary>
        /// Checks run in order: design mode gives the sample, an "AUTO" voucher gives an empty
        /// response, and anything else asks the accounts service. The token reaches only the
        /// service call, and the other two branches finish without awaiting anything.
        /// </summary>
        protected async override Task<ScrollResult<List<TransactionViewModelWrapper>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Stays null only if the service call itself returns null. That case and a null Result
            // both end in EmptyResult.
            PagedResponse<List<GeneralLedgerTransactionDetail>> data;
            // At design time the sample data is used and no service call is made.
            if (IsInDesignMode)
            {
                // The sample reports page number 1, so each design-time load clears the running
                // list before adding its 14 rows.
                data = GetGeneralLedgerTransactionEntity();
            }
            else
            {
                // "AUTO" in any case, with surrounding spaces, means a voucher with no number yet.
                // Nothing is fetched and an empty response is used.
                if (!string.IsNullOrWhiteSpace(_voucher) && _voucher.ToUpper().Trim().Equals("AUTO"))
                {
                    data = new PagedResponse<List<GeneralLedgerTransactionDetail>>();
                }
                else
                {
                    // Wraps the incoming paging request together with the company and voucher.
                    // Exceptions and cancellation from the awaited call propagate out of GetItems.
                    // The running list stays as it was, because it is only touched after the
                    // await.
                    data = await VMService.DataService.AccountsServiceCoreAPI
                    .SearchTransactionsByVoucher(new CorePagedRequest<GeneralLedgerVoucherRequest>(request, new GeneralLedgerVoucherRequest
                    {
                        AccountingCompanyId = _accountingCompanyId,
                        VoucherNumber = _voucher
                    }), token);
                }
            }
            // The design-time sample and the "AUTO" response are handled differently here. The
            // "AUTO" response has a null Result, so it falls through to EmptyResult.
            if (data != null && data.Result != null)
            {
                // Each page is appended to the running list, and grouping runs over all pages
                // loaded so far. The list is cleared when the first page arrives, so calling
                // Refresh again on the same instance starts from an empty list.
                if (data.PageNumber <= 1)
                {
                    // The test is <= 1, so a response numbered 0 also resets the list. Example:
                    // pages 1, 2, then 1 again leave only the rows of that last page 1.
                    _transactionList.Clear();
                }
                // Appending comes before grouping so the groups see this page too. Each group's
                // voucher, journal category and payrun number come from its first row in list
                // order. Its description comes through Enum.Parse, which throws if the looked-up
                // item is not a JournalType name or value. Example: two JV rows with equal
                // timestamps, vouchers V110 then V111, form one group tagged V110.
                _transactionList.AddRange(data.Result);
                // Rows with a null JournalType are left out of grouping, and the join below then
                // drops them from the output. GltDateTran.Value throws if a grouped row has no
                // date. Grouping uses the full date and time, so rows on the same day with
                // different times fall into separate groups.
                var groupByTypeAndTransactionDate = _transactionList.Where(g => g.JournalType != null)
                                                .GroupBy(carg => new { carg.JrnType, Value = carg.GltDateTran.Value })
                                                .Select(grp => new { grp, firstItem = grp.First() })
                                                .Select(b => new TransactionparticularViewModel(
                                                                    EnumsHelper.GetDescription((JournalType)Enum.Parse(typeof(JournalType), EnumsHelper.GetEnumItemFromKeyValue(typeof(JournalType), b.grp.Key.JrnType))),
                                                                     b.grp.Key.JrnType,
                                                                    b.grp.Key.Value,
                                                                    b.firstItem.GltVoucher,
                                                                    b.firstItem.JournalType.JrnCategory,
                                                                b.firstItem.GltPayrunno));
                // Each row of the new page is joined back to its group. The returned list holds
                // only the new page, and the paging numbers come from the latest response.
                var query = data.Result
                        .Join(groupByTypeAndTransactionDate, e => new { e.GltDateTran.Value, e.JrnType },
                        g => new { g.Date.Value, JrnType = g.JournalType },
                        (e, g) => new TransactionViewModelWrapper(e, NavigationContext, g)).ToList();
                // Join keeps the order of data.Result, so wrappers follow the order in which the
                // service returned rows. Example: page 2 of size 5 yields wrappers only for those
                // 5 rows, even though the groups they join to were built from all 10 rows loaded
                // so far.
                return new ScrollResult<List<TransactionViewModelWrapper>>(query, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }
            // Reached for an "AUTO" voucher and whenever there is no response or no row list. The
            // running list is then left unchanged.
            return ScrollResult<List<TransactionViewModelWrapper>>.EmptyResult();
        }

        /// <summary>
        /// Design-time sample page. Dates are relative to now, so the groups keep the same shape
        /// whenever the designer loads.
        /// </summary>
        private static PagedResponse<List<GeneralLedgerTransactionDetail>> GetGeneralLedgerTransactionEntity()
        {
            // A fresh response is built on every call, so the static sample shares no state
            // between instances.
            PagedResponse<List<GeneralLedgerTransactionDetail>> glTransactionResponse = new PagedResponse<List<GeneralLedgerTransactionDetail>>();
            // Result has to be created before the Add calls below.
            glTransactionResponse.Result = new List<GeneralLedgerTransactionDetail>();
            // The paging numbers describe three pages of five rows with 14 in total. This response
            // holds 14 rows, so the designer shows every row at once.
            glTransactionResponse.PageNumber = 1;
            glTransactionResponse.PageSize = 5;
            glTransactionResponse.RequestedPageSize = 5;
            glTransactionResponse.TotalPages = 3;
            // TotalRecords matches the 14 rows added below: three at five months back, three at
            // eight, four at four, three at two and one at one.
            glTransactionResponse.TotalRecords = 14;
            // Every sample row uses journal type code "JV", so the grouping key differs only by
            // transaction date. The JournalTypeDetail objects are not part of the key, but each is
            // non-null so the row is kept.
            glTransactionResponse.Result.Add(new GeneralLedgerTransactionDetail()
            {
                GltDateTran = DateTime.Now.AddMonths(-5),
                GltVoucher = "V110",
                GltId = "5090100",
                JrnType = "JV",
                JournalType = new JournalTypeDetail()
                {
                    JrnShortDesc = "Accrl",
                    JrnDesc = "Crew Travel Accrual"
                },
                GltText = "Crew Extra Meals",
                GltAmountOrig = 217,
                CurId = "USD",
                GltAmountBase = 93
            });
            glTransactionResponse.Result.Add(new GeneralLedgerTransactionDetail()
            {
                GltDateTran = DateTime.Now.AddMonths(-5),
                GltVoucher = "V111",
                GltId = "7589466",
                JrnType = "JV",
                JournalType = new JournalTypeDetail()
                {
                    JrnShortDesc = "Accrl",
                    JrnDesc = "Crew Travel Accrual"
                },
                GltText = "Charterer Guest Meals",
                GltAmountOrig = 413,
                CurId = "USD",
                GltAmountBase = 913
            });
            // Sample rows leave JrnCategory and GltPayrunno unset, so groups built from them carry
            // those properties' default values.
            glTransactionResponse.Result.Add(new GeneralLedgerTransactionDetail()
            {
                GltDateTran = DateTime.Now.AddMonths(-5),
                GltVoucher = "V210",
                GltId = "789466",
                JrnType = "JV",
                JournalType = new JournalTypeDetail()
                {
                    JrnShortDesc = "Accrl",
                    JrnDesc = "Crew Travel Accrual"
                },
                GltText = "Owner Account",
                GltAmountOrig = 513,
                CurId = "USD",
                GltAmountBase = 913
            });
            // GltId values repeat across rows, as with this one and the next. Neither grouping nor
            // the join reads GltId.
            glTransactionResponse.Result.Add(new GeneralLedgerTransactionDetail()
            {
                GltDateTran = DateTime.Now.AddMonths(-8),
                GltId = "5850400",
                GltVoucher = "V310",
                JrnType = "JV",
                JournalType = new JournalTypeDetail()
                {
                    JrnShortDesc = "Rvrsl",
                    JrnDesc = "Crew Travel Reversal"
                },
                GltText = "Crew Travel Reversal",
                GltAmountOrig = 513,
                CurId = "USD",
                GltAmountBase = 913
            });
            glTransactionResponse.Result.Add(new GeneralLedgerTransactionDetail()
            {
                GltDateTran = DateTime.Now.AddMonths(-8),
                GltVoucher = "V120",
                GltId = "5850400",
                JrnType = "JV",
                JournalType = new JournalTypeDetail()
                {
                    JrnShortDesc = "Rvrsl",
                    JrnDesc = "Crew Travel Reversal"
                },
                GltText = "Charterer Guest Meals",
                GltAmountOrig = 513,
                CurId = "USD",
                GltAmountBase = 913
            });
            glTransactionResponse.Result.Add(new GeneralLedgerTransactionDetail()
            {
                GltDateTran = DateTime.Now.AddMonths(-8),
                GltId = "5840500",
                GltVoucher = "V114",
                JrnType = "JV",
                JournalType = new JournalTypeDetail()
                {
                    JrnShortDesc = "Rvrsl",
                    JrnDesc = "Crew Travel Reversal"
                },
                GltText = "Crew Extra Meals",
                GltAmountOrig = 513,
                CurId = "USD",
                GltAmountBase = 913
            });
            // Voucher V116 appears on this row and the next. Vouchers are not a grouping or join
            // key, so the two rows stay separate wrappers.
            glTransactionResponse.Result.Add(new GeneralLedgerTransactionDetail()
            {
                GltDateTran = DateTime.Now.AddMonths(-4),
                GltId = "5090100",
                GltVoucher = "V116",
                JrnType = "JV",
                JournalType = new JournalTypeDetail()
                {
                    JrnShortDesc = "Minv",
                    JrnDesc = "Purchase Invoice"
                },
                GltText = "Crew Travel Reversal",
                GltAmountOrig = 513,
                CurId = "USD",
                GltAmountBase = 913
            });
            glTransactionResponse.Result.Add(new GeneralLedgerTransactionDetail()
            {
                GltDateTran = DateTime.Now.AddMonths(-4),
                GltId = "5090100",
                GltVoucher = "V116",
                JrnType = "JV",
                JournalType = new JournalTypeDetail()
                {
                    JrnShortDesc = "Minv",
                    JrnDesc = "Purchase Invoice"
                },
                GltText = "HARBOUR PROVISIONS CO",
                GltAmountOrig = 513,
                CurId = "USD",
                GltAmountBase = 913
            });
            glTransactionResponse.Result.Add(new GeneralLedgerTransactionDetail()
            {
                GltDateTran = DateTime.Now.AddMonths(-4),
                GltId = "5840500",
                GltVoucher = "V180",
                JrnType = "JV",
                JournalType = new JournalTypeDetail()
                {
                    JrnShortDesc = "Minv",
                    JrnDesc = "Purchase Invoice"
                },
                GltText = "Charterer Guest Meals",
                GltAmountOrig = 513,
                CurId = "USD",
                GltAmountBase = 913
            });
            glTransactionResponse.Result.Add(new GeneralLedgerTransactionDetail()
            {
                GltDateTran = DateTime.Now.AddMonths(-4),
                GltVoucher = "V314",
                GltId = "3108774",
                JrnType = "JV",
                JournalType = new JournalTypeDetail()
                {
                    JrnShortDesc = "Minv",
                    JrnDesc = "Purchase Invoice"
                },
                GltText = "Crew Extra Meals",
                GltAmountOrig = 513,
                CurId = "USD",
                GltAmountBase = 913
            });
            glTransactionResponse.Result.Add(new GeneralLedgerTransactionDetail()
            {
                GltDateTran = DateTime.Now.AddMonths(-2),
                GltId = "4658900",
                GltVoucher = "V910",
                JrnType = "JV",
                JournalType = new JournalTypeDetail()
                {
                    JrnShortDesc = "PaidF",
                    JrnDesc = "Purchase Invoice Payment (Finalized)"
                },
                GltText = "HARBOUR PROVISIONS CO (USD 288.86 )",
                GltAmountOrig = 513,
                CurId = "USD",
                GltAmountBase = 913
            });
            glTransactionResponse.Result.Add(new GeneralLedgerTransactionDetail()
            {
                GltDateTran = DateTime.Now.AddMonths(-2),
                GltId = "8956485",
                GltVoucher = "V119",
                JrnType = "JV",
                JournalType = new JournalTypeDetail()
                {
                    JrnShortDesc = "PaidF",
                    JrnDesc = "Purchase Invoice Payment (Finalized)"
                },
                GltText = "HARBOUR PROVISIONS CO (USD 288.86 )",
                GltAmountOrig = 513,
                CurId = "USD",
                GltAmountBase = 913
            });
            // This row's short description is "PaidA" while its neighbours use "PaidF". Grouping
            // ignores JournalTypeDetail fields, so that difference alone does not give the row its
            // own group.
            glTransactionResponse.Result.Add(new GeneralLedgerTransactionDetail()
            {
                GltDateTran = DateTime.Now.AddMonths(-2),
                GltId = "5090100",
                GltVoucher = "V120",
                JrnType = "JV",
                JournalType = new JournalTypeDetail()
                {
                    JrnShortDesc = "PaidA",
                    JrnDesc = "Purchase Invoice Payment (Finalized)"
                },
                GltText = "HARBOUR PROVISIONS CO (USD 288.86 )",
                GltAmountOrig = 513,
                CurId = "USD",
                GltAmountBase = 913
            });
            // This is the only row one month back. If it forms a group alone, that group is tagged
            // with this row's voucher V850.
            glTransactionResponse.Result.Add(new GeneralLedgerTransactionDetail()
            {
                GltDateTran = DateTime.Now.AddMonths(-1),
                GltVoucher = "V850",
                GltId = "5880100",
                JrnType = "JV",
                JournalType = new JournalTypeDetail()
                {
                    JrnShortDesc = "PaidF",
                    JrnDesc = "Purchase Invoice Payment (Finalized Adjustment)"
                },
                GltText = "HARBOUR PROVISIONS CO (USD 288.86 )",
                GltAmountOrig = 513,
                CurId = "USD",
                GltAmountBase = 913
            });
            // The response carries PageNumber 1, which makes GetItems treat it as a first page and
            // reset the running list.
            return glTransactionResponse;
        }
    }
}
