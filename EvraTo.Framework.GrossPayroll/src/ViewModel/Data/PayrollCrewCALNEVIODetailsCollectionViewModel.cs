/*
 * Builds the rows of a crew seniority grid for one pay id. Each refresh fetches payroll period
 * headers and seniority pay item names first, then fans out to service, contract, personal, rank,
 * pay scale and rate lookups that fill the private response lists. It joins those lists into one
 * row per crew match and works out service years, next anniversaries and rate-based seniority. It
 * then sums period input amounts as contractual seniority and keeps only crew with at least one
 * flagged reason. DisplayDynamicColumns and PayPeriodStartDate are read during RefreshItems, so
 * they need setting before it runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data.Entity;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;
using EvraTo.Contracts.Custom.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    public class PayrollCrewCALNEVIODetailsCollectionViewModel : BaseEditableCollection<PayrollCrewCALNEVIODetailsViewModel>
    {
        /// <summary>
        /// Column headers that GenerateColumns turns into grid columns; first supplied by the
        /// constructor, then replaced during RefreshItems when dynamic columns are on.
        /// </summary>
        private List<PayrollColumnHeader> _columns;
        private string _payId;
        /// <summary>
        /// Set only through DisplayDynamicColumns; when true, RefreshItems rebuilds the columns
        /// from the fetched pay item names and gives every row its own input cells.
        /// </summary>
        private bool _isDisplayDynamicColumns;
        private SpecialisedObservableCollection<DeductionGenericColumn> _dynamicColumnList;
        private DateTime _payPeriodStartDate;
        /// <summary>
        /// Lookup results shared by the fetch methods and the join in RefreshItems; each refresh
        /// clears them and re-creates them empty before fetching, and each fetch replaces a null
        /// result with an empty list.
        /// </summary>
        private List<CrewPayscaleItemNamesResponse> _crewPayscaleItemNamesResponses;
        private List<PayrollPeriodTranHeaderResponse> _payrollPeriodTranHeaderResponses;
        private List<CrewServiceDetailResponse> _crewServiceDetailResponses;
        private List<CrewRanksDetailsResponse> _crewRanksDetailsResponses;
        private List<CrewRankCategoryResponse> _crewRankCategoryResponses;
        private List<CrewContractResponse> _crewContractResponses;
        private List<PayrollPayscaleItemsResponse> _payrollPayscaleItemsResponses;
        private List<CrewPersonalDetailsResponse> _crewPersonalDetailsResponses;
        private List<PayrollPayscaleHeaderResponse> _payrollPayscaleHeaderResponses;
        private List<PayrollPeriodInputsResponse> _payrollPeriodInputsResponses;
        private List<PayrollSeniorityRatesResponse> _payrollSeniorityRatesResponses;

        #region Private Methods
        #region Generate Columns
        /// <summary>
        /// GenerateColumns
        /// </summary>
        private void GenerateColumns()
        {
            // Every call replaces the whole column list, so the grid only shows columns for the
            // current headers; assigning through the property lets bound views see the new
            // collection.
            DynamicColumnList = new SpecialisedObservableCollection<DeductionGenericColumn>();

            #region Contractual Seniority columns
            // Only headers grouped as "Contractual Seniority" become columns; a null header list
            // or one with no such group leaves the column list empty.
            if (_columns != null && _columns.Any(x => x.GroupName == "Contractual Seniority"))
            {
                foreach (var column in _columns.Where(x => x.GroupName == "Contractual Seniority").ToList())
                {
                    // Every column gets the same read-only amount template and styles, a width
                    // between 90 and 100, and the header's own visibility flag.
                    DynamicColumnList.Add(new DeductionGenericColumn(NavigationContext)
                    {
                        HeaderId = column.HeaderId,
                        HeaderGroupName = "CONTRACTUALSENIORITY".ToUpper(),
                        HeaderGroupText = "Contractual Seniority".ToUpper(),
                        Header = column.HeaderName.ToUpper(),
                        ContentTemplate = "AmountCellTemplate",
                        HeaderStyle = "DynamicColumnHeaderStyle",
                        FooterStyle = "GridViewDataColumnFooterStyle",
                        CellStyle = "GridViewCellReadOnlyCustomStyle",
                        MaxWidth = 100,
                        MinWidth = 90,
                        IsVisible = column.IsColumnVisible
                    });
                }
            }
            #endregion
        }
        #endregion ////Generate Columns

        #endregion ////Private Methods
        #region Properties
        /// <summary>
        /// Column definitions for the contractual seniority group, bound by the grid; set to null
        /// by Cleanup.
        /// </summary>
        public SpecialisedObservableCollection<DeductionGenericColumn> DynamicColumnList
        {
            get { return _dynamicColumnList; }
            set { Set(() => DynamicColumnList, ref _dynamicColumnList, value); }
        }

        /// <summary>
        /// PayPeriodStartDate Gets/Sets the value.
        /// </summary>
        public DateTime PayPeriodStartDate
        {
            get { return _payPeriodStartDate; }
            set { Set(() => PayPeriodStartDate, ref _payPeriodStartDate, value); }
        }
        #endregion ////Properties

        #region Ctor
        /// <summary>
        /// Stores the headers and pay id and builds the starting columns; nothing has set
        /// DynamicColumnList at this point, so the columns are always generated here.
        /// </summary>
        public PayrollCrewCALNEVIODetailsCollectionViewModel(List<PayrollColumnHeader> columns, string payId, INavigationContext navigationContext) : base(navigationContext)
        {
            _columns = columns;
            _payId = payId;
            if (DynamicColumnList == null)
            {
                GenerateColumns();
            }
        }
        #endregion ////Ctor

        #region Overridden Methods
        /// <summary>
        /// Does nothing when the pay id is blank. Otherwise it loads all lookups, joins them into
        /// crew rows, computes seniority and totals, optionally rebuilds the dynamic columns,
        /// filters rows down to those with a reason and adds them to the collection.
        /// </summary>
        public override async Task RefreshItems(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_payId))
            {
                #region Clean & Initialize Fields
                //Local variable cleanup
                CleanUpNodeJsApiResponsePrivateProperties();
                //Initialise response local variables
                InitialiseNodeJsApiResponsePrivateProperties();
                #endregion Clean & Initialize Fields

                List<PayrollCrewCALNEVIODetailsViewModel> payrollCrewDetails = null;

                // The busy indicator is always removed in finally; a cancellation is swallowed, so
                // the join below runs on whatever lists were loaded before it.
                AddIsBusy();
                try
                {
                    await GetPayrollCALNEVIOCrewSeniorityDetails(token);
                }
                catch (OperationCanceledException)
                {
                    //No need to do anything
                }
                finally
                {
                    RemoveIsBusy();
                }

                #region Payroll Crew Wage Scale Maintainer Details

                // Service and personal details act as inner joins, so a header with no match on
                // either yields no row. Contract, pay scale item, rank, rank category and
                // seniority rate are left joins through DefaultIfEmpty. The rank key is the
                // budgeted rank when present, else the service rank. A seniority rate must match
                // both PhaId and RnkId of the pay scale item. Several matches for one header yield
                // several rows. Rows are ordered officers first, then by rank sequence (0 without
                // a rank), surname and service start.
                var calnevioCrewDetails = (from ppth in _payrollPeriodTranHeaderResponses
                                       from srv in _crewServiceDetailResponses.Where(x => ppth != null && x != null && ppth.SetId == x.ServiceId)
                                       from crw in _crewPersonalDetailsResponses.Where(x => ppth != null && x != null && ppth.CrwId == x.CrewId)
                                       from contract in _crewContractResponses.Where(x => ppth != null && x != null && ppth.CcdId == x.ContractId).DefaultIfEmpty()
                                       from psw in _payrollPayscaleItemsResponses.Where(x => contract != null && x != null && x.PswId == contract.PswId).DefaultIfEmpty()
                                       from rank in _crewRanksDetailsResponses.Where(x => srv != null && x != null && (!string.IsNullOrEmpty(srv.RnkIdBudgeted) ? srv.RnkIdBudgeted : srv.RankId) == x.RankId).DefaultIfEmpty()
                                       from rankcat in _crewRankCategoryResponses.Where(x => rank != null && x != null && rank.CcaId == x.CcaId).DefaultIfEmpty()
                                       from seniority in _payrollSeniorityRatesResponses.Where(x => psw != null && x != null && psw.PhaId == x.PhaId && psw.RnkId == x.RnkId).DefaultIfEmpty()
                                       orderby rankcat != null && rankcat.IsOfficer descending, rank != null ? rank.RankSequenceNumber : 0, crw.SurName, srv.ServiceStartDate
                                       select new PayrollCrewCALNEVIODetails()
                                       {
                                           // The name field holds "Surname,Forename". Rank start
                                           // comes from the personal seniority date and company
                                           // start from the owner start date. A missing seniority
                                           // rate gives zero rates and maxima.
                                           CrewFirstName = crw != null ? crw.SurName + "," + crw.ForeName : null,
                                           RankShortCode = rank != null ? rank.ShortCode : null,
                                           RankStartDate = crw != null ? crw.SeniorityDate : null,
                                           CompanyStartDate = crw != null ? crw.OwnerStartDate : null,
                                           RankRate = seniority != null ? seniority.RankSeniorityRates.GetValueOrDefault() : 0M,
                                           CompanyRate = seniority != null ? seniority.CompanySeniorityRates.GetValueOrDefault() : 0M,
                                           MaxSeniority = seniority != null ? seniority.SeniorityMax : 0M,
                                           MaxSeniorityRankYears = seniority != null ? seniority.RankSeniorityYears : 0,
                                           MaxSeniorityCompanyYears = seniority != null ? seniority.CompanySeniorityYears : 0,
                                           PpcId = ppth != null ? ppth.PpcId : null,
                                           PhaId = psw != null ? psw.PhaId : null,
                                           RnkId = psw != null ? psw.RnkId : null
                                       }).ToList();
                #endregion

                #region Calculations
                if (calnevioCrewDetails != null && calnevioCrewDetails.Any())
                {
                    foreach (var crew in calnevioCrewDetails)
                    {
                        if (crew == null)
                        {
                            continue;
                        }

                        // Both year counts are null when their start date is missing.
                        crew.CompanyYear = NumberOfYearsCalculator(crew.CompanyStartDate);
                        crew.RankYear = NumberOfYearsCalculator(crew.RankStartDate);

                        // Next anniversaries are used by ApplyFilterConditions to test whether one
                        // falls in the pay period.
                        crew.NextCompanyAnniversary = NextAnniversaryCalculator(crew.CompanyStartDate);
                        crew.NextRankAnniversary = NextAnniversaryCalculator(crew.RankStartDate);

                        // Reset to zero because the input amounts are added onto it further down.
                        crew.TotalContractualSeniority = 0;

                        // A positive maximum caps the years. For example, rank year 7 with a
                        // maximum of 5 uses 5, so a rate of 20 gives 5 × 20 = 100. A maximum of 0
                        // means no cap, so 7 × 20 = 140.
                        var rankYearToCalculate = crew.RankYear >= crew.MaxSeniorityRankYears && crew.MaxSeniorityRankYears > 0 ? crew.MaxSeniorityRankYears : crew.RankYear;
                        crew.RankSeniority = rankYearToCalculate != null ? (decimal)rankYearToCalculate * crew.RankRate : crew.RankSeniority;

                        // Same capping for company years. A null year count leaves
                        // CompanySeniority unchanged instead of computing it.
                        var companyYearToCalculate = crew.CompanyYear >= crew.MaxSeniorityCompanyYears && crew.MaxSeniorityCompanyYears > 0 ? crew.MaxSeniorityCompanyYears : crew.CompanyYear;
                        crew.CompanySeniority = companyYearToCalculate != null ? (decimal)companyYearToCalculate * crew.CompanyRate : crew.CompanySeniority;

                        // Null seniorities count as zero. ApplyFilterConditions compares this
                        // total against TotalContractualSeniority.
                        crew.TotalRateSeniority = crew.RankSeniority.GetValueOrDefault() + crew.CompanySeniority.GetValueOrDefault();
                    }

                    // Rows become view models only after all their computed fields are set.
                    payrollCrewDetails = calnevioCrewDetails.Select(entity => new PayrollCrewCALNEVIODetailsViewModel(entity, NavigationContext, false)).ToList();
                }
                #endregion Calculations

                #region Dynamic Columns
                // A pay item becomes a visible column only if at least one period input for it,
                // across all headers, has a value. _columns is then rebuilt from those items alone
                // and the columns are regenerated. If either list is empty, the columns stay as
                // they were.
                if (_isDisplayDynamicColumns)
                {
                    if (_crewPayscaleItemNamesResponses != null && _crewPayscaleItemNamesResponses.Any() && _payrollPeriodInputsResponses != null && _payrollPeriodInputsResponses.Any())
                    {
                        List<string> seniorityPayElementsToHide = new List<string>();
                        foreach (CrewPayscaleItemNamesResponse payScaleItem in _crewPayscaleItemNamesResponses)
                        {
                            var filteredInputCollection = _payrollPeriodInputsResponses.Where(input => string.Equals(payScaleItem.PsnId, input.PsnId) && input.PpiValue.HasValue);
                            if (filteredInputCollection == null || !filteredInputCollection.Any())
                            {
                                seniorityPayElementsToHide.Add(payScaleItem.PsnId);
                            }
                        }

                        _columns = _crewPayscaleItemNamesResponses
                                    .Select(x => new PayrollColumnHeader()
                                    {
                                        GroupName = "Contractual Seniority",
                                        HeaderName = x.PsnName,
                                        HeaderId = x.PsnId,
                                        IsColumnVisible = !seniorityPayElementsToHide.Contains(x.PsnId),
                                    })
                                    .Where(x => x.IsColumnVisible)
                                    .ToList();

                        GenerateColumns();
                    }
                }
                #endregion  //// Dynamic Columns

                #region Add or Update to Collection
                // Totals are added before filtering because the filter compares them with the rate
                // total.
                if (payrollCrewDetails != null && payrollCrewDetails.Any())
                {
                    if(_isDisplayDynamicColumns)
                    {
                        foreach (var item in payrollCrewDetails)
                        {
                            // For each row and each pay item that has a visible column, a cell is
                            // added carrying the amount of the first input whose PpcId and PsnId
                            // match. The same amount, or 0 when none matches, is added to the
                            // row's contractual total.
                            foreach (var psn in _crewPayscaleItemNamesResponses)
                            {
                                var column = DynamicColumnList.Where(x => x.HeaderId == psn.PsnId).FirstOrDefault();
                                if (column != null && column.IsVisible)
                                {
                                    var input = _payrollPeriodInputsResponses.FirstOrDefault(x => x.PpcId == item.PpcId && x.PsnId == column.HeaderId);

                                    if (item.Columns == null)
                                    {
                                        item.Columns = new SpecialisedObservableCollection<DeductionGenericColumn>();
                                    }

                                    item.Columns.Add(new DeductionGenericColumn(NavigationContext)
                                    {
                                        HeaderId = column.HeaderId,
                                        Identifier = item.PpcId,
                                        HeaderGroupName = column.HeaderGroupName,
                                        HeaderGroupText = !string.IsNullOrWhiteSpace(column.HeaderGroupText) ? column.HeaderGroupText.ToUpper() : null,
                                        Header = column.Header,
                                        ContentTemplate = column.ContentTemplate,
                                        FooterStyle = column.FooterStyle,
                                        Amount = input?.PpiValue
                                    });

                                    item.TotalContractualSeniority += input?.PpiValue ?? 0;
                                } 
                            }
                        }
                    }
                    else
                    {

                        // Without dynamic columns, the same per-row sum of matching input amounts
                        // is made, but no cells are created.
                        if (_crewPayscaleItemNamesResponses != null && _crewPayscaleItemNamesResponses.Any() && _payrollPeriodInputsResponses != null && _payrollPeriodInputsResponses.Any())
                        {
                            foreach (var crew in payrollCrewDetails)
                            {
                                foreach (var psn in _crewPayscaleItemNamesResponses)
                                {
                                    var input = _payrollPeriodInputsResponses.FirstOrDefault(x => x.PpcId == crew.PpcId && x.PsnId == psn.PsnId);
                                    crew.TotalContractualSeniority += input?.PpiValue ?? 0;
                                }
                            }
                        }
                    }

                    // Only rows with at least one flagged reason remain after this.
                    payrollCrewDetails = GetFilteredCrewList(payrollCrewDetails);
                }

                // With no rows left, an Add notification with no items is still raised, so
                // listeners hear that the refresh finished.
                if (payrollCrewDetails != null && payrollCrewDetails.Any())
                {
                    AddRange(payrollCrewDetails);
                }
                else
                {
                    OnCollectionRangeChanged(NotifyCollectionChangedAction.Add, null);
                }
                #endregion Add or Update to Collection
            }

        }

        /// <summary>
        /// Keeps, in their original order, the rows whose SeniorityApplicableReason is non-blank
        /// after ApplyFilterConditions, and calls SetStartMarkDirty on each kept row.
        /// </summary>
        private List<PayrollCrewCALNEVIODetailsViewModel> GetFilteredCrewList(List<PayrollCrewCALNEVIODetailsViewModel> payrollCrewDetails)
        {
            //Create a default List
            List<PayrollCrewCALNEVIODetailsViewModel> crewToDisplay = new List<PayrollCrewCALNEVIODetailsViewModel>();

            if (payrollCrewDetails != null && payrollCrewDetails.Any())
            {
                foreach (PayrollCrewCALNEVIODetailsViewModel crew in payrollCrewDetails)
                {
                    PayrollCrewCALNEVIODetailsViewModel tempCrew = ApplyFilterConditions(crew);
                    if (tempCrew != null)
                    {
                        if (string.IsNullOrWhiteSpace(tempCrew.SeniorityApplicableReason))
                        {
                            continue;
                        }

                        tempCrew.SetStartMarkDirty();
                        crewToDisplay.Add(tempCrew);
                    }
                }
            }

            return crewToDisplay;
        }
        /// <summary>
        /// Collects every reason that applies and writes them, joined by new lines, into
        /// SeniorityApplicableReason. When none apply, the property keeps its previous value.
        /// Returns the same instance it was given.
        /// </summary>
        private PayrollCrewCALNEVIODetailsViewModel ApplyFilterConditions(PayrollCrewCALNEVIODetailsViewModel crew)
        {
            var filterReasons = new List<string>();

            #region Anniversary related checks

            // Anniversaries are cut to the first of their month. For example, 17 March becomes 1
            // March, which then must equal PayPeriodStartDate exactly.
            var nextRankAnivDate = crew.NextRankAnniversary.HasValue ? (DateTime?)new DateTime(crew.NextRankAnniversary.Value.Year, crew.NextRankAnniversary.Value.Month, 1) : null;
            var nextCompanyAnivDate = crew.NextCompanyAnniversary.HasValue ? (DateTime?)new DateTime(crew.NextCompanyAnniversary.Value.Year, crew.NextCompanyAnniversary.Value.Month, 1) : null;

            // When both anniversaries fall in the period, one combined reason is added instead of
            // two.
            if (nextRankAnivDate.HasValue && nextRankAnivDate.Value.Equals(PayPeriodStartDate) && nextCompanyAnivDate.HasValue && nextCompanyAnivDate.Value.Equals(PayPeriodStartDate))
            {
                filterReasons.Add("- " + "Next rank and company anniversary lies in pay period.");
            }
            else if (nextRankAnivDate.HasValue && nextRankAnivDate.Value.Equals(PayPeriodStartDate))
            {
                filterReasons.Add("- " + "Next rank anniversary lies in pay period.");
            }
            else if (nextCompanyAnivDate.HasValue && nextCompanyAnivDate.Value.Equals(PayPeriodStartDate))
            {
                filterReasons.Add("- " + "Next company anniversary lies in pay period.");
            }

            #endregion ////Anniversary related checks

            #region Total Rate Contractual Seniority check
            // Exact decimal comparison. For example, a contractual total of 150 against rank 100
            // plus company 50 adds no reason, while 149.99 would add one.
            if (crew.TotalContractualSeniority != crew.TotalRateSeniority)
            {
                filterReasons.Add("- " + "Total rate seniority is not equal to total contractual seniority.");
            }
            #endregion //// Total Rate Contractual Seniority check

            #region Date checks

            // Both dates missing gives one combined reason; otherwise each missing date gets its
            // own.
            if (!crew.RankStartDate.HasValue && !crew.CompanyStartDate.HasValue)
            {
                filterReasons.Add("- " + "Rank seniority start and owner start dates are missing.");
            }
            else if (!crew.RankStartDate.HasValue)
            {
                filterReasons.Add("- " + "Rank seniority start date is missing.");
            }
            else if (!crew.CompanyStartDate.HasValue)
            {
                filterReasons.Add("- " + "Owner start date is missing.");
            }
            #endregion ////Date checks

            #region Rank and Company rates check
            // An empty rate list flags every row. Otherwise only rate rows matching the row's
            // PhaId and RnkId are checked, and a row with no matching rate rows gets no rate
            // reason.
            if (_payrollSeniorityRatesResponses == null || !_payrollSeniorityRatesResponses.Any())
            {
                filterReasons.Add("- " + "Rank and company seniority rates are missing in wage scale maintainer.");
            }
            else
            {
                // Both clauses may be met by different matching rate rows. Since string.Equals
                // treats two nulls as equal, a row without a pay scale item matches rate rows
                // whose PhaId and RnkId are null.
                if (_payrollSeniorityRatesResponses.Any(seniorityRate => string.Equals(crew.PhaId, seniorityRate.PhaId) && string.Equals(crew.RnkId, seniorityRate.RnkId) && !seniorityRate.RankSeniorityRates.HasValue)
                && _payrollSeniorityRatesResponses.Any(seniorityRate => string.Equals(crew.PhaId, seniorityRate.PhaId) && string.Equals(crew.RnkId, seniorityRate.RnkId) && !seniorityRate.CompanySeniorityRates.HasValue))
                {
                    filterReasons.Add("- " + "Rank and company seniority rates are missing in wage scale maintainer.");
                }
                else if (_payrollSeniorityRatesResponses.Any(seniorityRate => string.Equals(crew.PhaId, seniorityRate.PhaId) && string.Equals(crew.RnkId, seniorityRate.RnkId) && !seniorityRate.RankSeniorityRates.HasValue))
                {
                    filterReasons.Add("- " + "Rank seniority rate is missing in wage scale maintainer.");
                }
                else if (_payrollSeniorityRatesResponses.Any(seniorityRate => string.Equals(crew.PhaId, seniorityRate.PhaId) && string.Equals(crew.RnkId, seniorityRate.RnkId) && !seniorityRate.CompanySeniorityRates.HasValue))
                {
                    filterReasons.Add("- " + "Company seniority rate is missing in wage scale maintainer.");
                }
            }
            #endregion ////Rank and Company rates check

            #region Add reasons the crew is to be added to filter list
            if (filterReasons != null && filterReasons.Any())
            {
                crew.SeniorityApplicableReason = string.Join(Environment.NewLine, filterReasons);
            }
            #endregion ////Add reasons the crew is to be added to filter list

            return crew;
        }
        /// <summary>
        /// Returns null for a missing start date. Otherwise elapsed days from the start date's
        /// midnight to the local now are scaled by the constant and truncated, then 1 is added, so
        /// a start inside the first counted year gives 1 rather than 0. One more is added when now
        /// falls in the start month on an earlier day. The result depends on the run date.
        /// </summary>
        private int? NumberOfYearsCalculator(DateTime? startDate)
        {
            int? durationInYears = null;
            var now = DateTime.Now;

            if (startDate.HasValue)
            {
                durationInYears = Convert.ToInt32(Math.Truncate(now.Subtract(startDate.Value.Date).TotalDays * 0.0027379092633269355));
                
                durationInYears += 1;
                
                if (now.Day < startDate.Value.Day && now.Month == startDate.Value.Month)
                {
                    durationInYears += 1;
                }
            }

            return durationInYears; 
        }

        /// <summary>
        /// Returns null for a missing start date. The anniversary falls this year when its month
        /// and day are today or later, else next year. For example, on 10 June a 15 March start
        /// gives 15 March next year, while a 10 June start gives today. 29 February becomes 28
        /// February in a non-leap target year.
        /// </summary>
        private DateTime? NextAnniversaryCalculator(DateTime? startDate)
        {
            DateTime? nextAnniversary = null;
            var now = DateTime.Now;

            if (startDate.HasValue)
            {
                var year = startDate.Value.Month >= now.Month && !(startDate.Value.Month == now.Month && startDate.Value.Day < now.Day) ? now.Year : now.Year + 1;

                var day = startDate.Value.Day;
                
                if (day == 29 && startDate.Value.Month == 2 && !DateTime.IsLeapYear(year))
                {
                    day = 28;
                }

                nextAnniversary = new DateTime(year, startDate.Value.Month, day);
            }

            return nextAnniversary;
        }
        #endregion ////Overridden Methods

        #region Developer Methods
        /// <summary>
        /// Each list is emptied before being dropped, so any other holder of the same list instance
        /// also sees it empty.
        /// </summary>
        private void CleanUpNodeJsApiResponsePrivateProperties()
        {
            _crewContractResponses?.Clear();
            _crewContractResponses = null;

            _crewRankCategoryResponses?.Clear();
            _crewRankCategoryResponses = null;

            _crewPayscaleItemNamesResponses?.Clear();
            _crewPayscaleItemNamesResponses = null;

            _crewPersonalDetailsResponses?.Clear();
            _crewPersonalDetailsResponses = null;

            _crewRanksDetailsResponses?.Clear();
            _crewRanksDetailsResponses = null;

            _crewServiceDetailResponses?.Clear();
            _crewServiceDetailResponses = null;

            _payrollPayscaleHeaderResponses?.Clear();
            _payrollPayscaleHeaderResponses = null;

            _payrollPayscaleItemsResponses?.Clear();
            _payrollPayscaleItemsResponses = null;

            _payrollPeriodInputsResponses?.Clear();
            _payrollPeriodInputsResponses = null;

            _payrollPeriodTranHeaderResponses?.Clear();
            _payrollPeriodTranHeaderResponses = null;

            _payrollSeniorityRatesResponses?.Clear();
            _payrollSeniorityRatesResponses = null;
        }

        /// <summary>
        /// InitialiseNodeJsApiResponsePrivateProperties
        /// Simply initialises all local response properties
        /// </summary>
        private void InitialiseNodeJsApiResponsePrivateProperties()
        {
            // Fresh empty lists let the join and filter run even when a fetch is skipped or
            // cancelled.
            _crewContractResponses = new List<CrewContractResponse>();
            _crewRankCategoryResponses = new List<CrewRankCategoryResponse>();
            _crewPayscaleItemNamesResponses = new List<CrewPayscaleItemNamesResponse>();
            _crewPersonalDetailsResponses = new List<CrewPersonalDetailsResponse>();
            _crewRanksDetailsResponses = new List<CrewRanksDetailsResponse>();
            _crewServiceDetailResponses = new List<CrewServiceDetailResponse>();
            _payrollPayscaleHeaderResponses = new List<PayrollPayscaleHeaderResponse>();
            _payrollPayscaleItemsResponses = new List<PayrollPayscaleItemsResponse>();
            _payrollPeriodInputsResponses = new List<PayrollPeriodInputsResponse>();
            _payrollPeriodTranHeaderResponses = new List<PayrollPeriodTranHeaderResponse>();
            _payrollSeniorityRatesResponses = new List<PayrollSeniorityRatesResponse>();
        }

        /// <summary>
        /// Fetched only when no names are loaded yet, and only for seniority pay items.
        /// ConfigureAwait(false) means the field may be written off the calling context.
        /// </summary>
        private async Task GetCrewPayscaleItemNamesAsync(CancellationToken token)
        {
            if (_crewPayscaleItemNamesResponses == null || !_crewPayscaleItemNamesResponses.Any())
            {
                CrewPayscaleItemNamesRequest request = new CrewPayscaleItemNamesRequest();

                request.FetchSeniorityItems = true;

                try
                {
                    List<CrewPayscaleItemNamesResponse> result = await VMService.DataService.CrewPayrollAPI.GetCrewPayscaleItemNames(request, token).ConfigureAwait(false);
                    _crewPayscaleItemNamesResponses = result ?? new List<CrewPayscaleItemNamesResponse>();
                }
                catch (OperationCanceledException)
                {
                }
            }
        }
        /// <summary>
        /// Loads period headers for the pay id, limited to six payroll statuses; these headers
        /// drive every later lookup.
        /// </summary>
        private async Task GetPayrollPeriodTranHeaderAsync(CancellationToken token)
        {
            PayrollPeriodTranHeaderRequest request = new PayrollPeriodTranHeaderRequest();
            request.PayId = _payId;
            request.PayrollStatuses = new List<string>() { EnumsHelper.GetKeyValue(PayrollStatus.Approved), EnumsHelper.GetKeyValue(PayrollStatus.Generated), EnumsHelper.GetKeyValue(PayrollStatus.PayrollUploadComplete), EnumsHelper.GetKeyValue(PayrollStatus.PayrollUploadStarted), EnumsHelper.GetKeyValue(PayrollStatus.ReGenerated), EnumsHelper.GetKeyValue(PayrollStatus.ReSubmission) };

            try
            {
                List<PayrollPeriodTranHeaderResponse> result = await VMService.DataService.CrewPayrollAPI.GetPayrollPeriodTranHeaders(request, token).ConfigureAwait(false);
                _payrollPeriodTranHeaderResponses = result ?? new List<PayrollPeriodTranHeaderResponse>();
            }
            catch (OperationCanceledException)
            {
            }
        }
        /// <summary>
        /// Loads service details, then ranks for their distinct rank keys, using the budgeted rank
        /// before the service rank, as the join does.
        /// </summary>
        private async Task GetCrewServiceDetailsAsync(List<string> setIds, CancellationToken token)
        {
            if (setIds != null && setIds.Any())
            {
                CrewServiceDetailRequest request = new CrewServiceDetailRequest { ServiceIDs = setIds };
                
                try
                {
                    List<CrewServiceDetailResponse> result = await VMService.DataService.CrewPlanningAPI.GetCrewServiceDetails(request, token).ConfigureAwait(false);
                    _crewServiceDetailResponses = result ?? new List<CrewServiceDetailResponse>();
                }
                catch (OperationCanceledException)
                {
                }

                if (_crewServiceDetailResponses != null && _crewServiceDetailResponses.Any())
                {
                    await GetCrewRanksAsync(_crewServiceDetailResponses.Where(x => !string.IsNullOrEmpty(x.RnkIdBudgeted) || !string.IsNullOrEmpty(x.RankId)).Select(x => !string.IsNullOrEmpty(x.RnkIdBudgeted) ? x.RnkIdBudgeted : x.RankId).Distinct().ToList(), token);
                }
            }
        }

        /// <summary>
        /// Inactive ranks are included so rows keep a rank even if it is no longer active. Rank
        /// categories for the distinct category ids are loaded next.
        /// </summary>
        private async Task GetCrewRanksAsync(List<string> rankIds, CancellationToken token)
        {
            if (rankIds != null && rankIds.Any())
            {
                CrewRanksDetailsRequest request = new CrewRanksDetailsRequest();
                request.RankIDs = rankIds;
                request.IncludeInactive = true;

                try
                {
                    List<CrewRanksDetailsResponse> result = await VMService.DataService.CrewAPI.GetCrewRanks(request, token).ConfigureAwait(false);
                    _crewRanksDetailsResponses = result ?? new List<CrewRanksDetailsResponse>();
                }
                catch (OperationCanceledException)
                {
                }

                if (_crewRanksDetailsResponses != null && _crewRanksDetailsResponses.Any())
                {
                    await GetCrewRankCategoryAsync(_crewRanksDetailsResponses.Where(x => !string.IsNullOrEmpty(x.CcaId)).Select(x => x.CcaId).Distinct().ToList(), token);
                }
            }
        }

        private async Task GetCrewRankCategoryAsync(List<string> categoryIds, CancellationToken token)
        {
            if (categoryIds != null && categoryIds.Any())
            {
                CrewRankCategoryRequest request = new CrewRankCategoryRequest();
                request.RankCategoryIds = categoryIds;
                try
                {
                    List<CrewRankCategoryResponse> result = await VMService.DataService.CrewAPI.GetCrewRankCategoryDetails(request, token).ConfigureAwait(false);
                    _crewRankCategoryResponses = result ?? new List<CrewRankCategoryResponse>();
                }
                catch (OperationCanceledException)
                {
                }
            }
        }

        /// <summary>
        /// Loads contracts, then the pay scale items for their distinct PswIds.
        /// </summary>
        private async Task GetCrewContractDetailsAsync(List<string> ccdIds, CancellationToken token)
        {
            if (ccdIds != null && ccdIds.Any())
            {
                CrewContractDetailsRequest request = new CrewContractDetailsRequest();
                request.ContractIDs = ccdIds;

                try
                {
                    List<CrewContractResponse> contracts = await VMService.DataService.CrewPlanningAPI.GetCrewContractDetails(request, token).ConfigureAwait(false);
                    _crewContractResponses = contracts ?? new List<CrewContractResponse>();
                }
                catch (OperationCanceledException)
                {
                }

                if (_crewContractResponses != null && _crewContractResponses.Any())
                {
                    await GetPayrollPayscaleItems(_crewContractResponses.Where(x => !string.IsNullOrEmpty(x.PswId)).Select(x => x.PswId).Distinct().ToList(), token);
                }
            }
        }
        /// <summary>
        /// Loads pay scale items, then pay scale headers and seniority rates in parallel for the
        /// same distinct PhaIds.
        /// </summary>
        private async Task GetPayrollPayscaleItems(List<string> pswIds, CancellationToken token)
        {
            if (pswIds != null && pswIds.Any())
            {
                PayrollPayscaleItemsRequest request = new PayrollPayscaleItemsRequest();
                request.PswIds = pswIds;

                try
                {
                    List<PayrollPayscaleItemsResponse> result = await VMService.DataService.CrewPayrollAPI.GetPayrollPayscaleItems(request, token).ConfigureAwait(false);
                    _payrollPayscaleItemsResponses = result ?? new List<PayrollPayscaleItemsResponse>();
                }
                catch (OperationCanceledException)
                {
                }

                if (_payrollPayscaleItemsResponses != null && _payrollPayscaleItemsResponses.Any())
                {
                    await Task.WhenAll(GetPayrollPayscaleHeadersAsync(_payrollPayscaleItemsResponses.Where(x => !string.IsNullOrEmpty(x.PhaId)).Select(x => x.PhaId).Distinct().ToList(), token),
                        GetPayrollSeniorityRatesAsync(_payrollPayscaleItemsResponses.Where(x => !string.IsNullOrEmpty(x.PhaId)).Select(x => x.PhaId).Distinct().ToList(), token));
                }
            }
        }
        /// <summary>
        /// Loads names, seniority dates and owner start dates for the distinct crew ids.
        /// </summary>
        private async Task GetCrewPersonalDetailsAsync(List<string> crwIds, CancellationToken token)
        {
            if (crwIds != null && crwIds.Any())
            {
                CrewPersonalDetailsRequest request = new CrewPersonalDetailsRequest();
                request.CrewIDs = crwIds;

                try
                {
                    List<CrewPersonalDetailsResponse> result = await VMService.DataService.CrewAPI.GetCrewPersonalDetails(request, token).ConfigureAwait(false);
                    _crewPersonalDetailsResponses = result ?? new List<CrewPersonalDetailsResponse>();
                }
                catch (OperationCanceledException)
                {
                }

            }
        }

        private async Task GetPayrollPayscaleHeadersAsync(List<string> phaIds, CancellationToken token)
        {
            if (phaIds != null && phaIds.Any())
            {
                PayrollPayscaleHeaderRequest request = new PayrollPayscaleHeaderRequest();
                request.PhaIds = phaIds;

                try
                {
                    List<PayrollPayscaleHeaderResponse> result = await VMService.DataService.CrewPayrollAPI.GetPayrollPayscaleHeaders(request, token).ConfigureAwait(false);
                    _payrollPayscaleHeaderResponses = result ?? new List<PayrollPayscaleHeaderResponse>();
                }
                catch (OperationCanceledException)
                {
                }
            }
        }
        /// <summary>
        /// Needs both period ids and pay item ids, so no inputs are fetched when either list is
        /// empty.
        /// </summary>
        private async Task GetPayrollPeriodInputsAsync(List<string> ppcIds, List<string> seniorityPayItems, CancellationToken token)
        {
            if (ppcIds != null && ppcIds.Any() && seniorityPayItems != null && seniorityPayItems.Any())
            {
                PayrollPeriodInputsRequest request = new PayrollPeriodInputsRequest();
                request.PpcIds = ppcIds;
                request.PsnIds = seniorityPayItems;
                try
                {
                    List<PayrollPeriodInputsResponse> result = await VMService.DataService.CrewPayrollAPI.GetPayrollPeriodInputs(request, token).ConfigureAwait(false);
                    _payrollPeriodInputsResponses = result ?? new List<PayrollPeriodInputsResponse>();
                }
                catch (OperationCanceledException)
                {
                }
            }
        }

        private async Task GetPayrollSeniorityRatesAsync(List<string> phaIds, CancellationToken token)
        {
            if (phaIds != null && phaIds.Any())
            {
                PayrollSeniorityRatesRequest request = new PayrollSeniorityRatesRequest();
                request.PhaIds = phaIds;

                try
                {
                    List<PayrollSeniorityRatesResponse> result = await VMService.DataService.CrewPayrollAPI.GetPayrollSeniorityRates(request, token).ConfigureAwait(false);
                    _payrollSeniorityRatesResponses = result ?? new List<PayrollSeniorityRatesResponse>();
                }
                catch (OperationCanceledException)
                {
                }
            }
        }

        /// <summary>
        /// If the collection already holds rows, it is reset and the response lists dropped, so a
        /// repeated refresh does not duplicate rows. Headers and pay item names load in parallel
        /// first. The second stage runs only when headers exist and the names list is not null. Its
        /// four branches run in parallel, each chaining further dependent fetches.
        /// </summary>
        private async Task GetPayrollCALNEVIOCrewSeniorityDetails(CancellationToken token)
        {
            #region Make sure there are no duplications
            if (Items != null && Items.Any())
            {
                Reset();
                CleanUpNodeJsApiResponsePrivateProperties();
            }
            #endregion //// Make sure there are no duplications

            await Task.WhenAll(GetPayrollPeriodTranHeaderAsync(token), GetCrewPayscaleItemNamesAsync(token));

            if (_payrollPeriodTranHeaderResponses != null && _payrollPeriodTranHeaderResponses.Any() && _crewPayscaleItemNamesResponses != null)
            {
                await Task.WhenAll(
                    GetCrewServiceDetailsAsync(_payrollPeriodTranHeaderResponses.Where(x => !string.IsNullOrEmpty(x.SetId)).Select(x => x.SetId).Distinct().ToList(), token),
                    GetCrewContractDetailsAsync(_payrollPeriodTranHeaderResponses.Where(x => !string.IsNullOrEmpty(x.CcdId)).Select(x => x.CcdId).Distinct().ToList(), token),
                    GetCrewPersonalDetailsAsync(_payrollPeriodTranHeaderResponses.Where(x => !string.IsNullOrEmpty(x.CrwId)).Select(x => x.CrwId).Distinct().ToList(), token),
                    GetPayrollPeriodInputsAsync(_payrollPeriodTranHeaderResponses.Where(x => !string.IsNullOrEmpty(x.PpcId)).Select(x => x.PpcId).Distinct().ToList(), _crewPayscaleItemNamesResponses.Where(x => !string.IsNullOrEmpty(x.PsnId)).Select(x => x.PsnId).Distinct().ToList(), token));
            }

        }
        /// <summary>
        /// Only affects refreshes started after this call.
        /// </summary>
        public void DisplayDynamicColumns(bool displayDynamicColumns)
        {
            _isDisplayDynamicColumns = displayDynamicColumns;
        }
        #endregion ////Developer Methods

        #region Cleanup
        /// <summary>
        /// Releases the columns and all response lists before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (DynamicColumnList != null)
            {
                DynamicColumnList.Cleanup();
                DynamicColumnList = null;
            }

            _columns?.Clear();
            _columns = null;

            CleanUpNodeJsApiResponsePrivateProperties();

            base.Cleanup();
        }
        #endregion ////Cleanup
    }
}
