/*
 * Edits one replication site's transport type and connectivity (vessel profile) and saves it
 * through the replication service. RefreshAsync reads the optional parameter dictionary for a
 * parent callback and site id. It then loads the connectivity list, fills the transport type list,
 * registers validation rules, and finally loads the site into a ManageSiteDetailViewModel and
 * preselects the matching entries. The two selection setters copy each choice into
 * CurrentSiteDetails, whose property changes re-evaluate SaveCommand. SaveAsync sends the entity,
 * calls the parent callback on success and closes, while Cleanup drops every list, selection,
 * callback and command.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.ControlRoom
{
    /// <summary>
    /// Navigation view model behind the change vessel configuration page; CurrentSiteDetails must
    /// be loaded before the selection setters or Save have any effect.
    /// </summary>
    public class ChangeVesselConfigurationViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Callback taken from the "Action" entry of the RefreshAsync parameter; it is invoked only
        /// after a successful save and set to null in Cleanup.
        /// </summary>
        private Action RefreshParentAfterSave;
        private List<TransportType> _transportTypeList;
        public List<TransportType> TransportTypeList
        {
            get { return _transportTypeList; }
            set { Set(() => TransportTypeList, ref _transportTypeList, value); }
        }

        private TransportType? _selectedTransportType;
        public TransportType? SelectedTransportType
        {
            get { return _selectedTransportType; }
            set
            {
                // Only a real change reaches the site details; a cleared selection writes 0,
                // otherwise the enum's key value is parsed as an int, so a key of "2" stores
                // TransportTypeId 2.
                if (Set(() => SelectedTransportType, ref _selectedTransportType, value))
                {
                    if (CurrentSiteDetails != null)
                    {
                        CurrentSiteDetails.TransportTypeId = !SelectedTransportType.HasValue ? 0 : int.Parse(SelectedTransportType.Value.GetKeyValue());
                    }
                }
            }
        }

        private ManageSiteDetailViewModel _currentSiteDetails;
        public ManageSiteDetailViewModel CurrentSiteDetails
        {
            get { return _currentSiteDetails; }
            set { Set(() => CurrentSiteDetails, ref _currentSiteDetails, value); }
        }

        private List<VesselProfilerDetail> _connectivityList;
        public List<VesselProfilerDetail> ConnectivityList
        {
            get { return _connectivityList; }
            set { Set(() => ConnectivityList, ref _connectivityList, value); }
        }

        private VesselProfilerDetail _selectedConnectivity;
        public VesselProfilerDetail SelectedConnectivity
        {
            get { return _selectedConnectivity; }
            set
            {
                if(Set(() => SelectedConnectivity, ref _selectedConnectivity, value))
                {
                    if(CurrentSiteDetails != null)
                    {
                        // A null selection stores VesselProfileId 0 on the site details.
                        CurrentSiteDetails.VesselProfileId = SelectedConnectivity?.VesselProfileId ?? 0;
                    }
                }
            }
        }

        /// <summary>
        /// Null means the server check has not produced an answer yet, which is what lets
        /// CheckIsVerifiedServerAsync ask the service only while it is unset.
        /// </summary>
        private bool? _isVerifiedServer;
        public bool? IsVerifiedServer
        {
            get { return _isVerifiedServer; }
            set { Set(() => IsVerifiedServer, ref _isVerifiedServer, value); }
        }

        private bool _isHub;
        public bool IsHub
        {
            get { return _isHub; }
            set { Set(() => IsHub, ref _isHub, value); }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            // Created lazily with CanSave as its guard; RaiseCommandChanges re-queries it whenever
            // the site details change.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        private RelayCommand _cancelCommand;
        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel)); }
        }

        public ChangeVesselConfigurationViewModel() : base("Change Vessel Configuration", "Change Vessel Configuration")
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// Asks first whether this machine is the hub and, if not and no answer is cached, whether
        /// the local machine name is a known server. If either check is true, it fills the
        /// transport type list and the validation rules. Otherwise it closes the page and shows an
        /// alert. A cancelled hub check leaves IsHub at its previous value.
        /// </summary>
        private async Task CheckIsVerifiedServerAsync()
        {
            try
            {
                IsHub = await VMService.DataService.ReplicationCoreAPI.VerifyServerIsHUB(CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException) { }

            if (!IsHub && !IsVerifiedServer.HasValue)
            {
                AddIsBusy();

                System.Threading.CancellationToken verifyToken = CreateCurrentCancelationToken();

                var host = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());
                // The DNS-resolved name is replaced by the machine name, so the value sent to
                // VerifyIsServer is Environment.MachineName.
                host.HostName = System.Environment.MachineName;

                if (host != null && host.HostName != null && !string.IsNullOrEmpty(host.HostName))
                {
                    try
                    {
                        IsVerifiedServer = await VMService.DataService.ReplicationCoreAPI.VerifyIsServer(host.HostName, verifyToken);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
            }

            // A null or false IsVerifiedServer on a non-hub machine ends in the close-and-alert
            // branch.
            if (IsHub || (IsVerifiedServer.HasValue && IsVerifiedServer.Value == true))
            {
                TransportTypeList = new List<TransportType>();
                foreach (TransportType item in Enum.GetValues(typeof(TransportType)))
                {
                    TransportTypeList.Add(item);
                }
                CreateValidtionRules();
            }
            else
            {
                Close();
                VMService.DialogService.Alert("This page can be seen on server.");
            }
        }

        /// <summary>
        /// Creates the validtion rules.
        /// </summary>
        private void CreateValidtionRules()
        {
            // Each rule returns an error message while its selection is missing and null once a
            // value is chosen.
            AddPropertyValidation(() => SelectedTransportType, () => !SelectedTransportType.HasValue ? "Transport type is mandatory." : null);
            AddPropertyValidation(() => SelectedConnectivity, () => SelectedConnectivity == null ? "Connectivity is mandatory." : null);
        }

        private void Cancel()
        {
            Close();
        }

        private bool CanSave()
        {
            // Save stays disabled until site details are loaded and something on them has been
            // marked dirty.
            return CurrentSiteDetails != null && (CurrentSiteDetails?.IsDirty ?? false);
        }

        private void Save()
        {
            // The task is not awaited; SaveAsync manages its own busy state and messages.
            var save = SaveAsync();
        }

        private async Task SaveAsync()
        {
            // Repeats the command guard so that a direct call still needs dirty site details and
            // passing validation rules.
            if (CanSave() && Validate())
            {
                AddIsBusy();
                // The previous token is released before a fresh one is created, so the save does
                // not share a token with an earlier load.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                ReplicationUpdateResponse<bool> result = null;

                try
                {
                    result = await VMService.DataService.ReplicationCoreAPI.UpdateSiteDetail(CurrentSiteDetails.Entity, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // A null result means the call was cancelled or returned nothing, and only a
                // generic error is shown.
                if (result != null)
                {
                    if (result.Status == ReplicationResponseStatus.Success)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Vessel configuration details saved successfully");
                        // The parent is refreshed before both dirty flags are cleared and the page
                        // closes.
                        RefreshParentAfterSave?.Invoke();
                        ClearIsDirty();
                        CurrentSiteDetails?.ClearIsDirty();
                        CloseAfterSave();
                    }
                    else
                    {
                        // Both failure branches clear only this view model's dirty flag;
                        // CurrentSiteDetails stays dirty, so CanSave still allows another attempt.
                        if (!string.IsNullOrWhiteSpace(result.Message))
                        {
                            VMService.DialogService.Alert(result.Message);
                            ClearIsDirty();
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Saving vessel configuration details failed.");
                            ClearIsDirty();
                        }
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Saving vessel configuration details failed.");
                }
            }
        }

        private void OnSiteDetailsChnaged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgument)
        {
            // Every property change on the site details goes through here, and this is how an edit
            // enables Save.
            RaiseCommandChanges();
        }

        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null) { _saveCommand.RaiseCanExecuteChanged(); }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The parameter is expected to be a dictionary holding an Action under "Action" and a
        /// boxed int under "SiteId"; a null parameter leaves siteId at 0.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            int siteId = 0;
            if (parameter != null)
            {
                var input = parameter as Dictionary<string, object>;
                RefreshParentAfterSave = input["Action"] as Action;
                siteId = (int)input["SiteId"];
            }
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                // A vessel view opened without a site id falls back to the hub's site id; a null
                // hub id becomes 0, so no site is loaded.
                if (IsVesselView && siteId == 0)
                {
                    var hubId = await VMService.DataService.ReplicationCoreAPI.GetHUBSiteId(cancelToken);

                    siteId = hubId ?? 0;
                }

                ConnectivityList = await VMService.DataService.ReplicationCoreAPI.GetVesselProfilerDetail(null, cancelToken);

                TransportTypeList = new List<TransportType>();
                foreach (TransportType item in Enum.GetValues(typeof(TransportType)))
                {
                    TransportTypeList.Add(item);
                }

                CreateValidtionRules();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // The site is loaded only for a positive id and with a new token, after the lists are
            // ready, so the preselection below can find its entries.
            if (siteId > 0)
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                try
                {
                    var result = await VMService.DataService.ReplicationCoreAPI.GetSiteDetailBySiteId(siteId, token);

                    if (result != null)
                    {
                        // The subscription ties site-detail edits to SaveCommand's CanExecute.
                        CurrentSiteDetails = new ManageSiteDetailViewModel(result, NavigationContext, true);
                        CurrentSiteDetails.PropertyChanged += OnSiteDetailsChnaged;

                        // Matches the stored TransportTypeId against each enum key. Because
                        // CurrentSiteDetails is already set, the setter writes the matched value
                        // back; with no match the previous selection stays.
                        foreach (TransportType item in Enum.GetValues(typeof(TransportType)))
                        {
                            if (result.TransportTypeId == int.Parse(item.GetKeyValue()))
                            {
                                SelectedTransportType = item;
                            }
                        }

                        // If the list failed to load or was cancelled, ConnectivityList is null
                        // and no connectivity is selected.
                        SelectedConnectivity = ConnectivityList?.Where(x => x.VesselProfileId == result.VesselProfileId).FirstOrDefault();
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        public override bool CanClose()
        {
            // Closing is refused while the navigation context is busy or missing.
            return NavigationContext != null && !NavigationContext.IsBusy;
        }

        protected override void Initialise()
        {
            base.Initialise();
        }

        /// <summary>
        /// Cleans up the site details first, then drops the lists, callback, selection and commands
        /// before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (CurrentSiteDetails != null)
            {
                CurrentSiteDetails.Cleanup();
                CurrentSiteDetails = null;
            }
            if (TransportTypeList != null)
            {
                TransportTypeList.Clear();
                TransportTypeList = null;
            }
            if(RefreshParentAfterSave != null)
            {
                RefreshParentAfterSave = null;
            }
            if(ConnectivityList != null)
            {
                ConnectivityList.Clear();
                ConnectivityList = null;
            }
            if(SelectedConnectivity != null)
            {
                SelectedConnectivity = null;
            }
            _saveCommand = null;
            _cancelCommand = null;
            base.Cleanup();
        }
    }
}
