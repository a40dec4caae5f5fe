/*
 * Backs a dialog that edits one vessel's replication site settings and saves them. RefreshAsync
 * receives a dictionary with "Action" and "VesselId" entries. It loads the connectivity profiles,
 * then fetches the site, wraps it in a ManageSiteDetailViewModel and maps its numeric
 * TransportTypeId to a TransportType. Property changes on the wrapped site re-evaluate
 * SaveCommand, which is enabled only while the site is dirty. Saving validates, stamps the current
 * user's id and sends the entity to SaveSiteDetail. On success it calls the parent's refresh
 * callback and closes. Both loads share one cancellation token created in RefreshAsync.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Setup.ManageSite
{
    /// <summary>
    /// Edit vessel detail
    /// </summary>
    public class EditManageHubSiteDetailDialogViewModel : BaseNavigationViewModel
    {

        #region Member Variables
       
        /// <summary>
        /// Taken from the "Action" entry of the RefreshAsync parameter. It is invoked only after a
        /// successful save, so the caller can reload its own data.
        /// </summary>
        private Action _refreshParentAfterSave;
        List<TransportType> _transportTypeList;
        List<VesselProfilerDetail> _connectivityList;
        private ManageSiteDetailViewModel _selectedManageSite;
        private TransportType? _selectedTransportType;
        private RelayCommand _saveCommand;

        #endregion

        #region Public Properties


        public List<TransportType> TransportTypeList
        {
            get
            {
                return _transportTypeList;
            }
            set
            {
                Set(() => TransportTypeList, ref _transportTypeList, value);
            }
        }


        public List<VesselProfilerDetail> ConnectivityList
        {
            get
            {
                return _connectivityList;
            }
            set
            {
                Set(() => ConnectivityList, ref _connectivityList, value);
            }
        }

        public ManageSiteDetailViewModel SelectedManageSite
        {
            get
            {
                return _selectedManageSite;
            }
            set
            {
                Set(() => SelectedManageSite, ref _selectedManageSite, value);
            }
        }
        public TransportType? SelectedTransportType
        {
            get
            {
                return _selectedTransportType;
            }
            set
            {
                if (Set(() => SelectedTransportType, ref _selectedTransportType, value))
                {
                    if (SelectedManageSite != null)
                    {
                        // Changing the type writes its key value into the site being edited, which
                        // marks it dirty as far as that view model tracks. Null stores 0. Unlike
                        // the wizard step, no vessel profile is chosen here.
                        SelectedManageSite.TransportTypeId = value.HasValue && value.HasValue ? int.Parse(EnumsHelper.GetKeyValue(value.Value)) : 0;
                        
                    }
                }
            }
        }
        #endregion
        #region Commands

        /// <summary>
        /// Save command for the dialog.
        /// </summary>
        /// <value>The save command.</value>
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access. RaiseCommandChanges re-queries CanSave only once the
                // command exists.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EditManageHubSiteDetailDialogViewModel"/> class.
        /// </summary>
        public EditManageHubSiteDetailDialogViewModel()
            : base("Edit Vessel Configuration",
                  "Edit Vessel Configuration", null)
        {
            // The sample vessel exists only for the designer. At run time SelectedManageSite stays
            // null until RefreshAsync loads a site.
            if (IsInDesignMode)
            {
                 var vesselDetails = new ManageSiteDetail();
                vesselDetails.SiteId = 1;
                vesselDetails.VesselName = "CHAMPION PRINCESS";
                vesselDetails.ShortName = "CPRI";
                vesselDetails.IsSiteActive = false;
                vesselDetails.VesselManagementType = "Full";
                vesselDetails.ManagementStartDate = DateTime.Now;
                vesselDetails.AccountingCompanyId = "C534";
                vesselDetails.PurchasingStartDate = DateTime.Now;
                vesselDetails.TechnicalOffice = "Vship";
                vesselDetails.SiteEmailAddress = "vessel@fleetoffice.example";
                SelectedManageSite = new ManageSiteDetailViewModel(vesselDetails, NavigationContext);

            }
        }
        #endregion

        #region Private Methods
        private void AddValidationRules()
        {
            // The rule returns an error message when no transport type is chosen, or null when the
            // value is valid.
            ValidationRules.Add(() => SelectedTransportType, () =>
            {
                return !SelectedTransportType.HasValue ? "Transport type is mandatory." : null;
            });
        }
        private void SelectedManageSite_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any edit on the site re-runs CanSave, so the Save button follows the site's IsDirty
            // flag.
            RaiseCommandChanges();
        }

        private bool CanSave()
        {
           return SelectedManageSite != null && SelectedManageSite.IsDirty;
        }

        private void Save()
        {
             // The save runs without being awaited. Busy state, messages and closing are all
             // handled inside SaveManageSiteDetails.
             var task = SaveManageSiteDetails();
        }
        private async Task SaveManageSiteDetails()
        {
            // Both validations run before the combined check, so the dialog's rules and the
            // entity's rules each get evaluated and report errors.
            bool validData = Validate();
            bool validEntity = SelectedManageSite.Validate();
            if (SelectedManageSite != null && SelectedManageSite.Entity != null && validData && validEntity)
            {
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                ReplicationUpdateResponse<bool> result = null;

                AddIsBusy();
                try
                {
                    var _user = await VMService.UserSessionData.GetCurrentUser();
                    // With no current user, the entity is sent with an empty user id.
                    SelectedManageSite.Entity.UserId = _user != null ? _user.UserId : "";
                    result = await VMService.DataService.ReplicationCoreAPI.SaveSiteDetail(SelectedManageSite.Entity, cancelToken);

                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // result stays null after a cancellation, and then nothing is shown and the dialog
                // stays open.
                if (result != null)
                {
                    // Status 1 is treated as success: alert, parent refresh, clear dirty, close.
                    if (result.Status == 1)
                    {
                        VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Success, "Vessel saved successfully.");
                        if (_refreshParentAfterSave != null)
                        {
                            _refreshParentAfterSave();
                        }
                        ClearIsDirty();
                        CloseAfterSave();
                    }
                    else if (!string.IsNullOrWhiteSpace(result.Message))
                    {
                        VMService.DialogService.Alert(result.Message);

                    }
                    else
                    {
                        // A failure without a message reports a generic error. It still clears
                        // dirty and closes, and the parent is not refreshed.
                        VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "Vessel save failed!");
                        ClearIsDirty();
                        CloseAfterSave();
                    }

                }
            }
        }
        /// <summary>
        /// Busy state and the token are owned by RefreshAsync. A cancellation leaves
        /// ConnectivityList unchanged.
        /// </summary>
        private async Task GetConnectivityList(System.Threading.CancellationToken token)
        {
            
            try
            {
                ConnectivityList = await VMService.DataService.ReplicationCoreAPI.GetVesselProfilerDetail(null, token);
                
            }
            catch (OperationCanceledException)
            {
            }
        }
        /// <summary>
        /// A blank id or a cancelled fetch leaves vesselDetails null, and then SelectedManageSite
        /// is not replaced.
        /// </summary>
        private async Task GetSelectedVesselDetails(string vesselId, System.Threading.CancellationToken token)
        {
            ManageSiteDetail vesselDetails = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    vesselDetails = await VMService.DataService.ReplicationCoreAPI.GetSiteDetailById(vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            if (vesselDetails != null)
            {
                SelectedManageSite = new ManageSiteDetailViewModel(vesselDetails, NavigationContext);
                // This subscription is what keeps SaveCommand's enabled state in step with edits
                // to the loaded site.
                SelectedManageSite.PropertyChanged += SelectedManageSite_PropertyChanged;
                if (TransportTypeList != null && TransportTypeList.Any())
                {
                    // The numeric id becomes a string, is mapped by EnumsHelper to an enum member
                    // name, and is parsed back into TransportType. Assigning it runs the setter,
                    // which writes the same key value back into TransportTypeId.
                    SelectedTransportType = (TransportType)Enum.Parse(typeof(TransportType), EnumsHelper.GetEnumItemFromKeyValue(typeof(TransportType), SelectedManageSite.TransportTypeId.ToString()));
                }

            }
        }
        #endregion

        #region Protected Methods

        protected override void Initialise()
        {
            // Enum.GetValues returns every TransportType member ordered by underlying value. The
            // list order follows that.
            TransportTypeList = new List<TransportType>();
            
            foreach (TransportType item in Enum.GetValues(typeof(TransportType)))
            {
                TransportTypeList.Add(item);
            }
            
        }
        #endregion

        #region Implementation of BaseViewModel

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
                _saveCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        #endregion

        #region Overrides of Dialog Base

        #region Implementation of Dialog 

        /// <summary>
        /// Refreshes the specified screen.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public override async Task RefreshAsync(object parameter)
        {
            // A null parameter leaves the dialog unchanged. A non-dictionary parameter still loads
            // the connectivity profiles but no site. The dictionary must contain both "Action" and
            // "VesselId", because the indexer throws on a missing key.
            if (parameter != null)
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                var input = parameter as Dictionary<string, object>;
                // Connectivity profiles load before the site details. Both use the token created
                // just above.
                await GetConnectivityList(token);
                if (input != null)
                {
                        _refreshParentAfterSave = input["Action"] as Action;
                        await GetSelectedVesselDetails(input["VesselId"] as string, token);
                    
                }
                RemoveIsBusy();
                // The mandatory transport type rule is registered only after the site and its
                // transport type have been loaded.
                AddValidationRules();
                RaiseCommandChanges();
                
            }
        }


        /// <summary>
        /// Determines whether the dialog can be closed.
        /// </summary>
        /// <returns>bool value</returns>
        public override bool CanClose()
        {
            // A missing navigation context or a running load or save keeps the dialog open.
            return NavigationContext!=null && !NavigationContext.IsBusy;
        }

        #endregion


        #endregion


        #region IDispose

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public override void Cleanup()
        {
            if (SelectedManageSite != null)
            {
                // The site view model is cleaned up before the lists are dropped.
                SelectedManageSite.Cleanup();
                SelectedManageSite = null;
            }

             if (TransportTypeList != null)
            {
                TransportTypeList.Clear();
                TransportTypeList = null;
            }

            if (ConnectivityList != null)
            {
                ConnectivityList.Clear();
                ConnectivityList = null;
            }
            SelectedManageSite = null;
            // SelectedManageSite is already null here, so the setter changes only the field and
            // writes nothing into a site.
            SelectedTransportType = null;
            _refreshParentAfterSave = null;
            _saveCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
