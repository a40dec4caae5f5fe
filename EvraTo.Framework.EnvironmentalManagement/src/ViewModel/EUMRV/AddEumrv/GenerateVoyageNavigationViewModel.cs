/*
 * Loads EU MRV voyage rows for one vessel and shows them for review, then saves them or exports
 * the bound grid to an xlsx workbook. RefreshAsync stores the navigation parameter and runs the
 * voyage load and the vessel header load at the same time. A blank EvhId on the parameter means a
 * new entry built from the date range: the include column is shown, duplicate rows are merged and
 * Save needs at least one included row. A non-blank EvhId reloads a saved summary and Save needs a
 * dirty row. Row property changes re-evaluate the Save and Export commands. Export reads a static
 * grid set through the attached DataGrid property, and switches the thread culture to the grid's
 * language for the duration of the write.
 */
using EvraTo.Contracts.Custom.EnvironmentalManagement;
namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.AddEumrv
{
    #region Using Directives

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;

    using CommonServiceLocator;

    using Telerik.Windows;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
    using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
    using Telerik.Windows.Documents.Spreadsheet.Model;
    using Telerik.Windows.Documents.Spreadsheet.PropertySystem;

    using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
    using EvraTo.Contracts.DtoClasses.EUMRVVoyageTypes;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Contracts.Vessel;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Module.ViewModel.Marine;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
    using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.Data;
    using EvraTo.Framework.Resource.Controls;
    using EvraTo.Framework.Resource.Helpers;

    #endregion Using Directives

    /// <summary>
    /// Module navigation view model for Eumrv Generate Voyage.
    /// </summary>
    /// <remarks>
    /// This model implements the <see cref="BaseNavigationViewModel" />.
    /// </remarks>
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel" />
    public class GenerateVoyageNavigationViewModel : BaseNavigationViewModel
    {
        #region PrivateFields

        /// <summary>
        /// Grid read by ExportToExcel, CreateWorkbook and SetCulture. OnDataGridChanged sets it to
        /// the element that carries the attached DataGrid property, cast to VGridView, not to the
        /// property's new value. Because the field is static, every instance shares it, and the
        /// element assigned most recently is the one exported.
        /// </summary>
        private static VGridView dataGrid = null;

        /// <summary>
        /// Set by RefreshAsync and cleared by Cleanup. Its EvhId selects the load branch, and its
        /// date range and vessel id go into both the load request and the save request.
        /// </summary>
        private EumrvNavParameter _parameter;

        /// <summary>
        /// Thread culture that SetCulture replaced. It is non-null only between SetCulture and
        /// RestoreCulture, which is how RestoreCulture knows whether there is anything to undo.
        /// </summary>
        private CultureInfo cultureToRestore;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        private EumrvVoyageDetailCollection _eumrvVoyageDetails;

        /// <summary>
        /// True when the parameter has a blank EvhId, meaning a new entry. It switches CanSave
        /// between the "any included" rule and the "any dirty" rule.
        /// </summary>
        private bool _isIncludeVisible;

        private RelayCommand _exportToExcelCommand;

        private RelayCommand _saveCommand;

        private RelayCommand<EUMRVVoyageDetailViewModel> _navigateVoyageReportingCommand;

        #endregion PrivateFields

        #region Public Properties

        /// <summary>
        /// Gets or sets the vessel header detail.
        /// </summary>
        /// <value>
        /// The vessel header detail.
        /// </value>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }

            // MvvmLight's Set raises PropertyChanged only when the reference changes, so
            // reassigning the same header view model does not notify bindings.
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Gets or sets the EMU RV voyage details.
        /// </summary>
        /// <value>
        /// The EMU RV voyage details.
        /// </value>
        public EumrvVoyageDetailCollection EumrvVoyageDetails
        {
            get { return _eumrvVoyageDetails; }
            // GetVoyageDetails replaces this with a new collection on each successful load.
            // Bindings therefore see a property change rather than the old collection being
            // edited.
            set { Set(() => EumrvVoyageDetails, ref _eumrvVoyageDetails, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is include visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is include visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsIncludeVisible
        {
            get
            {
                return _isIncludeVisible;
            }

            set
            {
                Set(() => IsIncludeVisible, ref _isIncludeVisible, value);
            }
        }

        /// <summary>
        /// Gets the export to excel command.
        /// </summary>
        /// <value>
        /// The export to excel command.
        /// </value>
        public RelayCommand ExportToExcelCommand
        {
            // Created on first access. Its enabled state is re-checked through RaiseCommandChanges
            // after a load and on row edits.
            get { return _exportToExcelCommand ?? (_exportToExcelCommand = new RelayCommand(ExportToExcel, CanExportToExcel)); }
        }

        /// <summary>
        /// Gets the save command.
        /// </summary>
        public RelayCommand SaveCommand
        {
            // Created on first access. CanSave is re-evaluated whenever a row raises
            // PropertyChanged, because OnItemsPropertyChanged calls RaiseCommandChanges.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        /// <summary>
        /// Gets the navigate voyage reporting command.
        /// </summary>
        public RelayCommand<EUMRVVoyageDetailViewModel> NavigateVoyageReportingCommand
        {
            // Has no CanExecute predicate, so the command is always enabled. NavigateVoyageReport
            // itself ignores a null row.
            get { return _navigateVoyageReportingCommand ?? (_navigateVoyageReportingCommand = new RelayCommand<EUMRVVoyageDetailViewModel>(NavigateVoyageReport)); }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Sets the data grid.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="value">The value.</param>
        public static void SetDataGrid(DependencyObject element, VGridView value)
        {
            // XAML setter for the attached DataGrid property. Setting it triggers
            // OnDataGridChanged, which stores the grid in the static field used for export.
            element.SetValue(VGridViewProperty, value);
        }

        /// <summary>
        /// Gets the data grid.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>Data grid instance.</returns>
        public static VGridView GetDataGrid(DependencyObject element)
        {
            return (VGridView)element.GetValue(VGridViewProperty);
        }

        /// <summary>
        /// Called when [data grid changed].
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="eventArgs">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        public static void OnDataGridChanged(DependencyObject obj, DependencyPropertyChangedEventArgs eventArgs)
        {
            // obj is the element the property is attached to. If that element is not a VGridView,
            // the static field becomes null.
            dataGrid = obj as VGridView;
        }

        #endregion Public Methods

        #region Protected Fields

        /// <summary>
        /// The V grid view property
        /// </summary>
        public static readonly DependencyProperty VGridViewProperty = DependencyProperty.RegisterAttached(
            "DataGrid",
            typeof(VGridView),
            typeof(GenerateVoyageNavigationViewModel),
            new FrameworkPropertyMetadata(OnDataGridChanged));

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GenerateVoyageNavigationViewModel" /> class.
        /// </summary>
        public GenerateVoyageNavigationViewModel() :
            base("Voyage Details", "Voyage Details", new ResourceIcon("/EvraTo.Framework.Resource;component/Assets/Images/list-icon.png"))
        {
            // Gives the designer an empty collection to bind to. At runtime the collection stays
            // null until the first successful load, which keeps Save and Export disabled.
            if (IsInDesignMode)
            {
                EumrvVoyageDetails = new EumrvVoyageDetailCollection();
            }
        }

        #region Public Override Methods

        /// <summary>
        /// Refreshes the asynchronous.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>Task for UI thread.</returns>
        public override async Task RefreshAsync(object parameter)
        {
            // Any parameter that is not an EumrvNavParameter leaves _parameter null, and the
            // refresh then does nothing.
            _parameter = parameter as EumrvNavParameter;

            if (_parameter != null)
            {
                // The include column is shown only for a new entry (blank EvhId). An existing
                // header hides it, and CanSave then depends on dirty rows instead.
                IsIncludeVisible = string.IsNullOrWhiteSpace(_parameter.EvhId);
                // This busy mark wraps the whole refresh, and the loaders add their own inner
                // marks. Each mark is removed in a finally block, so CanClose returns true again
                // once both loads finish or fail.
                AddIsBusy();
                // The previous token is released before a new one is created. That new token is
                // the one handed to the voyage load.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                try
                {
                    var taskVoyageDetails = GetVoyageDetails(token);
                    var taskHeaderDetail = GetVesselHeaderDetail(_parameter.VesselId);
                    // Both loads run at the same time. An exception other than a cancellation is
                    // rethrown here, after RemoveIsBusy has run.
                    await Task.WhenAll(taskVoyageDetails, taskHeaderDetail);
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Either field may still be null if the view never read the command. Raising only on
            // existing commands avoids creating them here.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            if (_exportToExcelCommand != null)
            {
                _exportToExcelCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Determines whether this instance can close.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can close; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanClose()
        {
            // Closing is blocked while any load or save holds the busy state.
            return !IsBusy;
        }

        #endregion Public Override Methods

        #endregion Constructors

        #region Private

        /// <summary>
        /// Fetches voyage rows and builds the grid collection from them. A blank EvhId requests
        /// detail rows for the date range; otherwise it requests the stored summary for that
        /// header. Detail rows sharing a PosId are merged into one, null numbers become zero, blank
        /// group ids get a new number, and the rows are wrapped in view models that notify this
        /// instance of changes. If the call is cancelled or returns nothing, the existing
        /// collection is left in place.
        /// </summary>
        private async Task GetVoyageDetails(CancellationToken token)
        {
            List<EUMRVVoyageDetail> response = null;
            // The date-range request is built before the EvhId check. It is only sent in the else
            // branch, and RefreshAsync calls this method only with a non-null parameter.
            var request = new EumrvVoyageDetailRequest()
            {
                FromDate = _parameter.FromDate,
                ToDate = _parameter.ToDate,
                VesselId = _parameter.VesselId
            };

            AddIsBusy();

            try
            {
                // Existing header: the summary is requested by vessel and EvhId with the NA
                // performance point, rather than being recomputed from the date range.
                if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.EvhId))
                {
                    var dtl = new EumrvPerformanceDetailRequest();
                    dtl.VesselId = _parameter.VesselId;
                    dtl.EvhId = _parameter.EvhId;
                    dtl.PerformancePoint = EnumsHelper.GetKeyValue(EUMRVPerformancePoints.NA);
                    response = await VMService.DataService.VesselEUMRVService.GetEUMRVVoyageSummary(dtl, CreateCurrentCancelationToken());
                    // Saved summaries skip the duplicate merge, so they are zero-filled here.
                    ResetNullValueToZero(response);
                }
                else
                {
                    // New entry: raw detail rows for the vessel and date range. These may contain
                    // several rows per PosId, which the grouping below collapses.
                    response = await VMService.DataService.VesselEUMRVService.GetEUMRVVoyageDetail(request, CreateCurrentCancelationToken());
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Cancellation is swallowed above, so response stays null and the branch below is
                // skipped, leaving the previously shown rows untouched.
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                var voyageDetailCollection = new List<EUMRVVoyageDetail>();

                if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.EvhId))
                {
                    // Saved summary rows are used one-to-one, without merging by PosId.
                    voyageDetailCollection = response;
                }
                else
                voyageDetailCollection = response
                                              .GroupBy(obj => obj.PosId)
                                              .SelectMany(obj =>
                                              {
                                                  // When a PosId has several rows, the first row with
                                                  // neither cargo value is kept and receives both
                                                  // cargo values from the first row that has either.
                                                  // Example: rows A (no cargo) and B (Mt 500, M3 null)
                                                  // give a single row A with Mt 500 and M3 null, and
                                                  // ResetNullValueToZero then turns that M3 into 0.
                                                  if (obj.Count() > 1)
                                                  {
                                                      var temp = obj.FirstOrDefault(eumrDetail => !eumrDetail.EvdCargoCarriedInM3.HasValue && !eumrDetail.EvdCargoCarriedInMt.HasValue);
                                                      var cargo = obj.FirstOrDefault(eumrDetail => eumrDetail.EvdCargoCarriedInM3.HasValue || eumrDetail.EvdCargoCarriedInMt.HasValue);

                                                      if (temp != null && cargo != null)
                                                      {
                                                          temp.EvdCargoCarriedInM3 = cargo.EvdCargoCarriedInM3;
                                                          temp.EvdCargoCarriedInMt = cargo.EvdCargoCarriedInMt;
                                                      }

                                                      return new List<EUMRVVoyageDetail> { temp };
                                                  }
                                                  else
                                                  {
                                                      // A PosId with a single row passes through
                                                      // unchanged.
                                                      return new List<EUMRVVoyageDetail>() { obj.FirstOrDefault() };
                                                  }
                                              })
                                              .ToList();

                // Runs after the merge, so any cargo value still null after copying is written as
                // 0.
                ResetNullValueToZero(voyageDetailCollection);

                if (voyageDetailCollection != null && voyageDetailCollection.Any())
                {
                    var index = 0;

                    // All rows with a blank GroupId share one new group number, one above the
                    // largest existing id. Example: ids "1" and "3" plus two blanks gives both
                    // blanks "4"; if every id is blank they all become "1". Non-blank ids must
                    // parse as integers for int.Parse to succeed.
                    var isNullGroupId = voyageDetailCollection.Any(obj => string.IsNullOrWhiteSpace(obj.GroupId));

                    if (isNullGroupId)
                    {
                        var tempList = voyageDetailCollection.Where(obj => !string.IsNullOrWhiteSpace(obj.GroupId)).Select(obj => int.Parse(obj.GroupId)).ToList();
                        var maxGroupNum = tempList != null && tempList.Any() ? tempList.Max() : 0;
                        maxGroupNum = maxGroupNum + 1;
                        voyageDetailCollection.Where(obj => string.IsNullOrWhiteSpace(obj.GroupId)).ToList().ForEach(obj => obj.GroupId = maxGroupNum.ToString());
                    }

                    // The collection-level ItemsPropertyChanged and the per-item PropertyChanged
                    // handlers attached below both lead to RaiseCommandChanges.
                    EumrvVoyageDetails = new EumrvVoyageDetailCollection(NavigationContext);
                    EumrvVoyageDetails.ItemsPropertyChanged += OnItemsPropertyChanged;
                    // Index numbers the rows from 1 in merged order. Every row starts included, so
                    // a new entry can be saved as soon as it loads.
                    EumrvVoyageDetails.AddRange(voyageDetailCollection.Select(voyageDetail => new EUMRVVoyageDetailViewModel(voyageDetail, NavigationContext, false) { Index = ++index,IsIncluded = true }));

                    if (EumrvVoyageDetails != null && EumrvVoyageDetails.Any())
                    {
                        EumrvVoyageDetails.ToList().ForEach(
                            obj =>
                                {
                                    // This per-item subscription is the one that Cleanup detaches.
                                    obj.PropertyChanged += OnItemsPropertyChanged;
                                    obj.SetStartMarkDirty();
                                });
                    }
                }

                // Re-checks Save and Export, because the collection they test has just been
                // replaced.
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// The header view model is created on the first call and reused after that. Each refresh
        /// only changes its VesselId and reloads it, with its own busy mark.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vesselId;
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

        /// <summary>
        /// Any row property change, including IsIncluded or a dirty flag, can change the result of
        /// CanSave, so both commands are re-evaluated.
        /// </summary>
        private void OnItemsPropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Opens voyage reporting filtered to the row's vessel and PosId. The date window runs from
        /// one month before arrival to one month after departure, or after arrival if there is no
        /// departure; times are dropped by using .Date. Example: arrival on the 15th at 10:30 and
        /// departure on the 20th of the same month give the 15th of the previous month at midnight
        /// to the 20th of the next month. With no arrival date, the start filter is null.
        /// </summary>
        private void NavigateVoyageReport(EUMRVVoyageDetailViewModel voyageDetail)
        {
            if (voyageDetail != null)
            {
                IVoyageReportingNavigation voyageReportingNavigation = VMService.ModuleNavigationService.VoyageReporting;
                VoyageListParameter resultParameter = new VoyageListParameter
                {
                    FilterStartDate = voyageDetail.EvdArrivalDate != null ? voyageDetail.EvdArrivalDate.Value.Date.AddMonths(-1) : null,
                    FilterEndDate = voyageDetail.EvdDepartureDate != null ? voyageDetail.EvdDepartureDate.Value.Date.AddMonths(1) : (voyageDetail.EvdArrivalDate != null ? voyageDetail.EvdArrivalDate.Value.Date.AddMonths(1) : null),
                    VesselDetail = new VesselPreview() { Id = voyageDetail.VesId },
                    VesselId = voyageDetail.VesId,
                    PosId = voyageDetail.PosId
                };

                voyageReportingNavigation.NavigateStart(resultParameter);
            }
        }
        #region save 

        /// <summary>
        /// For an existing header (include column hidden), Save needs at least one dirty row. For a
        /// new entry, it needs at least one included row.
        /// </summary>
        private bool CanSave()
        {
            return EumrvVoyageDetails != null &&
                   ((!IsIncludeVisible && EumrvVoyageDetails.Any(x => x.IsDirty)) ||
                   (IsIncludeVisible ? EumrvVoyageDetails.Any(voyage => voyage.IsIncluded) : false));
        }

        private void Save()
        {
            // This repeats the included-row check, because an existing header can pass CanSave
            // with dirty rows that are all excluded. In that case the user gets an error instead
            // of a save.
            if (EumrvVoyageDetails != null && EumrvVoyageDetails.Any(x => x.IsIncluded))
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                // Only included rows that are new (blank row EvhId) or edited are sent. Unchanged
                // rows that are already saved are left out of the request.
                var eumrvVoyageDetails =
                    EumrvVoyageDetails.Where(obj => obj.IsIncluded && (string.IsNullOrWhiteSpace(obj.EvhId) || obj.IsDirty))
                                      .Select(obj => obj.Entity)
                                      .ToList();

                // The incomplete-data flag checks every row, including excluded ones, for either
                // mandatory flag.
                var isIncompleteData = EumrvVoyageDetails.Any(obj => obj.IsFuelComsumptionMandatory || obj.IsCargoMandatory);

                // The save is started without awaiting it. Busy state, dialogs and closing all
                // happen inside SaveEumrvVoyageDetailsAsync.
                var saveTask = SaveEumrvVoyageDetailsAsync(eumrvVoyageDetails, isIncompleteData, token);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "At least one voyage must be included.");
            }
        }

        /// <summary>
        /// Sends the selected rows with the parameter's range, vessel and EvhId as HeaderId, which
        /// is blank for a new entry. Only a response whose Result is true clears dirty state,
        /// closes the view, shows a message and notifies the browse page. On cancellation, a null
        /// response or a false result, the view stays open with its rows still dirty.
        /// </summary>
        private async Task SaveEumrvVoyageDetailsAsync(List<EUMRVVoyageDetail> eumrvVoyageDetails, bool isIncompleteData, CancellationToken token)
        {
            UpdateResponse<bool> response = null;
            AddIsBusy();

            try
            {
                response = await VMService.DataService.VesselEUMRVService.SaveEUMRVVoyageDetails(new EumrvVoyageDetailRequest { FromDate = _parameter.FromDate, ToDate = _parameter.ToDate, VesselId = _parameter.VesselId, VoyageDetails = eumrvVoyageDetails, HeaderId = _parameter.EvhId, IsIncompleteData = isIncompleteData }, true, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Result)
            {
                // Dirty flags on this instance, the navigation context and every row are cleared
                // before CloseAfterSave, so nothing is still marked dirty when the close runs.
                ClearIsDirty();

                if (NavigationContext != null && NavigationContext.IsDirty)
                {
                    NavigationContext.ClearIsDirty();
                }

                if (EumrvVoyageDetails != null)
                {
                    EumrvVoyageDetails.ToList().ForEach(x => x.ClearIsDirty());
                }

                CloseAfterSave();
                VMService.DialogService.AlertOnUI(MessageType.Information,
                    string.IsNullOrWhiteSpace(_parameter.EvhId) ? "EU MRV added successfully." : "EU MRV added successfully.");
                // The browse page listens on the "RefreshEumrvBrowsePage" token. The payload is
                // the EvhId, which is blank for a new entry.
                Messenger.Default.Send<string>(_parameter.EvhId, "RefreshEumrvBrowsePage");
            }
        }

        #endregion save

        /// <summary>
        /// Replaces null with 0 in place for the voyage and anchor consumption, emission, distance,
        /// transport-work, cargo, time and ballast fields listed. Fields not listed keep their
        /// nulls, and a null list is ignored.
        /// </summary>
        private void ResetNullValueToZero(List<EUMRVVoyageDetail> eumrvVoyageDetails)
        {
            if (eumrvVoyageDetails != null)
            {
                eumrvVoyageDetails.ForEach(eumrvVoyageDetail =>
                {
                    eumrvVoyageDetail.EvdLngconsumption = (eumrvVoyageDetail.EvdLngconsumption ?? 0);
                    eumrvVoyageDetail.EvdHshfoemission = (eumrvVoyageDetail.EvdHshfoemission ?? 0);
                    eumrvVoyageDetail.EvdHshfoconsumption = (eumrvVoyageDetail.EvdHshfoconsumption ?? 0);
                    eumrvVoyageDetail.EvdFuelConsPerTranspWorkInPax = (eumrvVoyageDetail.EvdFuelConsPerTranspWorkInPax ?? 0);
                    eumrvVoyageDetail.EvdFuelConsPerTranspWorkInMt = (eumrvVoyageDetail.EvdFuelConsPerTranspWorkInMt ?? 0);
                    eumrvVoyageDetail.EvdLngemission = (eumrvVoyageDetail.EvdLngemission ?? 0);
                    eumrvVoyageDetail.EvdFuelConsPerTranspWorkInM3 = (eumrvVoyageDetail.EvdFuelConsPerTranspWorkInM3 ?? 0);
                    eumrvVoyageDetail.EvdDistTravelled = (eumrvVoyageDetail.EvdDistTravelled ?? 0);
                    eumrvVoyageDetail.EvdCo2EmissionPerDistance = (eumrvVoyageDetail.EvdCo2EmissionPerDistance ?? 0);
                    eumrvVoyageDetail.EvdCo2EmisPerTranspWorkInPax = (eumrvVoyageDetail.EvdCo2EmisPerTranspWorkInPax ?? 0);
                    eumrvVoyageDetail.EvdFuelConsPerDistance = (eumrvVoyageDetail.EvdFuelConsPerDistance ?? 0);
                    eumrvVoyageDetail.EvdLshfoconsumption = (eumrvVoyageDetail.EvdLshfoconsumption ?? 0);
                    eumrvVoyageDetail.EvdLshfoemission = (eumrvVoyageDetail.EvdLshfoemission ?? 0);
                    eumrvVoyageDetail.EvdMdoconsumption = (eumrvVoyageDetail.EvdMdoconsumption ?? 0);
                    eumrvVoyageDetail.EvdTransportWorkInPax = (eumrvVoyageDetail.EvdTransportWorkInPax ?? 0);
                    eumrvVoyageDetail.EvdTransportWorkInMt = (eumrvVoyageDetail.EvdTransportWorkInMt ?? 0);
                    eumrvVoyageDetail.EvdTransportWorkInM3 = (eumrvVoyageDetail.EvdTransportWorkInM3 ?? 0);
                    eumrvVoyageDetail.EvdTimeAtSea = (eumrvVoyageDetail.EvdTimeAtSea ?? 0);
                    eumrvVoyageDetail.EvdMgoemission = (eumrvVoyageDetail.EvdMgoemission ?? 0);
                    eumrvVoyageDetail.EvdMgoconsumption = (eumrvVoyageDetail.EvdMgoconsumption ?? 0);
                    eumrvVoyageDetail.EvdMdoemission = (eumrvVoyageDetail.EvdMdoemission ?? 0);
                    eumrvVoyageDetail.EvdCo2EmisPerTranspWorkInMt = (eumrvVoyageDetail.EvdCo2EmisPerTranspWorkInMt ?? 0);
                    eumrvVoyageDetail.EvdCo2EmisPerTranspWorkInM3 = (eumrvVoyageDetail.EvdCo2EmisPerTranspWorkInM3 ?? 0);
                    eumrvVoyageDetail.EvdAnchorHshfoemission = (eumrvVoyageDetail.EvdAnchorHshfoemission ?? 0);
                    eumrvVoyageDetail.EvdAnchorHshfoconsumption = (eumrvVoyageDetail.EvdAnchorHshfoconsumption ?? 0);
                    eumrvVoyageDetail.EvdAnchorFuelConsPerTranspWorkInPax = (eumrvVoyageDetail.EvdAnchorFuelConsPerTranspWorkInPax ?? 0);
                    eumrvVoyageDetail.EvdAnchorFuelConsPerTranspWorkInMt = (eumrvVoyageDetail.EvdAnchorFuelConsPerTranspWorkInMt ?? 0);
                    eumrvVoyageDetail.EvdAnchorFuelConsPerTranspWorkInM3 = (eumrvVoyageDetail.EvdAnchorFuelConsPerTranspWorkInM3 ?? 0);
                    eumrvVoyageDetail.EvdAnchorFuelConsPerDistance = (eumrvVoyageDetail.EvdAnchorFuelConsPerDistance ?? 0);
                    eumrvVoyageDetail.EvdAnchorLngconsumption = (eumrvVoyageDetail.EvdAnchorLngconsumption ?? 0);
                    eumrvVoyageDetail.EvdAnchorDistance = (eumrvVoyageDetail.EvdAnchorDistance ?? 0);
                    eumrvVoyageDetail.EvdAnchorCo2EmisPerTranspWorkInPax = (eumrvVoyageDetail.EvdAnchorCo2EmisPerTranspWorkInPax ?? 0);
                    eumrvVoyageDetail.EvdAnchorCo2EmisPerTranspWorkInMt = (eumrvVoyageDetail.EvdAnchorCo2EmisPerTranspWorkInMt ?? 0);
                    eumrvVoyageDetail.EvdAnchorCo2EmisPerTranspWorkInM3 = (eumrvVoyageDetail.EvdAnchorCo2EmisPerTranspWorkInM3 ?? 0);
                    eumrvVoyageDetail.EvdAnchorCo2EmissionPerDistance = (eumrvVoyageDetail.EvdAnchorCo2EmissionPerDistance ?? 0);
                    eumrvVoyageDetail.EvdAnchorLngemission = (eumrvVoyageDetail.EvdAnchorLngemission ?? 0);
                    eumrvVoyageDetail.EvdAnchorLshfoconsumption = (eumrvVoyageDetail.EvdAnchorLshfoconsumption ?? 0);
                    eumrvVoyageDetail.EvdAnchorLshfoemission = (eumrvVoyageDetail.EvdAnchorLshfoemission ?? 0);
                    eumrvVoyageDetail.EvdCargoCarriedInPax = (eumrvVoyageDetail.EvdCargoCarriedInPax ?? 0);
                    eumrvVoyageDetail.EvdCargoCarriedInMt = (eumrvVoyageDetail.EvdCargoCarriedInMt ?? 0);
                    eumrvVoyageDetail.EvdCargoCarriedInM3 = (eumrvVoyageDetail.EvdCargoCarriedInM3 ?? 0);
                    eumrvVoyageDetail.EvdBreakOrAnchorHrs = (eumrvVoyageDetail.EvdBreakOrAnchorHrs ?? 0);
                    eumrvVoyageDetail.EvdBallast = (eumrvVoyageDetail.EvdBallast ?? 0);
                    eumrvVoyageDetail.EvdAnchorTransportWorkInPax = (eumrvVoyageDetail.EvdAnchorTransportWorkInPax ?? 0);
                    eumrvVoyageDetail.EvdAnchorTransportWorkInMt = (eumrvVoyageDetail.EvdAnchorTransportWorkInMt ?? 0);
                    eumrvVoyageDetail.EvdAnchorTransportWorkInM3 = (eumrvVoyageDetail.EvdAnchorTransportWorkInM3 ?? 0);
                    eumrvVoyageDetail.EvdAnchorMgoemission = (eumrvVoyageDetail.EvdAnchorMgoemission ?? 0);
                    eumrvVoyageDetail.EvdAnchorMgoconsumption = (eumrvVoyageDetail.EvdAnchorMgoconsumption ?? 0);
                    eumrvVoyageDetail.EvdAnchorMdoemission = (eumrvVoyageDetail.EvdAnchorMdoemission ?? 0);
                    eumrvVoyageDetail.EvdAnchorMdoconsumption = (eumrvVoyageDetail.EvdAnchorMdoconsumption ?? 0);
                });
            }
        }

        /// <summary>
        /// Export needs a loaded collection with at least one row. It does not look at inclusion.
        /// </summary>
        private bool CanExportToExcel()
        {
            return EumrvVoyageDetails != null && EumrvVoyageDetails.Any();
        }

        /// <summary>
        /// Writes the grid to a user-chosen xlsx file, then opens that file. The culture is
        /// switched before the file name is built, so ToShortDateString follows the grid's
        /// language. Slashes and backslashes in that date become hyphens because they cannot appear
        /// in a file name.
        /// </summary>
        private void ExportToExcel()
        {
            SetCulture();
            IWorkbookFormatProvider provider = new XlsxFormatProvider();
            System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
            sfd.FileName = string.Format("VoyageResults_{0} {1}-{2}-{3}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            // The first format argument is null, so the filter text begins with a space before
            // "Excel Files". The pattern uses the first extension the xlsx provider reports.
            sfd.Filter = string.Format("{0} Excel Files|*{1}", null, provider.SupportedExtensions.First());
            // Any dialog result other than Cancel writes the workbook to the stream the dialog
            // opens.
            if (sfd.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
            {
                using (Stream output = sfd.OpenFile())
                {
                    Workbook newWorkbook = CreateWorkbook(dataGrid);
                    provider.Export(newWorkbook, output);
                }
            }
            else
            {
                // An empty FileName is how the check below knows the user cancelled, so no message
                // is shown and nothing is launched.
                sfd.FileName = string.Empty;
            }
            // Restored after the write, so cell text produced by Convert.ToString during export
            // uses the grid culture.
            RestoreCulture();
            if (sfd != null && !string.IsNullOrEmpty(sfd.FileName))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported succesfully");
                // Starts the saved file with the application associated with its extension.
                Process.Start(sfd.FileName);
            }
        }

        /// <summary>
        /// Builds a single-sheet workbook from the grid's bound columns. The vessel block starts at
        /// row 4, group headers go on row 7, column headers on row 8 and data from row 9 (all
        /// zero-based). If the grid hides column headers, data starts at row 7 instead. Undo
        /// history is turned off because the workbook is only built and exported, never edited.
        /// </summary>
        private Telerik.Windows.Documents.Spreadsheet.Model.Workbook CreateWorkbook(RadGridView grid)
        {

            Telerik.Windows.Documents.Spreadsheet.Model.Workbook workbook = new Telerik.Windows.Documents.Spreadsheet.Model.Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();
            workbook.History.IsEnabled = false;
            // Columns follow the grid's display order. The include column is dropped, and so are
            // hidden columns, except "GROUP ID", which is kept even when hidden in the grid.
            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
            columns.RemoveAll(x => x.Name.Equals("GridViewDataColumnInclude"));
            columns.RemoveAll(x => x.IsVisible == false && !x.Header.Equals("GROUP ID"));
            worksheet = SpreadsheetHelper.AddImageHeader(worksheet, columns.Count);
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);
            worksheet = SetFormatForColumn(worksheet, columns);
            int startRowIndex = 4;

            SetVesselHeaderDetails(worksheet, startRowIndex: startRowIndex, startColumnIndex: 0, items: grid.Items, columns: columns);
            startRowIndex = 7;
            if (grid.ShowColumnHeaders)
            {
                this.AddGroupHeaderRow(workbook, worksheet, startRowIndex: startRowIndex, startColumnIndex: 0, groups: this.GetGroupHeaderDetails(grid, columns));
                startRowIndex = 8;
                this.AddHeaderRow(workbook, worksheet, rowindex: startRowIndex, columns: columns);
                startRowIndex = 9;
            }
            AddDataRows(workbook, worksheet, startRowIndex: startRowIndex, startColumnIndex: 0, items: grid.Items, columns: columns);
            return workbook;
        }

        /// <summary>
        /// Maps each column group name to its header text and the number of exported columns in it.
        /// Example: a group with three exported columns gives (header, 3). It returns null when the
        /// grid has no column groups. Every exported column's ColumnGroupName must be a group the
        /// grid declares, or the header lookup throws.
        /// </summary>
        private Dictionary<string, Tuple<string, int>> GetGroupHeaderDetails(RadGridView grid, IList<GridViewBoundColumnBase> columns)
        {
            Dictionary<string, Tuple<string, int>> returnDictionary = null;

            if (grid.ColumnGroups != null && grid.ColumnGroups.Count > 0)
            {
                var headerByGroupName = grid.ColumnGroups.ToDictionary(obj => obj.Name, obj => obj.Header);
                returnDictionary = columns.GroupBy(obj => obj.ColumnGroupName).ToDictionary(obj => obj.Key,
                    obj => new Tuple<string, int>(headerByGroupName[obj.Key].ToString(),                obj.ToList().Count));
            }

            return returnDictionary;
        }

        /// <summary>
        /// Writes one merged, styled cell per group across as many columns as the group holds,
        /// moving left to right. Example: counts 2 then 3 from column 0 merge columns 0–1, then
        /// 2–4. This lines up with the headers below only when each group's columns are adjacent in
        /// display order.
        /// </summary>
        private void AddGroupHeaderRow(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, Dictionary<string, Tuple<string, int>> groups)
        {
            if (groups != null && groups.Count > 0)
            {
                worksheet.Rows[startRowIndex].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));
                CellIndex cellStartIndex, cellEndIndex;

                CellStyle style;
                // The style is created once per workbook and reused by AddHeaderRow, which
                // performs the same lookup.
                if (!workbook.Styles.Contains("GridHeaderRowStyle"))
                {
                    style = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
                }
                else
                {
                    style = workbook.Styles.GetByName("GridHeaderRowStyle");
                }

                style = SpreadsheetHelper.SetGridHeaderRowStyle(style);
                foreach (var group in groups)
                {
                    cellStartIndex = new CellIndex(startRowIndex, startColumnIndex);
                    cellEndIndex = new CellIndex(startRowIndex, startColumnIndex += (group.Value.Item2 - 1));
                    worksheet.Cells[cellStartIndex, cellEndIndex].SetValue(group.Value.Item1);
                    worksheet.Cells[cellStartIndex, cellEndIndex].SetStyleName("GridHeaderRowStyle");
                    worksheet.Cells[cellStartIndex, cellEndIndex].SetFontSize(PointToPixelConverter(11));
                    worksheet.Cells[cellStartIndex, cellEndIndex].Merge();
                    startColumnIndex++;
                }

                startRowIndex++;
            }
        }

        /// <summary>
        /// Applies Arial 8pt, wrapping and text format "@" to each exported column, so values are
        /// stored as text rather than converted to numbers. Grid visibility is copied to the sheet
        /// except for "GROUP ID", which is never hidden here. Left and right alignment are mapped
        /// directly; any other alignment becomes centred.
        /// </summary>
        public Worksheet SetFormatForColumn(Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
        {
            ThemableFontFamily familyThemable = new ThemableFontFamily(new FontFamily("Arial"));
            for (int i = 0; i < columns.Count; i++)
            {
                worksheet.Columns[i].SetFontFamily(familyThemable);
                worksheet.Columns[i].SetFormat(new CellValueFormat("@"));
                worksheet.Columns[i].SetIsWrapped(true);
                worksheet.Columns[i].SetFontSize(PointToPixelConverter(8));
                if (!columns[i].Header.Equals("GROUP ID"))
                {
                    worksheet.Columns[i].SetHidden(!columns[i].IsVisible);
                }
                var horizontal = columns[i].TextAlignment;
                if (horizontal == System.Windows.TextAlignment.Left)
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                }
                else if (horizontal == System.Windows.TextAlignment.Right)
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Right);
                }
                else
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                }
            }

            return worksheet;
        }

        /// <summary>
        /// Fixes the heights of rows 4–9 and writes a merged "Voyage Details" title in row 4,
        /// columns 0–2. If header details are loaded, it adds vessel name (row 4) and vessel type
        /// (row 5) labels in column 3 with merged values in columns 4–12, and the IMO number in row
        /// 5, columns 0–1.
        /// </summary>
        private void SetVesselHeaderDetails(Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            worksheet.Rows[4].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[5].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[6].SetHeight(new RowHeight(PointToPixelConverter(15), true));
            worksheet.Rows[7].SetHeight(new RowHeight(PointToPixelConverter(15.75), true));
            worksheet.Rows[8].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[9].SetHeight(new RowHeight(PointToPixelConverter(35.5), true));

            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].Merge();
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetIsBold(true);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetFontSize(PointToPixelConverter(11));
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetValue("Voyage Details");
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetVerticalAlignment(RadVerticalAlignment.Top);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 2)].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            if (VesselHeaderDetail != null)
            {
                worksheet.Cells[new CellIndex(4, 3)].SetIsBold(true);
                worksheet.Cells[new CellIndex(4, 3)].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[new CellIndex(4, 3)].SetValue("Vessel Name");
                worksheet.Cells[new CellIndex(4, 3)].SetVerticalAlignment(RadVerticalAlignment.Top);
                worksheet.Cells[new CellIndex(4, 3)].SetHorizontalAlignment(RadHorizontalAlignment.Left);


                worksheet.Cells[new CellIndex(4, 4), new CellIndex(4, 12)].Merge();
                worksheet.Cells[new CellIndex(4, 4), new CellIndex(4, 12)].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[new CellIndex(4, 4), new CellIndex(4, 12)].SetValue(VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : "");
                worksheet.Cells[new CellIndex(4, 4), new CellIndex(4, 12)].SetVerticalAlignment(RadVerticalAlignment.Top);
                worksheet.Cells[new CellIndex(4, 4), new CellIndex(4, 12)].SetHorizontalAlignment(RadHorizontalAlignment.Left);

                worksheet.Cells[5, 0].SetIsBold(true);
                worksheet.Cells[5, 0].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[5, 0].SetValue("IMO Number");
                worksheet.Cells[5, 0].SetVerticalAlignment(RadVerticalAlignment.Top);
                worksheet.Cells[5, 0].SetHorizontalAlignment(RadHorizontalAlignment.Left);

                worksheet.Cells[5, 1].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[5, 1].SetValue(VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Imo : "");
                // The "0" number format shows the IMO as a plain integer rather than in scientific
                // or decimal form.
                worksheet.Cells[5, 1].SetFormat(new CellValueFormat("0"));
                worksheet.Cells[5, 1].SetVerticalAlignment(RadVerticalAlignment.Top);
                worksheet.Cells[5, 1].SetHorizontalAlignment(RadHorizontalAlignment.Left);

                worksheet.Cells[5, 3].SetIsBold(true);
                worksheet.Cells[5, 3].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[5, 3].SetValue("Vessel Type");
                worksheet.Cells[5, 3].SetVerticalAlignment(RadVerticalAlignment.Top);
                worksheet.Cells[5, 3].SetHorizontalAlignment(RadHorizontalAlignment.Left);

                worksheet.Cells[new CellIndex(5, 4), new CellIndex(5, 12)].Merge();
                worksheet.Cells[new CellIndex(5, 4), new CellIndex(5, 12)].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[new CellIndex(5, 4), new CellIndex(5, 12)].SetValue(VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Type : "");
                worksheet.Cells[new CellIndex(5, 4), new CellIndex(5, 12)].SetVerticalAlignment(RadVerticalAlignment.Top);
                worksheet.Cells[new CellIndex(5, 4), new CellIndex(5, 12)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            }
        }

        /// <summary>
        /// Writes one sheet row per grid item, 20pt high, with each cell's text taken from the
        /// column's GetValueForItem through Convert.ToString, so a null value becomes an empty
        /// cell. Group ids get a "V" prefix, so group 4 appears as "V4".
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            CellStyle style = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            style = SpreadsheetHelper.SetGridDataRowStyle(style);
            int persistRowIndex = 0;
            for (int i = 0; i < items.Count; i++)
            {
                worksheet.Rows[startRowIndex + persistRowIndex].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                for (int j = 0; j < columns.Count; j++)
                {
                    object value = columns[j].GetValueForItem(items[i]);
                    int currentRowIndex = startRowIndex + persistRowIndex;
                    int currentColumnIndex = startColumnIndex + j;
                    if (columns[j].Header.Equals("GROUP ID"))
                    {
                        worksheet.Cells[currentRowIndex, currentColumnIndex].SetValue("V" + Convert.ToString(value));
                    }
                    else
                    {
                        worksheet.Cells[currentRowIndex, currentColumnIndex].SetValue(Convert.ToString(value));
                    }

                    worksheet.Cells[currentRowIndex, currentColumnIndex].SetStyleName("GridDataRowStyle");
                }
                persistRowIndex++;
            }
        }

        /// <summary>
        /// Header text comes from a TextBlock's Text, or from ToString for any other header. A
        /// "CHARTER ID" column is widened to 200 so its header fits.
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int rowindex, IList<GridViewBoundColumnBase> columns)
        {
            int startColIndex = 0;
            worksheet.Rows[rowindex].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));
            CellStyle headerStyle;
            if (!workbook.Styles.Contains("GridHeaderRowStyle"))
            {
                headerStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            }
            else
            {
                headerStyle = workbook.Styles.GetByName("GridHeaderRowStyle");
            }
            headerStyle = SpreadsheetHelper.SetGridHeaderRowStyle(headerStyle);
            for (int i = 0; i < columns.Count; i++)
            {
                if (columns[i].Header is TextBlock)
                {
                    worksheet.Cells[rowindex, startColIndex + i].SetValue((columns[i].Header as TextBlock).Text);
                }
                else
                {
                    worksheet.Cells[rowindex, startColIndex + i].SetValue((columns[i].Header).ToString());
                    if ((columns[i].Header).Equals("CHARTER ID")) 
                    {
                        worksheet.Columns[startColIndex + i].SetWidth(new ColumnWidth(200, true));
                    }
                }
                worksheet.Cells[rowindex, startColIndex + i].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// Converts points to pixels at 96 DPI, because a point is 1/72 inch and 96/72 = 1/0.75.
        /// Example: 15pt gives 20px and 30.75pt gives 41px.
        /// </summary>
        private double PointToPixelConverter(double point)
        {
            return point / .75;
        }

        /// <summary>
        /// Acts only when the grid respects its localization language, switching the thread culture
        /// to the specific culture of the grid's Language. If the names already match, nothing is
        /// switched or saved, and RestoreCulture then has nothing to undo.
        /// </summary>
        private void SetCulture()
        {
            if (dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo cultureToSet = null;
                cultureToSet = dataGrid.Language.GetSpecificCulture();

                if (!System.Threading.Thread.CurrentThread.CurrentCulture.Name.Equals(cultureToSet.Name, StringComparison.OrdinalIgnoreCase))
                {
                    this.cultureToRestore = System.Threading.Thread.CurrentThread.CurrentCulture;
                    System.Threading.Thread.CurrentThread.CurrentCulture = cultureToSet;
                }
            }
        }

        /// <summary>
        /// Puts back the saved culture and clears it, so a second call does nothing.
        /// </summary>
        private void RestoreCulture()
        {
            if (this.cultureToRestore != null)
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = this.cultureToRestore;
                this.cultureToRestore = null;
            }
        }

        #region CleanUp

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Releases the parameter, row and header state, and drops the commands so they are
            // rebuilt on next access. base.Cleanup runs last, after the handlers are detached.
            _parameter = null;
            _saveCommand = null;
            _navigateVoyageReportingCommand = null;

            if (EumrvVoyageDetails != null)
            {
                // Detaching the per-item handlers stops rows that outlive this instance from
                // calling RaiseCommandChanges on it.
                EumrvVoyageDetails.ToList().ForEach(x => x.PropertyChanged -= OnItemsPropertyChanged);
                // Rows are marked clean before the collection is cleaned up, so none is left
                // flagged as dirty.
                EumrvVoyageDetails.ToList().ForEach(x => x.ClearIsDirty());
                EumrvVoyageDetails.Cleanup();
                EumrvVoyageDetails = null;
            }

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            _exportToExcelCommand = null;
            _saveCommand = null;
            _navigateVoyageReportingCommand = null;
            base.Cleanup();
        }

        #endregion CleanUp
        #endregion 
    }
}
