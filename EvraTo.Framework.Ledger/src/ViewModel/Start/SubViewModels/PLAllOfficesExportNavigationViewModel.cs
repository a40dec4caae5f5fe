/*
 * Queues a Purchase Ledger all-offices report as an Excel file, or a crew ledger variant when the
 * navigation parameters ask for it. Refresh picks the mode and builds a search request with
 * defaults and validation, and Initialise stores the current user's id for the report. Export
 * fetches the report definition, fills its parameters from the search request, starts the report
 * request, and then broadcasts a queue message so the download is handled elsewhere. A separate
 * command loads the office list from the root of the navigation tree, using its own cancellation
 * source.
 */
using System;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Icons;

using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels
{
    public class PLAllOfficesExportNavigationViewModel : BaseNavigationViewModel
    {
        #region Private members

        private string _reportRequestId;
        /// <summary>
        /// Holds null until GetCurrentUser has stored the id, and is sent as the report's user
        /// parameter.
        /// </summary>
        public string  _userId;

        #endregion

        #region Public Properties

        private PurchaseLedgerSearchRequestViewModel _exportRequest;
        private SpecialisedObservableCollection<UserMenuItem> _offices;
        private System.Threading.CancellationTokenSource _officesCancellation;
        /// <summary>
        /// Switches the title, report name, download message and the crew parameter from the
        /// purchase ledger to the crew ledger variant.
        /// </summary>
        private bool _isCrewLedgerView= false;

        public PurchaseLedgerSearchRequestViewModel ExportRequest
        {
            get { return _exportRequest; }
            set { Set(() => ExportRequest, ref _exportRequest, value); }
        }
        public SpecialisedObservableCollection<UserMenuItem> Offices
        {
            get { return _offices; }
            set { Set(() => Offices, ref _offices, value); }
        }
        public bool IsCrewLedgerView
        {
            get { return _isCrewLedgerView; }
            set { Set(() => IsCrewLedgerView, ref _isCrewLedgerView, value); }
        }
        #endregion

        #region Commands

        private RelayCommand _exportCommand;
        public RelayCommand ExportCommand
        {
            get
            {
                return _exportCommand ?? (_exportCommand = new RelayCommand(Export));
            }
        }
        private RelayCommand _showAllOfficesCommand;
        public RelayCommand ShowAllOfficesCommand
        {
            get
            {
                return _showAllOfficesCommand ?? (_showAllOfficesCommand = new RelayCommand(ShowAllOffices));
            }
        }
        #endregion

        #region Constructor

        public PLAllOfficesExportNavigationViewModel()
            : base("Purchase Ledger All Offices Export", "Purchase Ledger All Offices Export", null)
        { }

        #endregion

        #region Overriden Functions

        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // The cast requires a string-keyed object dictionary, so any other non-null
                // parameter throws InvalidCastException.
                var additionalParameters=    (System.Collections.Generic.Dictionary<string, object>)parameter;

                if (additionalParameters.ContainsKey("IsCrewLedgerView"))
                {
                    // Only set when the key is present, so an earlier value survives a refresh
                    // without it. The stored value must be a bool.
                    IsCrewLedgerView = (bool)additionalParameters["IsCrewLedgerView"];

                }

            }
            if(IsCrewLedgerView)
            {
                // The title is only changed here; there is no branch that sets it back to the
                // purchase ledger title.
                this.Title = "Vessel Crew Ledger All Offices Export";
            }
            // A fresh search request is built on each refresh, with defaults applied before
            // validation rules are added.
            ExportRequest = new PurchaseLedgerSearchRequestViewModel(NavigationContext, isCrewLedgerView: IsCrewLedgerView);
            ExportRequest.SetDefaultParameters();
            ExportRequest.AddValidationRules();

            base.Refresh(parameter);
        }
        protected override async void Initialise()
        {
            Offices = new SpecialisedObservableCollection<UserMenuItem>(NavigationContext);

            // Initialise is async void, so the user id can still be missing if Export runs before
            // this await completes.
            await GetCurrentUser();

        }
        private async void ShowAllOffices()
        {
            // Any earlier office load is cancelled before a new token is made, so an older
            // response does not race this one; a running export keeps its own token.
            if (_officesCancellation != null)
            {
                _officesCancellation.Cancel();
            }
            _officesCancellation = new System.Threading.CancellationTokenSource();

            UserMenuItem userMenuItem = null;

            Offices.AddIsBusy();

            try
            {
                userMenuItem = await VMService.DataService.VesselServiceCoreAPI.GetNavigationTreeLevel(new GetNavigationTreeLevelRequest
                {
                    Item = new UserMenuItem { UserMenuItemType = UserMenuItemType.RootDirectory },
                    ShowVessels = false
                }, _officesCancellation.Token);
            }
            catch (OperationCanceledException) { }

            // A failed or cancelled load leaves the existing Offices collection in place.
            if (userMenuItem != null && userMenuItem.Children != null)
            {
                Offices = new SpecialisedObservableCollection<UserMenuItem>(NavigationContext, userMenuItem.Children);
            }

            Offices.RemoveIsBusy();
        }
        private void Export()
        {
            if (ExportRequest.Validate())
            {
                _ = ExportAsync();
            }
        }
        private async Task ExportAsync()
        {
            _reportRequestId = null;

            // The shared view-model token is released and replaced before every export, as
            // GetCurrentUser also does.
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            AddIsBusy();

            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(
                    ReportMaster.PurchaseLedgerAllOfficesExport.GetKeyValue(), token);

                if (reportRequest != null)
                {
                    if(IsCrewLedgerView)
                    {
                        reportRequest.Name = "Vessel Crew Ledger All Offices Report";
                    }
                    reportRequest.ReportFormat = ReportExportTypes.Excel;
                    // Parameters are matched by substring, and each check is separate, so a name
                    // containing two of these markers would be set twice with the later value
                    // kept.
                    foreach (var parameter in reportRequest.ReportParameters)
                    {
                        // SelectedClientInvoiceStatus is read with .Value, so a status must be
                        // chosen before export.
                        if (parameter.ParameterName.Contains("@sStatus"))
                        {
                            parameter.ValueToSet = new System.Collections.Generic.List<object>
                        {
                            ExportRequest.SelectedClientInvoiceStatus.Value.GetKeyValue()
                        };
                        }

                        if (parameter.ParameterName.Contains("@sUserId"))
                        {
                            parameter.ValueToSet = new System.Collections.Generic.List<object> { _userId };
                        }

                        if (parameter.ParameterName.Contains("@dtAsAtDate"))
                        {
                            // The as-at date is sent only while its field is visible, otherwise
                            // null; Date drops the time part.
                            parameter.ValueToSet = new System.Collections.Generic.List<object>
                        {
                            ExportRequest.IsAtDateVisible ? ExportRequest.AsAtDate?.Date.Date.WithoutKind()
                                : null
                        };
                        }

                        // The from and to dates share one visibility flag, so both are sent or
                        // both are null.
                        if (parameter.ParameterName.Contains("@dtFromDate"))
                        {
                            parameter.ValueToSet = new System.Collections.Generic.List<object>
                        {
                            ExportRequest.AreFromToDatesVisible ? ExportRequest.FromDate?.Date.Date.WithoutKind()
                                : null
                        };
                        }

                        if (parameter.ParameterName.Contains("@dtToDate"))
                        {
                            parameter.ValueToSet = new System.Collections.Generic.List<object>
                        {
                            ExportRequest.AreFromToDatesVisible ? ExportRequest.ToDate?.Date.Date.WithoutKind()
                                : null
                        };
                        }

                        if (parameter.ParameterName.Contains("@sSupplierName"))
                        {
                            parameter.ValueToSet = new System.Collections.Generic.List<object>
                        {
                            ExportRequest.SupplierName
                        };
                        }
                        if(parameter.ParameterName.Contains("@IsCrew"))
                        {
                            parameter.ValueToSet = new System.Collections.Generic.List<object>
                        {
                            IsCrewLedgerView
                        };
                        }
                    }

                    // The id is kept in a field and cleared at the start of each export, so only
                    // the id from this attempt is queued.
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);

                }
                else
                {
                    // Shown when no report definition matches the file key.
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, "No details found");
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();

                // This check sits in finally, so cancellation or a missing definition leaves the
                // id empty and no queue message is sent.
                if (!string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, $"Report print request has been queued for processing.");

                    SendRequestMessenger();
                }
            }
        }
        private void SendRequestMessenger()
        {
            var queueRequest = new CustomQueueRequest();

            queueRequest.RequestId = _reportRequestId;

            queueRequest.OpenDownloadedFile = true;
            queueRequest.SuccessMessage = IsCrewLedgerView ? "Vessel Crew Ledger All offices export downloaded successfully." : "Purchase Ledger All offices export downloaded successfully.";
            queueRequest.ShowFileDownloadedMessage = true;

            // The message is sent as an Inserted change tagged with this view's navigation context
            // id, together with the request id, so the download can be tracked, opened and
            // announced once ready.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(
                                       queueRequest, ChangeTypes.Inserted, NavigationContext.ID));
        }
        private async Task GetCurrentUser()
        {
            AddIsBusy();

            User user = null;

            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            try
            {
                user = await VMService.UserSessionData.GetCurrentUser();

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (user != null)
            {
                // The id is kept only when a user came back; cancellation leaves the previous
                // value.
                _userId = user.UserId;
            }
        }
        #endregion

        #region IDisposable

        public override void Cleanup()
        {
            if (_exportRequest != null)
            {
                _exportRequest.Cleanup();
                _exportRequest = null;
            }

            if (_offices != null)
            {
                _offices.Clear();
                _offices = null;
            }

            if (_officesCancellation != null)
            {
                // Cancels any office load still running so its result does not arrive after
                // cleanup.
                _officesCancellation.Cancel();
                _officesCancellation = null;
            }

            _showAllOfficesCommand = null;
            _exportCommand = null;

            base.Cleanup();
        }


        #endregion
    }
}
