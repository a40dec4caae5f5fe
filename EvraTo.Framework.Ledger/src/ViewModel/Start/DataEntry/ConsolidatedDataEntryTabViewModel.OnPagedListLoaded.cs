/*
 * Turns the loaded general-ledger transaction lines into voucher line details and attaches them to
 * the current voucher once the paged list has finished loading. Lines are grouped by sort order,
 * or by GLTId when any sort order is missing or zero. A group of two becomes one paired
 * debit/credit detail, a single line becomes a debit-only or credit-only detail by the sign of its
 * amounts, and each line of a larger group becomes its own one-sided detail. The details are
 * merged, ordered by sort order then amount, wrapped in view models and added to the voucher. The
 * voucher details are then set asynchronously and the voucher is marked dirty. Tab visibility and
 * command state are refreshed at the end whether or not any lines were processed.
 */
using CommonServiceLocator;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Input;
using System.Data;
using System.Windows;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    using EvraTo.Contracts.Custom.Accounts;
    using EvraTo.DataServices.Shared.Enumerations.Accounts;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Ledger.Model;
    using EvraTo.Framework.Ledger.ViewModel.Data;

    public partial class ConsolidatedDataEntryTabViewModel : TabItemViewModel<LedgerViewModel>
    {
            /// <summary>
            /// The method is async void, so callers cannot await it, and an exception raised after
            /// the await in SetVoucherDetails surfaces on the synchronization context rather than
            /// to the caller. Everything before that await runs synchronously on the calling
            /// thread, so the line details are already on the voucher by the time control first
            /// returns to the caller.
            /// </summary>
            async void OnPagedListLoaded()
        {
            // All five checks must pass before any line is processed; otherwise only the tab
            // visibility and command refresh at the end run, and the busy-status callback is not
            // invoked. The chain is ordered so each member is dereferenced only after its owner
            // has been checked for null.
            if (this.GLTransactionLines != null && this.GLTransactionLines.Any() && this.Parameter != null && this.Parameter.Entity != null && this.Parameter.Entity.AccoutingCompanyDetails != null)
            {

                // Clears the busy state by passing false. _voucher is passed as it stands, before
                // the null check on it further down, so the callback may receive null.
                if (_isBusyStatusChanged != null)
                {
                    _isBusyStatusChanged(_voucher, false);
                }

                // The company type decides which of the two auxiliary layouts every detail built
                // below receives: Ships companies get the eleven-field layout, all other types the
                // seven-field one. The same source columns land in different properties, for
                // example GltAuxGen1 becomes DepartmentId for Ships but General1Id otherwise.
                AccountingCompanyType coyType = this.Parameter.Entity.AccoutingCompanyDetails.CoyCoyType;

                // Starts false; it is set below only when some line lacks a usable sort order.
                bool sortParameter = false;

                // A single line with a null or zero GltSortOrder switches the grouping key for
                // every line to GLTId, so sort order pairs lines only when all lines carry a
                // non-zero value. For example, sort orders 1, 1, 0 make all three lines group by
                // GLTId, not just the third.
                if (this.GLTransactionLines.Any(item => item.Entity.GltSortOrder == null || item.Entity.GltSortOrder.Value == 0))
                    sortParameter = true;

                // GroupBy keeps the lines of each group in their order in GLTransactionLines, so
                // Accounts[0] is always the earlier line, and that order decides which line of a
                // pair becomes the debit. Sort orders 1, 1, 2, 3, 3, 3 give group "1" with two
                // lines (paired), group "2" with one (debit or credit by sign) and group "3" with
                // three (split into separate details). The groups are materialised once so the
                // three queries and the loop below read the same arrays.
                var groupedBySortNumberOrGltID = this.GLTransactionLines.GroupBy(
                    line => sortParameter ? line.Entity.GLTId : line.Entity.GltSortOrder.ToString())
                         .Select(grp => new { Key = grp.Key, Accounts = grp.ToArray() })
                     .ToArray();

                // Each two-line group becomes one detail. The first line supplies the header
                // values (amounts, currency, dates, references, recharge and recovery fields) and
                // the debit side. The second line supplies only the credit side's account, GLTId,
                // auxiliary data and document flag; its amounts are not read. AlternateRate,
                // Amount, AmountBase and AmountLocal fall back to 0 when null, while AmountUSD and
                // AmountEuro are copied as they are. IsDebit is set true on the debit side only.
                List<GeneralLedgerVoucherDetail> recordsHavingDebitAndCreditBoth = groupedBySortNumberOrGltID.Where(account => account.Accounts.Length == 2).Select(account => new GeneralLedgerVoucherDetail
                {
                    AlternateRate = account.Accounts[0].Entity.GltAltRate == null ? 0 : account.Accounts[0].Entity.GltAltRate,
                    Amount = account.Accounts[0].Entity.GltAmountOrig == null ? 0 : account.Accounts[0].Entity.GltAmountOrig,
                    AmountBase = account.Accounts[0].Entity.GltAmountBase == null ? 0 : account.Accounts[0].Entity.GltAmountBase,
                    AmountLocal = account.Accounts[0].Entity.GltAmountLocal == null ? 0 : account.Accounts[0].Entity.GltAmountLocal,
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
                    DebitAccount = new EvraTo.DataServices.Shared.Contracts.Accounts.GeneralLedgerVoucherAccount
                    {
                        AccountId = account.Accounts[0].Entity.AccId,
                        IsDebit = true,
                        GLTId = account.Accounts[0].Entity.GLTId,
                        Auxiliary = coyType != AccountingCompanyType.Ships ? new EvraTo.DataServices.Shared.Contracts.Accounts.AuxiliaryDetail
                        {
                            ClaimsId = account.Accounts[0].Entity.GltClaims,
                            CrewRankId = account.Accounts[0].Entity.GltRank,
                            General1Id = account.Accounts[0].Entity.GltAuxGen1,
                            General3Id = account.Accounts[0].Entity.GltAuxgen3,
                            NationalityId = account.Accounts[0].Entity.GltNationality,
                            SeasonalId = account.Accounts[0].Entity.GltSeasonal,
                            VesselManagementId = account.Accounts[0].Entity.GltAuxVessel,
                        } : new EvraTo.DataServices.Shared.Contracts.Accounts.AuxiliaryDetail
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
                    CreditAccount = new EvraTo.DataServices.Shared.Contracts.Accounts.GeneralLedgerVoucherAccount
                    {
                        AccountId = account.Accounts[1].Entity.AccId,
                        GLTId = account.Accounts[1].Entity.GLTId,
                        Auxiliary = coyType != AccountingCompanyType.Ships ? new EvraTo.DataServices.Shared.Contracts.Accounts.AuxiliaryDetail
                        {
                            ClaimsId = account.Accounts[1].Entity.GltClaims,
                            CrewRankId = account.Accounts[1].Entity.GltRank,
                            General1Id = account.Accounts[1].Entity.GltAuxGen1,
                            General3Id = account.Accounts[1].Entity.GltAuxgen3,
                            NationalityId = account.Accounts[1].Entity.GltNationality,
                            SeasonalId = account.Accounts[1].Entity.GltSeasonal,
                            VesselManagementId = account.Accounts[1].Entity.GltAuxVessel,
                        } : new EvraTo.DataServices.Shared.Contracts.Accounts.AuxiliaryDetail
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
                    }

                }).ToList();

                // A single-line group is a debit when its original amount is zero and its base
                // amount is not negative, or when its original amount is non-zero and not
                // negative. Examples: Orig 10 is a debit, Orig 0 with Base 5 is a debit, and Orig
                // 0 with Base -5 is not. Comparisons against a null nullable are false, so a line
                // with a null GltAmountOrig, or with Orig 0 and a null Base, passes neither this
                // filter nor the credit filter below and gets no detail.
                List<GeneralLedgerVoucherDetail> recordsHavingDebitOnly = groupedBySortNumberOrGltID.Where(account => account.Accounts.Length == 1 && (account.Accounts[0].Entity.GltAmountOrig == 0 ? account.Accounts[0].Entity.GltAmountBase >= 0 : account.Accounts[0].Entity.GltAmountOrig >= 0)).Select(account => new GeneralLedgerVoucherDetail
                {
                    AlternateRate = account.Accounts[0].Entity.GltAltRate == null ? 0 : account.Accounts[0].Entity.GltAltRate,
                    Amount = account.Accounts[0].Entity.GltAmountOrig == null ? 0 : account.Accounts[0].Entity.GltAmountOrig,
                    AmountBase = account.Accounts[0].Entity.GltAmountBase == null ? 0 : account.Accounts[0].Entity.GltAmountBase,
                    AmountLocal = account.Accounts[0].Entity.GltAmountLocal == null ? 0 : account.Accounts[0].Entity.GltAmountLocal,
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
                    DebitAccount = new EvraTo.DataServices.Shared.Contracts.Accounts.GeneralLedgerVoucherAccount
                    {
                        AccountId = account.Accounts[0].Entity.AccId,
                        IsDebit = true,
                        GLTId = account.Accounts[0].Entity.GLTId,
                        Auxiliary = coyType != AccountingCompanyType.Ships ? new EvraTo.DataServices.Shared.Contracts.Accounts.AuxiliaryDetail
                        {
                            ClaimsId = account.Accounts[0].Entity.GltClaims,
                            CrewRankId = account.Accounts[0].Entity.GltRank,
                            General1Id = account.Accounts[0].Entity.GltAuxGen1,
                            General3Id = account.Accounts[0].Entity.GltAuxgen3,
                            NationalityId = account.Accounts[0].Entity.GltNationality,
                            SeasonalId = account.Accounts[0].Entity.GltSeasonal,
                            VesselManagementId = account.Accounts[0].Entity.GltAuxVessel,
                        } : new EvraTo.DataServices.Shared.Contracts.Accounts.AuxiliaryDetail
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

                }).ToList();

                // For non-null amounts the credit test is the complement of the debit test: Orig 0
                // with Base -5 is a credit, as is Orig -10 whatever the base. && binds tighter
                // than ||, so the test reads (Orig == 0 and Base < 0) or Orig < 0. The detail
                // carries only a CreditAccount; DebitAccount is left unset.
                List<GeneralLedgerVoucherDetail> recordsHavingCreditOnly = groupedBySortNumberOrGltID.Where(account => account.Accounts.Length == 1 && (account.Accounts[0].Entity.GltAmountOrig == 0 && account.Accounts[0].Entity.GltAmountBase < 0 || account.Accounts[0].Entity.GltAmountOrig < 0)).Select(account => new GeneralLedgerVoucherDetail
                {
                    AlternateRate = account.Accounts[0].Entity.GltAltRate == null ? 0 : account.Accounts[0].Entity.GltAltRate,
                    Amount = account.Accounts[0].Entity.GltAmountOrig == null ? 0 : account.Accounts[0].Entity.GltAmountOrig,
                    AmountBase = account.Accounts[0].Entity.GltAmountBase == null ? 0 : account.Accounts[0].Entity.GltAmountBase,
                    AmountLocal = account.Accounts[0].Entity.GltAmountLocal == null ? 0 : account.Accounts[0].Entity.GltAmountLocal,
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
                    CreditAccount = new EvraTo.DataServices.Shared.Contracts.Accounts.GeneralLedgerVoucherAccount
                    {
                        AccountId = account.Accounts[0].Entity.AccId,
                        GLTId = account.Accounts[0].Entity.GLTId,
                        Auxiliary = coyType != AccountingCompanyType.Ships ? new EvraTo.DataServices.Shared.Contracts.Accounts.AuxiliaryDetail
                        {
                            ClaimsId = account.Accounts[0].Entity.GltClaims,
                            CrewRankId = account.Accounts[0].Entity.GltRank,
                            General1Id = account.Accounts[0].Entity.GltAuxGen1,
                            General3Id = account.Accounts[0].Entity.GltAuxgen3,
                            NationalityId = account.Accounts[0].Entity.GltNationality,
                            SeasonalId = account.Accounts[0].Entity.GltSeasonal,
                            VesselManagementId = account.Accounts[0].Entity.GltAuxVessel,
                        } : new EvraTo.DataServices.Shared.Contracts.Accounts.AuxiliaryDetail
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

                }).ToList();

                // Groups of three or more lines are not paired. Each line with an amount becomes
                // its own one-sided detail and is appended to the debit-only or credit-only list.
                // Unlike the single-line case, these details do not copy RechargeCode,
                // RechargeType or HasRecoveryLines.
                foreach (var item in groupedBySortNumberOrGltID.Where(item => item.Accounts.Length > 2))
                {
                    foreach (var entry in item.Accounts)
                    {

                        // Here only a negative original amount makes a credit, and the base amount
                        // is not consulted. So Orig 0 with Base -5 is a debit inside a group of
                        // three, while the same line on its own would be a credit.
                        if (entry.Entity.GltAmountOrig.HasValue && entry.Entity.GltAmountOrig < 0)
                        {

                            recordsHavingCreditOnly.Add(new GeneralLedgerVoucherDetail
                            {
                                AlternateRate = entry.Entity.GltAltRate == null ? 0 : entry.Entity.GltAltRate,
                                Amount = entry.Entity.GltAmountOrig == null ? 0 : entry.Entity.GltAmountOrig,
                                AmountBase = entry.Entity.GltAmountBase == null ? 0 : entry.Entity.GltAmountBase,
                                AmountLocal = entry.Entity.GltAmountLocal == null ? 0 : entry.Entity.GltAmountLocal,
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
                                CreditAccount = new EvraTo.DataServices.Shared.Contracts.Accounts.GeneralLedgerVoucherAccount
                                {
                                    AccountId = entry.Entity.AccId,
                                    GLTId = entry.Entity.GLTId,
                                    Auxiliary = coyType != AccountingCompanyType.Ships ? new EvraTo.DataServices.Shared.Contracts.Accounts.AuxiliaryDetail
                                    {
                                        ClaimsId = entry.Entity.GltClaims,
                                        CrewRankId = entry.Entity.GltRank,
                                        General1Id = entry.Entity.GltAuxGen1,
                                        General3Id = entry.Entity.GltAuxgen3,
                                        NationalityId = entry.Entity.GltNationality,
                                        SeasonalId = entry.Entity.GltSeasonal,
                                        VesselManagementId = entry.Entity.GltAuxVessel,
                                    } : new EvraTo.DataServices.Shared.Contracts.Accounts.AuxiliaryDetail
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
                        else if (entry.Entity.GltAmountOrig.HasValue || entry.Entity.GltAmountBase.HasValue)
                        {
                            // Reached when the original amount is zero or positive, or when it is
                            // null while the base amount has a value (Orig null with Base -5 is a
                            // debit here). A line with both amounts null matches neither branch
                            // and gets no detail.
                            recordsHavingDebitOnly.Add(new GeneralLedgerVoucherDetail
                            {
                                AlternateRate = entry.Entity.GltAltRate == null ? 0 : entry.Entity.GltAltRate,
                                Amount = entry.Entity.GltAmountOrig == null ? 0 : entry.Entity.GltAmountOrig,
                                AmountBase = entry.Entity.GltAmountBase == null ? 0 : entry.Entity.GltAmountBase,
                                AmountLocal = entry.Entity.GltAmountLocal == null ? 0 : entry.Entity.GltAmountLocal,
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
                                DebitAccount = new EvraTo.DataServices.Shared.Contracts.Accounts.GeneralLedgerVoucherAccount
                                {
                                    AccountId = entry.Entity.AccId,
                                    IsDebit = true,
                                    GLTId = entry.Entity.GLTId,
                                    Auxiliary = coyType != AccountingCompanyType.Ships ? new EvraTo.DataServices.Shared.Contracts.Accounts.AuxiliaryDetail
                                    {
                                        ClaimsId = entry.Entity.GltClaims,
                                        CrewRankId = entry.Entity.GltRank,
                                        General1Id = entry.Entity.GltAuxGen1,
                                        General3Id = entry.Entity.GltAuxgen3,
                                        NationalityId = entry.Entity.GltNationality,
                                        SeasonalId = entry.Entity.GltSeasonal,
                                        VesselManagementId = entry.Entity.GltAuxVessel,
                                    } : new EvraTo.DataServices.Shared.Contracts.Accounts.AuxiliaryDetail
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

                // The merged order is pairs first, then debit-only details, then credit-only
                // details, with entries from larger groups at the tail of their lists. The stable
                // ordering below keeps this order among details with equal sort order and amount.
                recordsHavingDebitAndCreditBoth.AddRange(recordsHavingDebitOnly);

                // Credit-only details go last, so on ties in the ordering below they follow the
                // debits.
                recordsHavingDebitAndCreditBoth.AddRange(recordsHavingCreditOnly);

                // With no voucher, the built details are discarded and nothing is awaited; only
                // the final refresh runs.
                if (this._voucher != null)
                {

                    // Fetched once, before the line details are attached, and used only by
                    // SetVoucherDetails; nothing in this method checks it directly.
                    CancellationToken cancelToken = this.GetCurrentCancellationToken();

                    if (_voucher.LineDetail != null)
                    {
                        // Appending keeps the existing line details in front, and only the new
                        // batch is sorted. Ordering is by SortOrderNumber then Amount. Under the
                        // default nullable comparer, null values sort before any value, and LINQ
                        // ordering is stable, so equal keys keep the merged order. When grouping
                        // fell back to GLTId, lines with a null sort order lead the batch,
                        // followed by those with 0, ahead of positive sort orders.
                        _voucher.LineDetail.AddRange(recordsHavingDebitAndCreditBoth.OrderBy(l => l.SortOrderNumber).ThenBy(l => l.Amount).Select(item => new GeneralLedgerVoucherDetailViewModel(item, this.NavigationContext)).ToList());
                    }
                    else
                    {
                        // When the voucher has no list yet, the sorted batch becomes its list,
                        // with the same ordering as in the append branch.
                        _voucher.LineDetail = recordsHavingDebitAndCreditBoth.OrderBy(l => l.SortOrderNumber).ThenBy(l => l.Amount).Select(item => new GeneralLedgerVoucherDetailViewModel(item, this.NavigationContext)).ToList();
                    }

                    // Runs after the line details are in place. The method yields here, and
                    // everything after it, including the tab and command refresh, runs only once
                    // this call completes.
                    await SetVoucherDetails(Parameter, cancelToken);

                    // The voucher is marked dirty only after SetVoucherDetails has finished. If
                    // that call throws, this line and the refresh below do not run.
                    _voucher.SetStartMarkDirty();
                }

            }

            // Runs whether or not the guard at the top passed, so an empty or missing line list
            // still updates tab visibility.
            if (_changeTabsVisibility != null)
            {
                _changeTabsVisibility();
            }
            // Runs last, after all voucher changes, so command availability is re-evaluated
            // against the final voucher state.
            this.RaiseCommandChanges();
        }
    }
}
