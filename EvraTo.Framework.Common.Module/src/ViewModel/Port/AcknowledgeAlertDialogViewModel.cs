/*
 * Backs a dialog in which a user with the matching control permission ticks port alerts and
 * confirms that they are acknowledged. RefreshAsync runs in a fixed order. It reads the port,
 * vessel and parent ids from the navigation parameter, loads the permission, then loads the port
 * header details. Last, it creates the alert collection once and refreshes it. The collection
 * calls back into OnRefreshComplete, which recomputes the unacknowledged flag, hooks each alert's
 * tick callback and re-evaluates AcknowledgeCommand. Confirming sends a SelectionMessage<bool> of
 * true carrying the parent id through the default Messenger and closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Maintainer.PortOrLocationMaintainer;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Encoding;
using ControlPermission = EvraTo.DataServices.Shared.Contracts.Common.ControlPermission;

namespace EvraTo.Framework.Common.Module.ViewModel.Port
{
    public partial class AcknowledgeAlertDialogViewModel : BaseNavigationViewModel
    {
        #region Variables

        /// <summary>
        /// Filled by ExtractParameters; _portId and _vesselId are handed to the alert collection
        /// when it is first created, and _vesselId also goes into acknowledgement log requests.
        /// </summary>
        private string _portId;
        private string _parentId;
        private string _vesselId;
        /// <summary>
        /// True only when permission is held and at least one loaded alert is still unacknowledged;
        /// computed in OnRefreshComplete.
        /// </summary>
        private bool _hasUnAcknowledgeAlert;
        private PortHeaderDetailsViewModel _headerDetails;
        private bool _hasAcknowledgePermission;
        private PortAlertCollection _alertsList;
        private bool _hasAcknowledge;
        private RelayCommand _acknowledgeCommand;

        #endregion Variables

        #region Properties

        #region Public

        public bool HasUnAcknowledgeAlert
        {
            get { return _hasUnAcknowledgeAlert; }
            set
            {
                Set(() => HasUnAcknowledgeAlert, ref _hasUnAcknowledgeAlert, value);
            }
        }

        public PortHeaderDetailsViewModel HeaderDetails
        {
            get { return _headerDetails; }
            set { Set(() => HeaderDetails, ref _headerDetails, value); }
        }

        public bool HasAcknowledgePermission
        {
            get { return _hasAcknowledgePermission; }
            set
            {
                Set(() => HasAcknowledgePermission, ref _hasAcknowledgePermission, value);
            }
        }

        public PortAlertCollection AlertsList
        {
            get { return _alertsList; }
            set { Set(() => AlertsList, ref _alertsList, value); }
        }

        public bool HasAcknowledge
        {
            get { return _hasAcknowledge; }
            set
            {
                // Set returns true only when the value really changes, so the command is
                // re-evaluated once per actual toggle.
                if (Set(() => HasAcknowledge, ref _hasAcknowledge, value))
                {
                    OnHasAcknowledgeChanged();
                }
            }
        }

        public string UserName { get { return VMService.ModuleService.VesselUserDetail.UserDisplayName; } }
        public string UserRank { get { return VMService.ModuleService.VesselUserDetail.RoleName; } }
        /// <summary>
        /// Today's date with the time part zeroed, read fresh on every get.
        /// </summary>
        public DateTime? Date { get { return DateTime.Now.Date; } }
        #endregion Public

        #endregion Properties

        #region ICommand

        public RelayCommand AcknowledgeCommand
        {
            get
            {
                // Created once on first access; the command consults CanAcknowledge, and
                // RaiseCommandChanges asks it to re-query.
                return _acknowledgeCommand = _acknowledgeCommand ?? new RelayCommand(Acknowledge, CanAcknowledge);
            }
        }

        #endregion ICommand

        #region Constructor
        public AcknowledgeAlertDialogViewModel() : base("Acknowledge Alert", "Acknowledge Alert", null)
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion Constructor

        #region Public Methods

        public async override Task RefreshAsync(object parameter)
        {
            // Parameters must be read first because the header query and the alert collection both
            // use _portId, and the permission is awaited before alerts refresh so
            // OnRefreshComplete sees its final value.
            ExtractParameters(parameter);
            await GetAcknowledgePermission();            
            await GetPortHeaderDetails();

            // Creation is skipped when a collection already exists, so later refreshes reuse it
            // with the ids it was first built with.
            InitialiseAlertsList();
            RefreshAlertsList();
        }

        public override void RaiseCommandChanges()
        {
            // Tests the field rather than the property so a command is not created just to raise
            // its event.
            if (_acknowledgeCommand != null)
            {
                AcknowledgeCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }
        #endregion Public Methods


        #region Private Methods

        private async Task GetPortHeaderDetails()
        {
            AddIsBusy();
            // Each load replaces the view model's current cancellation token before making its
            // call.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            PortHeaderDetails result = null;
            try
            {
                // On cancellation the exception is swallowed and result stays null, so the
                // fallback branch below runs.
                result = await VMService.DataService.MaintainerService.GetPortHeaderDetailsByPortId(_portId, token);
            }
            catch (OperationCanceledException)
            {
                //Ignore as this is handled from the cancelation part of the await.
            }
            finally
            {
                RemoveIsBusy();
            }

            // HeaderDetails is assigned in both branches; without a result it is built from the
            // navigation context alone.
            if (result != null)
            {
                HeaderDetails = new PortHeaderDetailsViewModel(result, this.NavigationContext);


            }
            else
            {
                HeaderDetails = new PortHeaderDetailsViewModel(NavigationContext);

            }
        }
        private void ExtractParameters(object parameter)
        {
            // A parameter of any other type leaves the ids unchanged; a dictionary missing any of
            // the three keys throws KeyNotFoundException.
            if (parameter is Dictionary<string, object>)
            {
                var dict = parameter as Dictionary<string, object>;
                if (dict != null)
                {
                    _portId = Convert.ToString(dict["PortId"]);
                    _vesselId = Convert.ToString(dict["VesselId"]);
                    _parentId = Convert.ToString(dict["ParentId"]);
                }
            }
        }

        private bool CanAcknowledge()
        {
            // Enabled only with permission and at least one unacknowledged alert that is ticked.
            // Example: alert A unacknowledged and ticked, B already acknowledged gives enabled;
            // unticking A disables it.
            return AlertsList != null && AlertsList.Any(x => !x.IsAcknowledged && x.HasAcknowledge) && HasAcknowledgePermission;
        }

        private void Acknowledge()
        {
            // Proceeds only when every unacknowledged alert is ticked. Example: two unacknowledged
            // alerts with one ticked shows the error message instead.
            if (AlertsList != null && AlertsList.Where(x => !x.IsAcknowledged).All(x => !x.IsAcknowledged && x.HasAcknowledge))
            {
                // The returned task is discarded rather than awaited.
                _ = AcknowledgeAsync();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Kindly acknowledge port alerts.");
            }
        }

        private async Task AcknowledgeAsync()
        {
            // Notifies receivers of SelectionMessage<bool> with true and _parentId before the
            // dialog closes.
            Messenger.Default.Send(new SelectionMessage<bool>(true, _parentId));
            CloseAfterSave();
        }

        /// <summary>
        /// Builds one log request per alert that is unacknowledged and ticked, each holding that
        /// alert's PatId and _vesselId. Returns null when the list is null or no alert qualifies.
        /// </summary>
        private List<PortAlertAcknowledgementLogRequest> GetRequest()
        {
            if(_alertsList != null &&_alertsList.Any(alert => !alert.IsAcknowledged && alert.HasAcknowledge) )
            {
                var alertIds = _alertsList.Where(alert=>!alert.IsAcknowledged && alert.HasAcknowledge).Select(alert => alert.PatId).ToList();
                var result = new List<PortAlertAcknowledgementLogRequest>();
                if (alertIds != null)
                {
                    foreach (var alert in alertIds)
                    {
                        var item = new PortAlertAcknowledgementLogRequest()
                        {
                            AlertId = alert,
                            VesselId = _vesselId
                        };
                        result.Add(item);
                    }
                }
                return result;
            }
            return null;
        }

        private void InitialiseAlertsList()
        {
            if (_alertsList == null)
            {
                // Refresh completion is routed to OnRefreshComplete, which drives the flags and
                // the command state.
                AlertsList = new PortAlertCollection(NavigationContext, _portId, _vesselId)
                {
                    OnRefreshComplete = OnRefreshComplete
                };
            }
        }

        private void OnRefreshComplete()
        {
            // Without permission the flag stays false even when unacknowledged alerts exist.
            HasUnAcknowledgeAlert = _hasAcknowledgePermission && _alertsList != null && _alertsList.Any(alert => !alert.IsAcknowledged);
           
            if (!_hasUnAcknowledgeAlert)
            {
                // Written through the field so the change hook does not fire here; the
                // notification is raised by hand, and the command is re-evaluated at the end
                // anyway.
                _hasAcknowledge = true;
                RaisePropertyChanged(()=>HasAcknowledge);
            }

            if (AlertsList != null && AlertsList.Any())
            {
                // Assigning with = replaces any handler from an earlier refresh, so each alert's
                // tick change triggers one re-evaluation of the command.
                AlertsList.ToList().ForEach(x=>x.OnHasAcknowledgeChanged=OnHasAcknowledgeChanged);
            }
           
            RaiseCommandChanges();
        }

        private async Task GetAcknowledgePermission()
        {
            AddIsBusy();
            List<ControlPermission> permissions = null;
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                var dataService = ServiceLocator.Current.GetInstance<IDataService>();
                // Fetches the permissions registered under the name "VoyageReporting"; a cancelled
                // call leaves permissions null.
                permissions = await dataService.SSSharedAPI.GetControlPermissionsByName("VoyageReporting", token);
            }
            catch (OperationCanceledException)
            {
                //Ignore as this is handled from the cancelation part of the await.
            }
            finally
            {
                RemoveIsBusy();
            }
            if (permissions != null && permissions.Any())
            {
                // True only if some returned entry's ControlId, uppercased as a string, equals the
                // fixed id and has Permission set. With no permissions returned, the previous
                // value is kept.
                HasAcknowledgePermission = permissions.Any(x => x.ControlId.ToString().ToUpper() == "C417E7AD-50E5-4D77-A778-D41BC1EF4F4C" && x.Permission);
            }
        }

        private void RefreshAlertsList()
        {
            if (_alertsList != null)
            {
                // Reloads alerts; the outcome arrives through OnRefreshComplete.
                AlertsList.Refresh();
            }
        }

        public override void Cleanup()
        {
            // Dropping the command means a later AcknowledgeCommand get builds a fresh one; header
            // details are cleaned and released before base cleanup.
            _acknowledgeCommand = null;

            if (_headerDetails != null)
            {
                _headerDetails.Cleanup();
                _headerDetails = null;
            }

            base.Cleanup();
        }
        #endregion Private Methods   
        partial void OnHasAcknowledgeChanged();

        /// <summary>
        /// Ticking or unticking the dialog or one of its alerts re-evaluates the acknowledge command.
        /// </summary>
        partial void OnHasAcknowledgeChanged()
        {
            RaiseCommandChanges();
        }

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                // Raises a notification on every assignment, equal value or not; an alert
                // collection already built keeps the id it was created with.
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
    }
}
