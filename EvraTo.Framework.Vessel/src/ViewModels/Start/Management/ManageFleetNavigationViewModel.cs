/*
 * Lets a user move fleets between an available list and a mapped list for one vessel's management
 * record, then save the result. RefreshAsync reads a parameter dictionary and runs five loads at
 * once. It then drops from the available results any fleet already mapped, fills
 * AvailableFleetList and subscribes each list's UnMapselectedItems to the other list's
 * TransferItemsAction. The add and remove commands call MapItems on the target list and mark the
 * view model dirty. Save either passes copies of the mapped fleets to a caller callback or sends
 * new and deleted mappings to the service. Cleanup removes the handlers that RefreshAsync
 * attached.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Marine;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Module.Utility;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.Utility;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Management
{
    public class ManageFleetNavigationViewModel : BaseNavigationViewModel
    {
        #region Private Variables

        /// <summary>
        /// Callback taken from the "SaveAction" parameter; SaveFleet invokes it only in final-save
        /// mode, passing the copied mapped fleets.
        /// </summary>
        private Action<List<VesselManageFleetDetail>> OnSaveAction;
        /// <summary>
        /// Raw fleets returned by whichever available-fleet query ran. It stays null if neither
        /// query branch runs or the call is cancelled, and RefreshAsync then adds nothing to
        /// AvailableFleetList.
        /// </summary>
        private List<VesselManageFleetDetail> _availableFleets = null;
        private string _vesselId;
        private string _welnerenId;
        /// <summary>
        /// When present, available fleets are loaded for this company instead of the management
        /// record, and its CompanyName can become the displayed office.
        /// </summary>
        private CompanySearchResponse _technicalOfficeid;
        /// <summary>
        /// Mapped fleets passed in by the caller; when non-empty they are shown instead of asking
        /// the service.
        /// </summary>
        private List<VesselManageFleetDetail> _existingMappedList;
        /// <summary>
        /// True makes Save hand the mapped fleets to OnSaveAction instead of calling the save
        /// service.
        /// </summary>
        private bool _isFinalSave;

        #region  View Model declarations

        private string _technicalOffice;
        private bool _isTechnicalOfficeExists;
        #endregion

        #region Changed Methods

        /// <summary>
        /// OnIsDirtyChanged
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            base.OnIsDirtyChanged();
            // CanSave reads IsDirty, so the commands' enabled state must be re-evaluated whenever
            // the dirty flag flips.
            RaiseCommandChanges();
        }
        #endregion

        #region Commands

        private RelayCommand<IEnumerable>
              _addFleetCommand;

        private RelayCommand<IEnumerable>
              _removeFleetCommand;

        private RelayCommand _saveCommand;

        #endregion

        #region Models
        private VesselManagementDetail _vesselManagementDetails;

        #endregion

        #region Properties

        public string TechnicalOffice
        {
            get { return _technicalOffice; }
            set { Set(() => TechnicalOffice, ref _technicalOffice, value); }
        }

        public bool IsTechnicalOfficeExists
        {
            get { return _isTechnicalOfficeExists; }
            set { Set(() => IsTechnicalOfficeExists, ref _isTechnicalOfficeExists, value); }
        }

        public VesselManagementDetail VesselManagementDetails
        {
            get { return _vesselManagementDetails; }
            set
            {
                Set(() => VesselManagementDetails, ref _vesselManagementDetails, value);
            }
        }

        private EvraTo.Framework.Vessel.ViewModels.Start.Data.ManagementFleetCollectionViewModel _availableFleetList;
        public EvraTo.Framework.Vessel.ViewModels.Start.Data.ManagementFleetCollectionViewModel AvailableFleetList
        {
            get
            {
                return _availableFleetList;
            }
            set
            {
                Set(() => AvailableFleetList, ref _availableFleetList, value);
            }
        }

        private EvraTo.Framework.Vessel.ViewModels.Start.Data.ManagementFleetCollectionViewModel _mappedFleetList;

        public EvraTo.Framework.Vessel.ViewModels.Start.Data.ManagementFleetCollectionViewModel MappedFleetList
        {
            get
            {
                return _mappedFleetList;
            }
            set
            {
                Set(() => MappedFleetList, ref _mappedFleetList, value);
            }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        #endregion

        #region Command Properties

        /// <summary>
        /// Commands are created lazily on first read; RaiseCommandChanges checks the backing fields
        /// so a notification never creates a command.
        /// </summary>
        public RelayCommand<IEnumerable> AddFleetCommand
         => _addFleetCommand ?? (_addFleetCommand = new RelayCommand<IEnumerable>(AddFleet, CanAddFleet));

        public RelayCommand<IEnumerable> RemoveFleetCommand
            => _removeFleetCommand ?? (_removeFleetCommand = new RelayCommand<IEnumerable>(RemoveFleets, CanRemoveFleet));

        public RelayCommand SaveCommand
            => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
        #endregion
        #endregion

        #region Initialisation

        /// <summary>
        /// Constructor
        /// </summary>
        public ManageFleetNavigationViewModel()
            : base("Manage Fleet/Group", "Manage Fleet/Group", null)
        {
        }

        /// <summary>
        /// RefreshAsync
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public override async Task RefreshAsync(object parameter)
        {
            // Any parameter other than a dictionary makes the refresh do nothing: no loads, no
            // list wiring and no Closed handler.
            if (parameter != null
                && parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> parameters = null;

                parameters = parameter as Dictionary<string, object>;

                if (parameters != null)
                {
                    // The keys VesselId, SharedObject, SaveAction, MappedFleets and
                    // TechnicalOfficeId must all be present, because the indexer throws on a
                    // missing key; only IsFinalSave is optional.
                    _vesselId = parameters["VesselId"].ToString();
                    // A blank or missing SharedObject leaves _welnerenId null. Every load that depends
                    // on the management record is then skipped.
                    _welnerenId = parameters["SharedObject"] != null && !string.IsNullOrWhiteSpace(parameters["SharedObject"].ToString()) ? parameters["SharedObject"].ToString() : null;
                    OnSaveAction = parameters["SaveAction"] as Action<List<VesselManageFleetDetail>>;
                    _existingMappedList = parameters["MappedFleets"] as List<VesselManageFleetDetail>;
                    // When present, IsFinalSave must hold a boxed bool, since it is cast directly.
                    _isFinalSave = parameters.ContainsKey("IsFinalSave") ? (bool)parameters["IsFinalSave"] : false;
                    _technicalOfficeid = parameters["TechnicalOfficeId"] as CompanySearchResponse;
                }

                // Gives this refresh a fresh token that all the loads below share.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                // Resets the office display before loading; because the flag is false,
                // GetTechnicalOffice queries the service whenever a management id is present.
                TechnicalOffice = "Office not mapped.";
                IsTechnicalOfficeExists = false;

                // The loads run concurrently. The filtering below needs both _availableFleets and
                // MappedFleetList filled, so it runs only after all of them finish.
                await Task.WhenAll(GetManagementDetails(token),
                                GetAvailableFleets(token),
                                GetMappedFleets(token),
                                GetVesselDetail(),
                                GetTechnicalOffice(token));
                // Removes every available entry whose FltId matches a mapped fleet, duplicates
                // included. Example: available FltIds A, B, B, C with B mapped leaves A, C.
                if (_availableFleets != null && _availableFleets.Any() && MappedFleetList != null && MappedFleetList.Any())
                {
                    MappedFleetList.ToList().ForEach(x =>
                    {
                        if (_availableFleets.Any(y => y.FltId == x.FltId))
                        {
                            List<VesselManageFleetDetail> items = _availableFleets
                                                          .Where(y => y.FltId == x.FltId)
                                                          .ToList();
                            if (items != null && items.Any())
                            {
                                items.ForEach(z => _availableFleets.Remove(z));
                            }
                        }
                    }
                  );
                }

                if (_availableFleets != null && _availableFleets.Any())
                {
                    // Wraps each remaining entity in a view model bound to this navigation
                    // context.
                    AvailableFleetList.AddRange(_availableFleets.ToList().Select(x => new EvraTo.Framework.Common.Module.ViewModelBase.VesselManageFleetDetailViewModel(x, NavigationContext)).ToList());
                }

                if (AvailableFleetList != null && MappedFleetList != null)
                {
                    // Each list's TransferItemsAction is handled by the other list's
                    // UnMapselectedItems, and a selection change in either list re-evaluates the
                    // commands.
                    AvailableFleetList.TransferItemsAction += MappedFleetList.UnMapselectedItems;
                    MappedFleetList.TransferItemsAction += AvailableFleetList.UnMapselectedItems;
                    MappedFleetList.OnSelectedItemsChanged += RaiseCommandChanges;
                    AvailableFleetList.OnSelectedItemsChanged += RaiseCommandChanges;
                }

                Closed += ManageFleetNavigationView_Closed;
            }
        }

        /// <summary>
        /// Loads the management record only when a management id exists. VesselManagementDetails
        /// later supplies WelnerenId and CoyId for new mappings. A cancelled call leaves it
        /// unchanged.
        /// </summary>
        private async Task GetManagementDetails(CancellationToken token)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(_welnerenId))
                {
                    VesselManagementDetails = await VMService
                                                .DataService
                                                .VesselServiceCoreAPI
                                                .GetVesselManagementDetailById(_welnerenId, token);
                }
            }
            catch (OperationCanceledException)
            {
                //No-Results
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Creates the header view model once and reuses it on later refreshes; this load does not
        /// take the cancellation token.
        /// </summary>
        private async Task GetVesselDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;
            
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Picks the office text from the management record when an id is present and no office is
        /// known yet. Otherwise it uses the technical office parameter's CompanyName when that has
        /// a company id. A null or blank result sets the flag false and shows "Office not mapped."
        /// </summary>
        private async Task GetTechnicalOffice(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_welnerenId) && (TechnicalOffice == null || !IsTechnicalOfficeExists))
            {
                AddIsBusy();

                try
                {
                    TechnicalOffice = await VMService.DataService.VesselServiceCoreAPI.GetTechnicalOfficeForManagement(_welnerenId, token);
                }
                catch (OperationCanceledException)
                {
                    //No-Results
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            else if (_technicalOfficeid != null && !string.IsNullOrWhiteSpace(_technicalOfficeid.CompanyId))
            {
                TechnicalOffice = _technicalOfficeid.CompanyName;
            }

            // Example: the service returns "", so IsTechnicalOfficeExists becomes false and the
            // placeholder text is shown.
            IsTechnicalOfficeExists = !string.IsNullOrWhiteSpace(TechnicalOffice);
            if (!IsTechnicalOfficeExists)
            {
                TechnicalOffice = "Office not mapped.";
            }
        }

        /// <summary>
        /// The caller's non-empty list takes priority. A non-null but empty caller list loads
        /// nothing, because the service branch requires _existingMappedList to be null. Both
        /// branches add to MappedFleetList without a null check, so Initialise must have created
        /// it.
        /// </summary>
        private async Task GetMappedFleets(CancellationToken token)
        {
            if (_existingMappedList != null && _existingMappedList.Any())
            {
                MappedFleetList.AddRange(_existingMappedList.ToList().Select(x => new EvraTo.Framework.Common.Module.ViewModelBase.VesselManageFleetDetailViewModel(x, NavigationContext)).ToList());
            }
            else if (!string.IsNullOrWhiteSpace(_welnerenId) && !string.IsNullOrWhiteSpace(_vesselId) && _existingMappedList == null)
            {
                List<VesselManageFleetDetail> response = null;
                AddIsBusy();

                try
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetMappedFleetsForManagement(
                        new EvraTo.Framework.Common.Model.VesselSharedService.GetMappedFleetsForManagementRequest
                        {
                            VesId = _vesselId,
                            WelnerenId = _welnerenId
                        }, token);
                }
                catch (OperationCanceledException)
                {
                    //No-Results
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled call leaves response null, so nothing is added.
                if (response != null && response.Any())
                {
                    MappedFleetList.AddRange(response.ToList().Select(x => new EvraTo.Framework.Common.Module.ViewModelBase.VesselManageFleetDetailViewModel(x, NavigationContext)).ToList());
                }
            }
        }

        /// <summary>
        /// Without a technical office, fleets come from the management id. With a technical office
        /// that has a company id, fleets come from that company, even if a management id is also
        /// set. If neither applies, _availableFleets is left as it was.
        /// </summary>
        private async Task GetAvailableFleets(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_welnerenId) && _technicalOfficeid == null)
            {
                AddIsBusy();

                try
                {
                    _availableFleets = await VMService.DataService.VesselServiceCoreAPI.GetAvailableFleetsForManagement(_welnerenId, token);
                }
                catch (OperationCanceledException)
                {
                    //No-Results
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            else if (_technicalOfficeid != null && !string.IsNullOrWhiteSpace(_technicalOfficeid.CompanyId))
            {
                AddIsBusy();

                try
                {
                    _availableFleets = await VMService.DataService.VesselServiceCoreAPI.GetAvailableFleetsForTechnicalOffice(_technicalOfficeid.CompanyId, token);
                }
                catch (OperationCanceledException)
                {
                    //No-Results
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// ManageFleetNavigationView_Closed
        /// </summary>
        private void ManageFleetNavigationView_Closed(object sender, EventArgs e)
        {
            ClearIsDirty();

            if(AvailableFleetList != null)
            {
                AvailableFleetList.ClearIsDirty();
            }

            if(MappedFleetList != null)
            {
                MappedFleetList.ClearIsDirty();
            }
        }

        /// <summary>
        /// Creates both lists empty; RefreshAsync and GetMappedFleets add to them directly.
        /// </summary>
        protected override void Initialise()
        {
            AvailableFleetList = new Data.ManagementFleetCollectionViewModel(NavigationContext);
            MappedFleetList = new Data.ManagementFleetCollectionViewModel(NavigationContext);
        }

        #endregion

        #region Methods

        /// <summary>
        /// RaiseCommandChanges
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Each command is notified only if it already exists, then the base class raises its
            // own notifications.
            if (_saveCommand != null) SaveCommand.RaiseCanExecuteChanged();
            if (_addFleetCommand != null) AddFleetCommand.RaiseCanExecuteChanged();
            if (_removeFleetCommand != null) RemoveFleetCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Clears the management record so a later save cannot reuse its ids.
            if (VesselManagementDetails != null) VesselManagementDetails = null;

            if (AvailableFleetList != null)
            {
                AvailableFleetList.Cleanup();
                // Handlers are removed using the other list's method, so both lists must still be
                // set here; that is why the lists are nulled only after both blocks.
                AvailableFleetList.TransferItemsAction -= MappedFleetList.UnMapselectedItems;
                AvailableFleetList.OnSelectedItemsChanged -= RaiseCommandChanges;
            }

            if (MappedFleetList != null)
            {
                MappedFleetList.Cleanup();
                MappedFleetList.TransferItemsAction -= AvailableFleetList.UnMapselectedItems;
                MappedFleetList.OnSelectedItemsChanged -= RaiseCommandChanges;
            }

            MappedFleetList = null;

            AvailableFleetList = null;

            // Nulling the backing fields makes the lazy getters build new commands if they are
            // read again.
            _saveCommand = null;
            _addFleetCommand = null;
            _removeFleetCommand = null;

            Closed -= ManageFleetNavigationView_Closed;

            base.Cleanup();
        }

        #endregion

        #region Commands Functions

        #region Fleet

        /// <summary>
        /// Enabled only when the available list exists, is not busy, and has at least one selected
        /// fleet view model; the command parameter itself is ignored.
        /// </summary>
        private bool CanAddFleet(IEnumerable selectedFleets)
        {
            return !(
                    AvailableFleetList == null
                    || AvailableFleetList.IsBusy
                    || AvailableFleetList.SelectedItems == null
                    || !AvailableFleetList.SelectedItems.OfType<EvraTo.Framework.Common.Module.ViewModelBase.VesselManageFleetDetailViewModel>().Any()
                    );
        }

        /// <summary>
        /// Passes the selection to the mapped list's MapItems and marks the view model dirty, which
        /// enables Save.
        /// </summary>
        private void AddFleet(IEnumerable selectedFleets)
        {
            if (MappedFleetList != null)
            {
                MappedFleetList.MapItems(selectedFleets);
                AddIsDirty();
            }
        }

        /// <summary>
        /// Mirror of CanAddFleet for the mapped list: it needs a non-busy list with at least one
        /// selected fleet view model.
        /// </summary>
        private bool CanRemoveFleet(IEnumerable selectedFleets)
        {
            return
                    (MappedFleetList != null
                    && !MappedFleetList.IsBusy
                    && MappedFleetList.SelectedItems != null
                    && MappedFleetList.SelectedItems.OfType<EvraTo.Framework.Common.Module.ViewModelBase.VesselManageFleetDetailViewModel>().Any()
                    );
        }
        /// <summary>
        /// Passes the selection to the available list's MapItems and marks the view model dirty, so
        /// the removal counts as a pending change.
        /// </summary>
        private void RemoveFleets(IEnumerable selectedFleets)
        {
            if (AvailableFleetList != null)
            {
                AvailableFleetList.MapItems(selectedFleets);
                AddIsDirty();
            }
        }
        #endregion

        #region Save

        /// <summary>
        /// True when this view model or either list has unsaved changes.
        /// </summary>
        private bool CanSave()
            => (IsDirty || (AvailableFleetList != null && AvailableFleetList.IsDirty) || (MappedFleetList != null && MappedFleetList.IsDirty)); 

        /// <summary>
        /// The save task is started but not awaited, so the command returns before the save
        /// finishes.
        /// </summary>
        private void Save()
        {
            if (CanSave())
            {
                Task task = SaveFleet();
            }
        }

        /// <summary>
        /// Both modes end by clearing the dirty flags and closing, whether or not the service call
        /// succeeded.
        /// </summary>
        private async Task SaveFleet()
        {
            List<VesselManageFleetDetail> requestList = new List<VesselManageFleetDetail>();

            // Final-save mode sends copies of the mapped fleets to the caller's callback and makes
            // no service call. If the mapped list is empty, the callback receives an empty list.
            if (_isFinalSave)
            {
                if (MappedFleetList != null)
                {
                    foreach (var item in MappedFleetList)
                    {
                        requestList.Add(new VesselManageFleetDetail
                        {
                            FltId = item.FltId,
                            FlvId = item.FlvId,
                            FleetName = item.FleetName,
                            FleetOffice = item.FleetOffice,
                            FltDeleted = item.FltDeleted,
                            WelnerenId = item.WelnerenId,
                            VesId = item.VesId,
                            CoyId = item.CoyId,
                            FromDate = item.FromDate,
                            ToDate = item.ToDate
                        });
                    }

                    // With no callback, the copied list is built and then discarded.
                    if (OnSaveAction != null)
                    {
                        OnSaveAction(requestList);
                    }
                }
            }
            else
            {
                // The request combines two sets. New mappings are mapped fleets with a blank
                // FlvId. Removals are available fleets that still have an FlvId and are flagged
                // deleted. Example: mapped X (FlvId "") and Y ("7"), available Z ("9") and W (""),
                // gives a request of X as new and Z as deleted.
                AddIsBusy();
                bool result = false;
                ReleaseCurrentCancelationToken();
                CancellationToken cancelationToken = CreateCurrentCancelationToken();
                if (MappedFleetList != null && MappedFleetList.Where(x => string.IsNullOrWhiteSpace(x.FlvId)) != null && MappedFleetList.Where(x => string.IsNullOrWhiteSpace(x.FlvId)).Any())
                {
                    MappedFleetList.Where(x => string.IsNullOrWhiteSpace(x.FlvId)).ToList().ForEach(y =>
                                       {
                                           y.FltDeleted = false;
                                           // If no management record was loaded, WelnerenId and
                                           // CoyId are set to null.
                                           y.WelnerenId = VesselManagementDetails?.VesselManagementId;
                                           y.CoyId = VesselManagementDetails?.CoyId;
                                           y.VesId = _vesselId;
                                           requestList.Add(y.Entity);
                                       });
                }

                if (AvailableFleetList != null && AvailableFleetList.Where(x => !string.IsNullOrWhiteSpace(x.FlvId)) != null && AvailableFleetList.Where(x => !string.IsNullOrWhiteSpace(x.FlvId)).Any())
                {
                    AvailableFleetList.Where(x => !string.IsNullOrWhiteSpace(x.FlvId)).ToList().ForEach(y =>
                    {
                        y.FltDeleted = true;
                        requestList.Add(y.Entity);
                    });
                }

                try
                {
                    // A cancelled or failed call leaves result false, so the success alert is
                    // skipped.
                    result = await VMService
                       .DataService
                       .VesselServiceCoreAPI
                       .SaveManagementFleet(requestList, cancelationToken);
                }
                catch (OperationCanceledException)
                {
                    //No-Results
                }
                catch (Exception ex)
                {
                    // Other exceptions are shown to the user as an alert and are not rethrown.
                    VMService.DialogService.AlertOnUI(MessageType.Normal, ex.Message);
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Normal, "Fleets managed successfully.");
                }
                // The management id is broadcast on "ManageFleetToken" whatever the save result,
                // and may be null.
                Messenger.Default.Send(VesselManagementDetails?.VesselManagementId, "ManageFleetToken");
            }
            ClearIsDirty();
            CloseAfterSave();
        }

        #endregion

        #endregion
    }
}
