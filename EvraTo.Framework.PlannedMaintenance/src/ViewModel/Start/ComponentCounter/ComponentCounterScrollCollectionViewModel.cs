/*
 * Lists a vessel's counters page by page and drives the actions on the selected counter: editing
 * running hours, resetting a meter and updating an earlier reading. GetItems needs a vessel id and
 * sends the search parameters last given to RefereshRunningHourDetails. OnAllDataLoaded then
 * reselects the counter whose run-time id was remembered. A selection change records that id,
 * calls the optional OnSelectedItemChanges callback and re-evaluates the three commands. A string
 * message under this instance's ID, or a successful queued update of a previous reading, reloads
 * the list, and Cleanup detaches the notification handler and drops the commands.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentCounter
{
    public class ComponentCounterScrollCollectionViewModel : BaseScrollCollection<SearchCounterResponseViewModel>
    {
        /// <summary>
        /// Optional callback run after each selection change; cleared in Cleanup.
        /// </summary>
        public Action OnSelectedItemChanges;
        /// <summary>
        /// Last parameters passed to RefereshRunningHourDetails, possibly null; sent as the request
        /// entity and used as each row's IntervalTypeId.
        /// </summary>
        SearchCounterRequest _searchParameters;
        /// <summary>
        /// Run-time id to reselect after a reload; set from the selection or from a messenger
        /// message.
        /// </summary>
        string _componentRunTimeId;
        /// <summary>
        /// Id of the latest queued previous-reading update. Only a queue response with this id
        /// triggers a refresh, so once a newer request is queued, responses to earlier ones are
        /// ignored.
        /// </summary>
        string _reportRequestId;
        string _vesselId;
        public string VesselId
        {
            get
            {
                return _vesselId;
            }
            set
            {
                Set(() => VesselId, ref _vesselId, value);
            }
        }
        
        /// <summary>
        /// Each command is created lazily on first access with its can-execute check and is
        /// re-evaluated by RaiseCommandChanges.
        /// </summary>
        RelayCommand _editCommand;
        public RelayCommand EditCommand
        {
            get
            {
                return _editCommand ?? (_editCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ExecuteEdit, CanEdit));
            }
        }

        RelayCommand _resetCounterMeterCommand;
        public RelayCommand ResetCounterMeterCommand
        {
            get
            {
                return _resetCounterMeterCommand ?? (_resetCounterMeterCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ResetCounterMeter, CanResetCounterMeter));
            }
        }

        RelayCommand _updatePreviousReadingCommand;
        public RelayCommand UpdatePreviousReadingCommand
        {
            get
            {
                return _updatePreviousReadingCommand ?? (_updatePreviousReadingCommand = new GalaSoft.MvvmLight.Command.RelayCommand(UpdatePreviousReading, CanUpdatePreviousReading));
            }
        }

        public ComponentCounterScrollCollectionViewModel(INavigationContext context) : base(context)
        {
            AutoPage = true;
            // Registers for string messages with this instance's ID as token. ID is also passed as
            // parent to the edit and navigation views, and a message under it reloads the list
            // through RefreshDetails.
            Messenger.Default.Register<string>(this, ID, RefreshDetails);
        }

        /// <summary>
        /// Designer constructor; it adds no sample rows and sets no vessel id, so GetItems returns
        /// an empty page.
        /// </summary>
        public ComponentCounterScrollCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {

            }
        }

        /// <summary>
        /// Without a vessel id, no call is made. The page request is copied into a typed request
        /// through JSON, and the stored search parameters are attached as its entity.
        /// </summary>
        protected override async Task<ScrollResult<List<SearchCounterResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                // The busy count raised here is lowered in finally, also on cancellation;
                // cancellation is swallowed, so the method returns an empty page.
                AddIsBusy();

                PagedResponse<List<SearchCounterResponse>> response = null;
                try
                {
                    var pagedRequest = JsonConvert.DeserializeObject<CorePagedRequest<SearchCounterRequest>>(JsonConvert.SerializeObject(request));

                    pagedRequest.RequestEntity = _searchParameters;

                    response = await VMService.DataService.VesselPMSService.SearchComponentCounterDetails(pagedRequest, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // An empty result list also yields the empty page. Each row is stamped with the
                // vessel id and the search interval type, which is null when no parameters were
                // set.
                if (response != null && response.Result != null && response.Result.Any())
                {
                    var data = response.Result.Select(x => new SearchCounterResponseViewModel(x, NavigationContext) { VesselId = VesselId, IntervalTypeId = _searchParameters?.IntervalTypeId }).ToList();

                    return new ScrollResult<List<SearchCounterResponseViewModel>>(data,
                                                    response.TotalPages,
                                                    response.TotalRecords,
                                                    response.PageSize,
                                                    response.PageNumber);
                }
            }

            return ScrollResult<List<SearchCounterResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// A null selection keeps the previous run-time id, so a later reload can still restore it.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (SelectedItem != null)
            {
                _componentRunTimeId = SelectedItem.ComponentRunTimeId;
            }

            OnSelectedItemChanges?.Invoke();

            // The commands are re-evaluated after the callback, since all three depend on the
            // selected item.
            RaiseCommandChanges();
        }

        void RaiseCommandChanges()
        {
            if (EditCommand != null)
                EditCommand.RaiseCanExecuteChanged();

            if (ResetCounterMeterCommand != null)
                ResetCounterMeterCommand.RaiseCanExecuteChanged();

            if (UpdatePreviousReadingCommand != null)
                UpdatePreviousReadingCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Editing needs a selected counter with a run-time id; there is no permission check.
        /// </summary>
        private bool CanEdit()
        {
            return SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.ComponentRunTimeId);
        }

        private void ExecuteEdit()
        {
            if (SelectedItem != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateComponentCounterEditRunningHourDetails
               (NavigationContext
               , VesselId
               , SelectedItem.ComponentId
               , SelectedItem.ComponentRunTimeId
               , ID);
            }
        }
        /// <summary>
        /// Resetting also needs the permission returned for the given security key in the
        /// PlannedMaintenance module.
        /// </summary>
        private bool CanResetCounterMeter()
        {
            return SelectedItem != null
                && !string.IsNullOrWhiteSpace(SelectedItem.ComponentRunTimeId)
                && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "A871EC1E-1B25-46A6-9986-D83A323EDE46").Permission;
        }
        private void ResetCounterMeter()
        {
            var navParams = new PMSNavigationParameter
            {
                ParentId = ID,
                VesselId = VesselId
            };

            // In vessel view a child meter is refused with an alert before any navigation; only
            // parent meters go on.
            if (IsVesselView && SelectedItem != null && !SelectedItem.IsParentMeter)
            {
                VMService.DialogService.Alert("This meter cannot be reset, only it's parent can be reset.");
                return;
            }

            // With no selection, navigation still happens, carrying only the parent id and vessel
            // id.
            if (SelectedItem != null)
            {
                navParams.ComponentId = SelectedItem.ComponentId;
                navParams.ComponentRuntimeId = SelectedItem.ComponentRunTimeId;
                navParams.IsParentMeter = SelectedItem.IsParentMeter;
            }

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToComponentCounterResetMeter
            (NavigationContext, navParams);
        }

        /// <summary>
        /// Messenger handler: storing the id before Refresh lets OnAllDataLoaded select that
        /// counter once the reload finishes.
        /// </summary>
        void RefreshDetails(string id)
        {
            _componentRunTimeId = id;
            Refresh();
        }
        /// <summary>
        /// Parameters are stored even when the warning is shown, so a later refresh uses them; null
        /// parameters skip the date check and reload.
        /// </summary>
        public void RefereshRunningHourDetails(SearchCounterRequest searchParameters)
        {
            _searchParameters = searchParameters;

            if (searchParameters != null && !searchParameters.RunningHoursDate.HasValue)
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Warning, "Select counter reading date.");
            }
            else
            {
                Refresh();
            }
        }

        /// <summary>
        /// Updating a previous reading is allowed only for a parent meter with a run-time id, and
        /// needs the permission of its security key.
        /// </summary>
        private bool CanUpdatePreviousReading()
        {
            return SelectedItem != null
                && !string.IsNullOrWhiteSpace(SelectedItem.ComponentRunTimeId)
                && SelectedItem.IsParentMeter
                && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "79FC01DF-E912-4B9D-A89F-B71836DD7B19").Permission;
        }
        private void UpdatePreviousReading()
        {
            var navParams = new PMSNavigationParameter
            {
                ParentId = ID,
                VesselId = VesselId
            };

            if (SelectedItem != null)
            {
                navParams.ComponentId = SelectedItem.ComponentId;
                navParams.ComponentRuntimeId = SelectedItem.ComponentRunTimeId;
                navParams.IntervalTypeId = SelectedItem.IntervalTypeId;
                navParams.IntervalType = SelectedItem.IntervalType;
                // Hands the update view a callback through which the queued request id comes back
                // here.
                navParams.OnUpdateHistoricalCounterReadingQueued = OnUpdateHistoricalCounterReadingQueued;
            }

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToUpdatePreviousReadingView(NavigationContext, navParams);
        }
        /// <summary>
        /// The handler is detached before it is added on every queued update, so it is attached
        /// at most once and Cleanup removes it.
        /// </summary>
        void OnUpdateHistoricalCounterReadingQueued(string reportRequestId)
        {
            // The id is stored first so the handler compares each incoming response against this
            // request.
            _reportRequestId = reportRequestId;
            var notificationService = ServiceLocator.Current.GetInstance<INotificationService>();
            notificationService.OnQueueResponseReceived -= OnHistoricalCounterReadingUpdate;
            notificationService.OnQueueResponseReceived += OnHistoricalCounterReadingUpdate;
        }
        void OnHistoricalCounterReadingUpdate(object sender, CustomQueueResponse reportResponse)
        {
            // A response with a matching id that failed is ignored without any message.
            if (reportResponse != null && string.Equals(reportResponse.ResponseId, _reportRequestId))
            {
                if (reportResponse.IsSuccess)
                {
                    Refresh();
                }
            }
        }
        /// <summary>
        /// Should run after loading. FirstOrDefault gives null when the remembered id is absent,
        /// and the selection then falls back to the first row; with no items, the selection is left
        /// untouched.
        /// </summary>
        public void OnAllDataLoaded()
        {
            if (Items != null && Items.Any())
            {
                if (!string.IsNullOrWhiteSpace(_componentRunTimeId))
                {
                    SelectedItem = Items.FirstOrDefault(x => x.ComponentRunTimeId == _componentRunTimeId);
                }
                if (SelectedItem == null)
                {
                    SelectedItem = Items.FirstOrDefault();
                }
            }
        }

        public override void Cleanup()
        {
            // Removes the handler added by OnUpdateHistoricalCounterReadingQueued, resolving the
            // notification service the same way.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= OnHistoricalCounterReadingUpdate;
            if (OnSelectedItemChanges != null)
            {
                OnSelectedItemChanges = null;
            }
            // The command fields are dropped; accessing the properties later would create new
            // commands.
            _editCommand = null;
            _resetCounterMeterCommand = null;
            _updatePreviousReadingCommand = null;
            base.Cleanup();
        }
    }
}
