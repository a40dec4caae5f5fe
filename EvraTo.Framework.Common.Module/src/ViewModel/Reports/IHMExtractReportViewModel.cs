/*
 * Collects a provider and a date range, sends an Excel export request for them, and reports the
 * outcome twice: once when the request is queued, and again when a queue notification with the
 * matching id arrives. Initialise sets default dates, creates an empty provider list and registers
 * validation rules. RefreshAsync fills the provider list from the purchasing data service.
 * PrintCommand runs Print, which validates and then starts PrintAsync. PrintAsync writes the
 * returned request id into _reportRequestId, and ReportCreated compares incoming notifications
 * against it. The constructor subscribes ReportCreated to the notification service, and Cleanup
 * removes that subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

using CommonLookups = EvraTo.DataServices.Shared.Contracts.Common.Lookup;
using EvraTo.Framework.Common.Model.Purchasing;

namespace EvraTo.Framework.Common.Module.ViewModel.Reports
{
    public class IHMExtractReportViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Id of the most recent export request; it is reset to null at the start of each
        /// PrintAsync, and ReportCreated uses it to pick out its own notification.
        /// </summary>
        private string _reportRequestId;

        private SpecialisedObservableCollection<LookupViewModel> _providers;

        private DateTime? _fromDate;

        private DateTime? _toDate;

        /// <summary>
        /// Holds the identifier of the chosen provider, not the lookup object; the validation rule
        /// rejects null or whitespace.
        /// </summary>
        private string _selectedProvider;

        #endregion Fields

        #region Public Properties

        /// <summary>
        /// Gets the provider collection.
        /// </summary>
        public SpecialisedObservableCollection<LookupViewModel> Providers
        {
            get { return _providers; }
            set { Set(() => Providers, ref _providers, value); }
        }

        /// <summary>
        /// Gets or sets the from date.
        /// </summary>
        public DateTime? FromDate
        {
            get { return _fromDate; }
            set { Set(() => FromDate, ref _fromDate, value); }
        }

        /// <summary>
        /// Gets or sets the to date.
        /// </summary>
        public DateTime? ToDate
        {
            get { return _toDate; }
            set { Set(() => ToDate, ref _toDate, value); }
        }

        /// <summary>
        /// Gets or sets the selected provider.
        /// </summary>
        public string SelectedProvider
        {
            get { return _selectedProvider; }
            set { Set(() => SelectedProvider, ref _selectedProvider, value); }
        }

        #endregion Public Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="IHMExtractReportViewModel"/> class.
        /// </summary>
        public IHMExtractReportViewModel()
            : base("IHM Extract Report", "IHM Extract Report")
        {
            // These sample values appear only at design time; at run time the dates come from
            // Initialise and the providers from RefreshAsync.
            if (IsInDesignMode)
            {
                FromDate = DateTime.Now.AddDays(-1).AddHours(0).AddMinutes(0).AddSeconds(0);
                ToDate = DateTime.Now.AddHours(23).AddMinutes(59).AddSeconds(59);
                Providers = new SpecialisedObservableCollection<LookupViewModel>
                {
                    new LookupViewModel { Identifier = "METIZOFT", Description = "METIZOFT" }
                };
                SelectedProvider = Providers.FirstOrDefault().Identifier;
            }

            //Handle Notification
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += ReportCreated;
        }

        #endregion Constructor

        #region Commands

        private RelayCommand _printCommand;
        /// <summary>
        /// Gets the print command.
        /// </summary>
        public RelayCommand PrintCommand
        {
            // The command is created on first access and reused afterwards; Cleanup drops the
            // reference.
            get { return _printCommand ?? (_printCommand = new RelayCommand(Print)); }
        }

        #endregion Commands

        #region Public Methods

        protected override void Initialise()
        {
            // Defaults to midnight three days before today through midnight yesterday. For
            // example, at 15:00 on any day FromDate becomes midnight three days back and ToDate
            // midnight of the previous day, so the ToDate ordering rule passes.
            FromDate = DateTime.Now.Date.AddDays(-3);
            ToDate = DateTime.Now.Date.AddDays(-1);
            // Starts empty so that RefreshAsync can Clear and AddRange into it without a null
            // check.
            Providers = new SpecialisedObservableCollection<LookupViewModel>();
            CreateValidationRules();
        }

        public override async Task RefreshAsync(object parameter)
        {
            IEnumerable<CommonLookups> result = null;
            // The earlier token is released before a new one is created, so this fetch runs under
            // a fresh token.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                // A cancelled fetch is swallowed below and leaves result null, so the existing
                // provider list stays as it was.
                result = await VMService.DataService.PurchasingDataserviceAPI.GetIHMProviders(cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // The busy count is removed on every path, including cancellation, which lets
                // CanClose return true again.
                RemoveIsBusy();
            }
            if (result != null)
            {
                Providers.Clear();
                // Each lookup entry is wrapped in a LookupViewModel tied to this screen's
                // NavigationContext.
                Providers.AddRange(result.Select(x => new LookupViewModel(x, NavigationContext)).ToList());
                // SelectedProvider changes only when the collection reports a selected item;
                // otherwise it keeps its previous value, and a null value then fails the provider
                // rule.
                if (Providers.Any() && Providers.SelectedItem != null)
                {
                    SelectedProvider = Providers.SelectedItem.Identifier;
                }
            }
        }

        public override bool CanClose()
        {
            // Closing is refused while a provider fetch or an export still holds the busy count.
            return !IsBusy;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Reports the created.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="reportResponse">The report response.</param>
        private void ReportCreated(object sender, CustomQueueResponse reportResponse)
        {
            // Only the stored id matches, so no alert is raised here for a notification about
            // another request, including an earlier request from this screen whose differing id
            // has since been replaced.
            if (reportResponse != null && string.Equals(reportResponse.ResponseId, this._reportRequestId))
            {
                if (reportResponse.IsSuccess)
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Success, "Report exported successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "Report export failed.");
                }
            }
        }

        private void CreateValidationRules()
        {
            this.AddPropertyValidation(() => this.FromDate,
                () =>
                {
                    var errorMessage = string.Empty;

                    if (!this.FromDate.HasValue && !this.FromDate.HasValue)
                    {
                        errorMessage = "From date should not be empty.";
                    }
                    else
                    {
                        // Raises a change for ToDate whenever FromDate has a value, because the
                        // ToDate rule compares against FromDate and must be re-checked when
                        // FromDate moves.
                        RaisePropertyChanged(() => this.ToDate);
                    }

                    return errorMessage;
                });

            this.AddPropertyValidation(() => this.ToDate,
                () =>
                {
                    var errorMessage = string.Empty;

                    if (!this.ToDate.HasValue && !this.ToDate.HasValue)
                    {
                        errorMessage = "To date should not be empty.";
                    }
                    else if (FromDate.HasValue && ToDate.HasValue && ToDate.Value < FromDate.Value)
                    {
                        // The comparison includes the time of day: with both dates on the same
                        // day, a FromDate of 10:00 and a ToDate of 09:00 fail, while equal values
                        // pass.
                        errorMessage = "To Date should be greater than or equal to From Date.";
                    }

                    return errorMessage;
                });

            this.AddPropertyValidation(() => this.SelectedProvider,
                () =>
                {
                    var errorMessage = string.Empty;

                    // Whitespace counts as empty, so an identifier made only of spaces is
                    // rejected.
                    if (string.IsNullOrWhiteSpace(this.SelectedProvider))
                    {
                        errorMessage = "Select provider.";
                    }

                    return errorMessage;
                });
        }

        /// <summary>
        /// Print the report.
        /// </summary>
        private void Print()
        {
            // Nothing is sent unless the registered rules pass; PrintAsync then starts without
            // being awaited and reports its own outcome through alerts.
            if (this.Validate())
            {
                Task printTask = this.PrintAsync();
            }
        }

        private async Task PrintAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Clearing the id before the call means a notification that arrives during the call
            // does not match an earlier request's id.
            _reportRequestId = null;

            try
            {
                // Both dates are sent as held, including any time of day, together with the
                // provider identifier.
                var request = new ProcessIHMExtractExcelExportRequest { Provider = this.SelectedProvider, FromDate = this.FromDate, ToDate = this.ToDate };

                // A cancelled call leaves _reportRequestId null, as cleared above.
                _reportRequestId = await this.VMService.DataService.PurchasingDataserviceAPI.ProcessIHMExtractExcelExport(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // There are three outcomes. A null id (cancelled, or none returned) shows "No details
            // found". An empty or whitespace id shows a retry error. Any other id means the
            // request was queued, and ReportCreated reports the final result later.
            if (_reportRequestId != null)
            {
                if (!string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    this.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Success, "Report print request has been queued for processing.");
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "The request could not be completed. Please try again.");
                }
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "No details found");
            }
        }

        #endregion Private Methods

        /// <summary>
        /// Does memory cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Pairs with the constructor's subscription; removing it ends the notification
            // service's reference to this view model, so ReportCreated no longer runs after
            // cleanup.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= this.ReportCreated;
            _printCommand = null;
            // Guarded because _providers stays null until Initialise or the design-time branch
            // assigns it.
            if (_providers != null)
            {
                _providers.Cleanup();
                _providers = null;
            }

            base.Cleanup();
        }
    }
}
