/*
 * Turns the general-ledger transaction lines loaded for a voucher into voucher detail rows once a
 * paged list has finished loading. Lines are grouped by sort order or, when any sort order is
 * missing or zero, by GLTId. A group of two becomes one detail with a debit and a credit side. A
 * lone line becomes a debit-only or credit-only detail by the sign of its amount, and each line of
 * a larger group becomes its own single-sided detail. The details are ordered, wrapped in
 * GeneralLedgerVoucherDetailViewModel and attached to _voucher, then SetVoucherDetails and
 * SetStartMarkDirty run in that order, and tab visibility and command state are refreshed whether
 * or not any lines were converted.
 */
#region Using directives.

using System;
using System.Collections.Generic;
using System.Linq;

using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Ledger.ViewModel;

#endregion

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    public partial class DataEntryTabViewModel : TabItemViewModel<LedgerViewModel>
    {
        /// <summary>
        /// Declared async void, so a caller cannot await it or catch its exceptions. Control goes
        /// back to the caller at the await on SetVoucherDetails, and the refresh calls at the end
        /// run only after that await has finished. When there are no lines, no Parameter, no entity
        /// or no company details, all conversion is skipped but those two refresh calls still run.
        /// </summary>
        private async void OnPagedListLoaded()
        {
            // Every link in this chain is checked because the company type read below decides
            // which auxiliary columns are copied. An empty GLTransactionLines counts as nothing to
            // load, the same as null.
            if (GLTransactionLines != null && GLTransactionLines.Any() &&
                Parameter != null && Parameter.Entity != null &&
                Parameter.Entity.AccoutingCompanyDetails != null)
            {
                // The voucher is reported as no longer busy before conversion starts. This call
                // sits inside the guard, so a load that fails the guard makes no busy-status call
                // at all.
                _isBusyStatusChanged?.Invoke(_voucher, false);

                // Read once and used by every detail built below. For Shipping, the line columns
                // are mapped onto claims, crew rank, general and vessel-management fields; for any
                // other type the same columns feed vessel, department, employee, project and
                // further auxiliary fields. GltAuxGen1, for instance, becomes General1Id for
                // Shipping but DepartmentId otherwise, so changing one mapping means checking all
                // eight copies of it in this method.
                var coyType = Parameter.Entity.AccoutingCompanyDetails.CoyCoyType;

                // sortParameter chooses the grouping key for the whole set of lines, not per line.
                bool sortParameter = false;
                // A single line with a null or zero GltSortOrder is enough to switch every line to
                // grouping by GLTId. For example, sort orders 1, 1, 2, 0 cause GLTId grouping,
                // while 1, 1, 2, 2 keep sort-order grouping and give two groups of two.
                if (GLTransactionLines.Any(a => a.Entity.GltSortOrder == null || a.Entity.GltSortOrder.Value == 0))
                {
                    sortParameter = true;
                }

                // When grouping by sort order the key is the number's text, so 5 becomes "5".
                // GroupBy keeps lines inside a group in their order in GLTransactionLines, and
                // that order alone decides which line is treated as debit and which as credit
                // below. The groups are materialised once into an array, so the three filters and
                // the loop over larger groups all read the same groups.
                var groupedBySortNumberOrGltID = GLTransactionLines.GroupBy(line => sortParameter ? line.Entity.GLTId : line.Entity.GltSortOrder.ToString()).Select(grp => new
                {
                    Key = grp.Key,
                    Accounts = grp.ToArray(),
                }).ToArray();

                // A group of exactly two lines becomes one detail. The first line fills the shared
                // fields (amounts, rates, currency, reference, remarks, dates, linked lines,
                // recharge fields) and the debit side, and the second line fills only the credit
                // side. Position decides the sides and neither amount's sign is checked, so values
                // held only on the second line, such as its own amount or remarks, do not reach
                // the detail. Null amounts and alternate rate become 0 through the ?? operators.
                var recordsHavingDebitAndCreditBoth =
                    groupedBySortNumberOrGltID.Where(account => account.Accounts.Length == 2)
                        .Select(account =>
                            new GeneralLedgerVoucherDetail()
                            {
                                AlternateRate = account.Accounts[0].Entity.GltAltRate ?? 0,
                                Amount = account.Accounts[0].Entity.GltAmountOrig ?? 0,
                                AmountBase = account.Accounts[0].Entity.GltAmountBase ?? 0,
                                AmountLocal = account.Accounts[0].Entity.GltAmountLocal ?? 0,
                                AmountUSD = account.Accounts[0].Entity.GltAmountBaseUsd,
                                AmountEuro = account.Accounts[0].Entity.GltAmountBaseEuro,
                                CurrencyId = account.Accounts[0].Entity.CurId,
                                LinkedLine = account.Accounts[0].Entity.GltLinkedLine,
                                LinkedLineType = account.Accounts[0].Entity.GltLinkedLineType,
                                RecordNumber = account.Accounts[0].Entity.GltRecNo,
                                Reference = account.Accounts[0].Entity.GltRef,
                                Remarks = account.Accounts[0].Entity.GltText,
                                SortOrderNumber = account.Accounts[0].Entity.GltSortOrder,
                                TransactionDate = account.Accounts[0].Entity.GltDateTran,
                                LinkVoucher = account.Accounts[0].Entity.GltLinkVoucher,
                                RechargeCode = account.Accounts[0].Entity.GltRechargeCode,
                                RechargeType = account.Accounts[0].Entity.GltRechargeType,
                                HasRecoveryLines = account.Accounts[0].Entity.GltHasRecoveryLines,
                                DebitAccount = new GeneralLedgerVoucherAccount()
                                {
                                    AccountId = account.Accounts[0].Entity.AccId,
                                    IsDebit = true,
                                    GLTId = account.Accounts[0].Entity.GLTId,
                                    Auxiliary = coyType == AccountingCompanyType.Shipping
                                    ? new AuxiliaryDetail()
                                    {
                                        ClaimsId = account.Accounts[0].Entity.GltClaims,
                                        CrewRankId = account.Accounts[0].Entity.GltRank,
                                        General1Id = account.Accounts[0].Entity.GltAuxGen1,
                                        General3Id = account.Accounts[0].Entity.GltAuxgen3,
                                        NationalityId = account.Accounts[0].Entity.GltNationality,
                                        SeasonalId = account.Accounts[0].Entity.GltSeasonal,
                                        VesselManagementId = account.Accounts[0].Entity.GltAuxVessel,
                                    }
                                    : new AuxiliaryDetail()
                                    {
                                        EntityVesselId = account.Accounts[0].Entity.GltVessel,
                                        DepartmentId = account.Accounts[0].Entity.GltAuxGen1,
                                        EmployeeId = account.Accounts[0].Entity.GltAuxgen2,
                                        ProjectId = account.Accounts[0].Entity.GltAuxgen3,
                                        GroupId = account.Accounts[0].Entity.GltAuxVessel,
                                        ExpenseId = account.Accounts[0].Entity.GltSeasonal,
                                        Aux7Id = account.Accounts[0].Entity.GltNationality,
                                        Aux8Id = account.Accounts[0].Entity.GltRank,
                                        Aux9Id = account.Accounts[0].Entity.AuoShortCode,
                                        Hfmc1ShortCode = account.Accounts[0].Entity.GltHfmc1,
                                        Hfmc3ShortCode = account.Accounts[0].Entity.GltHfmc3
                                    },
                                    IsDocumentAttached = account.Accounts[0].Entity.GltDocAttached,
                                },
                                CreditAccount = new GeneralLedgerVoucherAccount()
                                {
                                    AccountId = account.Accounts[1].Entity.AccId,
                                    GLTId = account.Accounts[1].Entity.GLTId,
                                    Auxiliary = coyType == AccountingCompanyType.Shipping
                                    ? new AuxiliaryDetail()
                                    {
                                        ClaimsId = account.Accounts[1].Entity.GltClaims,
                                        CrewRankId = account.Accounts[1].Entity.GltRank,
                                        General1Id = account.Accounts[1].Entity.GltAuxGen1,
                                        General3Id = account.Accounts[1].Entity.GltAuxgen3,
                                        NationalityId = account.Accounts[1].Entity.GltNationality,
                                        SeasonalId = account.Accounts[1].Entity.GltSeasonal,
                                        VesselManagementId = account.Accounts[1].Entity.GltAuxVessel,
                                    }
                                    : new AuxiliaryDetail()
                                    {
                                        EntityVesselId = account.Accounts[1].Entity.GltVessel,
                                        DepartmentId = account.Accounts[1].Entity.GltAuxGen1,
                                        EmployeeId = account.Accounts[1].Entity.GltAuxgen2,
                                        ProjectId = account.Accounts[1].Entity.GltAuxgen3,
                                        GroupId = account.Accounts[1].Entity.GltAuxVessel,
                                        ExpenseId = account.Accounts[1].Entity.GltSeasonal,
                                        Aux7Id = account.Accounts[1].Entity.GltNationality,
                                        Aux8Id = account.Accounts[1].Entity.GltRank,
                                        Aux9Id = account.Accounts[1].Entity.AuoShortCode,
                                        Hfmc1ShortCode = account.Accounts[1].Entity.GltHfmc1,
                                        Hfmc3ShortCode = account.Accounts[1].Entity.GltHfmc3
                                    },
                                    IsDocumentAttached = account.Accounts[1].Entity.GltDocAttached,
                                },
                            }
                        ).ToList();

                // A lone line is debit-only when its original amount is positive, or is exactly 0
                // and its base amount is 0 or more. Examples: original 120 is debit, original 0
                // with base 0 is debit, and original 0 with base -50 is credit. Lifted comparisons
                // with null are false, so a line whose original amount is null, or is 0 with a
                // null base amount, passes neither this test nor the credit test and produces no
                // detail.
                var recordsHavingDebitOnly =
                    groupedBySortNumberOrGltID.Where(account => account.Accounts.Length == 1 &&
                        (account.Accounts[0].Entity.GltAmountOrig == 0
                            ? account.Accounts[0].Entity.GltAmountBase >= 0
                            : account.Accounts[0].Entity.GltAmountOrig >= 0))
                        .Select(account =>
                            new GeneralLedgerVoucherDetail()
                            {
                                AlternateRate = account.Accounts[0].Entity.GltAltRate ?? 0,
                                Amount = account.Accounts[0].Entity.GltAmountOrig ?? 0,
                                AmountBase = account.Accounts[0].Entity.GltAmountBase ?? 0,
                                AmountLocal = account.Accounts[0].Entity.GltAmountLocal ?? 0,
                                AmountUSD = account.Accounts[0].Entity.GltAmountBaseUsd,
                                AmountEuro = account.Accounts[0].Entity.GltAmountBaseEuro,
                                CurrencyId = account.Accounts[0].Entity.CurId,
                                LinkedLine = account.Accounts[0].Entity.GltLinkedLine,
                                LinkedLineType = account.Accounts[0].Entity.GltLinkedLineType,
                                RecordNumber = account.Accounts[0].Entity.GltRecNo,
                                Reference = account.Accounts[0].Entity.GltRef,
                                Remarks = account.Accounts[0].Entity.GltText,
                                SortOrderNumber = account.Accounts[0].Entity.GltSortOrder,
                                TransactionDate = account.Accounts[0].Entity.GltDateTran,
                                LinkVoucher = account.Accounts[0].Entity.GltLinkVoucher,
                                RechargeCode = account.Accounts[0].Entity.GltRechargeCode,
                                RechargeType = account.Accounts[0].Entity.GltRechargeType,
                                HasRecoveryLines = account.Accounts[0].Entity.GltHasRecoveryLines,
                                DebitAccount = new GeneralLedgerVoucherAccount()
                                {
                                    AccountId = account.Accounts[0].Entity.AccId,
                                    IsDebit = true,
                                    GLTId = account.Accounts[0].Entity.GLTId,
                                    Auxiliary = coyType == AccountingCompanyType.Shipping
                                    ? new AuxiliaryDetail()
                                    {
                                        ClaimsId = account.Accounts[0].Entity.GltClaims,
                                        CrewRankId = account.Accounts[0].Entity.GltRank,
                                        General1Id = account.Accounts[0].Entity.GltAuxGen1,
                                        General3Id = account.Accounts[0].Entity.GltAuxgen3,
                                        NationalityId = account.Accounts[0].Entity.GltNationality,
                                        SeasonalId = account.Accounts[0].Entity.GltSeasonal,
                                        VesselManagementId = account.Accounts[0].Entity.GltAuxVessel,
                                    }
                                    : new AuxiliaryDetail()
                                    {
                                        EntityVesselId = account.Accounts[0].Entity.GltVessel,
                                        DepartmentId = account.Accounts[0].Entity.GltAuxGen1,
                                        EmployeeId = account.Accounts[0].Entity.GltAuxgen2,
                                        ProjectId = account.Accounts[0].Entity.GltAuxgen3,
                                        GroupId = account.Accounts[0].Entity.GltAuxVessel,
                                        ExpenseId = account.Accounts[0].Entity.GltSeasonal,
                                        Aux7Id = account.Accounts[0].Entity.GltNationality,
                                        Aux8Id = account.Accounts[0].Entity.GltRank,
                                        Aux9Id = account.Accounts[0].Entity.AuoShortCode,
                                        Hfmc1ShortCode = account.Accounts[0].Entity.GltHfmc1,
                                        Hfmc3ShortCode = account.Accounts[0].Entity.GltHfmc3
                                    },
                                    IsDocumentAttached = account.Accounts[0].Entity.GltDocAttached,
                                }
                            }
                        ).ToList();

                // Mirror of the debit-only test: a lone line is credit-only when its original
                // amount is negative, or is exactly 0 and its base amount is negative. For
                // non-null values the two tests are exclusive, so one line never yields two
                // details. The detail carries a CreditAccount and no DebitAccount, and its shared
                // fields still come from that line.
                var recordsHavingCreditOnly =
                    groupedBySortNumberOrGltID.Where(account => account.Accounts.Length == 1 &&
                        (account.Accounts[0].Entity.GltAmountOrig == 0
                            ? account.Accounts[0].Entity.GltAmountBase < 0
                            : account.Accounts[0].Entity.GltAmountOrig < 0))
                        .Select(account =>
                            new GeneralLedgerVoucherDetail()
                            {
                                AlternateRate = account.Accounts[0].Entity.GltAltRate ?? 0,
                                Amount = account.Accounts[0].Entity.GltAmountOrig ?? 0,
                                AmountBase = account.Accounts[0].Entity.GltAmountBase ?? 0,
                                AmountLocal = account.Accounts[0].Entity.GltAmountLocal ?? 0,
                                AmountUSD = account.Accounts[0].Entity.GltAmountBaseUsd,
                                AmountEuro = account.Accounts[0].Entity.GltAmountBaseEuro,
                                CurrencyId = account.Accounts[0].Entity.CurId,
                                LinkedLine = account.Accounts[0].Entity.GltLinkedLine,
                                LinkedLineType = account.Accounts[0].Entity.GltLinkedLineType,
                                RecordNumber = account.Accounts[0].Entity.GltRecNo,
                                Reference = account.Accounts[0].Entity.GltRef,
                                Remarks = account.Accounts[0].Entity.GltText,
                                SortOrderNumber = account.Accounts[0].Entity.GltSortOrder,
                                TransactionDate = account.Accounts[0].Entity.GltDateTran,
                                LinkVoucher = account.Accounts[0].Entity.GltLinkVoucher,
                                RechargeCode = account.Accounts[0].Entity.GltRechargeCode,
                                RechargeType = account.Accounts[0].Entity.GltRechargeType,
                                HasRecoveryLines = account.Accounts[0].Entity.GltHasRecoveryLines,
                                CreditAccount = new GeneralLedgerVoucherAccount()
                                {
                                    AccountId = account.Accounts[0].Entity.AccId,
                                    GLTId = account.Accounts[0].Entity.GLTId,
                                    Auxiliary = coyType == AccountingCompanyType.Shipping
                                    ? new AuxiliaryDetail()
                                    {
                                        ClaimsId = account.Accounts[0].Entity.GltClaims,
                                        CrewRankId = account.Accounts[0].Entity.GltRank,
                                        General1Id = account.Accounts[0].Entity.GltAuxGen1,
                                        General3Id = account.Accounts[0].Entity.GltAuxgen3,
                                        NationalityId = account.Accounts[0].Entity.GltNationality,
                                        SeasonalId = account.Accounts[0].Entity.GltSeasonal,
                                        VesselManagementId = account.Accounts[0].Entity.GltAuxVessel,
                                    }
                                    : new AuxiliaryDetail()
                                    {
                                        EntityVesselId = account.Accounts[0].Entity.GltVessel,
                                        DepartmentId = account.Accounts[0].Entity.GltAuxGen1,
                                        EmployeeId = account.Accounts[0].Entity.GltAuxgen2,
                                        ProjectId = account.Accounts[0].Entity.GltAuxgen3,
                                        GroupId = account.Accounts[0].Entity.GltAuxVessel,
                                        ExpenseId = account.Accounts[0].Entity.GltSeasonal,
                                        Aux7Id = account.Accounts[0].Entity.GltNationality,
                                        Aux8Id = account.Accounts[0].Entity.GltRank,
                                        Aux9Id = account.Accounts[0].Entity.AuoShortCode,
                                        Hfmc1ShortCode = account.Accounts[0].Entity.GltHfmc1,
                                        Hfmc3ShortCode = account.Accounts[0].Entity.GltHfmc3
                                    },
                                    IsDocumentAttached = account.Accounts[0].Entity.GltDocAttached,
                                }
                            }
                        ).ToList();

                // Groups of three or more lines are not paired. Each of their lines is added as
                // its own single-sided detail to the lists built above, after the lone-line
                // details already there. Groups of one or two are excluded because the filters
                // above handled them.
                foreach (var data in groupedBySortNumberOrGltID.Where(item => item.Accounts.Length > 2))
                {
                    foreach (var entry in data.Accounts)
                    {
                        // Only the original amount's sign decides credit here. Unlike the
                        // lone-line test, the base amount is not consulted, so a line with
                        // original 0 and base -50, or with a null original amount and a base
                        // amount present, goes to the debit branch.
                        if (entry.Entity.GltAmountOrig < 0)
                        {
                            // Copies the same fields as a lone-line credit detail except
                            // RechargeCode, RechargeType and HasRecoveryLines, which are not set
                            // in this branch.
                            recordsHavingCreditOnly.Add(
                                new GeneralLedgerVoucherDetail()
                                {
                                    AlternateRate = entry.Entity.GltAltRate ?? 0,
                                    Amount = entry.Entity.GltAmountOrig ?? 0,
                                    AmountBase = entry.Entity.GltAmountBase ?? 0,
                                    AmountLocal = entry.Entity.GltAmountLocal ?? 0,
                                    AmountUSD = entry.Entity.GltAmountBaseUsd,
                                    AmountEuro = entry.Entity.GltAmountBaseEuro,
                                    CurrencyId = entry.Entity.CurId,
                                    LinkedLine = entry.Entity.GltLinkedLine,
                                    LinkedLineType = entry.Entity.GltLinkedLineType,
                                    RecordNumber = entry.Entity.GltRecNo,
                                    Reference = entry.Entity.GltRef,
                                    Remarks = entry.Entity.GltText,
                                    SortOrderNumber = entry.Entity.GltSortOrder,
                                    TransactionDate = entry.Entity.GltDateTran,
                                    LinkVoucher = entry.Entity.GltLinkVoucher,
                                    CreditAccount = new GeneralLedgerVoucherAccount()
                                    {
                                        AccountId = entry.Entity.AccId,
                                        GLTId = entry.Entity.GLTId,
                                        Auxiliary = coyType == AccountingCompanyType.Shipping
                                    ? new AuxiliaryDetail()
                                    {
                                        ClaimsId = entry.Entity.GltClaims,
                                        CrewRankId = entry.Entity.GltRank,
                                        General1Id = entry.Entity.GltAuxGen1,
                                        General3Id = entry.Entity.GltAuxgen3,
                                        NationalityId = entry.Entity.GltNationality,
                                        SeasonalId = entry.Entity.GltSeasonal,
                                        VesselManagementId = entry.Entity.GltAuxVessel,
                                    }
                                    : new AuxiliaryDetail()
                                    {
                                        EntityVesselId = entry.Entity.GltVessel,
                                        DepartmentId = entry.Entity.GltAuxGen1,
                                        EmployeeId = entry.Entity.GltAuxgen2,
                                        ProjectId = entry.Entity.GltAuxgen3,
                                        GroupId = entry.Entity.GltAuxVessel,
                                        ExpenseId = entry.Entity.GltSeasonal,
                                        Aux7Id = entry.Entity.GltNationality,
                                        Aux8Id = entry.Entity.GltRank,
                                        Aux9Id = entry.Entity.AuoShortCode,
                                        Hfmc1ShortCode = entry.Entity.GltHfmc1,
                                        Hfmc3ShortCode = entry.Entity.GltHfmc3
                                    },
                                        IsDocumentAttached = entry.Entity.GltDocAttached,
                                    },
                                });
                        }
                        else if (entry.Entity.GltAmountOrig.HasValue ||
                                 entry.Entity.GltAmountBase.HasValue)
                        {
                            // Reached when the original amount is 0 or more, or is null while a
                            // base amount is present. A line with both amounts null is skipped and
                            // produces no detail. As in the credit branch, the recharge fields and
                            // HasRecoveryLines are not copied.
                            recordsHavingDebitOnly.Add(new GeneralLedgerVoucherDetail()
                            {
                                AlternateRate = entry.Entity.GltAltRate ?? 0,
                                Amount = entry.Entity.GltAmountOrig ?? 0,
                                AmountBase = entry.Entity.GltAmountBase ?? 0,
                                AmountLocal = entry.Entity.GltAmountLocal ?? 0,
                                AmountUSD = entry.Entity.GltAmountBaseUsd,
                                AmountEuro = entry.Entity.GltAmountBaseEuro,
                                CurrencyId = entry.Entity.CurId,
                                LinkedLine = entry.Entity.GltLinkedLine,
                                LinkedLineType = entry.Entity.GltLinkedLineType,
                                RecordNumber = entry.Entity.GltRecNo,
                                Reference = entry.Entity.GltRef,
                                Remarks = entry.Entity.GltText,
                                SortOrderNumber = entry.Entity.GltSortOrder,
                                TransactionDate = entry.Entity.GltDateTran,
                                LinkVoucher = entry.Entity.GltLinkVoucher,
                                DebitAccount = new GeneralLedgerVoucherAccount()
                                {
                                    AccountId = entry.Entity.AccId,
                                    IsDebit = true,
                                    GLTId = entry.Entity.GLTId,
                                    Auxiliary = coyType == AccountingCompanyType.Shipping
                                    ? new AuxiliaryDetail()
                                    {
                                        ClaimsId = entry.Entity.GltClaims,
                                        CrewRankId = entry.Entity.GltRank,
                                        General1Id = entry.Entity.GltAuxGen1,
                                        General3Id = entry.Entity.GltAuxgen3,
                                        NationalityId = entry.Entity.GltNationality,
                                        SeasonalId = entry.Entity.GltSeasonal,
                                        VesselManagementId = entry.Entity.GltAuxVessel,
                                    }
                                    : new AuxiliaryDetail()
                                    {
                                        EntityVesselId = entry.Entity.GltVessel,
                                        DepartmentId = entry.Entity.GltAuxGen1,
                                        EmployeeId = entry.Entity.GltAuxgen2,
                                        ProjectId = entry.Entity.GltAuxgen3,
                                        GroupId = entry.Entity.GltAuxVessel,
                                        ExpenseId = entry.Entity.GltSeasonal,
                                        Aux7Id = entry.Entity.GltNationality,
                                        Aux8Id = entry.Entity.GltRank,
                                        Aux9Id = entry.Entity.AuoShortCode,
                                        Hfmc1ShortCode = entry.Entity.GltHfmc1,
                                        Hfmc3ShortCode = entry.Entity.GltHfmc3
                                    },
                                    IsDocumentAttached = entry.Entity.GltDocAttached,
                                }
                            });
                        }
                    }
                }

                // Merging into the pair list orders the details as pairs, then debit-only, then
                // credit-only. The OrderBy below is stable, so this order settles ties: two
                // details with the same SortOrderNumber and Amount stay in merged order.
                recordsHavingDebitAndCreditBoth.AddRange(recordsHavingDebitOnly);
                recordsHavingDebitAndCreditBoth.AddRange(recordsHavingCreditOnly);

                // Without a voucher the converted details are discarded, SetVoucherDetails and
                // SetStartMarkDirty are not called, and only the two refresh calls at the end run.
                if (_voucher != null)
                {
                    // The token is taken before the await, so SetVoucherDetails receives the token
                    // that is current when this load reaches this point.
                    var cancelToken = GetCurrentCancellationToken();
                    // Existing rows are kept and the new rows are appended after them. The
                    // ordering applies only within this batch, and rows already in LineDetail are
                    // not moved.
                    if (_voucher.LineDetail != null)
                    {
                        // Ordered by SortOrderNumber, then Amount. A credit-only detail keeps its
                        // negative original amount, so at sort order 4 a credit of -300 comes
                        // before a debit of 300.
                        _voucher.LineDetail.AddRange(recordsHavingDebitAndCreditBoth.OrderBy(l => l.SortOrderNumber)
                            .ThenBy(l => l.Amount)
                            .Select(item => new GeneralLedgerVoucherDetailViewModel(item, NavigationContext)).ToList());
                    }
                    else
                    {
                        // With no list yet, a new one is built from the same ordering, so the two
                        // branches differ only in whether earlier rows survive.
                        _voucher.LineDetail = recordsHavingDebitAndCreditBoth.OrderBy(l => l.SortOrderNumber)
                            .ThenBy(l => l.Amount)
                            .Select(item => new GeneralLedgerVoucherDetailViewModel(item, NavigationContext)).ToList();
                    }
                    // Awaited before SetStartMarkDirty, so that call runs on a voucher whose line
                    // rows and details are already in place. If SetVoucherDetails throws,
                    // SetStartMarkDirty and the refresh calls below are not reached, and because
                    // this method is async void the exception does not come back to the caller.
                    await SetVoucherDetails(Parameter, cancelToken);
                    _voucher.SetStartMarkDirty();
                }
            }

            // Runs on every call that completes, including when the guard failed, so tab
            // visibility is updated after each load attempt even when nothing was converted.
            _changeTabsVisibility?.Invoke();

            // Raised last, after the voucher has been filled and marked, so whatever it notifies
            // sees the voucher in its final state for this load.
            RaiseCommandChanges();
        }
    }
}
