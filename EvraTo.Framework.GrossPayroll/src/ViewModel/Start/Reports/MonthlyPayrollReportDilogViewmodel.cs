/*
 * A dialog view model that requests an Excel export of monthly payroll transaction summaries for
 * chosen vessels over a range of months. Two VesselScrollCollectionViewModel instances are linked
 * as each other's VesselsToRemoveList: one holds all vessels, loaded by paging, and the other
 * holds the selection. The export command is enabled only while the selection has items. Export
 * counts the months in the range and validates that count against a limit read from the global
 * settings. It then sends a batch request with the selected vessel identifiers and reports whether
 * a request id came back.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Framework.Resource.Helpers;
using GalaSoft.MvvmLight.Command;
using static EvraTo.Framework.Common.Model.MessageType;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Reports
{
    public class MonthlyPayrollReportDilogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// The limit is read in GetGlobalSettings; the month count is recomputed by each Export
        /// before validation, so the end date rule checks the latest range.
        /// </summary>
        int _periodLimit;
        int _inputPeriod;
        #region Properties


        private DateTime? _startDate;
        public DateTime? StartDate
        {
            get { return _startDate; }
            set { Set(() => StartDate, ref _startDate, value); }
        }
        private DateTime? _endDate;
        public DateTime? EndDate
        {
            get { return _endDate; }
            set { Set(() => EndDate, ref _endDate, value); }
        }

        private VesselScrollCollectionViewModel _allVesselsList;
        public VesselScrollCollectionViewModel AllVesselsList
        {
            get { return _allVesselsList; }
            set { Set(() => AllVesselsList, ref _allVesselsList, value); }
        }

        private VesselScrollCollectionViewModel _selectedVesselsList;
        public VesselScrollCollectionViewModel SelectedVesselsList
        {
            get { return _selectedVesselsList; }
            set { Set(() => SelectedVesselsList, ref _selectedVesselsList, value); }
        }

        #endregion

        #region Commands
        private RelayCommand _exportCommand;
        public RelayCommand ExportCommand
        {
            get
            {
                return _exportCommand
                    ?? (_exportCommand = new RelayCommand(Export, CanExport));
            }
        }
        #endregion

        #region ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="MonthlyPayrollReportDilogViewModel"/> class.
        /// </summary>
        public MonthlyPayrollReportDilogViewModel() : base("Monthly Payroll Report", "Monthly Payroll Report")
        {
        }

        #endregion

        #region Initialise
        /// <summary>
        /// Overriding to add specific Page Functionality initialisation.
        /// </summary>
        protected override void Initialise()
        {


            // AllVesselsList is given VesselChanged, which re-evaluates the export command; the
            // selected list gets no callback and is watched through CollectionChanged in Refresh
            // instead.
            AllVesselsList = new VesselScrollCollectionViewModel(NavigationContext, VesselChanged);

            SelectedVesselsList = new VesselScrollCollectionViewModel(NavigationContext, null);
            // Each list refers to the other as its VesselsToRemoveList.
            AllVesselsList.VesselsToRemoveList = SelectedVesselsList;
            SelectedVesselsList.VesselsToRemoveList = AllVesselsList;
            GetGlobalSettings();

            AddValidationRules();
            base.Initialise();
        }

        protected override void Refresh(object parameter)
        {
            if ((AllVesselsList != null) && AllVesselsList.Any())
            {
                // Existing vessels are cleared before the list reloads with paging turned on.
                AllVesselsList.Clear();
            }
            AllVesselsList.AutoPage = true;
            try
            {
                AllVesselsList.Refresh();
            }
            catch (OperationCanceledException) { }

            // The CollectionChanged handler keeps the export command's enabled state in step with
            // the selection; Cleanup removes it.
            SelectedVesselsList.CollectionChanged += SelectedVesselList_CollectionChanged;
        }

        public override void RaiseCommandChanges()
        {
            // Notifies only if the command was already created, so it is not built just to raise
            // the event.
            if (_exportCommand != null)
            {
                ExportCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #endregion

        #region commad functions

        /// <summary>
        ///  Check if can export
        /// </summary>
        /// <returns></returns>
        private bool CanExport()
        {
            // With no selected vessels the command is disabled.
            return SelectedVesselsList != null && SelectedVesselsList.Any();
        }

        /// <summary>
        /// Export function to excel
        /// </summary>
        private void Export()
        {
            
            // Inclusive count of calendar months: a start in November and an end in February of
            // the next year gives 1*12 + 2 - 11 + 1 = 4. A missing date gives 0, so only the
            // missing-date messages can apply.
            _inputPeriod=(!StartDate.HasValue || !EndDate.HasValue) ? 0 :(EndDate.Value.Year - StartDate.Value.Year) * 12 + EndDate.Value.Month - StartDate.Value.Month + 1;
            // CanExport is checked again because Export can run without the command's enabled
            // check.
            if (Validate() && CanExport())
            {
                ExportPayrollTransction();
            }
        }

        private async void ExportPayrollTransction()
        {
            // Moves EndDate to the last day of its month, so any February day in a leap year
            // becomes the 29th. It is set through the property, so the dialog shows the adjusted
            // date. Validation has already ensured EndDate has a value.
            EndDate = new DateTime(EndDate.Value.Year, EndDate.Value.Month, DateTime.DaysInMonth(EndDate.Value.Year, EndDate.Value.Month));
            var request = new MonthlyPayrollTransactionSummaryExportRequest()
            {
                VesselIds = SelectedVesselsList.Select(vessel => vessel.Identifier).ToList(),
                FromDate = StartDate ?? DateTime.Now,
                ToDate = EndDate ?? DateTime.Now,
            };

            if (request != null && request.VesselIds != null && request.VesselIds.Any())
            {
                AddIsBusy();
                string requestId = null;
                try
                {
                    // Cancellation leaves requestId null, which leads to the failure alert below.
                    requestId = await VMService.DataService.GrossPayrollServiceCoreAPI.GeneratePayrollTransactionExcelByVesselBatch(request, CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // Success is judged only by a non-blank request id; the export itself is carried
                // out by the service.
                if (!string.IsNullOrWhiteSpace(requestId))
                {
                    VMService.DialogService.AlertOnUI(Success, $"A request for exporting transaction summary for transaction period '{request.FromDate.ToString(Constants.ApplicationDateFormat)}' - '{request.ToDate.ToString(Constants.ApplicationDateFormat)}' has been initiated successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, $"Failed to initiate transaction summary export request for transaction period '{request.FromDate.ToString(Constants.ApplicationDateFormat)}' - '{request.ToDate.ToString(Constants.ApplicationDateFormat)}'.");
                }

            }
        }

        private void GetGlobalSettings()
        {
            GlobalSettings globalSetting = VMService.ModuleService.GlobalSettings;

            // The limit is a number of months, compared against the count computed in Export.
            _periodLimit= globalSetting.MonthlyPayrollReportPeriodLimit;

        }

        private void VesselChanged()
        {
            RaiseCommandChanges();
        }

        private void SelectedVesselList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (SelectedVesselsList != null)
            {
                // Command state is re-evaluated only when the selected list reports IsDirty as
                // false.
                if (!SelectedVesselsList.IsDirty)
                {
                    RaiseCommandChanges();
                }
            }
        }
        #endregion

        #region Validation Rules definition
        private void AddValidationRules()
        {
            AddPropertyValidation(() => StartDate, () => !StartDate.HasValue ? "From date is missing." : null);
            // Messages are checked in order: missing end date, end before start, then month count
            // over the limit; with a limit of 12, a 13-month range fails. Null marks the property
            // as valid.
            AddPropertyValidation(() => EndDate, () => !EndDate.HasValue ? "To date is missing." : (EndDate < StartDate ? "To date should be greater than from date." : _inputPeriod > _periodLimit ? $"The date range between period start and end date can be {_periodLimit} months only." : null));
        }

      
        #endregion

        #region cleanup
        public override void Cleanup()
        {

            if (_allVesselsList != null)
            {
                _allVesselsList.Cleanup();
                _allVesselsList = null;
            }

            if (_selectedVesselsList != null)
            {
                // The handler is detached before the selected list is cleaned up and released.
                _selectedVesselsList.CollectionChanged -= SelectedVesselList_CollectionChanged;
                _selectedVesselsList.Cleanup();
                _selectedVesselsList = null;
            }

            if (_exportCommand != null)
            {
                _exportCommand = null;
            }

            base.Cleanup();
        }
        #endregion
    }

}
