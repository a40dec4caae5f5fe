/*
 * Checks the lines of an uploaded vessel voucher against the accounting company held in Entity,
 * and marks each failing line by appending messages to its Errors builder. If the company details
 * are missing, every line is flagged and returned at once. Otherwise it derives a permitted
 * transaction-date window from the company's cut-off, then fetches currency rates, chart account
 * details, company aux settings and the currency lookup in parallel. It merges the chart and
 * company aux flags into ChartDetail rows, and then fetches, again in parallel, only the aux code
 * kinds that some line supplies and some account requires. A single pass over the lines checks
 * date, account, currency, required auxes, amount and text while summing debits and credits; an
 * unbalanced voucher flags every line. The method returns the input list when any line carries
 * errors and null when none do.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Win32;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Remoting.Contexts;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using static EvraTo.Framework.Ledger.ViewModel.Start.LedgerViewModel;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using System.Windows.Controls;
using EvraTo.Contracts.Custom;


namespace EvraTo.Framework.Ledger.ViewModel.Start
{
    /// <summary>
    /// ViewModel for Ledger Module
    /// </summary>
    public partial class LedgerViewModel : BaseScrollItem<LedgerCustomEntity>
    {
        /// <summary>
        /// Validate the vessel voucher created from upload
        /// </summary>
        /// <param name="detailAccountRequest">list of detail lines</param>
        /// <param name="coyId">company id</param>
        /// <param name="cancellationToken">cancellation token</param>
        /// <returns>Task</returns>
        private async Task<List<VesselVoucherDetailLine>> ValidateVesselVoucherDetails(List<VesselVoucherDetailLine> detailAccountRequest, string coyId, CancellationToken cancellationToken = default)
        {
            string coyCurr = null;

            DateTime? cutOffDate = null, allowedFutureDate = null;

            List<string> accountList = new List<string>();

            // Collects every non-blank debit and credit account from all lines, duplicates
            // included. The list is de-duplicated when sent to the chart lookup, and it is also
            // used to filter the company aux rows down to accounts that appear on the voucher.
            accountList.AddRange(detailAccountRequest.SelectMany(x => new[] { x.DR_Account, x.CR_Account }).Where(account => !string.IsNullOrWhiteSpace(account)));

            List<AccountingCompanyAuxListResponse> accCompAuxes = null;

            List<Lookup> currencyList = null;

            // Without a company id none of the lookups below can run, so every line gets the same
            // message. Errors may already hold text when a line comes in, which is why text is
            // appended after a comma instead of replacing what is there.
            if (Entity is null || Entity.AccoutingCompanyDetails is null || string.IsNullOrWhiteSpace(Entity.AccoutingCompanyDetails.CoyId))
            {
                detailAccountRequest.ForEach(element =>
                {
                    if (element.Errors == null)
                    {
                        element.Errors = new StringBuilder("Accounting company details not found.");
                    }
                    else
                    {
                        element.Errors.Append(",Accounting company details not found.");
                    }
                });
                // The early return skips every other check, so lines flagged here carry only this
                // message added by the method.
                return detailAccountRequest;
            }

            // The chart header id is passed to the account lookup, so accounts are resolved within
            // this company's chart.
            string chartHeaderId = Entity.AccoutingCompanyDetails.ChhId;

            coyCurr = Entity.AccoutingCompanyDetails.CoyCurr;

            // The ledger cut-off day itself counts as closed, so the earliest postable day is the
            // day after it; the time-of-day part of the stored value is kept unchanged.
            DateTime? ledgerCutOffDate = Entity.AccoutingCompanyDetails.CoyGeneralLedgerCutoffDate.HasValue ? Entity.AccoutingCompanyDetails.CoyGeneralLedgerCutoffDate.Value.AddDays(1) : null;

            // Fallback source, used only when there is no ledger cut-off: the management start of
            // the first vessel management entry, provided that list and its value are both
            // present.
            DateTime? managementStartDate = Entity.AccoutingCompanyDetails.VesselManagementDetail is not null && Entity.AccoutingCompanyDetails.VesselManagementDetail.FirstOrDefault()?.WelnerenManageStart is not null ? Entity.AccoutingCompanyDetails.VesselManagementDetail.FirstOrDefault().WelnerenManageStart.Value : null;

            // The ledger cut-off wins whenever it has a value. If neither source has a date,
            // cutOffDate stays null and no range check is made for any line; only the missing-date
            // check remains.
            cutOffDate = ledgerCutOffDate ?? managementStartDate;

            if (cutOffDate.HasValue)
            {
                // The upper bound is the earlier of two dates: cut-off plus _thresholdDays, or
                // today plus 18 months.
                DateTime thresholdDate = cutOffDate.Value.AddDays(_thresholdDays);
                DateTime dateFor18Months = DateTime.Now.Date.AddMonths(18);
                // Example: with _thresholdDays at 90 and a cut-off 30 days ago, the threshold
                // lands about 60 days ahead. That is well before 18 months, so it becomes
                // allowedFutureDate. A very large _thresholdDays lets the 18-month cap apply
                // instead.
                allowedFutureDate = (dateFor18Months < thresholdDate) ? dateFor18Months : thresholdDate;
            }

            List<CurrencyRateRequest> request = new List<CurrencyRateRequest>();

            // Rate requests are built only when at least one line has both a currency and a date.
            // Once that is true, every line with a date is added to the request.
            if (detailAccountRequest is not null && detailAccountRequest.Any(x => !string.IsNullOrWhiteSpace(x.Curr) && x.Trans_Date.HasValue))
            {
                // Lines with a date but a blank currency are still added and carry that blank
                // Currency into the request. Lines without a date are left out; the date check
                // fails them anyway.
                foreach (var line in detailAccountRequest.Where(x => x.Trans_Date.HasValue))
                {
                    request.Add(new CurrencyRateRequest()
                    {
                        Currency = (line.Curr),
                        TransactionDate = line.Trans_Date.Value
                    }
                        );
                }
            }

            List<CurrencyHistoryDetail> rateEntityList = new List<CurrencyHistoryDetail>();
            List<CurrencyRateRequest> distinctrequest = new List<CurrencyRateRequest>();


            // Grouping on the currency and date pair keeps one request per pair. For example,
            // three USD lines on the same day plus one EUR line give two requests. When no request
            // was built, an empty list is sent.
            distinctrequest = request
                       .GroupBy(o => new { o.Currency, o.TransactionDate })
                       .Select(o => o.FirstOrDefault()).ToList();

            CancellationToken cancelToken = cancellationToken;
            // All four lookups are started before any await so they run concurrently, and each one
            // is given the caller's token.
            var task1 = VMService.DataService.AccountsServiceCoreAPI.GetBulkEffectiveCurrRateByDate(distinctrequest, cancelToken);
            var task2 = VMService.DataService.AccountingChartAPI.GetAccountDetails(new AccountDetailsRequest()
            {
                CHH_ID = chartHeaderId,
                AccountIds = accountList.Distinct().ToList(),
            }, cancelToken);
            // Fetches the company-level aux settings; only rows for voucher accounts are kept
            // below.
            var task3 = VMService.DataService.AccountServiceOMNI.GetCoyAuxDetails(Entity.AccoutingCompanyDetails.CoyId, cancelToken);
            // The currency lookup runs alongside the others but is awaited on its own after the
            // three tasks in WhenAll.
            var currListTask = VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(cancelToken);

            // A failure in any of the three awaited lookups surfaces here and ends the method
            // before any line is checked.
            await Task.WhenAll(task1, task2, task3);

            rateEntityList = task1.Result;
            List<AccountDetailsResponse> chartAuxs = task2.Result;
            currencyList = await currListTask;

            if (task3.Result != null)
            {
                // If the service returned null, accCompAuxes stays null and the chart-only branch
                // below is used.
                accCompAuxes = task3.Result.Where(y => accountList.Contains(y.AccId)).ToList();
            }

            List<ChartDetail> chartDetails = new List<ChartDetail>();
            // The merge branch is taken only when the company has aux rows for at least one
            // voucher account.
            if (accCompAuxes is not null && accCompAuxes.Any())
            {
                // Left join of chart rows to company aux rows on account id. DefaultIfEmpty
                // supplies a row holding only AccId, so a chart account without a company row
                // still yields a ChartDetail, and an account with several company rows yields one
                // per row. Each flag becomes 1 when the chart flag or its paired company flag is
                // set. For example, chart AuxClaims 0 with company VesselAux 1 gives ChdAuxClaims
                // 1, while both 0 gives 0.
                chartDetails = chartAuxs
               .SelectMany(l => accCompAuxes.Where(m => m.AccId == l.ACC_ID).DefaultIfEmpty(new AccountingCompanyAuxListResponse() { AccId = l.ACC_ID }),
               (l, m) => new ChartDetail
               {
                   AccId = l.ACC_ID,
                   CurId = l.CurId,
                   ChdCurrType = l.CurrType,
                   ChdAuxClaims = Convert.ToByte(Convert.ToByte(l.AuxClaims) + Convert.ToByte(m.VesselAux) > 0 ? 1 : 0),
                   ChdAuxSeasonal = Convert.ToByte(Convert.ToByte(l.AuxSeasonal) + Convert.ToByte(m.DeptAux) > 0 ? 1 : 0),
                   ChdAuxNationality = Convert.ToByte(Convert.ToByte(l.AuxNationality) + Convert.ToByte(m.EmpAux) > 0 ? 1 : 0),
                   ChdAuxRank = Convert.ToByte(Convert.ToByte(l.AuxRank) + Convert.ToByte(m.ProjectAux) > 0 ? 1 : 0),
                   ChdAuxVessel = Convert.ToByte(Convert.ToByte(l.AuxVessel) + Convert.ToByte(m.GroupCompanyAux) > 0 ? 1 : 0),
                   ChdAuxGen1 = Convert.ToByte(Convert.ToByte(l.AuxGen1) + Convert.ToByte(m.ExpenseAux) > 0 ? 1 : 0),
                   ChdAuxgen3 = Convert.ToByte(Convert.ToByte(l.AuxGen3) + Convert.ToByte(m.Aux7) > 0 ? 1 : 0),
               }).ToList();
            }
            else if (chartAuxs is not null && chartAuxs.Any())
            {
                // With no company aux rows, the chart flags are copied as they are. If the chart
                // lookup also returned nothing, chartDetails stays empty, and every line with
                // exactly one account fails as not in the chart.
                chartDetails = chartAuxs
                    .Select(l => new ChartDetail
                    {
                        AccId = l.ACC_ID,
                        CurId = l.CurId,
                        ChdCurrType = l.CurrType,
                        ChdAuxClaims = Convert.ToByte(l.AuxClaims),
                        ChdAuxSeasonal = Convert.ToByte(l.AuxSeasonal),
                        ChdAuxNationality = Convert.ToByte(l.AuxNationality),
                        ChdAuxRank = Convert.ToByte(l.AuxRank),
                        ChdAuxVessel = Convert.ToByte(l.AuxVessel),
                        ChdAuxGen1 = Convert.ToByte(l.AuxGen1),
                        ChdAuxgen3 = Convert.ToByte(l.AuxGen3),
                    })
               .ToList();
            }

            // Each list starts empty, so a lookup that is not run leaves nothing to match. A
            // required aux that was never fetched therefore fails as missing or invalid in the
            // line pass.
            List<VesselAuxRes> vesselAuxCodes = new List<VesselAuxRes>();
            List<InsuranceCodeRes> claimsAuxCodes = new List<InsuranceCodeRes>();
            List<AuxiliaryResponse> seasonalAuxCodes = new List<AuxiliaryResponse>();
            List<NationalityRes> nationalityAuxCodes = new List<NationalityRes>();
            List<MasterRankRes> rankAuxCodes = new List<MasterRankRes>();
            List<AuxiliaryResponse> general1AuxCodes = new List<AuxiliaryResponse>();
            List<AuxiliaryResponse> general3AuxCodes = new List<AuxiliaryResponse>();

            // These stay null for skipped lookups; the finally block relies on that to tell
            // fetched lists from untouched ones.
            Task<List<VesselAuxRes>> tvesselAuxCodes = null;
            Task<List<InsuranceCodeRes>> tclaimsAuxCodes = null;
            Task<List<AuxiliaryResponse>> tseasonalAuxCodes = null;
            Task<List<NationalityRes>> tnationalityAuxCodes = null;
            Task<List<MasterRankRes>> trankAuxCodes = null;
            Task<List<AuxiliaryResponse>> tgeneral1AuxCodes = null;
            Task<List<AuxiliaryResponse>> tgeneral3AuxCodes = null;
            //Fetch the vessel auxes
            List<System.Threading.Tasks.Task> taskslist = new List<System.Threading.Tasks.Task>();
            // A vessel lookup is made only when some line has a vessel code and some chart row
            // requires a vessel aux. The flag test looks at all chart rows, not only those of the
            // lines that carry a vessel code.
            bool isVesselAux = (detailAccountRequest is not null && detailAccountRequest.Any(x => !string.IsNullOrWhiteSpace(x.Vessel)));
            if (isVesselAux && chartDetails.Any(x => x.ChdAuxVessel == 1))
            {
                List<string> existingVesselAuxCodeList = new List<string>();
                detailAccountRequest.ForEach(x =>
                {
                    // Codes longer than 12 characters are not sent, so lines carrying them find no
                    // match later and get the invalid-vessel message; the other aux kinds below
                    // follow the same pattern.
                    if (!string.IsNullOrWhiteSpace(x.Vessel) && x.Vessel.Length <= 12)
                    {
                        existingVesselAuxCodeList.Add(x.Vessel);
                    }
                });
                // Skips the call when every supplied code was too long. Distinct means a code
                // repeated across lines is requested once.
                if (existingVesselAuxCodeList.Any())
                {
                    tvesselAuxCodes = VMService.DataService.VesselServiceOMNI.GetVesselAuxByAuxCodes(new VesselAuxReq()
                    {
                        AuxCodes = existingVesselAuxCodeList.Distinct().ToList()
                    }, cancelToken);
                    taskslist.Add(tvesselAuxCodes);
                }

            }

            //Fetch the claim auxes
            bool isClaimsAux = (detailAccountRequest is not null && detailAccountRequest.Any(x => !string.IsNullOrWhiteSpace(x.Claims)));
            if (isClaimsAux && chartDetails.Any(x => x.ChdAuxClaims == 1))
            {
                List<string> existingClaimsAuxCodeList = new List<string>();
                detailAccountRequest.ForEach(x =>
                {
                    if (!string.IsNullOrWhiteSpace(x.Claims) && x.Claims.Length <= 12)
                    {
                        existingClaimsAuxCodeList.Add(x.Claims);
                    }
                });
                if (existingClaimsAuxCodeList.Any())
                {
                    // Claim codes are looked up for this company only and with IsIclDeleted false,
                    // under the same 12-character limit.
                    tclaimsAuxCodes = VMService.DataService.InsuranceAPI.GetInsuranceAuxByCoy(new InsuranceCodeReq()
                    {
                        IclNumberAuxs = existingClaimsAuxCodeList.Distinct().ToList(),
                        IsIclDeleted = false,
                        CoyId = Entity.AccoutingCompanyDetails.CoyId,
                    }, cancelToken);
                    taskslist.Add(tclaimsAuxCodes);
                }

            }

            //Fetch the seasonal auxes
            bool isSeasonalAux = (detailAccountRequest is not null && detailAccountRequest.Any(x => !string.IsNullOrWhiteSpace(x.Seasonal)));
            if (isSeasonalAux && chartDetails.Any(x => x.ChdAuxSeasonal == 1))
            {
                List<string> existingSeasonalAuxCodeList = new List<string>();
                detailAccountRequest.ForEach(x =>
                {
                    if (!string.IsNullOrWhiteSpace(x.Seasonal) && x.Seasonal.Length <= 12)
                    {
                        existingSeasonalAuxCodeList.Add(x.Seasonal);
                    }
                });
                if (existingSeasonalAuxCodeList.Any())
                {
                    // Seasonal, General1 and General3 codes all go to the same general aux call,
                    // told apart only by the AuxCodeType sent with them.
                    tseasonalAuxCodes = VMService.DataService.AccountServiceOMNI.GetVesselAuxGeneral(new VesselAuxReq()
                    {
                        AuxCodes = existingSeasonalAuxCodeList.Distinct().ToList(),
                        AuxCodeType = AuxCodeType.Seasonal.GetKeyValue(),
                    }, cancelToken);
                    taskslist.Add(tseasonalAuxCodes);
                }

            }
            //Fetch the nationality auxes
            bool isNationalityAux = (detailAccountRequest is not null && detailAccountRequest.Any(x => !string.IsNullOrWhiteSpace(x.Nationality)));
            if (isNationalityAux && chartDetails.Any(x => x.ChdAuxNationality == 1))
            {
                List<string> existingNationalityAuxCodeList = new List<string>();
                detailAccountRequest.ForEach(x =>
                {
                    if (!string.IsNullOrWhiteSpace(x.Nationality) && x.Nationality.Length <= 12)
                    {
                        existingNationalityAuxCodeList.Add(x.Nationality);
                    }
                });
                if (existingNationalityAuxCodeList.Any())
                {
                    // Nationality codes are sent as ids, and the line pass later matches them
                    // against NatId.
                    tnationalityAuxCodes = VMService.DataService.VVoyageAPI.GetNationality(new NationalityReq()
                    {
                        NatIds = existingNationalityAuxCodeList.Distinct().ToList()
                    }, cancelToken);
                    taskslist.Add(tnationalityAuxCodes);
                }

            }

            //Fetch the rank auxes
            bool isRankAux = (detailAccountRequest is not null && detailAccountRequest.Any(x => !string.IsNullOrWhiteSpace(x.Rank)));
            if (isRankAux && chartDetails.Any(x => x.ChdAuxRank == 1))
            {
                List<string> existingRankAuxCodeList = new List<string>();
                detailAccountRequest.ForEach(x =>
                {
                    // Rank codes are capped at 5 characters rather than 12, so a 6-character rank
                    // is never sent and fails as invalid in the line pass.
                    if (!string.IsNullOrWhiteSpace(x.Rank) && x.Rank.Length <= 5)
                    {
                        existingRankAuxCodeList.Add(x.Rank);
                    }
                });
                if (existingRankAuxCodeList.Any())
                {
                    trankAuxCodes = VMService.DataService.CrewAPI.GetMasterCrewRanks(new Common.Model.Crew.CrewRanksDetailsRequest()
                    {
                        RankIDs = existingRankAuxCodeList.Distinct().ToList(),
                    }, cancelToken);
                    taskslist.Add(trankAuxCodes);
                }

            }

            //Fetch the General1 auxes
            bool isGeneral1Aux = (detailAccountRequest is not null && detailAccountRequest.Any(x => !string.IsNullOrWhiteSpace(x.General1)));
            if (isGeneral1Aux && chartDetails.Any(x => x.ChdAuxGen1 == 1))
            {
                List<string> existingGeneral1AuxCodeList = new List<string>();
                detailAccountRequest.ForEach(x =>
                {
                    if (!string.IsNullOrWhiteSpace(x.General1) && x.General1.Length <= 12)
                    {
                        existingGeneral1AuxCodeList.Add(x.General1);
                    }
                });
                if (existingGeneral1AuxCodeList.Any())
                {
                    // Same general aux call as for seasonal codes, here with the General1 code
                    // type.
                    tgeneral1AuxCodes = VMService.DataService.AccountServiceOMNI.GetVesselAuxGeneral(new VesselAuxReq()
                    {
                        AuxCodes = existingGeneral1AuxCodeList.Distinct().ToList(),
                        AuxCodeType = AuxCodeType.General1.GetKeyValue(),
                    }, cancelToken);
                    taskslist.Add(tgeneral1AuxCodes);
                }

            }
            //Fetch the General3 auxes
            bool isGeneral3Aux = (detailAccountRequest is not null && detailAccountRequest.Any(x => !string.IsNullOrWhiteSpace(x.General3)));
            if (isGeneral3Aux && chartDetails.Any(x => x.ChdAuxgen3 == 1))
            {
                List<string> existingGeneral3AuxCodeList = new List<string>();
                detailAccountRequest.ForEach(x =>
                {
                    if (!string.IsNullOrWhiteSpace(x.General3) && x.General3.Length <= 12)
                    {
                        existingGeneral3AuxCodeList.Add(x.General3);
                    }
                });
                if (existingGeneral3AuxCodeList.Any())
                {
                    // Same general aux call again, with the General3 code type and its own result
                    // list.
                    tgeneral3AuxCodes = VMService.DataService.AccountServiceOMNI.GetVesselAuxGeneral(new VesselAuxReq()
                    {
                        AuxCodes = existingGeneral3AuxCodeList.Distinct().ToList(),
                        AuxCodeType = AuxCodeType.General3.GetKeyValue(),
                    }, cancelToken);
                    taskslist.Add(tgeneral3AuxCodes);
                }

            }
            try
            {
                // Waits for every aux lookup that was started; with none started, WhenAll over the
                // empty list completes at once. A cancellation is caught here and not rethrown.
                await Task.WhenAll(taskslist);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Results are read only from tasks that were started; the kinds that were skipped
                // keep their empty lists.
                if (tvesselAuxCodes != null) { vesselAuxCodes = tvesselAuxCodes.Result; };
                if (tclaimsAuxCodes != null) { claimsAuxCodes = tclaimsAuxCodes.Result; };
                if (tseasonalAuxCodes != null) { seasonalAuxCodes = tseasonalAuxCodes.Result; };
                if (tnationalityAuxCodes != null) { nationalityAuxCodes = tnationalityAuxCodes.Result; };
                if (trankAuxCodes != null) { rankAuxCodes = trankAuxCodes.Result; };
                if (tgeneral1AuxCodes != null) { general1AuxCodes = tgeneral1AuxCodes.Result; };
                if (tgeneral3AuxCodes != null) { general3AuxCodes = tgeneral3AuxCodes.Result; };
            }

            // Running totals of Orig_Amount for debit-only and credit-only lines, filled in the
            // line pass and compared after it.
            decimal debitTotal = 0;
            decimal creditTotal = 0;

            detailAccountRequest.ForEach(element =>
            {
                string error = null;
                string accountValidationError = null;
                string curValidationError = null;


                // Picks at most one date message. A missing date is reported first. Only when both
                // window bounds exist is the date checked against them: first for being before
                // cutOffDate, otherwise for being after allowedFutureDate. The date part of the
                // line is compared with the bound values, which may carry a time. Example: a line
                // dated on the ledger cut-off day itself is earlier than that day plus one, so it
                // fails as before cut-off.
                string dateValidationError = (element.Trans_Date.HasValue) ? ((cutOffDate.HasValue && allowedFutureDate.HasValue) ? ((cutOffDate.HasValue && element.Trans_Date.Value.Date < cutOffDate) ? $"Transaction date cannot be before cut-off date '{cutOffDate.Value.Date}'." : (element.Trans_Date.Value.Date > allowedFutureDate ? $"Transaction date should be on or before threshold date '{allowedFutureDate.Value.Date}'." : null)) : null) : $"Transaction date is missing.";

                // The date message is appended before the aux, account, currency, amount and text
                // messages. It uses a comma and a space as separator, while the later messages use
                // a comma alone.
                if (!string.IsNullOrWhiteSpace(dateValidationError))
                {
                    if (element.Errors == null)
                    {
                        element.Errors = new StringBuilder(dateValidationError);
                    }
                    else
                    {
                        element.Errors.Append($", {dateValidationError}");
                    }
                }

                // A line must name exactly one account side. Both set or both blank is a
                // structural error, and in those cases no chart, currency or aux checks run for
                // the line.
                if (!string.IsNullOrWhiteSpace(element.DR_Account) && !string.IsNullOrWhiteSpace(element.CR_Account))
                {
                    error = "One transaction line cannot have both Debit and Credit account details.";
                }
                else if (string.IsNullOrWhiteSpace(element.DR_Account) && string.IsNullOrWhiteSpace(element.CR_Account))
                {
                    error = "Transaction should have Debit or Credit account details.";
                }
                else
                {
                    // The debit account is used when present, otherwise the credit account.
                    string accountNumber = !string.IsNullOrWhiteSpace(element.DR_Account) ? element.DR_Account : element.CR_Account;

                    // Takes the first match by account id; when the left join produced several
                    // rows for one account, only the first is used.
                    ChartDetail chartDetail = chartDetails
                     .Where(x => x.AccId == accountNumber)
                     .FirstOrDefault();

                    if (chartDetail is not null)
                    {
                        if (!string.IsNullOrWhiteSpace(element.Curr))
                        {
                            // The currency must appear in the lookup by exact Identifier. If the
                            // lookup list is null, every currency fails as not existing.
                            if (currencyList != null && currencyList.Any(x => x.Identifier == element.Curr))
                            {

                                // Type A ties the account to one currency, so the line currency
                                // must equal the chart CurId.
                                if (chartDetail.ChdCurrType == ChartDetailCurrencyType.A.GetKeyValue().ToString())
                                {
                                    curValidationError = (chartDetail.CurId != element.Curr) ? $"Selected Account code does not permit transactions in currency {element.Curr}." : null;
                                }
                                else if (chartDetail.ChdCurrType == ChartDetailCurrencyType.F.GetKeyValue().ToString())
                                {
                                    // Type F allows only the company currency taken from the
                                    // accounting company details.
                                    curValidationError = (element.Curr != coyCurr) ? $"Selected Account code does not permit transactions in currency {element.Curr}." : null;
                                }
                                else
                                {
                                    // Any other type accepts any known currency, provided a rate
                                    // for it is effective on or before the transaction date. For
                                    // example, a rate effective three days before the line passes,
                                    // while one effective only from the day after fails. Undated
                                    // lines get no rate message here because the date check has
                                    // already flagged them.
                                    if (element.Trans_Date.HasValue)
                                    {
                                        if (!rateEntityList.Any(x => x.CurId == element.Curr && x.CrhDateEffective <= element.Trans_Date.Value))
                                        {
                                            curValidationError = $"No valid historical {element.Curr} rate was found for {element.Trans_Date.Value}.";
                                        }
                                    }
                                }
                            }
                            else
                            {
                                curValidationError = $"Currency does not exists.";
                            }
                        }
                        else
                        {
                            curValidationError = $"Currency is missing.";
                        }

                        // Each aux flag set on the account makes that code mandatory on the line.
                        // These messages are appended immediately, so they come before the account
                        // and currency messages, which are held in local strings until after the
                        // checks.
                        if (chartDetail.ChdAuxVessel.HasValue && Convert.ToBoolean(chartDetail.ChdAuxVessel.Value))
                        {
                            string vesselValidationError = null;
                            if (!string.IsNullOrWhiteSpace(element.Vessel))
                            {
                                var fetchedVesselAux = vesselAuxCodes.Where(aux => aux.WelnerenAuxcode == element.Vessel).FirstOrDefault();
                                // A match needs the exact code, including case, in the fetched
                                // list; a fetched row with a blank code counts as no match.
                                if (fetchedVesselAux is null || string.IsNullOrWhiteSpace(fetchedVesselAux.WelnerenAuxcode))
                                {
                                    vesselValidationError = $"Invalid vessel aux.";
                                }
                            }
                            else
                            {
                                vesselValidationError = $"Vessel aux is missing.";
                            }
                            if (!string.IsNullOrWhiteSpace(vesselValidationError))
                            {
                                if (element.Errors == null)
                                {
                                    element.Errors = new StringBuilder(vesselValidationError);
                                }
                                else
                                {
                                    element.Errors.Append($",{vesselValidationError}");
                                }
                            }
                        }

                        // Same pattern for the insurance claim code, matched against IclNumberAux
                        // in the claims list.
                        if (chartDetail.ChdAuxClaims.HasValue && Convert.ToBoolean(chartDetail.ChdAuxClaims.Value))
                        {
                            string claimValidationError = null;
                            if (!string.IsNullOrWhiteSpace(element.Claims))
                            {
                                var fetchedClaimsAux = claimsAuxCodes.Where(aux => aux.IclNumberAux == element.Claims).FirstOrDefault();
                                if (fetchedClaimsAux is null || string.IsNullOrWhiteSpace(fetchedClaimsAux.IclNumberAux))
                                {
                                    claimValidationError = $"Invalid insurance claims aux.";
                                }
                            }
                            else
                            {
                                claimValidationError = $"Insurance claims aux is missing.";
                            }
                            if (!string.IsNullOrWhiteSpace(claimValidationError))
                            {
                                if (element.Errors == null)
                                {
                                    element.Errors = new StringBuilder(claimValidationError);
                                }
                                else
                                {
                                    element.Errors.Append($",{claimValidationError}");
                                }
                            }
                        }

                        // Same pattern for the seasonal code, matched against ShortCode in the
                        // seasonal list.
                        if (chartDetail.ChdAuxSeasonal.HasValue && Convert.ToBoolean(chartDetail.ChdAuxSeasonal.Value))
                        {
                            string seasonalValidationError = null;
                            if (!string.IsNullOrWhiteSpace(element.Seasonal))
                            {
                                var fetchedSeasonalAux = seasonalAuxCodes.Where(aux => aux.ShortCode == element.Seasonal).FirstOrDefault();
                                if (fetchedSeasonalAux is null || string.IsNullOrWhiteSpace(fetchedSeasonalAux.ShortCode))
                                {
                                    seasonalValidationError = $"Invalid seasonal aux.";
                                }
                            }
                            else
                            {
                                seasonalValidationError = $"Seasonal aux is missing.";
                            }
                            if (!string.IsNullOrWhiteSpace(seasonalValidationError))
                            {
                                if (element.Errors == null)
                                {
                                    element.Errors = new StringBuilder(seasonalValidationError);
                                }
                                else
                                {
                                    element.Errors.Append($",{seasonalValidationError}");
                                }
                            }
                        }

                        // Same pattern for the nationality code, matched against NatId.
                        if (chartDetail.ChdAuxNationality.HasValue && Convert.ToBoolean(chartDetail.ChdAuxNationality.Value))
                        {
                            string nationalityValidationError = null;
                            if (!string.IsNullOrWhiteSpace(element.Nationality))
                            {
                                var fetchedNationalityAux = nationalityAuxCodes.Where(aux => aux.NatId == element.Nationality).FirstOrDefault();
                                if (fetchedNationalityAux is null || string.IsNullOrWhiteSpace(fetchedNationalityAux.NatId))
                                {
                                    nationalityValidationError = $"Invalid nationality aux.";
                                }
                            }
                            else
                            {
                                nationalityValidationError = $"Nationality aux is missing.";
                            }
                            if (!string.IsNullOrWhiteSpace(nationalityValidationError))
                            {
                                if (element.Errors == null)
                                {
                                    element.Errors = new StringBuilder(nationalityValidationError);
                                }
                                else
                                {
                                    element.Errors.Append($",{nationalityValidationError}");
                                }
                            }
                        }

                        // Same pattern for the rank code, matched against RnkId; codes over 5
                        // characters were never fetched and so fail here.
                        if (chartDetail.ChdAuxRank.HasValue && Convert.ToBoolean(chartDetail.ChdAuxRank.Value))
                        {
                            string rankValidationError = null;
                            if (!string.IsNullOrWhiteSpace(element.Rank))
                            {
                                var fetchedRankAux = rankAuxCodes.Where(aux => aux.RnkId == element.Rank).FirstOrDefault();
                                if (fetchedRankAux is null || string.IsNullOrWhiteSpace(fetchedRankAux.RnkId))
                                {
                                    rankValidationError = $"Invalid rank aux.";
                                }
                            }
                            else
                            {
                                rankValidationError = $"Rank aux is missing.";
                            }
                            if (!string.IsNullOrWhiteSpace(rankValidationError))
                            {
                                if (element.Errors == null)
                                {
                                    element.Errors = new StringBuilder(rankValidationError);
                                }
                                else
                                {
                                    element.Errors.Append($",{rankValidationError}");
                                }
                            }
                        }

                        // Same pattern for the General1 code, matched against ShortCode in the
                        // General1 list.
                        if (chartDetail.ChdAuxGen1.HasValue && Convert.ToBoolean(chartDetail.ChdAuxGen1.Value))
                        {
                            string generalValidationError = null;
                            if (!string.IsNullOrWhiteSpace(element.General1))
                            {
                                var fetchedGeneral1Aux = general1AuxCodes.Where(aux => aux.ShortCode == element.General1).FirstOrDefault();
                                if (fetchedGeneral1Aux is null || string.IsNullOrWhiteSpace(fetchedGeneral1Aux.ShortCode))
                                {
                                    generalValidationError = $"Invalid general1 aux.";
                                }
                            }
                            else
                            {
                                generalValidationError = $"General1 aux is missing.";
                            }
                            if (!string.IsNullOrWhiteSpace(generalValidationError))
                            {
                                if (element.Errors == null)
                                {
                                    element.Errors = new StringBuilder(generalValidationError);
                                }
                                else
                                {
                                    element.Errors.Append($",{generalValidationError}");
                                }
                            }
                        }

                        // Same pattern for the General3 code, matched against ShortCode in its own
                        // General3 list.
                        if (chartDetail.ChdAuxgen3.HasValue && Convert.ToBoolean(chartDetail.ChdAuxgen3.Value))
                        {
                            string generalValidationError = null;
                            if (!string.IsNullOrWhiteSpace(element.General3))
                            {
                                var fetchedGeneral3Aux = general3AuxCodes.Where(aux => aux.ShortCode == element.General3).FirstOrDefault();
                                if (fetchedGeneral3Aux is null || string.IsNullOrWhiteSpace(fetchedGeneral3Aux.ShortCode))
                                {
                                    generalValidationError = $"Invalid general3 aux.";
                                }
                            }
                            else
                            {
                                generalValidationError = $"General3 aux is missing.";
                            }
                            if (!string.IsNullOrWhiteSpace(generalValidationError))
                            {
                                if (element.Errors == null)
                                {
                                    element.Errors = new StringBuilder(generalValidationError);
                                }
                                else
                                {
                                    element.Errors.Append($",{generalValidationError}");
                                }
                            }
                        }
                    }
                    else
                    {
                        // Reached when exactly one account side is filled but the chart has no row
                        // for it; currency and aux checks are then skipped for the line.
                        accountValidationError = $"Account does not exists in chart.";
                    }
                }

                // The structural, chart and currency messages are appended in this fixed order,
                // after the date and aux messages already added.
                if (!string.IsNullOrWhiteSpace(error))
                {
                    if (element.Errors == null)
                    {
                        element.Errors = new StringBuilder(error);
                    }
                    else
                    {
                        element.Errors.Append($"," + error);
                    }
                }
                if (!string.IsNullOrWhiteSpace(accountValidationError))
                {
                    if (element.Errors == null)
                    {
                        element.Errors = new StringBuilder(accountValidationError);
                    }
                    else
                    {
                        element.Errors.Append($"," + accountValidationError);
                    }
                }
                if (!string.IsNullOrWhiteSpace(curValidationError))
                {
                    if (element.Errors == null)
                    {
                        element.Errors = new StringBuilder(curValidationError);
                    }
                    else
                    {
                        element.Errors.Append($"," + curValidationError);
                    }
                }
                // A missing amount is flagged, and the line is then left out of the totals below.
                if (!element.Orig_Amount.HasValue)
                {
                    if (element.Errors == null)
                    {
                        element.Errors = new StringBuilder("Amount is missing.");
                    }
                    else
                    {
                        element.Errors.Append(",Amount is missing.");
                    }
                }

                // Text over 50 characters is cut to its first 50 on the line itself rather than
                // reported; only blank text counts as an error.
                if (!string.IsNullOrWhiteSpace(element.Text))
                {
                    if (element.Text.Length > 50)
                    {
                        element.Text = element.Text.Substring(0, 50);
                    }

                }
                else
                {
                    if (element.Errors == null)
                    {
                        element.Errors = new StringBuilder("Text is missing.");
                    }
                    else
                    {
                        element.Errors.Append(",Text is missing.");
                    }
                }

                // Only lines with an amount and exactly one account side count toward the totals.
                // A line with both or neither side adds to neither, and amounts are added as
                // given, so a negative amount lowers its side's total.
                if (element.Orig_Amount.HasValue)
                {
                    if (!string.IsNullOrWhiteSpace(element.DR_Account) && string.IsNullOrWhiteSpace(element.CR_Account))
                    {
                        debitTotal += element.Orig_Amount.Value;
                    }
                    else if (string.IsNullOrWhiteSpace(element.DR_Account) && !string.IsNullOrWhiteSpace(element.CR_Account))
                    {
                        creditTotal += element.Orig_Amount.Value;
                    }
                }
            });

            // The voucher must balance as a whole. For example, debits of 100 and 40 against a
            // single credit of 150 give 140 versus 150, so every line, valid or not, gets the
            // balance message.
            if (debitTotal != creditTotal)
            {
                detailAccountRequest.ForEach(element =>
                {
                    if (element.Errors == null)
                    {
                        element.Errors = new StringBuilder("Debit / Credit balance not matching.");
                    }
                    else
                    {
                        element.Errors.Append(",Debit / Credit balance not matching.");

                    }
                });
            }

            // Errors is never cleared by this method, so text a line already carried on input also
            // counts as a failure here.
            if (detailAccountRequest.Any(element => element.Errors != null))
            {
                return detailAccountRequest;
            }
            // Null, not an empty list, means every line passed all checks.
            return null;
        }
    }
}
