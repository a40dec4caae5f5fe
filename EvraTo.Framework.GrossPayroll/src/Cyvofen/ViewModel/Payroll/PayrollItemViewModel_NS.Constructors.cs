/*
 * Drives a payroll detail screen for one client. The constructor subscribes to messenger tokens
 * and notification-service events. Refresh loads the client header, reads and clears any
 * navigation parameters, and then initialises the screen's fields. Refresh keeps the incoming
 * client object in _tempobj and its id in _clientId. The edit, log and visibility methods later
 * read these together with the selected pay period to build requests and navigation parameters.
 * SetVisibility turns a payroll status into per-action flags, each gated by a security permission
 * check, and then derives the grouped dropdown flags from them.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.ImageStore;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.GrossPayroll;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModelBase.GrossPayroll;
using GalaSoft.MvvmLight.Threading;
using EvraTo.DataServices.Shared.Constants;
using EvraTo.Framework.GrossPayroll.View;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ModuleNavigation.GrossPayroll;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;
using EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Data;//Added Namespace

namespace EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Payroll
{
    public partial class PayrollItemViewModel_NS: DetailViewModel<ClientSetUpResponseViewModel> //Added class
    {
        #region Added Properties & Command
        /// <summary>
        /// The command is built on first read and cached in its backing field, so every binding
        /// shares one instance. Its enabled state comes from CanImportBulkAdjustmentSingleTypeFile.
        /// </summary>
        public RelayCommand ImportBulkAdjustmentSingleTypeCommand
        {
            get
            {
                return _importBulkAdjustmentSingleTypeCommand ?? (_importBulkAdjustmentSingleTypeCommand = new RelayCommand(ImportBulkAdjustmentSingleTypeFile, CanImportBulkAdjustmentSingleTypeFile));
            }
        }

        /// <summary>
        /// Built once and cached like the other commands; CanNavigateToOverDueContract decides
        /// whether it can run.
        /// </summary>
        public RelayCommand NavigateToOverDueContractCommand
        {
            get
            {
                return _navigateToOverDueContractCommand ?? (_navigateToOverDueContractCommand = new RelayCommand(NavigateToOverDueContract, CanNavigateToOverDueContract));
            }
        }
    
        /// <summary>
        /// The bool command parameter is passed to both the execute method and the can-execute
        /// check.
        /// </summary>
        public RelayCommand<bool> NavigateToServiceValidationCommand
        {
            get
            {
                return _navigateToServiceValidationCommand ?? (_navigateToServiceValidationCommand = new RelayCommand<bool>(NavigateToServiceValidation, CanNavigateToServiceValidation));
            }
        }

        private bool _isTrackerHidden = true;
     
        #endregion

        #region Constructor

        /// <summary>
        /// Three subscriptions use NavigationContext.ID as their token, so only messages sent for
        /// this screen's context reach them. The others listen on fixed string tokens that any
        /// sender can use. The messenger matches on message type as well as token, so the two bool
        /// handlers and the other handlers sharing the context token are told apart by type or
        /// token.
        /// </summary>
        public PayrollItemViewModel_NS(INavigationContext context) : base(context) //Added Constructor
        {
           Messenger.Default.Register<List<string>>(this, NavigationContext.ID, RefreshSelectedCrew);
           Messenger.Default.Register<string>(this, "SetSyncRequestIdToken", SetSyncRequestId);
           Messenger.Default.Register<PayrollItemViewModel_NS>(this, "RefreshAfterCrewSummaryChangeToken", RefreshList);
           Messenger.Default.Register<OpenPayrollRequest>(this, NavigationContext.ID, RefreshPayrollTrackerDetails);
           Messenger.Default.Register<bool>(this, NavigationContext.ID, RefreshPayrollAfterEditInputs);
           Messenger.Default.Register<bool>(this, "RefreshPayrollCrewListToken", RefreshCrewList);
           Messenger.Default.Register<string>(this, "ImportAdjustmentToken", ImportValidAdjustments);
           // Created here so that Refresh and SetVisibility can call Reset on it without a null
           // check.
           ActionsVisibility = new PayrollActionVisibilityViewModel_NS();
           SelectedPeriod = "4";
           AddValidationRules();
            #region AdditionalColumns

                // Builds one wrapper per CrewOnboardAdditionalColumn value, all unselected.
                // SetSelectedColumnsNumber later counts the selected ones and toggles the matching
                // column flags.
                AdditionalColumnsWrapper = new SpecialisedObservableCollection<GrossPayrollAdditionalColumnsWrapper>(EnumsHelper.GetValues<CrewOnboardAdditionalColumn>().Select((x => new GrossPayrollAdditionalColumnsWrapper()
                {
                    IsSelected = false,
                    AdditionalColumn = x
                })).ToList());


            #endregion

            /// syncrequest trigger
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += RefreshAfterQueuingProcessCompleted;

            //Report Cancellation Subcription
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += ReportCreated;
        }

        #endregion Constructor

        #region DesignTime Constructor
        /// <summary>
        /// Runs only for designers. It registers no messages and no notification handlers, and in
        /// design mode it fills in just a year and an empty tracker list so the view has something
        /// to bind to.
        /// </summary>
        public PayrollItemViewModel_NS() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()) //Added Constructor
        {
            
            if (IsInDesignMode) // remaining for design time support
            {
                PayrollYear = DateTime.Now;
                PayrollProcessTrackerList = new SpecialisedObservableCollection<PayrollTrackerDetailWrapperViewModel>();
            }
        }
        #endregion DesignTime Constructor

        #region Methods
        #region Refresh
        /// <summary>
        /// An async void override, so callers cannot await it. base.Refresh runs only after every
        /// awaited step below has finished. If an await throws, base.Refresh is skipped.
        /// </summary>
        public async override void Refresh(object parameter) //Added Refresh
        {
            // Clears earlier state first, so a parameter that is not a client object leaves the
            // screen reset and passes it straight on to base.Refresh.
            Reset();

            // Both tests fail for null and for any type other than ClientSetUpResponseViewModel.
            if ((parameter!= null) && (parameter as ClientSetUpResponseViewModel != null))
            {
                // checking packaged edition crew list
                await CheckCrewListAccess(GetCurrentCancellationToken());
                // setting packagededition button visibility
                ActionsVisibility.Reset();
                // Toolbar visibility is recomputed after Reset, and only then is the open-payroll
                // flag set from its permission check.
                ActionsVisibility.SetToolBarVisibility();
                ActionsVisibility.IsOpenPayrollVisible = CommonFunctions.GetSecurityAccessPermission("3021F74D-8C35-4F2C-9E7A-FF427E46997F");

                PayRollActions = GetPayrollActions();
                // Cleared so that a status from an earlier navigation is not reused when the new
                // navigation parameters carry none.
                _status = null;
                _tempobj = parameter as ClientSetUpResponseViewModel;
                if (_tempobj != null)
                {
                    // Kept in _clientId because EditCrewStaticInput later sends it as
                    // ClientSetupId.
                    _clientId = _tempobj.Entity.ClientIdentifier;

                    // moved at top on this activity as navigation parameters get cleared in GetClientHeaderDetail method for next use
                    await _tempobj.GetVesselDetails(parameter as ClientSetUpResponseViewModel);
                    // Fills the header properties and the frequency, currency, vessel and
                    // edit-initial fields on _tempobj. It also releases the current cancellation
                    // token and creates a new one.
                    await GetClientHeaderDetail(_clientId);
                    ClientName = _tempobj.ClientName;
                    if (_tempobj.NavigationParameter != null)
                    {
                        // Only the year comes from the navigated period start date; month and day
                        // are today's, the day capped at that month's length in the navigated year.
                        // A navigation parameter without "PayRollPeriodStartDate" makes .Value
                        // throw here.
                        var navigatedYear = (_tempobj.NavigationParameter["PayRollPeriodStartDate"] as DateTime?).Value.Year;
                        // Worked example: if today is the 29th of February in a leap year and the
                        // navigated year is not a leap year, DaysInMonth returns 28, so the stored
                        // date is the 28th of February of the navigated year.
                        var today = DateTime.Now;
                        _navigatedPeriodYear = Convert.ToDateTime(new DateTime(navigatedYear, today.Month, Math.Min(today.Day, DateTime.DaysInMonth(navigatedYear, today.Month))));
                        // An "EarningDeductionItem" entry that is missing or of another type makes
                        // the as-cast yield null, and reading PayId then throws.
                        _navigatedPayId = (_tempobj.NavigationParameter["EarningDeductionItem"] as PayrollSummaryResponseViewModel).PayId;
                        string statusId = _tempobj.NavigationParameter["Status"] as string;
                        if (!string.IsNullOrWhiteSpace(statusId))
                        {
                            // The status key is mapped to an enum item name, which Enum.Parse
                            // turns into a PayrollStatus. A name that matches no member makes
                            // Parse throw.
                            _status = (PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), statusId));
                        }
                        // Clearing and dropping the parameters means a later Refresh with the same
                        // object skips this block and does not reapply the navigated period, pay
                        // id or status.
                        _tempobj.NavigationParameter.Clear();
                        _tempobj.NavigationParameter = null;
                    }
                    // Runs last, after the header values and navigated values have been stored on
                    // this instance.
                    await InitialiseFields(_tempobj.Entity.ClientIdentifier);
                }

                // Makes the commands re-evaluate their can-execute checks against the state just
                // loaded.
                RaiseCommandChanges();
            }

            // Reached on every path, including when the parameter was null or of another type.
            base.Refresh(parameter);
        }

        #endregion Refresh
        /// <summary>
        /// when sync response received add id.
        /// to receive id of sync id.
        /// </summary>
        /// <param name="requestId">Sync request Id</param>
        private void SetSyncRequestId(string requestId)
        {
            // Stores the id from the "SetSyncRequestIdToken" message; each new message replaces
            // the previous value.
            _syncCrewBatchResponse = requestId;
        }
        /// <summary>
        /// Edit crew static input
        /// Navigates to edit crew view 
        /// </summary>
        private void EditCrewStaticInput()//Added method
        {
            // The request stays null when no pay period is selected or the client entity is
            // missing. Navigation still happens, with a null SharedObject and PayDays of 0.
            PayrollSummaryRequest request = null;
            if (_payPeriodListSelectedItem != null && _tempobj != null && _tempobj.Entity != null)
            {
                // The period start date fills both FromDate and TransactionMonth, and
                // IsDirectEmploymentClient is always true for this screen.
                request = new PayrollSummaryRequest
                {
                    FromDate = _payPeriodListSelectedItem.PayPeriodStartDate,
                    ToDate = _payPeriodListSelectedItem.PayPeriodEndDate,
                    PayId = _payPeriodListSelectedItem.PayId,
                    VesselId = _tempobj.Entity.VesselIdentifier,
                    TransactionMonth = _payPeriodListSelectedItem.PayPeriodStartDate,
                    StatusId = _payPeriodListSelectedItem.PalIdStatus,                  
                    ClientId = _tempobj.Entity.ClientIdentifier,
                    IsDirectEmploymentClient = true,

                };
            }
            GrossPayrollNavParameter navParameter = new GrossPayrollNavParameter()
            {
                SharedObject = request,
                ClientSetupId = _clientId,
                PayDays = _payPeriodListSelectedItem != null ? _payPeriodListSelectedItem.PayDays : 0
            };
            // Hands the parameter to the module navigation service, which opens the edit crew
            // input view in this navigation context.
            VMService.ModuleNavigationService.GrossPayroll.NavigateEditCrewInput_MV(NavigationContext, navParameter);
        }

        /// <summary>
        /// to get client header details required for the payroll
        /// </summary>
        /// <param name="clientId">selected client id</param>
        private async Task GetClientHeaderDetail(string clientId)
        {
            // A null, empty or whitespace id leaves all header properties unchanged.
            if (!string.IsNullOrWhiteSpace(clientId))
            {
                // The previous token is released before a new one is created, so this call gets
                // its own token.
                ReleaseCurrentCancelationToken();
                CancellationToken token = this.CreateCurrentCancelationToken();
                ClientSetUpResponse clientEntity = null;
                // AddIsBusy is paired with RemoveIsBusy in finally, so the busy indicator drops on
                // success, on cancellation and on error.
                this.AddIsBusy();
                try
                {
                    var request = new PayrollClientHeaderRequest() { ClientId = clientId, IsDirectCrewClient = true };
                    clientEntity = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollClientHeaderDetail(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }
                // After a cancellation clientEntity is still null, so nothing is updated. Any
                // other exception propagates once RemoveIsBusy has run.
                if (clientEntity != null && _tempobj != null)
                {
                    // Example: company id "A1" and name "Main" give "A1 - Main". A null or empty
                    // id gives "NA".
                    AccountingCompany = !string.IsNullOrEmpty(clientEntity.AccountingCompanyId)? clientEntity.AccountingCompanyId + " - " + clientEntity.AccountingCompanyName : "NA";
                    CompanyName = clientEntity.CompanyName;
                    _isOverdueContractRestricted = clientEntity.RestrictOverdueContracts;
                    // Each chained assignment writes the same value both to _tempobj and to this
                    // view model's field or property.
                    _tempobj.FrequencyIdentifier = _payFrequencyId = clientEntity.FrequencyIdentifier;
                    _tempobj.FrequencyDescription = PayFrequency = clientEntity.FrequencyDescription;
                    _tempobj.VesselCurrencyId = VesselCurrency = clientEntity.VesselCurrencyId;
                    _tempobj.VesselIdentifier = clientEntity.VesselIdentifier;
                    _tempobj.ClientIsFirstSetupTemplate = clientEntity.ClientIsFirstSetupTemplate;
                    _tempobj.EditInitial = clientEntity.EditInitial;
                    // A missing IsVesselOnboard value is treated as false.
                    _tempobj.IsVesselOnboard = IsVesselOnboard = clientEntity.IsVesselOnboard.GetValueOrDefault();
                    IsPreProcessEstimatesRequired = clientEntity.AllowPreProcessEstimates;                 
                }
            }
        }
        #region Additional Columns
        /// <summary>
        /// sets total number of columns being selected
        /// </summary>
        /// <param name="item"></param>
        private void SetSelectedColumnsNumber(object item)
        {
            // An item that is not a GrossPayrollAdditionalColumnsWrapper leaves columnWrapper
            // null, and nothing changes.
            GrossPayrollAdditionalColumnsWrapper columnWrapper = null;
            if (item != null)
            {
                columnWrapper = item as GrossPayrollAdditionalColumnsWrapper;
            }
            // Nothing updates until EarningDeductionList exists, so a column toggle made before
            // the list loads changes neither the count nor the flags.
            if (EarningDeductionList != null && AdditionalColumnsWrapper != null && columnWrapper != null)
            {
                // The count is recomputed over all wrappers on each call. For example, with two
                // columns ticked it becomes 2 whichever one was just clicked.
                AdditionalColumnsWrapper.SelectedItemCount =
               AdditionalColumnsWrapper.Where(x => x.IsSelected).Count();
                // Only the clicked column's flag is updated. A column value not listed in these
                // branches still counts toward the total but sets no flag.
                if ((columnWrapper.AdditionalColumn as CrewOnboardAdditionalColumn?) == CrewOnboardAdditionalColumn.RankCategory)
                {
                    IsRankCategoryVisible = columnWrapper.IsSelected;
                }
                else if ((columnWrapper.AdditionalColumn as CrewOnboardAdditionalColumn?) == CrewOnboardAdditionalColumn.StartDate)
                {
                    IsStartDateColumnVisible = columnWrapper.IsSelected;
                }
                else if ((columnWrapper.AdditionalColumn as CrewOnboardAdditionalColumn?) == CrewOnboardAdditionalColumn.EndDate)
                {
                    IsEndDateColumnVisible = columnWrapper.IsSelected;
                }
                else if ((columnWrapper.AdditionalColumn as CrewOnboardAdditionalColumn?) == CrewOnboardAdditionalColumn.Department)
                {
                    IsDepartmentVisible = columnWrapper.IsSelected;
                }
            }
        }
        #endregion

        #region Crew Log
        /// <summary>
        /// Opens Log View
        /// </summary>
        private void CrewLog()//Added method
        {
            // The pay-period values are read before any check, so this needs a selected pay
            // period. The crew fields are added and navigation happens only when exactly one crew
            // row is selected.
            Dictionary<string, object> navParameter = new Dictionary<string, object>
            {
                {"PayId", _payPeriodListSelectedItem.PayId },
                {"PayName", _payPeriodListSelectedItem.PayName },
                {"IsVessel" , false }
            };

            // False when the list is missing or when zero or several rows are selected, so nothing
            // opens in those cases.
            if (EarningDeductionListSelectedItemNullCheck())
            {
                CrewTransactionContracViewModel temp = GetEarningDeductionListSelectedItem();
                navParameter.Add("CrweId", temp.CrewId);
                navParameter.Add("PpcId", temp.PPCId);
                navParameter.Add("CrewFirstName", temp.CrewFirstName);
                navParameter.Add("CrewSurName", temp.CrewLastName);
                navParameter.Add("CrewMiddleName", temp.CrewMiddleName);
                navParameter.Add("RankDescription", temp.RankDescription);
                navParameter.Add("Department", temp.DepartmentName);

                // The same audit log view as VesselLog, with IsVessel false and the crew
                // identifiers added.
                VMService.ModuleNavigationService.GrossPayroll.GrossPayrollAuditLogView_MV(NavigationContext, navParameter);
            }
        }

        /// <summary>
        /// Checking whether the CrewLog needs to be Visible 
        /// </summary>
        /// <returns>Boolean</returns>
        private bool CheckCrewSelected()//Added method
        {
            // True only when exactly one row is selected, that row is not excluded, and a pay
            // period is selected.
            if (EarningDeductionListSelectedItemExcludeCheck() && (_payPeriodListSelectedItem != null))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Can View/Close Audit log
        /// </summary>
        /// <returns>True</returns>
        private bool CanCrewLog()//Added method
        {
            // Unlike CheckCrewSelected, this allows an excluded row but requires the list to be
            // out of summary mode.
            if (EarningDeductionListSelectedItemNullCheck() && (_payPeriodListSelectedItem != null) && (!EarningDeductionList.ShowSummary))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checking whether Selected Earning Deduction Item is not excluded
        /// </summary>
        /// <returns>True</returns>
        private bool EarningDeductionListSelectedItemExcludeCheck()//Added method
        {
            // Looks up the single selected row twice; each lookup applies the same exactly-one
            // rule.
            if ((GetEarningDeductionListSelectedItem() != null) && !GetEarningDeductionListSelectedItem().IsExcluded)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checking whether Earning Deduction list or selected item is null
        /// </summary>
        /// <returns>True</returns>
        private bool EarningDeductionListSelectedItemNullCheck()//Added method
        {
            // The list test repeats one already made inside GetEarningDeductionListSelectedItem,
            // so the result depends on the single-selection rule.
            if ((EarningDeductionList != null) && (GetEarningDeductionListSelectedItem() != null))
            {
                return true;
            }

            return false;
        }
        private CrewTransactionContracViewModel GetEarningDeductionListSelectedItem()
        {
            // Returns the row only when exactly one is selected. For example, three selected rows
            // give null, so every crew-level check built on this returns false.
            return (EarningDeductionList != null && EarningDeductionList.SelectedItems !=null && EarningDeductionList.SelectedItems.Count == 1) ? EarningDeductionList.SelectedItem : null;
        }
        /// <summary>
        /// Opens Vessel Log View 
        /// </summary>
        private void VesselLog()//Added method
        {
            
            // The vessel name comes from the client name. IsVessel true tells the shared audit log
            // view to show vessel-level entries rather than crew-level ones.
            if (_tempobj != null && _payPeriodListSelectedItem != null)
            {
                Dictionary<string, object> navParameter = new Dictionary<string, object>
            {
                {"PayId", _payPeriodListSelectedItem.PayId },
                {"VesselName", _tempobj.ClientName },
                {"PayName", _payPeriodListSelectedItem.PayName },
                {"IsVessel" , true }

                };               
                VMService.ModuleNavigationService.GrossPayroll.GrossPayrollAuditLogView_MV(NavigationContext, navParameter);
            }
        }

        /// <summary>
        /// Checking whether the VesselLog needs to be Visible 
        /// </summary>
        /// <returns></returns>
        private bool CanVesselLog()//Added method
        {
            // Depends only on a pay period being selected, not on any crew selection.
            if (_payPeriodListSelectedItem != null)
            
            return true;

            return false;
        }
        #endregion
        /// <summary>
        /// set action visibility
        /// </summary>
        /// <param name="status">status of the payroll period</param>
        private void SetVisibility(PayrollStatus status)
        {
            // Without a selected pay period, editing the initial balance counts as not allowed.
            bool isEditInitialBlance = _payPeriodListSelectedItem != null ? _payPeriodListSelectedItem.IsEditInitialBalance : false;
            bool isEditInputVisible = _tempobj != null ? _tempobj.ClientIsFirstSetupTemplate == true && _tempobj.EditInitial == true && isEditInitialBlance : false;
            // Reset runs before the switch so that flags set for an earlier status do not carry
            // over. Each case turns on only its own flags.
            ActionsVisibility.Reset();
            switch (status)
            {
                // New is the only status that shows exclude/include crew and approve transaction.
                case PayrollStatus.New:
                    // Each flag is the result of a permission check for its own key, so a user
                    // without that permission does not see the action even in the right status.
                    ActionsVisibility.IsGuernseyExportVisible = CommonFunctions.GetSecurityAccessPermission("F4F1690D-FCD5-48E3-8BFB-F9061B2C2B4E");
                    ActionsVisibility.IsExcludeIncludeCrewVisible = CommonFunctions.GetSecurityAccessPermission("945C8B2D-2DEE-4F0B-8DDC-22851962503D");
                    ActionsVisibility.IsExcludePermanentlyVisible = CommonFunctions.GetSecurityAccessPermission("0DE5AF8E-1C9F-48E9-940D-2DFF304A13D7");
                    ActionsVisibility.IsSyncCrewListVisible = CommonFunctions.GetSecurityAccessPermission("846D29CB-51BB-4049-AD88-8CD47A9F8AD6");
                    ActionsVisibility.IsApproveTransactionVisible = CommonFunctions.GetSecurityAccessPermission("E6867ACF-00DA-4369-A279-906BBFEA4052");
                    ActionsVisibility.IsEditStaticInputsVisible = CommonFunctions.GetSecurityAccessPermission("85EBF9CF-0E26-4887-989E-5350F011E3AE");
                    ActionsVisibility.IsBulkAddAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission("C2B8F267-6466-4BFE-89FB-5A813095C28E");
                    ActionsVisibility.IsExportBulkAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission("BD153856-6859-4629-84AA-6C7EFF5F82D4");
                    ActionsVisibility.IsImportBulkAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission("165101DC-5435-4FE9-BA68-876D25917EE1");
                    ActionsVisibility.IsAddAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission("8449DE7C-CFB5-4997-B099-9E13E0DD9379");
                    ActionsVisibility.IsViewCrewSummaryVisible = CommonFunctions.GetSecurityAccessPermission("8E5C1995-357B-4CAC-ADC8-104DE04AD6FD");
                    ActionsVisibility.IsReRunCrewVisible = CommonFunctions.GetSecurityAccessPermission("B13D04F6-9950-4C9D-A24F-57C59AC26BAF");                    
                    break;
                // Processed drops exclude/include and approve, adds the re-run action and builds
                // the processed export menu.
                case PayrollStatus.Processed:
                    ActionsVisibility.IsGuernseyExportVisible = CommonFunctions.GetSecurityAccessPermission("F4F1690D-FCD5-48E3-8BFB-F9061B2C2B4E");
                    ActionsVisibility.IsExcludePermanentlyVisible = CommonFunctions.GetSecurityAccessPermission("0DE5AF8E-1C9F-48E9-940D-2DFF304A13D7");
                    ActionsVisibility.IsSyncCrewListVisible = CommonFunctions.GetSecurityAccessPermission("846D29CB-51BB-4049-AD88-8CD47A9F8AD6");
                    ActionsVisibility.IsReRunVisible = CommonFunctions.GetSecurityAccessPermission("B13D04F6-9950-4C9D-A24F-57C59AC26BAF");
                    ActionsVisibility.IsBulkAddAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission("C2B8F267-6466-4BFE-89FB-5A813095C28E");
                    ActionsVisibility.IsExportBulkAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission("BD153856-6859-4629-84AA-6C7EFF5F82D4");
                    ActionsVisibility.IsImportBulkAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission("165101DC-5435-4FE9-BA68-876D25917EE1");
                    ActionsVisibility.IsAddAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission("8449DE7C-CFB5-4997-B099-9E13E0DD9379");
                    ActionsVisibility.IsViewCrewSummaryVisible = CommonFunctions.GetSecurityAccessPermission("8E5C1995-357B-4CAC-ADC8-104DE04AD6FD");
                    ActionsVisibility.IsEditStaticInputsVisible = CommonFunctions.GetSecurityAccessPermission("85EBF9CF-0E26-4887-989E-5350F011E3AE");
                    ActionsVisibility.IsReRunCrewVisible = CommonFunctions.GetSecurityAccessPermission("B13D04F6-9950-4C9D-A24F-57C59AC26BAF");
                    ExportToExcelsMenu = CreateExportToExcelPayRollProcessedAction();
                    break;
                // Closed keeps most of the Processed set but drops crew list sync and adds closing
                // the current period.
                case PayrollStatus.Closed:
                    ActionsVisibility.IsGuernseyExportVisible = CommonFunctions.GetSecurityAccessPermission("F4F1690D-FCD5-48E3-8BFB-F9061B2C2B4E");                    
                    ActionsVisibility.IsExcludePermanentlyVisible = CommonFunctions.GetSecurityAccessPermission("0DE5AF8E-1C9F-48E9-940D-2DFF304A13D7");
                    ActionsVisibility.IsReRunVisible = CommonFunctions.GetSecurityAccessPermission("B13D04F6-9950-4C9D-A24F-57C59AC26BAF");
                    ActionsVisibility.IsBulkAddAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission("C2B8F267-6466-4BFE-89FB-5A813095C28E");
                    ActionsVisibility.IsExportBulkAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission("BD153856-6859-4629-84AA-6C7EFF5F82D4");
                    ActionsVisibility.IsImportBulkAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission("165101DC-5435-4FE9-BA68-876D25917EE1");
                    ActionsVisibility.IsAddAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission("8449DE7C-CFB5-4997-B099-9E13E0DD9379");
                    ActionsVisibility.IsViewCrewSummaryVisible = CommonFunctions.GetSecurityAccessPermission("8E5C1995-357B-4CAC-ADC8-104DE04AD6FD");
                    ActionsVisibility.IsEditStaticInputsVisible = CommonFunctions.GetSecurityAccessPermission("85EBF9CF-0E26-4887-989E-5350F011E3AE");
                    ActionsVisibility.IsReRunCrewVisible = CommonFunctions.GetSecurityAccessPermission("B13D04F6-9950-4C9D-A24F-57C59AC26BAF");
                    ActionsVisibility.IsCloseCurrentPeriodVisible = CommonFunctions.GetSecurityAccessPermission("FFF95229-FBEA-4765-8F73-14BDEFB7B13B");
                    ExportToExcelsMenu = CreateExportToExcelPayRollProcessedAction();
                    break;
                // Paid shows only the export, crew summary and export menu actions, plus the log
                // flags set after the switch.
                case PayrollStatus.Paid:
                    ActionsVisibility.IsGuernseyExportVisible = CommonFunctions.GetSecurityAccessPermission("F4F1690D-FCD5-48E3-8BFB-F9061B2C2B4E");
                    ActionsVisibility.IsViewCrewSummaryVisible = CommonFunctions.GetSecurityAccessPermission("8E5C1995-357B-4CAC-ADC8-104DE04AD6FD");
                    ExportToExcelsMenu = CreateExportToExcelPayRollProcessedAction();
                    break;
                // PendingApproval, like any status not listed, gets no status flags and keeps only
                // what follows the switch.
                case PayrollStatus.PendingApproval:
                    break;

            }
            // The crew log and vessel log flags depend only on permissions and are set for every
            // status.
            ActionsVisibility.IsCrewLogVisible = CommonFunctions.GetSecurityAccessPermission("69086D6F-D049-4F48-9EF7-4E03F2D9F917");
            ActionsVisibility.IsVesselLogVisible = CommonFunctions.GetSecurityAccessPermission("93E6F2EA-98E0-4377-B3AE-A88862C740AE");
            // Toolbar visibility is computed after the per-status flags, and before the group
            // flags below are derived.
            ActionsVisibility.SetToolBarVisibility();
            // Each group flag is true when any of its members is visible. Members that this method
            // does not set keep whatever ActionsVisibility holds after Reset and
            // SetToolBarVisibility.
            ActionsVisibility.IsExportAlotmentAndTransaction = ActionsVisibility.IsExportBulkAdjustmentVisible || ActionsVisibility.IsExportBulkAdjustmentMultiTypeVisible;
            // Example: under Paid, a user with the crew summary permission gets the view dropdown
            // even without transaction view rights.
            ActionsVisibility.IsPathDropDownView = (ActionsVisibility.IsViewTransactionVisible || ActionsVisibility.IsViewCrewSummaryVisible) || ActionsVisibility.IsCrewLogVisible;
            ActionsVisibility.IsPathDropDownImport = ActionsVisibility.IsImportBulkAdjustmentVisible ||ActionsVisibility.IsImportBulkAdjustmentMultiTypeVisible;
            // The adjustments dropdown shows when at least one of its four actions is visible.
            ActionsVisibility.IsDropDownAdjustments = (ActionsVisibility.IsAddAdjustmentVisible || ActionsVisibility.IsEditStaticInputsVisible || ActionsVisibility.IsEditOpeningBalanceVisible || ActionsVisibility.IsRollbackOffsignerVisible);
        }
        #endregion Methods
    }
}
