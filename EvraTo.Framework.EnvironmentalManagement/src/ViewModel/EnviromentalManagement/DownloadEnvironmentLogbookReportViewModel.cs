/*
 * Loads, lists and downloads verified environmental logbook PDF reports for one vessel and one
 * logbook type. RefreshAsync reads the navigation parameter and then takes one of two paths. For
 * operational waste oil records it loads annexure lookups and copies the date range. For any other
 * type it fetches the last verified lock date and searches right away. A search copies the private
 * vessel, logbook, submodule and category ids into the request entity, calls the data service and
 * wraps each result row in DocumentDetail. All loads share a busy counter and a current
 * cancellation token, and command availability is re-evaluated whenever the request changes or
 * results arrive.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement
{
    public class DownloadEnvironmentLogbookReportViewModel : BaseNavigationViewModel
    {
        #region Private properties

        /// <summary>
        /// Logbook type id taken from the navigation parameter; it chooses the RefreshAsync branch
        /// and, through SetModuleAndDocumentCategoryProperties, the ids sent with each search.
        /// </summary>
        private string _logbookTypeId;
        private string _vesselId;
        /// <summary>
        /// _etxId, _ssmId and _documentCategory are always assigned together, by
        /// SetModuleAndDocumentCategoryProperties or AnnexureTypeChange; if neither matches, they
        /// keep their previous values.
        /// </summary>
        private string _etxId;
        private string _ssmId;
        private DocumentCategory? _documentCategory;
        private List<EnvironmentalManagerAttributeLookup> _annexureDetail;
        private EnvironmentalManagementParameter _envParameter;
        private EnvironmentLogbookDocumentRequestViewModel _inputRequest;
        private SpecialisedObservableCollection<EnvironmentLogbookDocumentResponseViewModel> _documentDetail;
        private DateTime? _lastVerifiedDate;
        private RelayCommand _clearCommand;
        private RelayCommand _searchCommand;
        private RelayCommand _downaloadAllReportCommand;
        /// <summary>
        /// Default header text; Clear and AnnexureTypeChange put it back when no annexure-specific
        /// header applies.
        /// </summary>
        private string _headerCountText = "Verified Report";

        #endregion Private properties

        #region Public Properties

        /// <summary>
        /// Annexure lookup list; it is loaded only on the operational waste oil records path of
        /// RefreshAsync.
        /// </summary>
        public List<EnvironmentalManagerAttributeLookup> AnnexureDetail
        {
            get
            {
                return _annexureDetail;
            }
            set
            {
                Set(() => AnnexureDetail, ref _annexureDetail, value);
            }
        }
        public EnvironmentalManagementParameter EnvParameter
        {
            get
            {
                return _envParameter;
            }
            set
            {
                Set(() => EnvParameter, ref _envParameter, value);
            }
        }
        public EnvironmentLogbookDocumentRequestViewModel InputRequest
        {
            get
            {
                return _inputRequest;
            }
            set
            {
                Set(() => InputRequest, ref _inputRequest, value);
            }
        }
        public SpecialisedObservableCollection<EnvironmentLogbookDocumentResponseViewModel> DocumentDetail
        {
            get
            {
                return _documentDetail;
            }
            set
            {
                Set(() => DocumentDetail, ref _documentDetail, value);
            }
        }
        public string HeaderCountText
        {
            get
            {
                return _headerCountText;
            }
            set
            {
                Set(() => HeaderCountText, ref _headerCountText, value);
            }
        }
        /// <summary>
        /// Lock date of the last verified entry; GetLastVerifiedDate fills it and also derives the
        /// search date range from it.
        /// </summary>
        public DateTime? LastVerifiedDate
        {
            get
            {
                return _lastVerifiedDate;
            }
            set
            {
                Set(() => LastVerifiedDate, ref _lastVerifiedDate, value);
            }
        }
        /// <summary>
        /// Commands are created lazily on first access; Cleanup nulls the fields, so a later access
        /// builds fresh instances.
        /// </summary>
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(Clear, CanClear));
            }
        }
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }
        public RelayCommand DownaloadAllReportCommand
        {
            get
            {
                return _downaloadAllReportCommand ?? (_downaloadAllReportCommand = new RelayCommand(DownaloadAllReport, CanDownaloadAllReport));
            }
        }

        #endregion Public Properties

        #region constructor
        public DownloadEnvironmentLogbookReportViewModel()
            : base("PDF Report", "PDF Report", null)
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion constructor

        #region Overriden Methods

        /// <summary>
        /// Does nothing unless the parameter is an EnvironmentalManagementParameter with a
        /// non-blank logbook type and Initialise has already created InputRequest. For waste oil
        /// records no search runs here: the user picks an annexure, which triggers
        /// AnnexureTypeChange, and then searches. That type matches no branch of
        /// SetModuleAndDocumentCategoryProperties, so the ids are only set once an annexure is
        /// chosen.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            EnvParameter = parameter as EnvironmentalManagementParameter;
            if (EnvParameter != null)
            {
                _logbookTypeId = EnvParameter.LogbookTypeId;
                _vesselId = EnvParameter.VesselId;

                if (!string.IsNullOrWhiteSpace(_logbookTypeId) && InputRequest!=null)
                {
                    ReleaseCurrentCancelationToken();
                    // One fresh current token serves whichever service call this refresh makes;
                    // GetEnvironmentLogbookDocumentDetail later creates its own.
                    var token = CreateCurrentCancelationToken();

                    if (_logbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.OperationalWasteOilRecords))
                    {
                        InputRequest.IsAnnexureDetailVisible = true;
                        await GetAnnexureDetail(token);
                        InputRequest.FromDate = EnvParameter.FromDate;
                        InputRequest.ToDate = EnvParameter.ToDate;
                        SetModuleAndDocumentCategoryProperties(_logbookTypeId);
                    }
                    else
                    {
                        // Awaited before Search because it may fill ToDate and FromDate, and
                        // Search validates and sends those dates.
                        await GetLastVerifiedDate(token);
                        InputRequest.IsAnnexureDetailVisible = false;
                        SetModuleAndDocumentCategoryProperties(_logbookTypeId);
                        Search();
                    }
                }
            }
        }
        /// <summary>
        /// Builds the request view model and wires it up. Any property change on the request
        /// re-evaluates the commands. An annexure change routes to AnnexureTypeChange. Cleanup
        /// detaches the PropertyChanged handler.
        /// </summary>
        protected override void Initialise()
        {
            InputRequest = new EnvironmentLogbookDocumentRequestViewModel(NavigationContext, false);
            InputRequest.PropertyChanged += InputRequest_PropertyChanged;
            InputRequest.OnAnnexureIdChangeAction = AnnexureTypeChange;
            DocumentDetail = new SpecialisedObservableCollection<EnvironmentLogbookDocumentResponseViewModel>(NavigationContext);

        }
        /// <summary>
        /// The clear command is not refreshed here because CanClear is constant.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            _searchCommand?.RaiseCanExecuteChanged();
            _downaloadAllReportCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Requests only the OdsAnnexure lookup. If the call is cancelled, AnnexureDetail keeps its
        /// previous value, and the busy counter is released in finally either way.
        /// </summary>
        private async Task GetAnnexureDetail(CancellationToken token)
        {

            AddIsBusy();
            try
            {
                IVesselENVMANServiceCoreAPI vesselENVMANServiceCoreAPI = VMService.DataService.VesselEnvManService;
                AnnexureDetail = await vesselENVMANServiceCoreAPI.GetEnvironmentalManagerAttributeLookup(new List<EnvironmentAttributeLookup>
                {
                    EnvironmentAttributeLookup.OdsAnnexure
                }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Replaces the shared token with its own, so a search supersedes any earlier load using
        /// it. Whatever the outcome, DocumentDetail is replaced by a new collection: cancellation,
        /// a null request or an empty response all yield an empty list rather than keeping old
        /// rows.
        /// </summary>
        private async Task GetEnvironmentLogbookDocumentDetail()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            List<EnvironmentLogbookDocumentResponse> response = null;
            AddIsBusy();
            try
            {
                if (InputRequest != null && InputRequest.Entity != null)
                {
                    // The entity is filled from the private ids just before the call, so the
                    // search uses the values chosen by the latest refresh or annexure change.
                    InputRequest.Entity.LogbookTypeId = _logbookTypeId;
                    InputRequest.Entity.VesselId = _vesselId;
                    InputRequest.Entity.EtxId = _etxId;
                    InputRequest.Entity.SsmId = _ssmId;
                    InputRequest.Entity.AnnexureId = InputRequest.AnnexureId;

                    response = await VMService.DataService.VesselEnvManService.GetEnvironmentLogbookDocuments(InputRequest.Entity, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.Any())
            {
                // Each response is wrapped in its own row view model sharing the navigation
                // context; for example, three responses give three rows.
                DocumentDetail = new SpecialisedObservableCollection<EnvironmentLogbookDocumentResponseViewModel>(NavigationContext, response.Select(x => new EnvironmentLogbookDocumentResponseViewModel(x, NavigationContext)));
            }
            else
            {
                DocumentDetail = new SpecialisedObservableCollection<EnvironmentLogbookDocumentResponseViewModel>(NavigationContext);
            }
            if (DocumentDetail != null && DocumentDetail.Any())
            {
                // Every row is tagged with the current category, which it needs when downloading
                // its report; ToList takes a copy before iterating.
                DocumentDetail.ToList().ForEach(x=>x.SetDocumentCategory(_documentCategory));   
            }
            // Results have just changed, so the download-all command can switch between enabled
            // and disabled.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Any edit to the request, such as a date or annexure, re-evaluates whether search and
        /// download-all may run.
        /// </summary>
        private void InputRequest_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Enabled once any one of FromDate, ToDate or AnnexureId is set; for example, only a
        /// ToDate is enough. Whether that combination is acceptable is decided later by Validate in
        /// Search.
        /// </summary>
        private bool CanSearch()
        {
            return _inputRequest != null && (_inputRequest.FromDate != null || _inputRequest.ToDate != null || _inputRequest.AnnexureId != null);
        }

        /// <summary>
        /// Runs only when the request validates; the load task is discarded, so Search returns
        /// before results arrive, and they appear through DocumentDetail.
        /// </summary>
        private void Search()
        {
            if (InputRequest != null && InputRequest.Validate())
            {
                _ = GetEnvironmentLogbookDocumentDetail();
            }
        }
        /// <summary>
        /// Clear is always available.
        /// </summary>
        private bool CanClear()
        {
            return true;
        }

        /// <summary>
        /// Resets the filter fields, the rows and the header. LastVerifiedDate and the private ids
        /// are left as they are.
        /// </summary>
        private void Clear()
        {
            if (InputRequest != null)
            {
                InputRequest.FromDate = null;
                InputRequest.ToDate = null;
                InputRequest.AnnexureId = null;
            }
            if (DocumentDetail!=null && DocumentDetail.Any())
            {
                DocumentDetail.Clear();
            }
            HeaderCountText = "Verified Report";
        }

        /// <summary>
        /// Maps five logbook types to their submodule key, document-category key and category enum.
        /// Any other id, including operational waste oil records, leaves all three fields
        /// unchanged.
        /// </summary>
        private void SetModuleAndDocumentCategoryProperties(string logbookTypeId)
        {
            if (logbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.GarbageRecords))
            {
                _ssmId = EnumsHelper.GetKeyValue(SubModule.GarbageRecordBook);
                _etxId = EnumsHelper.GetKeyValue(DocumentCategory.GarbageRecordBook);
                _documentCategory = DocumentCategory.GarbageRecordBook;
            }
            else if (logbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.OilRecords))
            {
                _ssmId = EnumsHelper.GetKeyValue(SubModule.OilRecordBookPartI);
                _etxId = EnumsHelper.GetKeyValue(DocumentCategory.OilRecordBookPartI);
                _documentCategory = DocumentCategory.OilRecordBookPartI;
            }
            else if (logbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.NoxRecords))
            {
                _ssmId = EnumsHelper.GetKeyValue(SubModule.NoxRecordBook);
                _etxId = EnumsHelper.GetKeyValue(DocumentCategory.NoxRecordBook);
                _documentCategory = DocumentCategory.NoxRecordBook;
            }
            else if (logbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.SoxRecords))
            {
                _ssmId = EnumsHelper.GetKeyValue(SubModule.SoxRecordBook);
                _etxId = EnumsHelper.GetKeyValue(DocumentCategory.SoxRecordBook);
                _documentCategory = DocumentCategory.SoxRecordBook;
            }
            else if (logbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.FuelChangeoverRegister))
            {
                _ssmId = EnumsHelper.GetKeyValue(SubModule.FuelChangeover);
                _etxId = EnumsHelper.GetKeyValue(DocumentCategory.FuelChangeover);
                _documentCategory = DocumentCategory.FuelChangeover;
            }
        }
        /// <summary>
        /// Runs when the annexure changes. Annex II or Annex III is honoured only for waste oil
        /// records with a non-blank Entity.AnnexureId, setting its ids and header. Every other case
        /// restores the default header but keeps the previous ids. Old rows are then dropped and
        /// the lock-date lookup restarts for the new annexure.
        /// </summary>
        private void AnnexureTypeChange()
        {
            if (_logbookTypeId == EnumsHelper.GetKeyValue(EnvironmentalManagerLogbookType.OperationalWasteOilRecords) && InputRequest!=null && InputRequest.Entity!=null && !string.IsNullOrWhiteSpace(InputRequest.Entity.AnnexureId))
            {
                if (InputRequest.Entity.AnnexureId == EnumsHelper.GetKeyValue(ODSAnnexure.AnnexureII))
                {
                    _ssmId = EnumsHelper.GetKeyValue(SubModule.OperationalWasteLogForOilCargoResiduesII);
                    _etxId = EnumsHelper.GetKeyValue(DocumentCategory.OperationalWasteLogForOilCargoResiduesII);
                    _documentCategory = DocumentCategory.OperationalWasteLogForOilCargoResiduesII;
                    HeaderCountText = "Annex II";
                }
                else if (InputRequest.Entity.AnnexureId == EnumsHelper.GetKeyValue(ODSAnnexure.AnnexureIII))
                {
                    _ssmId = EnumsHelper.GetKeyValue(SubModule.OperationalWasteLogForOilCargoResiduesIII);
                    _etxId = EnumsHelper.GetKeyValue(DocumentCategory.OperationalWasteLogForOilCargoResiduesIII);
                    _documentCategory = DocumentCategory.OperationalWasteLogForOilCargoResiduesIII;
                    HeaderCountText = "Annex III";
                }
                else
                {
                    HeaderCountText = "Verified Report";
                }
            }
            else
            {
                HeaderCountText = "Verified Report";
            }
            if (DocumentDetail!=null && DocumentDetail.Any())
            {
                DocumentDetail.Clear();
            }
            // The field is written directly and the change raised by hand, so the value reads as
            // empty until the new lookup completes.
            _lastVerifiedDate = null;
            RaisePropertyChanged(() => LastVerifiedDate);
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Not awaited, so the annexure change returns at once and the dates are filled in when
            // the lookup finishes.
            _ = GetLastVerifiedDate(token);
        }
        /// <summary>
        /// Asks for the lock date of verified entries for this vessel and logbook, narrowed by
        /// annexure when one is chosen. A cancelled call leaves response null and takes the else
        /// path.
        /// </summary>
        private async Task GetLastVerifiedDate(CancellationToken token)
        {
            EnvironmentalLogbookDetail response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetEnvironmentalLogbookLockDate(new EnvironmentalLogbookDetail()
                {
                    VesselId = this._vesselId,
                    LogbookTypeId = _logbookTypeId,
                    EalIdAnnexure = (InputRequest != null && !string.IsNullOrWhiteSpace(InputRequest.AnnexureId) ? InputRequest.AnnexureId : null),
                    StatusId = EnumsHelper.GetKeyValue(EnvironmentalStatus.Verified)

                }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            var logBookLockEntity = response;
            if (logBookLockEntity != null && logBookLockEntity.LogbookLockDate != null)
            {
                // A found date sets LastVerifiedDate and ToDate, and FromDate becomes one calendar
                // month earlier. For example, 15 March gives 15 February, and 31 March gives the
                // last day of February because AddMonths clamps to the month's length.
                LastVerifiedDate = logBookLockEntity.LogbookLockDate.Value;
                InputRequest.ToDate = logBookLockEntity.LogbookLockDate.Value;
                InputRequest.FromDate = InputRequest.ToDate.Value.AddMonths(-1);
            }
            else
            {
                // With no lock date, only LastVerifiedDate is cleared; the request dates keep
                // whatever they held.
                LastVerifiedDate = null;
            }
        }
        /// <summary>
        /// Download-all is enabled only while at least one result row exists.
        /// </summary>
        private bool CanDownaloadAllReport()
        {
            return DocumentDetail != null && DocumentDetail.Any();
        }

        /// <summary>
        /// The download task is discarded, so the command returns at once while the busy counter
        /// shows progress.
        /// </summary>
        private void DownaloadAllReport()
        {
            _ = DownloadAllMonthReport();
        }

        /// <summary>
        /// Downloads one report at a time, awaiting each before starting the next. A cancellation
        /// skips all remaining reports, and the busy counter stays raised until the loop ends.
        /// </summary>
        private async Task DownloadAllMonthReport()
        {
            if (DocumentDetail != null && DocumentDetail.Any())
            {
                AddIsBusy();
                try
                {
                    foreach (var report in DocumentDetail)
                    {
                        await report.DownloadLogbookReportAsync();
                    }
                }

                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Detaches the request's PropertyChanged handler before the request is cleaned up and
        /// nulled, then releases the result rows, lookups and cached commands. The base cleanup
        /// runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_envParameter != null)
            {
                _envParameter = null;
            }
            if (_inputRequest != null)
            {
                _inputRequest.PropertyChanged -= InputRequest_PropertyChanged;
                _inputRequest.Cleanup();
                _inputRequest = null;
            }
            if (_documentDetail != null)
            {
                _documentDetail.Cleanup();
                _documentDetail = null;
            }
            if (_annexureDetail != null)
            {
                _annexureDetail.Clear();
                _annexureDetail = null;
            }
            _searchCommand = null;
            _clearCommand = null;
            _downaloadAllReportCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
