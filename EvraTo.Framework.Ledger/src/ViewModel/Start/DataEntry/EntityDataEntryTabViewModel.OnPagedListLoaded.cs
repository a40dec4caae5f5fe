/*
 * Rebuilds the general-ledger voucher's editable line details once the paged list of transaction
 * lines has loaded. It groups the raw lines either by sort order or by GLTId. Each two-line group
 * becomes one debit/credit pair, with the first line as the debit side and the second as the
 * credit side. Single lines and the members of larger groups become one-sided debit or credit
 * rows, classified by the sign of their amount. When editing, account auxiliary flags are fetched
 * first, used to blank out auxiliary values that no longer apply, and later attached to each
 * data-entry row. Finally the rows are handed to the voucher, and the tab visibility, busy state,
 * recovery summary and command states are refreshed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Threading;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    public partial class EntityDataEntryTabViewModel : TabItemViewModel<LedgerViewModel>
    {
        /// <summary>
        /// async void means the caller cannot await this or observe its exceptions; it runs
        /// synchronously up to the first await and then resumes later, so the busy-state and tab
        /// callbacks near the end are what signal completion.
        /// </summary>
        async void OnPagedListLoaded()
        {
            // All the line building is gated on there being at least one line and a fully
            // populated parameter; when it is skipped, the callbacks and summary update after the
            // block still run.
            if (GLTransactionLines != null && GLTransactionLines.Any() && Parameter != null && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null)
            {
                // Chooses the grouping key further down: true groups by GLTId, false groups by
                // sort order.
                bool sortParameter = false;
                // The cheque number is taken only for vouchers whose type matches the PR journal
                // description; it is the PaynoteNumber of the first line, and it is null for every
                // other voucher type.
                _chequeNumber = Parameter != null && Parameter.VoucherType == JournalType.PR.GetDescription() ? GLTransactionLines.Select(x => x.Entity.PaynoteNumber).FirstOrDefault() : null;
                // Notifies the view explicitly because the backing field, not the property, was
                // assigned.
                RaisePropertyChanged(() => ChequeNumber);
                // A single line without a usable sort order (null or 0) switches grouping for the
                // whole voucher, because grouping by sort order would lump all such lines under
                // one key ("" for null, "0" for zero) and pair unrelated lines.
                if (GLTransactionLines.Any(item => !item.Entity.GltSortOrder.HasValue || item.Entity.GltSortOrder.Value == 0))
                {
                    sortParameter = true;
                }
                // A copied voucher must not carry over recovery totals. They are zeroed here,
                // before the entities are projected into details below, so the new details start
                // at 0. For the same reason the summary recalculation at the end is skipped for
                // copies.
                if(Parameter.Entity.CallingView == MainGridMenu.CopyVoucher)
                {
                    // ToList materialises the lines so ForEach can be used; the entities
                    // themselves are mutated in place.
                    GLTransactionLines.ToList().ForEach(x => { x.Entity.RecoveryTotal = 0; });

                }
                // One token is shared by the auxiliary lookup and SetVoucherDetails, so a single
                // cancellation stops both awaits.
                var cancelToken = GetCurrentCancellationToken();
                // Starts empty so the later flag lookup always has a list to search, even when not
                // editing or when the service returns null.
                var accountAuxiliariesFlagList = new List<ApplicableAccountAuxiliaries>();
                // Auxiliary applicability is only refreshed for vouchers opened for editing;
                // otherwise line auxiliary values are used as stored.
                if (Parameter != null && Parameter.Entity != null && Parameter.Entity.EnableEdit)
                {
                    // Builds the set of account codes to query: blank AccIds are dropped and
                    // duplicates removed, so each account is requested once.
                    var acc = new List<string>();
                    acc.AddRange(GLTransactionLines.Where(x => !string.IsNullOrEmpty(x.Entity.AccId)).Select(y => y.Entity.AccId).Distinct().ToList());
                    // A null result from the service is replaced with an empty list, so no account
                    // is cleaned and every later flag lookup yields null.
                    accountAuxiliariesFlagList = await UpdateAuxiliaryForExtistingVoucher(acc, cancelToken) ?? new List<ApplicableAccountAuxiliaries>();
                    // After the ?? above this check is always true; it only guards the loop.
                    if (accountAuxiliariesFlagList != null)
                    {
                        // For each account's flag record, every line posted to that account has
                        // its auxiliary values filtered. Lines whose account has no flag record
                        // are left untouched.
                        accountAuxiliariesFlagList.ToList().ForEach(x =>
                        {
                            // Matches on exact AccId equality with the flag's AccountCode.
                            GLTransactionLines.Where(y => y.Entity.AccId == x.AccountCode).ToList().ForEach(z =>
                            {
                                // Each of the following assignments keeps a value only when its
                                // flag is true and the value is non-empty; a false or null flag,
                                // or an empty string, leaves null. Example: Aux7 true with
                                // GltNationality "N1" keeps "N1"; Aux7 false, or Aux7 true with
                                // "", gives null.
                                z.Entity.GltNationality = x.Aux7.HasValue && x.Aux7.Value && !string.IsNullOrEmpty(z.Entity.GltNationality) ? z.Entity.GltNationality: null;
                                // Aux8 controls GltRank.
                                z.Entity.GltRank = x.Aux8.HasValue && x.Aux8.Value && !string.IsNullOrEmpty(z.Entity.GltRank) ? z.Entity.GltRank: null;
                                // Aux9 controls AuoShortCode.
                                z.Entity.AuoShortCode = x.Aux9.HasValue && x.Aux9.Value && !string.IsNullOrEmpty(z.Entity.AuoShortCode) ? z.Entity.AuoShortCode: null;
                                // The Expense flag controls GltSeasonal, which is later copied
                                // into ExpenseId.
                                z.Entity.GltSeasonal = x.Expense.HasValue && x.Expense.Value && !string.IsNullOrEmpty(z.Entity.GltSeasonal) ? z.Entity.GltSeasonal: null;
                                // The Group flag controls GltAuxVessel, which later becomes
                                // GroupId.
                                z.Entity.GltAuxVessel = x.Group.HasValue && x.Group.Value && !string.IsNullOrEmpty(z.Entity.GltAuxVessel) ? z.Entity.GltAuxVessel: null;
                                // The Project flag controls GltAuxgen3, which later becomes
                                // ProjectId.
                                z.Entity.GltAuxgen3 = x.Project.HasValue && x.Project.Value && !string.IsNullOrEmpty(z.Entity.GltAuxgen3) ? z.Entity.GltAuxgen3: null;
                                // The Employee flag controls GltAuxgen2, which later becomes
                                // EmployeeId.
                                z.Entity.GltAuxgen2 = x.Employee.HasValue && x.Employee.Value && !string.IsNullOrEmpty(z.Entity.GltAuxgen2) ? z.Entity.GltAuxgen2: null;
                                // The Department flag controls GltAuxGen1, which later becomes
                                // DepartmentId.
                                z.Entity.GltAuxGen1 = x.Department.HasValue && x.Department.Value && !string.IsNullOrEmpty(z.Entity.GltAuxGen1) ? z.Entity.GltAuxGen1: null;
                                // The Vessel flag controls GltVessel, which later becomes
                                // EntityVesselId.
                                z.Entity.GltVessel = x.Vessel.HasValue && x.Vessel.Value && !string.IsNullOrEmpty(z.Entity.GltVessel) ? z.Entity.GltVessel: null;
                                // Hfmc1 controls GltHfmc1.
                                z.Entity.GltHfmc1 = x.Hfmc1.HasValue && x.Hfmc1.Value && !string.IsNullOrEmpty(z.Entity.GltHfmc1) ? z.Entity.GltHfmc1: null;
                                // Hfmc3 controls GltHfmc3.
                                z.Entity.GltHfmc3 = x.Hfmc3.HasValue && x.Hfmc3.Value && !string.IsNullOrEmpty(z.Entity.GltHfmc3) ? z.Entity.GltHfmc3: null;
                            });
                        });
                    }
                }
                // GroupBy keeps the lines in their original order within each group, which decides
                // which line is treated as Accounts[0] below. Example with sortParameter false:
                // sort orders 1, 1, 2 give group "1" with two lines and group "2" with one. With
                // sortParameter true, each distinct GLTId forms its own group.
                var groupedBySortNumberOrGltID = (from line in GLTransactionLines group line by sortParameter ? line.Entity.GLTId : line.Entity.GltSortOrder.ToString() into grp select new { Key = grp.Key, Accounts = grp.ToArray() }).ToArray();
                // A group of exactly two lines becomes one paired detail. The first line is always
                // the debit side and the second the credit side, whatever their signs.
                List<GeneralLedgerVoucherDetail> recordsHavingDebitAndCreditBoth = (from GltRe in groupedBySortNumberOrGltID where GltRe.Accounts.Length == 2 select new GeneralLedgerVoucherDetail()
                {
                    // All detail-level values (rates, amounts, currency, references, dates,
                    // recharge data, recovery total) come from the first line only; the second
                    // line contributes just its account and auxiliary data.
                    AlternateRate = GltRe.Accounts[0].Entity.GltAltRate ?? 0,
                    Amount = GltRe.Accounts[0].Entity.GltAmountOrig ?? 0,
                    AmountBase = GltRe.Accounts[0].Entity.GltAmountBase ?? 0,
                    AmountLocal = GltRe.Accounts[0].Entity.GltAmountLocal ?? 0,
                    AmountUSD = GltRe.Accounts[0].Entity.GltAmountBaseUsd,
                    AmountEuro = GltRe.Accounts[0].Entity.GltAmountBaseEuro,
                    CurrencyId = GltRe.Accounts[0].Entity.CurId,
                    LinkedLine = GltRe.Accounts[0].Entity.GltLinkedLine,
                    LinkedLineType = GltRe.Accounts[0].Entity.GltLinkedLineType,
                    RecordNumber = GltRe.Accounts[0].Entity.GltRecNo,
                    Reference = GltRe.Accounts[0].Entity.GltRef,
                    Remarks = GltRe.Accounts[0].Entity.GltText,
                    SortOrderNumber = GltRe.Accounts[0].Entity.GltSortOrder,
                    TransactionDate = GltRe.Accounts[0].Entity.GltDateTran,
                    LinkVoucher = GltRe.Accounts[0].Entity.GltLinkVoucher,
                    RechargeCode = GltRe.Accounts[0].Entity.GltRechargeCode,
                    RechargeType = GltRe.Accounts[0].Entity.GltRechargeType,
                    HasRecoveryLines = GltRe.Accounts[0].Entity.GltHasRecoveryLines,
                    DebitAccount = new GeneralLedgerVoucherAccount
                    {
                        AccountDescription = GltRe.Accounts[0].Entity.AccountDescription,
                        AccountId = GltRe.Accounts[0].Entity.AccId,
                        IsDebit = true,
                        GLTId = GltRe.Accounts[0].Entity.GLTId,
                        CurrencyType = GltRe.Accounts[0].Entity.ChdCurrType,
                        Auxiliary = new AuxiliaryDetail
                        {
                            EntityVesselId = GltRe.Accounts[0].Entity.GltVessel,
                            DepartmentId = GltRe.Accounts[0].Entity.GltAuxGen1,
                            EmployeeId = GltRe.Accounts[0].Entity.GltAuxgen2,
                            ProjectId = GltRe.Accounts[0].Entity.GltAuxgen3,
                            GroupId = GltRe.Accounts[0].Entity.GltAuxVessel,
                            ExpenseId = GltRe.Accounts[0].Entity.GltSeasonal,
                            Aux7Id = GltRe.Accounts[0].Entity.GltNationality,
                            Aux8Id = GltRe.Accounts[0].Entity.GltRank,
                            Aux9Id = GltRe.Accounts[0].Entity.AuoShortCode,
                            Hfmc1ShortCode = GltRe.Accounts[0].Entity.GltHfmc1,
                            Hfmc3ShortCode = GltRe.Accounts[0].Entity.GltHfmc3
                        },
                        IsDocumentAttached = GltRe.Accounts[0].Entity.GltDocAttached,
                        IsBankAccount = GltRe.Accounts[0].Entity.IsBankAccount,
                        GltOpen = GltRe.Accounts[0].Entity.GltOpen
                    },
                    CreditAccount = new GeneralLedgerVoucherAccount
                    {
                        AccountDescription = GltRe.Accounts[1].Entity.AccountDescription,
                        AccountId = GltRe.Accounts[1].Entity.AccId,
                        GLTId = GltRe.Accounts[1].Entity.GLTId,
                        CurrencyType = GltRe.Accounts[1].Entity.ChdCurrType,
                        Auxiliary = new AuxiliaryDetail
                        {
                            EntityVesselId = GltRe.Accounts[1].Entity.GltVessel,
                            DepartmentId = GltRe.Accounts[1].Entity.GltAuxGen1,
                            EmployeeId = GltRe.Accounts[1].Entity.GltAuxgen2,
                            ProjectId = GltRe.Accounts[1].Entity.GltAuxgen3,
                            GroupId = GltRe.Accounts[1].Entity.GltAuxVessel,
                            ExpenseId = GltRe.Accounts[1].Entity.GltSeasonal,
                            Aux7Id = GltRe.Accounts[1].Entity.GltNationality,
                            Aux8Id = GltRe.Accounts[1].Entity.GltRank,
                            Aux9Id = GltRe.Accounts[1].Entity.AuoShortCode,
                            Hfmc1ShortCode = GltRe.Accounts[1].Entity.GltHfmc1,
                            Hfmc3ShortCode = GltRe.Accounts[1].Entity.GltHfmc3
                        },
                        IsDocumentAttached = GltRe.Accounts[1].Entity.GltDocAttached,
                        IsBankAccount = GltRe.Accounts[1].Entity.IsBankAccount,
                        GltOpen = GltRe.Accounts[1].Entity.GltOpen
                    },
                    RecoveryTotal = GltRe.Accounts[0].Entity.RecoveryTotal,
                }).ToList();

                // Single-line groups count as debit when the original amount is non-negative. When
                // the original amount is exactly 0, the sign of the base amount decides instead.
                // Example: orig 100 → debit; orig 0 with base 25 → debit; orig 0 with base -25 →
                // credit.
                List<GeneralLedgerVoucherDetail> recordsHavingDebitOnly = (from GltDo in groupedBySortNumberOrGltID
                                                                          where GltDo.Accounts.Length == 1 && (GltDo.Accounts[0].Entity.GltAmountOrig == 0 ? GltDo.Accounts[0].Entity.GltAmountBase >= 0 : GltDo.Accounts[0].Entity.GltAmountOrig >= 0)
                                                                          select new GeneralLedgerVoucherDetail()
                                                                          {
                                                                              // Since this line has no partner, only DebitAccount
                                                                              // is filled and CreditAccount stays unset.
                                                                              AlternateRate = GltDo.Accounts[0].Entity.GltAltRate ?? 0,
                                                                              Amount = GltDo.Accounts[0].Entity.GltAmountOrig ?? 0,
                                                                              AmountBase = GltDo.Accounts[0].Entity.GltAmountBase ?? 0,
                                                                              AmountLocal = GltDo.Accounts[0].Entity.GltAmountLocal ?? 0,
                                                                              AmountUSD = GltDo.Accounts[0].Entity.GltAmountBaseUsd,
                                                                              AmountEuro = GltDo.Accounts[0].Entity.GltAmountBaseEuro,
                                                                              CurrencyId = GltDo.Accounts[0].Entity.CurId,
                                                                              LinkedLine = GltDo.Accounts[0].Entity.GltLinkedLine,
                                                                              LinkedLineType = GltDo.Accounts[0].Entity.GltLinkedLineType,
                                                                              RecordNumber = GltDo.Accounts[0].Entity.GltRecNo,
                                                                              Reference = GltDo.Accounts[0].Entity.GltRef,
                                                                              Remarks = GltDo.Accounts[0].Entity.GltText,
                                                                              SortOrderNumber = GltDo.Accounts[0].Entity.GltSortOrder,
                                                                              TransactionDate = GltDo.Accounts[0].Entity.GltDateTran,
                                                                              LinkVoucher = GltDo.Accounts[0].Entity.GltLinkVoucher,
                                                                              RechargeCode = GltDo.Accounts[0].Entity.GltRechargeCode,
                                                                              RechargeType = GltDo.Accounts[0].Entity.GltRechargeType,
                                                                              HasRecoveryLines = GltDo.Accounts[0].Entity.GltHasRecoveryLines,
                                                                              DebitAccount = new GeneralLedgerVoucherAccount
                                                                              {
                                                                                  AccountDescription = GltDo.Accounts[0].Entity.AccountDescription,
                                                                                  AccountId = GltDo.Accounts[0].Entity.AccId,
                                                                                  IsDebit = true,
                                                                                  GLTId = GltDo.Accounts[0].Entity.GLTId,
                                                                                  CurrencyType = GltDo.Accounts[0].Entity.ChdCurrType,
                                                                                  Auxiliary = new AuxiliaryDetail
                                                                                  {
                                                                                      EntityVesselId = GltDo.Accounts[0].Entity.GltVessel,
                                                                                      DepartmentId = GltDo.Accounts[0].Entity.GltAuxGen1,
                                                                                      EmployeeId = GltDo.Accounts[0].Entity.GltAuxgen2,
                                                                                      ProjectId = GltDo.Accounts[0].Entity.GltAuxgen3,
                                                                                      GroupId = GltDo.Accounts[0].Entity.GltAuxVessel,
                                                                                      ExpenseId = GltDo.Accounts[0].Entity.GltSeasonal,
                                                                                      Aux7Id = GltDo.Accounts[0].Entity.GltNationality,
                                                                                      Aux8Id = GltDo.Accounts[0].Entity.GltRank,
                                                                                      Aux9Id = GltDo.Accounts[0].Entity.AuoShortCode,
                                                                                      Hfmc1ShortCode = GltDo.Accounts[0].Entity.GltHfmc1,
                                                                                      Hfmc3ShortCode = GltDo.Accounts[0].Entity.GltHfmc3
                                                                                  },
                                                                                  IsDocumentAttached = GltDo.Accounts[0].Entity.GltDocAttached,
                                                                                  IsBankAccount = GltDo.Accounts[0].Entity.IsBankAccount,
                                                                                  GltOpen = GltDo.Accounts[0].Entity.GltOpen
                                                                              },
                                                                              RecoveryTotal = GltDo.Accounts[0].Entity.RecoveryTotal
                                                                          }).ToList();

                // This is the mirror of the debit test: orig -40 → credit; orig 0 with base -25 →
                // credit. Lifted nullable comparisons are false for null, so a single line with a
                // null original amount, or with orig 0 and a null base, matches neither filter and
                // is dropped.
                List<GeneralLedgerVoucherDetail> recordsHavingCreditOnly = (from GltCo in groupedBySortNumberOrGltID
                                                                            where GltCo.Accounts.Length == 1 && (GltCo.Accounts[0].Entity.GltAmountOrig == 0 ? GltCo.Accounts[0].Entity.GltAmountBase < 0 : GltCo.Accounts[0].Entity.GltAmountOrig < 0)
                                                                            select new GeneralLedgerVoucherDetail()
                                                                            {
                                                                                // Only CreditAccount is filled here; IsDebit is left
                                                                                // at its default on the credit account.
                                                                                AlternateRate = GltCo.Accounts[0].Entity.GltAltRate ?? 0,
                                                                                Amount = GltCo.Accounts[0].Entity.GltAmountOrig ?? 0,
                                                                                AmountBase = GltCo.Accounts[0].Entity.GltAmountBase ?? 0,
                                                                                AmountLocal = GltCo.Accounts[0].Entity.GltAmountLocal ?? 0,
                                                                                AmountUSD = GltCo.Accounts[0].Entity.GltAmountBaseUsd,
                                                                                AmountEuro = GltCo.Accounts[0].Entity.GltAmountBaseEuro,
                                                                                CurrencyId = GltCo.Accounts[0].Entity.CurId,
                                                                                LinkedLine = GltCo.Accounts[0].Entity.GltLinkedLine,
                                                                                LinkedLineType = GltCo.Accounts[0].Entity.GltLinkedLineType,
                                                                                RecordNumber = GltCo.Accounts[0].Entity.GltRecNo,
                                                                                Reference = GltCo.Accounts[0].Entity.GltRef,
                                                                                Remarks = GltCo.Accounts[0].Entity.GltText,
                                                                                SortOrderNumber = GltCo.Accounts[0].Entity.GltSortOrder,
                                                                                TransactionDate = GltCo.Accounts[0].Entity.GltDateTran,
                                                                                LinkVoucher = GltCo.Accounts[0].Entity.GltLinkVoucher,
                                                                                RechargeCode = GltCo.Accounts[0].Entity.GltRechargeCode,
                                                                                RechargeType = GltCo.Accounts[0].Entity.GltRechargeType,
                                                                                HasRecoveryLines = GltCo.Accounts[0].Entity.GltHasRecoveryLines,
                                                                                CreditAccount = new GeneralLedgerVoucherAccount
                                                                                {
                                                                                    AccountDescription = GltCo.Accounts[0].Entity.AccountDescription,
                                                                                    AccountId = GltCo.Accounts[0].Entity.AccId,
                                                                                    GLTId = GltCo.Accounts[0].Entity.GLTId,
                                                                                    CurrencyType = GltCo.Accounts[0].Entity.ChdCurrType,
                                                                                    Auxiliary = new AuxiliaryDetail
                                                                                    {
                                                                                        EntityVesselId = GltCo.Accounts[0].Entity.GltVessel,
                                                                                        DepartmentId = GltCo.Accounts[0].Entity.GltAuxGen1,
                                                                                        EmployeeId = GltCo.Accounts[0].Entity.GltAuxgen2,
                                                                                        ProjectId = GltCo.Accounts[0].Entity.GltAuxgen3,
                                                                                        GroupId = GltCo.Accounts[0].Entity.GltAuxVessel,
                                                                                        ExpenseId = GltCo.Accounts[0].Entity.GltSeasonal,
                                                                                        Aux7Id = GltCo.Accounts[0].Entity.GltNationality,
                                                                                        Aux8Id = GltCo.Accounts[0].Entity.GltRank,
                                                                                        Aux9Id = GltCo.Accounts[0].Entity.AuoShortCode,
                                                                                        Hfmc1ShortCode = GltCo.Accounts[0].Entity.GltHfmc1,
                                                                                        Hfmc3ShortCode = GltCo.Accounts[0].Entity.GltHfmc3
                                                                                    },
                                                                                    IsDocumentAttached = GltCo.Accounts[0].Entity.GltDocAttached,
                                                                                    IsBankAccount = GltCo.Accounts[0].Entity.IsBankAccount,
                                                                                    GltOpen = GltCo.Accounts[0].Entity.GltOpen
                                                                                },
                                                                                RecoveryTotal = GltCo.Accounts[0].Entity.RecoveryTotal
                                                                            }).ToList();

                // Groups of three or more lines cannot be paired, so each member is split into its
                // own one-sided detail and appended to the debit or credit list.
                foreach (var item in groupedBySortNumberOrGltID.Where(item => item.Accounts.Length > 2))
                {
                    // Each entry is classified independently of the others in its group.
                    foreach (var entry in item.Accounts)
                    {
                        // Only the original amount decides credit here. A member with orig 0 and a
                        // negative base is treated as a debit, unlike the single-line rule above.
                        if (entry.Entity.GltAmountOrig != null && entry.Entity.GltAmountOrig < 0)
                        {
                            // These details omit RechargeCode, RechargeType, HasRecoveryLines,
                            // RecoveryTotal and IsBankAccount, so those stay at their defaults for
                            // lines split out of large groups.
                            recordsHavingCreditOnly.Add(new GeneralLedgerVoucherDetail()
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
                                CreditAccount = new GeneralLedgerVoucherAccount
                                {
                                    AccountDescription = entry.Entity.AccountDescription,
                                    AccountId = entry.Entity.AccId,
                                    GLTId = entry.Entity.GLTId,
                                    CurrencyType = entry.Entity.ChdCurrType,
                                    Auxiliary = new AuxiliaryDetail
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
                                    GltOpen = entry.Entity.GltOpen
                                }
                            });
                        }
                        else if (entry.Entity.GltAmountOrig != null || entry.Entity.GltAmountBase != null)
                        {
                            // Reached when the original amount is non-negative, or null while the
                            // base amount is present. A member with both amounts null produces no
                            // detail at all.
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
                                DebitAccount = new GeneralLedgerVoucherAccount
                                {
                                    AccountDescription = entry.Entity.AccountDescription,
                                    AccountId = entry.Entity.AccId,
                                    IsDebit = true,
                                    GLTId = entry.Entity.GLTId,
                                    CurrencyType = entry.Entity.ChdCurrType,
                                    Auxiliary = new AuxiliaryDetail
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
                                    GltOpen = entry.Entity.GltOpen
                                }
                            });
                        }
                    }
                }

                // The paired list doubles as the combined result: pairs first, then debit-only,
                // then credit-only. This order matters only as a tie-break, because the sort below
                // is stable.
                recordsHavingDebitAndCreditBoth.AddRange(recordsHavingDebitOnly);
                recordsHavingDebitAndCreditBoth.AddRange(recordsHavingCreditOnly);

                // With no voucher the grouped details are discarded and the voucher steps,
                // including SetStartMarkDirty, are skipped.
                if (_voucher != null)
                {
                    // An existing LineDetail list is appended to rather than replaced, so details
                    // already present stay in it.
                    if (_voucher.LineDetail != null)
                    {
                        // Rows are ordered by sort order, then amount. Null sort orders come
                        // first, and for equal sort orders a negative credit amount sorts before a
                        // positive debit. Example: (2, 50), (1, -30), (1, 30) end up as (1, -30),
                        // (1, 30), (2, 50).
                        _voucher.LineDetail.AddRange((from l in recordsHavingDebitAndCreditBoth orderby l.SortOrderNumber, l.Amount select new GeneralLedgerVoucherDetailViewModel(item: l, navigationContext: NavigationContext)).ToList());
                    }
                    else
                    {
                        // Same ordering and projection as the append branch, used when the voucher
                        // has no line list yet.
                        _voucher.LineDetail = (from l in recordsHavingDebitAndCreditBoth orderby l.SortOrderNumber, l.Amount select new GeneralLedgerVoucherDetailViewModel(item: l, navigationContext: NavigationContext)).ToList();
                    }
                    // Awaited before the flags are attached, because the loop below works on
                    // DataEntry after SetVoucherDetails has run with the same parameter and token.
                    await SetVoucherDetails(Parameter, cancelToken);
                    // Flags are only attached in edit mode, matching the earlier fetch; otherwise
                    // accountAuxiliariesFlagList is empty.
                    if (Parameter != null && Parameter.Entity != null && Parameter.Entity.EnableEdit && DataEntry != null && DataEntry.Any())
                    {
                        // Each data-entry row receives fresh flag view models for both sides and
                        // then recounts.
                        DataEntry.ToList().ForEach(item =>
                        {
                            // FirstOrDefault yields null when the credit account had no flag
                            // record, and that null is passed to the view model constructor as is.
                            item.CreditAccountFlag = new ApplicableAccountAuxiliariesViewModel(accountAuxiliariesFlagList.Where(y => y.AccountCode == item.CreditAccountId).FirstOrDefault(), NavigationContext);
                            // Same lookup for the debit account; a row with an account missing
                            // from the fetched codes gets a null-backed flag.
                            item.DebitAccountFlag = new ApplicableAccountAuxiliariesViewModel(accountAuxiliariesFlagList.Where(y => y.AccountCode == item.DebitAccountId).FirstOrDefault(), NavigationContext);
                            // The counts are rechecked only after both flags are assigned, so each
                            // check sees the current flag for its side.
                            item.CheckCreditCount();
                            item.CheckDebitCount();
                        });
                    }
                    // Called last, after the rows and flags are in place.
                    _voucher.SetStartMarkDirty();
                }
            }
            // This and the busy callback run whether or not any lines were processed, so the tab
            // is never left hidden or busy after a load.
            if (_changeTabsVisibility != null)
            {
                _changeTabsVisibility();
            }
            if (_isBusyStatusChanged != null)
            {
                // Passes the voucher, which may be null, together with false to signal that
                // loading has finished.
                _isBusyStatusChanged(_voucher, false);
            }
            // The recovery summary is recalculated from the loaded lines except for copied
            // vouchers, whose totals were zeroed above.
            if( DataEntry != null && DataEntry.Summary != null && GLTransactionLines != null && GLTransactionLines.Any() && Parameter.Entity.CallingView != MainGridMenu.CopyVoucher)
            {
                // Lines with a null Entity are skipped so the sum does not dereference null.
                DataEntry.Summary.RecoveryTotal = GLTransactionLines.Where(x => x.Entity != null).Select(y => y.Entity.RecoveryTotal).Sum();
            }
            // Runs last, so command availability reflects the rebuilt rows, flags and summary.
            RaiseCommandChanges();
        }
    }
}
