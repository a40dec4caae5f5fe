/*
 * Drives a dialog that prints a section photograph report comparing the current inspection with
 * earlier inspections of the same template section. RefreshAsync reads the vessel, inspection,
 * template and section identifiers from the navigation parameter and sets a one-year date window.
 * It then loads the vessel header and the earlier inspections in parallel. The user may re-run the
 * search for a changed window and pick earlier inspections from the list, and each change to the
 * selection re-evaluates whether printing is allowed. Printing sends the current inspection's id
 * plus the selected ids to the report service as a PDF request, shows a success or error alert,
 * and closes the view.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Reports
{
    public class MultipleInspectionSectionPhotographReportViewModel : Common.ViewModel.BaseNavigationViewModel
    {
        /// <summary>
        /// Identifiers filled by ExtractNavigationParameters; they feed both the search request and
        /// the print request.
        /// </summary>
        string _vesselId;
        string _inspectionId;
        string _vrpId;
        string _tplId;
        string _sectionId;

        VesselHeaderDetailViewModel _vesselHeaderDetail;
        string _templateName;
        /// <summary>
        /// Null whenever the last search returned nothing, which is why CanPrintReport and
        /// PrintReport test for null before reading the selection.
        /// </summary>
        SpecialisedObservableCollection<SelectedSectionInspectionDetailViewModel> _previousInspections;
        DateTime? _fromDate;
        DateTime? _toDate;

        RelayCommand _searchInspectionCommand;
        RelayCommand _printReportCommand;

        #region Properties

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        /// <summary>
        /// Read-only; ExtractNavigationParameters writes the field directly and raises the change
        /// notification itself.
        /// </summary>
        public string TemplateName
        {
            get { return _templateName; }
        }

        public SpecialisedObservableCollection<SelectedSectionInspectionDetailViewModel> PreviousInspections
        {
            get { return _previousInspections; }
            set
            {
                Set(() => PreviousInspections, ref _previousInspections, value);
            }
        }

        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                Set(() => FromDate, ref _fromDate, value);
            }
        }

        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {
                Set(() => ToDate, ref _toDate, value);
            }
        }

        public RelayCommand SearchInspectionCommand
        {
            get
            {
                return _searchInspectionCommand ??
                       (_searchInspectionCommand = new RelayCommand(SearchInspections, CanSearchInspections));
            }
        }

        public RelayCommand PrintReportCommand
        {
            // Created lazily; Cleanup clears the field, so a later access builds a new command.
            get { return _printReportCommand ?? (_printReportCommand = new RelayCommand(PrintReport, CanPrintReport)); }
        }

        #endregion Properties

        public MultipleInspectionSectionPhotographReportViewModel() : base("Section Photograph Report", "Section Photograph Report")
        {
            if (IsInDesignMode)
            {
            }
        }

        public override async Task RefreshAsync(object parameter)
        {
            ExtractNavigationParameters(parameter);

            // The window defaults to a year ending today: FromDate is midnight of this calendar
            // day one year back, and ToDate is 23:59:59 today. Both must be set before
            // GetViewDataAsync because the search request reads them.
            FromDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day).AddYears(-1);
            ToDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);

            await GetViewDataAsync();
        }

        /// <summary>
        /// Only the print command depends on state here; the search command can always execute.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (PrintReportCommand != null)
            {
                PrintReportCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #region Private Methods

        private void ExtractNavigationParameters(object parameter)
        {
            // The parameter must be an InspectionNavigationParameter; anything else makes the cast
            // yield null and the next line throw.
            var parameters = parameter as InspectionNavigationParameter;

            _vesselId = parameters.VesselId;
            _inspectionId = parameters.InspectionId;
            // InspectionTypeId is kept as _vrpId and is sent as VrpId in the search request.
            _vrpId = parameters.InspectionTypeId;
            _tplId = parameters.TplId;
            _templateName = parameters.TemplateName;

            RaisePropertyChanged(() => TemplateName);

            _sectionId = parameters.SectionId;
        }

        private async Task GetViewDataAsync()
        {
            var tasks = new List<Task>()
            {
                GetVesselHeaderDetail(),
                GetPreviousInspections()
            };

            // Both loads run concurrently, and each adds and removes its own busy mark, so the
            // view stays busy until both have finished.
            await Task.WhenAll(tasks.ToArray());
        }

        /// <summary>
        /// This will get Vessel Header Data
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            // The header view model is created once and reused on later refreshes; only its vessel
            // id is updated.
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

        private async Task GetPreviousInspections()
        {
            var request = new SelectedSectionPreviousInspectionRequest
            {
                VesselId = _vesselId,
                InspectionId = _inspectionId,
                VrpId = _vrpId,
                TplId = _tplId,
                SectionId = _sectionId
            };

            if (FromDate.HasValue)
            {
                // Dates are widened to whole days: the start is cut to midnight and the end is set
                // to 23:59:59, so whatever time of day was picked, the full day is included.
                request.FromDate = new DateTime(FromDate.Value.Year, FromDate.Value.Month, FromDate.Value.Day);
            }

            if (ToDate.HasValue)
            {
                request.ToDate = new DateTime(ToDate.Value.Year, ToDate.Value.Month, ToDate.Value.Day, 23, 59, 59);
            }

            // A default token never signals cancellation, so the call always runs to completion.
            CancellationToken token = new CancellationToken();
            AddIsBusy();
            List<SelectedSectionInspectionDetail> inspections;
            try
            {
                inspections = await VMService.DataService.VesselServiceCoreAPI.GetPreviousInspectionsForSelectedTemplateSection(request, token);
            }
            finally
            {
                RemoveIsBusy();
            }

            // An empty or null result clears the previous list and its selection.
            if (inspections != null && inspections.Any())
            {
                // A new collection replaces the old one, which drops any previous selection; the
                // callback is wired so that each selection change re-checks the print command.
                PreviousInspections = new SpecialisedObservableCollection<SelectedSectionInspectionDetailViewModel>(NavigationContext, inspections.Select(x => new SelectedSectionInspectionDetailViewModel(x, NavigationContext)));
                PreviousInspections.OnSelectedItemsChanged = OnSelectedItemsChanged;
            }
            else
            {
                PreviousInspections = null;
            }

            // Runs in both branches so the print command reflects either the new list or the
            // absence of one.
            RaiseCommandChanges();
        }

        private void OnSelectedItemsChanged()
        {
            RaiseCommandChanges();
        }

        private bool CanSearchInspections()
        {
            return true;
        }

        private void SearchInspections()
        {
            // The search is started and not awaited; the command returns at once and the results
            // arrive later.
            var task = GetPreviousInspections();
        }

        private bool CanPrintReport()
        {
            // Printing needs at least one earlier inspection to be selected.
            return PreviousInspections != null && PreviousInspections.SelectedItems != null && PreviousInspections.SelectedItems.Any();
        }

        private void PrintReport()
        {
            // At most two earlier inspections are allowed. With three selected, the alert shows
            // and nothing is sent. With one or two selected, the request carries two or three ids,
            // because the current inspection is always added as well.
            if (PreviousInspections != null && PreviousInspections.SelectedItems != null && PreviousInspections.SelectedItemCount > 2)
            {
                VMService.DialogService.Alert("Maximum 2 reports can be selected for printing.");
            }
            else
            {

                var task = PrintReportAsync();
            }
        }

        private async Task PrintReportAsync()
        {
            // The current inspection leads the list, followed by the selected earlier inspections.
            var inspectionsIdsToPrint = new List<string> { _inspectionId };
            inspectionsIdsToPrint.AddRange(PreviousInspections.SelectedItems.Select(x => x.InspectionId));

            var request = new MultipleInspectionSectionPhotographReportRequest
            {
                VesselId = _vesselId,
                InspectionIds = inspectionsIdsToPrint,
                TplId = _tplId,
                SectionId = _sectionId,
                ReportExportType = ReportExportTypes.PDF
            };

            CancellationToken token = new CancellationToken();
            AddIsBusy();
            string reportRequestId;
            try
            {
                reportRequestId = await VMService.DataService.VesselServiceCoreAPI.GenerateMultipleInspectionSectionPhotographReport(request, token);
            }
            finally
            {
                RemoveIsBusy();
            }

            // A blank or whitespace request id is treated as a failure; either way, the view
            // closes afterwards.
            if (!string.IsNullOrWhiteSpace(reportRequestId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, Messages.InspectionSectionWiseReportDownloadSuccessMessage);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, Messages.InspectionSectionWiseReportDownloadFailureMessage);
            }

            CloseAfterSave();
        }

        /// <summary>
        /// Cleanup the Cache form memory when View is closed
        /// </summary>
        public override void Cleanup()
        {
            // Child view models are cleaned up before their references are dropped, and the base
            // cleanup runs last.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_previousInspections != null)
            {
                _previousInspections.Cleanup();
                _previousInspections = null;
            }

            _printReportCommand = null;

            base.Cleanup();
        }
        #endregion Private Methods
    }
}
