/*
 * Drives a screen where one vessel's monthly lube oil report is reviewed, edited, and then either
 * approved or set back to draft. RefreshAsync reads the vessel and LosId from the navigation
 * parameter and loads the reasons. It then loads the vessel header, the current user and three
 * per-grade collections (consumption, supply and adjustment) in parallel, builds the approval
 * request, and groups these into four bookmark sections. Edits to consumption and supply rows are
 * copied into the adjustment row of the same grade, and every row change re-evaluates the two
 * commands, which are enabled only while something is dirty. Approve and reopen both validate,
 * collect the changed ROB detail entities into the request, and send it through the same service
 * call with a different status. They then call OnSave, clear the dirty flags and close.
 */
#region Namespaces

using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Bookmark;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts;

using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;


using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.Module.ViewModel.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.Model.Marine.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using MaintenanceAttributeLookup = EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

#endregion

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption
{
    /// <summary>
    /// Navigation view model for the approval screen; the caller supplies a
    /// LubeOilNavigationParameter and gets control back through its OnSave callback.
    /// </summary>
    public class ApproveLubeOilMonthlyReportViewModel : BaseNavigationViewModel
    {
        #region Declarations

        /// <summary>
        /// Callback from the navigation parameter, invoked with true once the approve or reopen
        /// call has finished; cleared in Cleanup.
        /// </summary>
        private Action<bool> OnSave;
        /// <summary>
        /// Supply save callback from the navigation parameter; it is passed to the supply
        /// collection as OnSupplySaveAction and is not called from this class.
        /// </summary>
        private Action<bool> OnSupplySave;

        /// <summary>
        /// Together with _losId, this keys every request built here: the three grade collections
        /// and the approval request.
        /// </summary>
        private String _vesselId;
        private String _losId;
        /// <summary>
        /// Reading date taken from the monthly summary; while it is null, ApprovalConfirmation
        /// skips the confirmation dialog and approves directly.
        /// </summary>
        private DateTime? _readingDate;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        private User _currentUser;

        private SpecialisedObservableCollection<BookmarkItem> _sections;
        private BookmarkItem _selectedSection;

        private LubeOilGradeConsumptionEditableCollection _lubeOilGradesConsumptionData;
        private LubeOilGradeSupplyEditableCollection _lubeOilGradesSupplyData;
        private LubeOilGradeAdjustmentEditableCollection _lubeOilGradesAdjustmentData;

        /// <summary>
        /// Lookup rows limited to the positive adjustment reason code; stays null if the lookup is
        /// cancelled or returns nothing.
        /// </summary>
        List<MaintenanceAttributeLookup> _reasons;

        private bool _showOpeningStockColumn;

        /// <summary>
        /// Request edited in the Approver Remarks section; its Entity carries the status and the
        /// collected ROB data to the service.
        /// </summary>
        private ApproveLubeOilReportRequestViewModel _approveRequest;
        private RelayCommand _approveCommand;
        private RelayCommand _reopenCommand;

        #endregion

        #region Properties

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public User CurrentUser
        {
            get { return _currentUser; }
            set { Set(() => CurrentUser, ref _currentUser, value); }
        }

        public SpecialisedObservableCollection<EvraTo.Framework.Common.Module.Bookmark.BookmarkItem> Sections
        {
            get { return _sections; }
            set { Set(() => Sections, ref _sections, value); }
        }

        public BookmarkItem SelectedSection
        {
            get { return _selectedSection; }
            set { Set(() => SelectedSection, ref _selectedSection, value); }
        }

        public LubeOilGradeConsumptionEditableCollection LubeOilGradesConsumptionData
        {
            get { return _lubeOilGradesConsumptionData; }
            set { Set(() => LubeOilGradesConsumptionData, ref _lubeOilGradesConsumptionData, value); }
        }

        public LubeOilGradeSupplyEditableCollection LubeOilGradesSupplyData
        {
            get { return _lubeOilGradesSupplyData; }
            set { Set(() => LubeOilGradesSupplyData, ref _lubeOilGradesSupplyData, value); }
        }

        public LubeOilGradeAdjustmentEditableCollection LubeOilGradesAdjustmentData
        {
            get { return _lubeOilGradesAdjustmentData; }
            set { Set(() => LubeOilGradesAdjustmentData, ref _lubeOilGradesAdjustmentData, value); }
        }

        public List<MaintenanceAttributeLookup> Reasons
        {
            get { return _reasons; }
            set { Set(() => Reasons, ref _reasons, value); }
        }

        /// <summary>
        /// There is no setter, so ExtractNavigationParameters writes the field and raises the
        /// change notification itself.
        /// </summary>
        public bool ShowOpeningStockColumn
        {
            get { return _showOpeningStockColumn; }
        }

        public ApproveLubeOilReportRequestViewModel ApproveRequest
        {
            get { return _approveRequest; }
            set { Set(() => ApproveRequest, ref _approveRequest, value); }
        }

        /// <summary>
        /// Created on first access; CanExecute is re-queried whenever RaiseCommandChanges runs,
        /// which every row or request property change triggers.
        /// </summary>
        public RelayCommand ApproveCommand
        {
            get
            {
                return _approveCommand ?? (_approveCommand = new RelayCommand(
                                () => ApproveMonthlyReport(), () => CanApproveMonthlyReport()));
            }
        }

        /// <summary>
        /// Uses the same enabling rule as ApproveCommand: enabled while the request or any row in
        /// the three collections is dirty.
        /// </summary>
        public RelayCommand ReopenCommand
        {
            get
            {
                return _reopenCommand ?? (_reopenCommand = new RelayCommand(
                                () => ReopenMonthlyReport(), () => CanReopenMonthlyReport()));
            }
        }

        #endregion

        #region Constructor

        public ApproveLubeOilMonthlyReportViewModel() : base("Approve", "Approve", null)
        {
            if (IsInDesignMode)
            { }
        }

        #endregion

        #region Methods

        #region Base Methods

        /// <summary>
        /// The order matters. The ids must be extracted before loading, and the sections are built
        /// last because they capture the collection and request references that exist at that
        /// moment.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractNavigationParameters(parameter);

            await GetViewDataAsync();

            InitialiseApproveRequest();

            InitialiseSections();
        }

        /// <summary>
        /// Re-queries CanExecute on both commands so the bound buttons follow the dirty state, then
        /// lets the base refresh its own commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (ApproveCommand != null)
            { ApproveCommand.RaiseCanExecuteChanged(); }

            if (ReopenCommand != null)
            { ReopenCommand.RaiseCanExecuteChanged(); }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Each item's Validate is placed before the &amp;&amp; so it runs on every row even after
        /// an earlier failure, and each row shows its own errors; a null or invalid request makes
        /// the result false from the start.
        /// </summary>
        public override bool Validate()
        {
            var isValid = ApproveRequest != null && ApproveRequest.Validate();

            if (LubeOilGradesConsumptionData != null)
            {
                LubeOilGradesConsumptionData.ToList().ForEach(x =>
                {
                    isValid = x.Validate() && isValid;
                });
            }

            if (LubeOilGradesSupplyData != null)
            {
                LubeOilGradesSupplyData.ToList().ForEach(x =>
                {
                    isValid = x.Validate() && isValid;
                });

                // The two supply rules sit in if/else if, so at most one warning appears per call.
                // For example, a row with Supply 50 and OrderLinesCount null fails the first rule,
                // and a row with OrderLinesCount 2 and Supply 0 fails the second.
                if (LubeOilGradesSupplyData.Any(x => x.Supply > 0 && (!x.OrderLinesCount.HasValue || x.OrderLinesCount == 0)))
                {
                    isValid = false;
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Order Line linking against grade is mandatory for entered supply quantity");
                }
                else if (LubeOilGradesSupplyData.Any(x => x.OrderLinesCount > 0 && (!x.Supply.HasValue || x.Supply == 0)))
                {
                    isValid = false;
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Supply is mandatory for linked order line");
                }
            }

            if (LubeOilGradesAdjustmentData != null)
            {
                LubeOilGradesAdjustmentData.ToList().ForEach(x =>
                {
                    isValid = x.Validate() && isValid;
                });
            }

            return isValid;
        }

        /// <summary>
        /// Closing is refused with a warning while any supply row fails IsSupplySavedValidations;
        /// with no supply data the screen closes normally.
        /// </summary>
        public override void Close()
        {
            if (_lubeOilGradesSupplyData == null || _lubeOilGradesSupplyData.All(x => x.IsSupplySavedValidations()))
            {
                base.Close();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Order Line Linking is mandatory for Supply Quantity. Either Link order or update supply qty");
            }
        }

        #endregion

        #region Custom Methods

        /// <summary>
        /// A parameter of any other type, or null, leaves every field as it was, so later requests
        /// use the previous ids.
        /// </summary>
        private void ExtractNavigationParameters(object parameter)
        {
            LubeOilNavigationParameter navigationParameter = parameter as LubeOilNavigationParameter;

            if (navigationParameter != null)
            {
                _vesselId = navigationParameter.VesselId;
                _losId = navigationParameter.LosId;

                OnSave = navigationParameter.OnSave;
                OnSupplySave = navigationParameter.OnSupplySave;

                // If the summary is missing or of another type, the opening stock flag and the
                // reading date keep their earlier values.
                LubeOilSummaryDetailViewModel monthlySummaryData = navigationParameter.MonthlySummaryData as LubeOilSummaryDetailViewModel;

                if (monthlySummaryData != null)
                {
                    _showOpeningStockColumn = monthlySummaryData.HasOpeningStockEntry;

                    this.RaisePropertyChanged(() => ShowOpeningStockColumn);

                    _readingDate = monthlySummaryData.ReadingDate;
                }
            }
        }

        /// <summary>
        /// Reasons are awaited first, then the remaining five loads run concurrently; the busy
        /// state added here is removed in finally, so a failing load does not leave the screen
        /// busy.
        /// </summary>
        private async Task GetViewDataAsync()
        {
            AddIsBusy();

            // The previous token is released before a new one is created, and the new token goes
            // only to the three grade collection loads.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            try
            {
                await GetReasons();

                await Task.WhenAll(GetVesselHeaderDetail(),
                                    GetCurrentUser(),
                                    GetLubeOilGradeConsumptionData(cancelToken),
                                    GetLubeOilGradeSupplyData(cancelToken),
                                    GetLubeOilGradeAdjustmentData(cancelToken));
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// The header view model is created once and reused on later refreshes; only its vessel id
        /// is updated before RefreshDetail.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;

            AddIsBusy();
            try
            {
                await VesselHeaderDetail.RefreshDetail();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetCurrentUser()
        {
            CurrentUser = await VMService.UserSessionData.GetCurrentUser();
        }

        /// <summary>
        /// A cancelled lookup is swallowed and leaves Reasons unchanged; other exceptions propagate
        /// to GetViewDataAsync after the busy state is removed.
        /// </summary>
        private async Task GetReasons()
        {
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            AddIsBusy();

            MaintenanceAttributeDetailRequest request = new MaintenanceAttributeDetailRequest
            {
                LookupCodes = new List<String>
                {
                    EnumsHelper.GetKeyValue(MaintenanceAttributeLookupCode.LubeOilGeneralAdjustmentPositiveReasons)
                }
            };

            List<MaintenanceAttributeLookup> reasons = null;

            try
            {
                reasons = await VMService.DataService.SSMarineAPI.GetMaintenanceAttributeDetail(request, cancelToken);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (reasons != null && reasons.Any())
            {
                // The result is filtered again by the requested lookup code, so rows for any other
                // code returned by the service are dropped.
                Reasons = reasons.Where(y => y.LookupCode == EnumsHelper.GetKeyValue(MaintenanceAttributeLookupCode.LubeOilGeneralAdjustmentPositiveReasons)).ToList();
            }
        }

        /// <summary>
        /// A new collection replaces the previous one on each refresh; the handler is attached only
        /// to the items present once RefreshItems returns.
        /// </summary>
        private async Task GetLubeOilGradeConsumptionData(CancellationToken cancelToken)
        {
            LubeOilGradeConsumptionRequest request = new LubeOilGradeConsumptionRequest
            {
                VesselId = _vesselId,
                LosId = _losId
            };

            LubeOilGradesConsumptionData = new LubeOilGradeConsumptionEditableCollection(NavigationContext, request);

            await LubeOilGradesConsumptionData.RefreshItems(cancelToken);

            if (LubeOilGradesConsumptionData != null && LubeOilGradesConsumptionData.Any())
            {
                LubeOilGradesConsumptionData.ToList().ForEach(x => { x.PropertyChanged += LubeOilGradeConsumption_PropertyChanged; });
            }
        }

        /// <summary>
        /// Any property change on a consumption row, not only a quantity change, reruns the
        /// adjustment sync and the command checks.
        /// </summary>
        private void LubeOilGradeConsumption_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateLubeOilGradesAdjustmentSupplyQuantity();

            RaiseCommandChanges();
        }

        private async Task GetLubeOilGradeSupplyData(CancellationToken cancelToken)
        {
            LubeOilGradeConsumptionRequest request = new LubeOilGradeConsumptionRequest
            {
                VesselId = _vesselId,
                LosId = _losId
            };

            LubeOilGradesSupplyData = new LubeOilGradeSupplyEditableCollection(NavigationContext, request)
            {
                OnSupplySaveAction = OnSupplySave
            };

            await LubeOilGradesSupplyData.RefreshItems(cancelToken);

            if (LubeOilGradesSupplyData != null && LubeOilGradesSupplyData.Any())
            {
                LubeOilGradesSupplyData.ToList().ForEach(x => { x.PropertyChanged += LubeOilGradeSupply_PropertyChanged; });
            }
        }

        /// <summary>
        /// Works like the consumption handler: any supply row change resyncs the adjustment rows,
        /// then refreshes the commands.
        /// </summary>
        private void LubeOilGradeSupply_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateLubeOilGradesAdjustmentSupplyQuantity();

            RaiseCommandChanges();
        }

        /// <summary>
        /// Keeps adjustment rows in step with edits, matched by GrdId. Dirty consumption rows with
        /// consumption or sump oil set have their grade totals written to the adjustment row, and
        /// dirty supply rows with a value have their Supply copied across. CalculateTotalROB runs
        /// after each write, and nothing happens while there are no adjustment rows.
        /// </summary>
        private void UpdateLubeOilGradesAdjustmentSupplyQuantity()
        {
            if (LubeOilGradesAdjustmentData != null && LubeOilGradesAdjustmentData.Any())
            {
                if (LubeOilGradesConsumptionData != null && LubeOilGradesConsumptionData.Any(x => x.IsDirty && (x.Consumption.HasValue || x.SumpOilInSystem.HasValue)))
                {
                    var updatedConsumptionList = LubeOilGradesConsumptionData.Where(x => x.IsDirty && (x.Consumption.HasValue || x.SumpOilInSystem.HasValue));

                    if (updatedConsumptionList != null && updatedConsumptionList.Any())
                    {
                        // If several dirty rows share a grade, the same totals are recomputed and
                        // written once for each of them.
                        foreach (var gradeConsumptionData in updatedConsumptionList)
                        {
                            // Sum skips null values. Rows of grade G with Consumption 10, null and
                            // 5 and SumpOilInSystem 100, 20 and null give TotalGradeConsumption 15
                            // and TotalGradeSumpOil 120; rows of that grade that are not dirty
                            // still count in the totals.
                            var groupedConsumption = LubeOilGradesConsumptionData.Where(g => g.GrdId == gradeConsumptionData.GrdId).GroupBy(x => x.GrdId)
                                                                            .Select(y => new
                                                                            {
                                                                                GradeId = y.Key,
                                                                                TotalGradeConsumption = y.Sum(c => c.Consumption),
                                                                                TotalGradeSumpOil = y.Sum(s => s.SumpOilInSystem)
                                                                            });

                            if (groupedConsumption != null && groupedConsumption.Any())
                            {
                                var existingAdjustmentGradeData = LubeOilGradesAdjustmentData.FirstOrDefault(x => x.GrdId == gradeConsumptionData.GrdId);
                                var updatedGroupedConsumptionGradeData = groupedConsumption.FirstOrDefault(x => x.GradeId == gradeConsumptionData.GrdId);

                                // A grade with no adjustment row is skipped.
                                if (existingAdjustmentGradeData != null && updatedGroupedConsumptionGradeData != null)
                                {
                                    existingAdjustmentGradeData.Consumption = updatedGroupedConsumptionGradeData.TotalGradeConsumption;
                                    existingAdjustmentGradeData.SumpOilInSystem = updatedGroupedConsumptionGradeData.TotalGradeSumpOil;
                                    
                                    existingAdjustmentGradeData.CalculateTotalROB();
                                }
                            }
                        }
                    }
                }

                if (LubeOilGradesSupplyData != null && LubeOilGradesSupplyData.Any(x => x.IsDirty && x.Supply.HasValue))
                {
                    var updatedSupplyList = LubeOilGradesSupplyData.Where(x => x.IsDirty && x.Supply.HasValue);

                    if (updatedSupplyList != null && updatedSupplyList.Any())
                    {
                        // If several dirty supply rows share a GrdId, the adjustment row ends up
                        // with the Supply of the last one in collection order, not a sum.
                        foreach (var gradeSupplyData in updatedSupplyList)
                        {
                            var existingAdjustmentGradeData = LubeOilGradesAdjustmentData.FirstOrDefault(x => x.GrdId == gradeSupplyData.GrdId);

                            if (existingAdjustmentGradeData != null)
                            {
                                existingAdjustmentGradeData.Supply = gradeSupplyData.Supply;

                                existingAdjustmentGradeData.CalculateTotalROB();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Until this load completes there are no adjustment rows, so edits to consumption or
        /// supply rows have nothing to update.
        /// </summary>
        private async Task GetLubeOilGradeAdjustmentData(CancellationToken cancelToken)
        {
            LubeOilGradeConsumptionRequest request = new LubeOilGradeConsumptionRequest
            {
                VesselId = _vesselId,
                LosId = _losId
            };

            LubeOilGradesAdjustmentData = new LubeOilGradeAdjustmentEditableCollection(NavigationContext, request);

            await LubeOilGradesAdjustmentData.RefreshItems(cancelToken);

            if (LubeOilGradesAdjustmentData != null && LubeOilGradesAdjustmentData.Any())
            {
                LubeOilGradesAdjustmentData.ToList().ForEach(x => { x.PropertyChanged += LubeOilGradeAdjustmentData_PropertyChanged; });
            }
        }

        /// <summary>
        /// Adjustment edits only refresh the commands; they are not copied back to consumption or
        /// supply rows.
        /// </summary>
        private void LubeOilGradeAdjustmentData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// The request starts with only the vessel and LosId; its status and GradeRobData are
        /// filled in later by Approve or Reopen through SetSave.
        /// </summary>
        private void InitialiseApproveRequest()
        {
            ApproveRequest = new ApproveLubeOilReportRequestViewModel(new ApproveLubeOilReportRequest
            {
                VesselId = _vesselId,
                LosId = _losId
            }, NavigationContext);

            ApproveRequest.PropertyChanged += ApproveRequest_PropertyChanged;
        }

        private void ApproveRequest_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Sequence numbers fix the section order. Each Content holds the reference current at this
        /// moment, so a collection replaced later without rebuilding the sections leaves them
        /// showing the old one.
        /// </summary>
        private void InitialiseSections()
        {
            SpecialisedObservableCollection<BookmarkItem> bookmarkItems = new SpecialisedObservableCollection<BookmarkItem>(NavigationContext);

            bookmarkItems.Add(new BookmarkItem() { SequenceNumber = 1, HeaderName = "Update Consumption", Content = LubeOilGradesConsumptionData });

            bookmarkItems.Add(new BookmarkItem() { SequenceNumber = 2, HeaderName = "Update Supply", Content = LubeOilGradesSupplyData });

            bookmarkItems.Add(new BookmarkItem() { SequenceNumber = 3, HeaderName = "Update Adjustment", Content = LubeOilGradesAdjustmentData });

            bookmarkItems.Add(new BookmarkItem() { SequenceNumber = 4, HeaderName = "Approver Remarks", Content = ApproveRequest });

            Sections = bookmarkItems;
        }

        /// <summary>
        /// True as soon as anything on the screen is dirty, so an unedited report cannot be
        /// approved from here.
        /// </summary>
        private bool CanApproveMonthlyReport()
        {
            bool isValid = (ApproveRequest != null && ApproveRequest.IsDirty) || (LubeOilGradesConsumptionData != null && LubeOilGradesConsumptionData.Any(x => x.IsDirty)) ||
                            (LubeOilGradesSupplyData != null && LubeOilGradesSupplyData.Any(x => x.IsDirty)) ||
                            (LubeOilGradesAdjustmentData != null && LubeOilGradesAdjustmentData.Any(x => x.IsDirty));

            return isValid;
        }

        /// <summary>
        /// Validate shows its own warnings; if it fails, nothing further happens.
        /// </summary>
        private void ApproveMonthlyReport()
        {
            if (ApproveRequest != null)
            {
                if (Validate())
                {
                    ApprovalConfirmation();
                }
            }
        }

        /// <summary>
        /// The cutoff is the last day of the month before today. In January, AddMonths(-1) gives
        /// December of the previous year: the first day is 1 December, and adding one month and
        /// subtracting one day gives 31 December. A reading date on or before the cutoff opens the
        /// confirmation dialog, whose callback passes its answer to Approve; a later or missing
        /// date approves at once.
        /// </summary>
        private void ApprovalConfirmation()
        {
            DateTime previousMonth = DateTime.Today.AddMonths(-1);
            DateTime firstDayOfLMonth = new DateTime(previousMonth.Year, previousMonth.Month, 1);
            DateTime lastDayOfLMonth = firstDayOfLMonth.AddMonths(1).AddDays(-1);

            if (_readingDate.HasValue && _readingDate <= lastDayOfLMonth)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.ConsumptionApprovalConfirmationDialog(NavigationContext,
                    new LubeOilNavigationParameter()
                    {
                        IsApprovalBeforeMonthEnd = false,
                        OnSave = (confirm) => Approve(confirm)
                    });
            }
            else
            {
                Approve(true);
            }
        }

        /// <summary>
        /// A false answer does nothing and leaves the edits in place.
        /// </summary>
        private void Approve(bool confirm)
        {
            if (confirm)
            {
                // SetSave must run before the call, because it fills the GradeRobData that the
                // service receives.
                SetSave();

                ApproveRequest.MlaIdStatus = EnumsHelper.GetKeyValue(LubeOilConsumptionStatus.Approved);

                // The task is not awaited; the alert, OnSave and close all happen inside
                // ApproveMonthlyReportAsync.
                var result = ApproveMonthlyReportAsync();
            }
        }

        private async Task ApproveMonthlyReportAsync()
        {
            AddIsBusy();

            // A default token, which never signals cancellation.
            CancellationToken cancelToken = new CancellationToken();

            try
            {
                UpdateResponse<Boolean> response = await VMService.DataService.VesselPMSService.ApproveMonthlyLubeOilReport(ApproveRequest.Entity, cancelToken);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // All of this sits in finally. The success message, OnSave(true), clearing the
                // dirty flags on this and the parent context, and CloseAfterSave run however the
                // call ended.
                VMService.DialogService.AlertOnUI(MessageType.Success, "Selected monthly lube oil report approved successfully.");

                if (OnSave != null)
                {
                    OnSave(true);
                }

                if (NavigationContext != null)
                {
                    NavigationContext.ClearIsDirty();

                    if (NavigationContext.ParentNavigationContext != null)
                    {
                        NavigationContext.ParentNavigationContext.ClearIsDirty();
                    }
                }

                base.CloseAfterSave();
            }
        }

        /// <summary>
        /// Uses the same dirty-state test as CanApproveMonthlyReport.
        /// </summary>
        private bool CanReopenMonthlyReport()
        {
            bool isValid = (ApproveRequest != null && ApproveRequest.IsDirty) || (LubeOilGradesConsumptionData != null && LubeOilGradesConsumptionData.Any(x => x.IsDirty)) ||
                            (LubeOilGradesSupplyData != null && LubeOilGradesSupplyData.Any(x => x.IsDirty)) ||
                            (LubeOilGradesAdjustmentData != null && LubeOilGradesAdjustmentData.Any(x => x.IsDirty));

            return isValid;
        }

        /// <summary>
        /// Unlike approval, reopening always asks first. Only a Yes (a true result) proceeds; a No
        /// or a closed dialog gives false or null, which GetValueOrDefault treats as false.
        /// </summary>
        private void ReopenMonthlyReport()
        {
            if (ApproveRequest != null)
            {
                if (Validate())
                {
                    DialogParameters parameters = new DialogParameters
                    {
                        Content = "Are you sure, you want to reopen the report?",
                        OkButtonContent = "Yes",
                        CancelButtonContent = "No",
                        Closed = (Nullable<bool> result) =>
                        {
                            if (result.GetValueOrDefault())
                            {
                                Reopen();
                            }
                        }
                    };

                    VMService.DialogService.Confirm(parameters);
                }
            }
        }

        /// <summary>
        /// Sends the same request through ApproveMonthlyLubeOilReport as approval does; only the
        /// status, Draft instead of Approved, tells the two apart.
        /// </summary>
        private void Reopen()
        {
            SetSave();

            ApproveRequest.MlaIdStatus = EnumsHelper.GetKeyValue(LubeOilConsumptionStatus.Draft);

            var result = ReopenMonthlyReportAsync();
        }

        /// <summary>
        /// Finishes the same way as ApproveMonthlyReportAsync: the alert, OnSave(true), dirty-flag
        /// clearing and CloseAfterSave all sit in finally.
        /// </summary>
        private async Task ReopenMonthlyReportAsync()
        {
            AddIsBusy();

            CancellationToken cancelToken = new CancellationToken();

            try
            {
                UpdateResponse<Boolean> response = await VMService.DataService.VesselPMSService.ApproveMonthlyLubeOilReport(this.ApproveRequest.Entity, cancelToken);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Selected monthly lube oil report reopened successfully.");

                if (OnSave != null)
                {
                    OnSave(true);
                }

                if (NavigationContext != null)
                {
                    NavigationContext.ClearIsDirty();

                    if (NavigationContext.ParentNavigationContext != null)
                    {
                        NavigationContext.ParentNavigationContext.ClearIsDirty();
                    }
                }

                base.CloseAfterSave();
            }
        }

        /// <summary>
        /// GradeRobData is replaced with a new list on every call, so a repeated save never carries
        /// entries from an earlier attempt. Only detail entities that are dirty or new, taken from
        /// rows that are themselves dirty, are collected: supply details first, then consumption,
        /// then adjustment.
        /// </summary>
        private void SetSave()
        {
            if (ApproveRequest != null)
            {
                ApproveRequest.Entity.GradeRobData = new List<LubeOilGradeConsumptionRobDetail>();

                if (LubeOilGradesSupplyData != null && LubeOilGradesSupplyData.Any(y => y.IsDirty && y.LubeOilGradeSupplyDetails != null && y.LubeOilGradeSupplyDetails.Any()))
                {
                    ApproveRequest.Entity.GradeRobData.AddRange(LubeOilGradesSupplyData.Where(y => y.IsDirty && y.LubeOilGradeSupplyDetails != null && y.LubeOilGradeSupplyDetails.Any()).SelectMany(x => x.LubeOilGradeSupplyDetails)
                                                                                        .Where(d => d.IsDirty || d.IsNew).Select(e => e.Entity));
                }

                if (LubeOilGradesConsumptionData != null && LubeOilGradesConsumptionData.Any(y => y.IsDirty && y.GradeConsumptionAndRobData != null && y.GradeConsumptionAndRobData.Any()))
                {
                    ApproveRequest.Entity.GradeRobData.AddRange(LubeOilGradesConsumptionData.Where(y => y.IsDirty && y.GradeConsumptionAndRobData != null && y.GradeConsumptionAndRobData.Any()).SelectMany(x => x.GradeConsumptionAndRobData)
                                                                                                .Where(d => d.IsDirty || d.IsNew).Select(e => e.Entity));
                }

                // Adjustment details are further limited to those whose MlaIdAttribute equals the
                // Rob attribute key, so details with other attributes are not sent.
                if (LubeOilGradesAdjustmentData != null && LubeOilGradesAdjustmentData.Any(y => y.IsDirty && y.Entity.LubeOilGradeConsumptionRobDetails != null && y.Entity.LubeOilGradeConsumptionRobDetails.Any()))
                {
                    ApproveRequest.Entity.GradeRobData.AddRange(LubeOilGradesAdjustmentData.Where(y => y.IsDirty && y.GradeConsumptionAndRobData != null && y.GradeConsumptionAndRobData.Any()).SelectMany(x => x.GradeConsumptionAndRobData)
                                                                                                .Where(d => (d.IsDirty || d.IsNew) && d.MlaIdAttribute == EnumsHelper.GetKeyValue(LubeOilConsumptionAttribute.Rob)).Select(e => e.Entity));
                }
            }
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Children with their own Cleanup are cleaned before their references are dropped.
        /// Callbacks and commands are then nulled so this view model no longer holds the caller,
        /// and the base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_approveRequest != null)
            {
                _approveRequest.Cleanup();
                _approveRequest = null;
            }

            if (_currentUser != null)
            { _currentUser = null; }

            if (_sections != null)
            {
                _sections.Cleanup();
                _sections = null;
            }

            if (_selectedSection != null)
            {
                _selectedSection.Cleanup();
                _selectedSection = null;
            }

            if (_reasons != null)
            {
                _reasons.Clear();
                _reasons = null;
            }

            if (_lubeOilGradesConsumptionData != null)
            {
                _lubeOilGradesConsumptionData.Cleanup();
                _lubeOilGradesConsumptionData = null;
            }

            if (_lubeOilGradesSupplyData != null)
            {
                _lubeOilGradesSupplyData.Cleanup();
                _lubeOilGradesSupplyData = null;
            }

            if (_lubeOilGradesAdjustmentData != null)
            {
                _lubeOilGradesAdjustmentData.Cleanup();
                _lubeOilGradesAdjustmentData = null;
            }

            _approveCommand = null;
            _reopenCommand = null;

            OnSave = null;

            OnSupplySave = null;

            base.Cleanup();
        }

        #endregion

        #endregion
    }
}
