/*
 * Lets the user search a vessel's approved engine logbook reports over a date range and download
 * them. RefreshAsync takes the vessel id from its parameter and resolves the sub-module and
 * category keys. It then reads the vessel's last submitted logbook date and prefills that calendar
 * month into the request. The prefill only lands if Initialise has already created InputRequest
 * with an entity. Search stamps the stored ids onto the request entity and replaces DocumentDetail
 * with the results, which DownaloadAllReportCommand walks one report at a time.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Threading.Tasks;

using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Model;
using EvraTo.Contracts.Custom.EngineLogbook;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using DocumentDetail = EvraTo.Contracts.Custom.Document.DocumentDetail;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook.ELBReport
{
    public class DownloadEngineLogBookReportsViewModel : BaseNavigationViewModel
    {
        #region Members

        /// <summary>
        /// Kept across refreshes: a null parameter leaves it as is, and a non-string parameter sets
        /// it to null through the as cast.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Resolved in RefreshAsync and copied onto the request entity before every search.
        /// </summary>
        private string _etxId;
        private string _ssmId;
        #endregion

        #region Properties

        /// <summary>
        /// Created in Initialise; its PropertyChanged re-evaluates the commands so Search enables
        /// as soon as a date is entered.
        /// </summary>
        EngineLogbookDocumentRequestViewModel _inputRequest = null;
       
        /// <summary>
        /// Request message
        /// </summary>
        public EngineLogbookDocumentRequestViewModel InputRequest
        {
            get => _inputRequest;
            set => Set(nameof(InputRequest), ref _inputRequest, value);
        }

        /// <summary>
        /// Each search replaces the whole collection rather than refilling it, so bindings get a
        /// new instance through Set.
        /// </summary>
        SpecialisedObservableCollection<EngineLogbookDocumentResponseViewModel> _documentDetail = null;

        /// <summary>
        /// List of Documents
        /// </summary>
        public SpecialisedObservableCollection<EngineLogbookDocumentResponseViewModel> DocumentDetail
        {
            get => _documentDetail;
            set => Set(nameof(DocumentDetail), ref _documentDetail, value);
        }

        #endregion

        #region ICommand

        GalaSoft.MvvmLight.Command.RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            // Built lazily on first access; Cleanup nulls the field, so a later access builds a
            // fresh command.
            get => _clearCommand ?? (_clearCommand = new GalaSoft.MvvmLight.Command.RelayCommand(Clear, CanClear)); 
        }

        GalaSoft.MvvmLight.Command.RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get => _searchCommand ?? (_searchCommand = new GalaSoft.MvvmLight.Command.RelayCommand(Search, CanSearch)); 
        }

        GalaSoft.MvvmLight.Command.RelayCommand _downaloadAllReportCommand;
        public RelayCommand DownaloadAllReportCommand
        {
            // Enabled only while DocumentDetail holds at least one report.
            get => _downaloadAllReportCommand ?? (_downaloadAllReportCommand = new GalaSoft.MvvmLight.Command.RelayCommand(DownaloadAllReport, CanDownaloadAllReport));
        }

        #endregion

        #region Constructor

        public DownloadEngineLogBookReportsViewModel()
          : base("PDF Report", "PDF Report", null)
        {
        }
        #endregion

        #region IRefreshable

        /// <summary>
        /// Refresh by adding specific passed parameters
        /// </summary>
        /// <param name="parameter"></param>
        public override async Task RefreshAsync(object parameter)
        {
            // Without a parameter, the vessel id from the previous refresh is reused.
            if (parameter != null)
            {
                _vesselId = parameter as string;
            }

            _ssmId = EnumsHelper.GetKeyValue(SubModule.ELB);
            _etxId = EnumsHelper.GetKeyValue(DocumentCategory.ELBApprovedReport);

            // Awaited so the prefilled date range is in place before the refresh is reported
            // complete.
            await GetLastApprovedLogbookDateAsync();
        }

        protected override void Initialise()
        {
            InputRequest = new EngineLogbookDocumentRequestViewModel(NavigationContext);
            // Unsubscribed in Cleanup before the request is released.
            InputRequest.PropertyChanged += InputRequest_PropertyChanged;

            DocumentDetail = new SpecialisedObservableCollection<EngineLogbookDocumentResponseViewModel>(NavigationContext);
        }

        #endregion

        #region Actions
        /// <summary>
        /// Only commands already created are raised; ClearCommand is left out because CanClear is
        /// always true.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_searchCommand != null)
            {
                _searchCommand.RaiseCanExecuteChanged();
            }
            if (_downaloadAllReportCommand != null)
            {
                _downaloadAllReportCommand.RaiseCanExecuteChanged();
            }
        }
        private async Task GetLastApprovedLogbookDateAsync()
        {
            // Both loaders share the same current-token slot, so starting one load replaces the
            // token of any earlier load.
            ReleaseCurrentCancelationToken();
            System.Threading.CancellationToken token = CreateCurrentCancelationToken();
            VesselDashboardEngineLogbookResponse response = null;

            VesselDashboardRequest request = new VesselDashboardRequest() { VesselId = _vesselId };
            AddIsBusy();
            try
            {
                // With no vessel id no call is made and the dates stay untouched, but property and
                // command notifications below still fire.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    response = await this.VMService.DataService.SSMarineAPI.GetVesselDashboardEngineLogbookDetail(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.LastSubmittedDate.HasValue)
            {
                if (InputRequest != null && InputRequest.Entity != null)
                {
                    // A last submission on the 17th of a 30-day month gives FromDate = the 1st of
                    // that month.
                    InputRequest.Entity.FromDate = new DateTime(response.LastSubmittedDate.Value.Year, response.LastSubmittedDate.Value.Month, 1);

                    DateTime toDate = new DateTime(response.LastSubmittedDate.Value.Year, response.LastSubmittedDate.Value.Month, 1);
                    // First of the month plus one month minus one day is the month's last day,
                    // e.g. the 30th, and it also rolls correctly over December.
                    InputRequest.Entity.ToDate = toDate.AddMonths(1).AddDays(-1);
                }
            }

            // Raised explicitly because only fields of the entity changed, not the InputRequest
            // reference.
            RaisePropertyChanged(nameof(InputRequest));
            RaiseCommandChanges();
        }
        private async Task GetEngineLogbookDocumentDetail()
        {
            ReleaseCurrentCancelationToken();
            System.Threading.CancellationToken token = CreateCurrentCancelationToken();

            System.Collections.Generic.List<EngineLogbookDocumentResponse> response = null;

            AddIsBusy();
            try
            {
                if (InputRequest != null && InputRequest.Entity != null)
                {
                    // The ids are written into the bound entity itself, so they stay on the
                    // request after the search.
                    InputRequest.Entity.VesselId = _vesselId;
                    InputRequest.Entity.EtxId = _etxId;
                    InputRequest.Entity.SsmId = _ssmId;
                    response = await this.VMService.DataService.VesselServiceCoreAPI.GetEngineLogbookApprovedDocuments(InputRequest.Entity, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // An empty, failed or cancelled result still yields an empty collection rather than
            // null, so CanDownaloadAllReport sees no items.
            if (response != null && response.Any())
            {
                DocumentDetail = new SpecialisedObservableCollection<EngineLogbookDocumentResponseViewModel>(NavigationContext, response.Select(x => new EngineLogbookDocumentResponseViewModel(x, NavigationContext, false)));
            }
            else
            {
                DocumentDetail = new SpecialisedObservableCollection<EngineLogbookDocumentResponseViewModel>(NavigationContext);
            }

            if (DocumentDetail != null && DocumentDetail.Any())
            {
                DocumentCategory? category = DocumentCategory.ELBApprovedReport;
                // Every row is tagged as an approved report; ToList takes a snapshot before the
                // ForEach.
                DocumentDetail.ToList().ForEach(x => x.SetDocumentCategory(category));
            }

            // Re-evaluates download-all now that the list has been replaced.
            RaiseCommandChanges();
        }

        private void InputRequest_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        private bool CanClear()
        {
            return true;
        }

        /// <summary>
        /// Resets the date bounds on the request view model and empties the current list in place.
        /// </summary>
        private void Clear()
        {
        
            if (InputRequest != null)
            {
                InputRequest.FromDate = null;
                InputRequest.ToDate = null;
            }

            if (DocumentDetail != null && DocumentDetail.Any())
            {
                DocumentDetail.Clear();
            }
        }

        private bool CanSearch()
        {
            // Either bound alone enables Search; the fuller check is Validate inside Search.
            return InputRequest != null && (InputRequest.FromDate.HasValue || InputRequest.ToDate.HasValue);
        }

        private void Search()
        {
            if (InputRequest != null && InputRequest.Validate())
            {
                // Fire-and-forget: the task is discarded, and busy state and cancellation are
                // handled inside the loader.
                _ = GetEngineLogbookDocumentDetail();
            }
        }

        private bool CanDownaloadAllReport()
        {
            return DocumentDetail != null && DocumentDetail.Any();
        }

        private void DownaloadAllReport()
        {
            _ = DownloadAllMonthReport();
        }

        private async Task DownloadAllMonthReport()
        {
            if (DocumentDetail != null && DocumentDetail.Any())
            {
                AddIsBusy();
                try
                {
                    // Downloads run one after another; a cancellation stops the remaining ones and
                    // still clears busy state.
                    foreach(EngineLogbookDocumentResponseViewModel report in DocumentDetail)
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
        public override void Cleanup()
        {
            // Unsubscribes before cleanup so the released request no longer calls back into this
            // view model.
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

            _searchCommand = null;
            _downaloadAllReportCommand = null;
            _clearCommand = null;

            // Base cleanup runs last, after this view model's own objects are released.
            base.Cleanup();

        }
        #endregion
    }
}
