#region Namespaces
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
#endregion

namespace EvraTo.Framework.Common.Module.ViewModel.Reports
{
    /// <summary>
    /// View model for the IHM order line extract screen: the user picks a provider and a date
    /// range, and a PDF report request is queued on the server.
    /// </summary>
    public class IHMOrderLineExtractReportViewModel : BaseNavigationViewModel
    {
        #region Variables
        /// <summary>
        /// Holds the id returned when the request was queued; queue responses are matched against
        /// it, and only the latest request is tracked.
        /// </summary>
        private string _reportRequestId;
        private SpecialisedObservableCollection<LookupViewModel> _providers;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private string _selectedProvider;
        private RelayCommand _printCommand;
        #endregion
        #region Properties
        /// <summary>
        /// Gets or sets the providers.
        /// </summary>
        public SpecialisedObservableCollection<LookupViewModel> Providers
        {
            get { return _providers; }
            set { Set(() => Providers, ref _providers, value); }
        }

        /// <summary>
        /// Gets or sets the from date.
        /// </summary>
        /// <value>
        /// From date.
        /// </value>
        public DateTime? FromDate
        {
            get { return _fromDate; }
            set { Set(() => FromDate, ref _fromDate, value); }
        }

        /// <summary>
        /// Gets or sets the to date.
        /// </summary>
        /// <value>
        /// To date.
        /// </value>
        public DateTime? ToDate
        {
            get { return _toDate; }
            set { Set(() => ToDate, ref _toDate, value); }
        }

        /// <summary>
        /// Gets or sets the provider.
        /// </summary>
        /// <value>
        /// Provider.
        /// </value>
        public string SelectedProvider
        {
            get { return _selectedProvider; }
            set { Set(() => SelectedProvider, ref _selectedProvider, value); }
        }
        #endregion
        #region Constructor

        /// <summary>
        /// Subscribes to queue responses here and unsubscribes in Cleanup; without Cleanup the
        /// notification service keeps this instance alive and keeps raising alerts.
        /// </summary>
        public IHMOrderLineExtractReportViewModel() : base("IHM Order line Data Extract Report", "IHM Order line Data Extract Report")
        {
            if (IsInDesignMode)
            {
            }
            var notificationService = ServiceLocator.Current.GetInstance<INotificationService>();
            notificationService.OnQueueResponseReceived += ReportCreated;
        }

        #endregion
        #region Commands & Actions

        /// <summary>
        /// Gets the Print command.
        /// </summary>
        public RelayCommand PrintCommand => _printCommand ?? (_printCommand = new RelayCommand(Print));

        #endregion
        #region Methods
        /// <summary>
        /// This method will be called first from the base class and is guaranteed that it gets called only once for an instance
        /// This method can be overriden in the ViewModel class to do the initialization stuffs.
        /// </summary>
        protected override void Initialise()
        {
            // Defaults to a range ending yesterday, for example today 10th gives from 7th to 9th,
            // both at midnight.
            FromDate = DateTime.Now.Date.AddDays(-3);
            ToDate = DateTime.Now.Date.AddDays(-1);
            Providers = new SpecialisedObservableCollection<LookupViewModel>();
            // Rules are added after the defaults are set, so the first validation sees filled
            // dates.
            CreateValidationRules();
        }
        /// <summary>
        /// Asynchronous task that gets called anytime the navigation service navigates to this ViewModel.
        /// </summary>
        /// <param name="parameter">The parameter passed from the previous navigated ViewModel.</param>
        /// <returns>
        /// Task to support asynchronous method calls
        /// </returns>
        public override async Task RefreshAsync(object parameter)
        {
            List<Lookup> result = null;
            // Replaces any earlier token so a repeated navigation cancels the earlier load and
            // does not append to the list twice.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                result = await VMService.DataService.PurchasingDataserviceAPI.GetIHMProviders(cancelToken);
            }
            catch (OperationCanceledException) { /* No handling required for load operation */ }
            finally
            {
                RemoveIsBusy();
            }
            // Result stays null when the load was cancelled, so the list is left unchanged.
            if (result != null)
            {
                // Items are replaced, so a second refresh that completes does not add the
                // providers again.
                Providers.Clear();
                Providers.AddRange(result.Select(x => new LookupViewModel(x, NavigationContext)).ToList());
                // Only copies a selection that the collection already holds; otherwise
                // SelectedProvider stays empty and validation asks the user to pick one.
                if (Providers.Any() && Providers.SelectedItem != null)
                {
                    SelectedProvider = Providers.SelectedItem.Identifier;
                }
            }
        }
        /// <summary>
        /// This method is called by the RegionManager to ask for confirmation as to
        /// whether this view can be closed or not. If any one of the ViewModel return false
        /// then CanClose is set to false for the View and closing is cancelled. If true then
        /// the next view is called until all the views are iterated.
        /// </summary>
        public override bool CanClose()
        {
            // Blocks closing while a load or print request is running.
            return !IsBusy;
        }
        private void ReportCreated(object sender, CustomQueueResponse reportResponse)
        {
            if (reportResponse != null)
            {
                // Responses for other screens or earlier requests share this event, so only the
                // one whose id matches the last queued request is reported.
                if (string.Equals(reportResponse.ResponseId, this._reportRequestId))
                {
                    if (reportResponse.IsSuccess)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Report exported successfully.");
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Report export failed.");
                    }
                }
            }
        }
       /// <summary>
        /// Creates the validation rules applicable for this view model.
        /// </summary>
        private void CreateValidationRules()
        {
            AddPropertyValidation(() => FromDate, () =>
            {
                string result = string.Empty;
                if (!FromDate.HasValue && !FromDate.HasValue)
                {
                    result = "From date should not be empty.";
                }
                else
                {
                    // Re-raises ToDate so its range check is run again when FromDate changes.
                    RaisePropertyChanged(() => ToDate);
                }
                return result;
            });

            AddPropertyValidation(() => ToDate, () =>
            {
                string result = string.Empty;
                if (!ToDate.HasValue && !ToDate.HasValue)
                {
                    result = "To date should not be empty.";
                }
                // The range check runs after the empty check and overrides its message; the same
                // day for both dates is allowed.
                if ((FromDate != null && ToDate != null) && (ToDate ?? default(DateTime)) < (FromDate ?? default(DateTime)))
                {
                    result = "To Date should be greater than or equal to From Date.";
                }
                return result;
            });

            AddPropertyValidation(() => SelectedProvider, () =>
            {
                string result = string.Empty;
                if (string.IsNullOrWhiteSpace(SelectedProvider))
                {
                    result = "Select provider.";
                }
                return result;
            });
        }
        private void Print()
        {
            if (Validate())
            {               
                // Fire-and-forget; PrintAsync handles cancellation itself and reports the result
                // through alerts.
                _ = PrintAsync();
            }
        }
        private async Task PrintAsync()
        {
            // Marks busy before swapping tokens so CanClose refuses to close during the whole
            // request.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            _reportRequestId = null;
            try
            {
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.PurchasingIHMOrderLineDataExtractReport.GetKeyValue(), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    foreach (var item in reportRequest.ReportParameters)
                    {
                        // Matching uses Contains, so a parameter whose name includes one of these
                        // names also receives the value.
                        if (item.ParameterName.Contains("@provider"))
                        {
                            item.ValueToSet = new List<object> { this.SelectedProvider };
                        }

                        if (item.ParameterName.Contains("@fromDate"))
                        {
                            // Drops the time and the kind so the server receives a plain calendar
                            // date, without local time zone conversion.
                            item.ValueToSet = new List<object> { new DateTime(this.FromDate.Value.Date.Ticks, DateTimeKind.Unspecified) };
                        }

                        if (item.ParameterName.Contains("@toDate"))
                        {
                            item.ValueToSet = new List<object> { new DateTime(this.ToDate.Value.Date.Ticks, DateTimeKind.Unspecified) };
                        }
                    }
                    // The returned id is matched later in ReportCreated to show the finished
                    // alert.
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "No details found");
                }
            }
            catch (OperationCanceledException) { /* If the request got cancelled, no need to do anything here. */}
            finally
            {
                RemoveIsBusy();
            }
            // This runs after the finally block; the id was cleared when this print started, so a
            // cancelled or not found request shows the error message.
            if (string.IsNullOrWhiteSpace(_reportRequestId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Error occurred while generating report, please try again later.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Report print request has been queued for processing.");
            }
        }
        /// <summary>
        /// Overriden to release all the view model specific resources and services. Called form the UI
        /// when the parent UI gets closed. This needs to be called explicitly when the UI
        /// gets closed. This is the last operation that will be performed on the ViewModel by the framework.
        /// </summary>
        public override void Cleanup()
        {
            var notificationService = ServiceLocator.Current.GetInstance<INotificationService>();
            notificationService.OnQueueResponseReceived -= ReportCreated;

            _printCommand = null;

            if (_providers != null)
            {
                _providers.Cleanup();
                _providers = null;
            }
            base.Cleanup();
        }
        #endregion
    }

}
