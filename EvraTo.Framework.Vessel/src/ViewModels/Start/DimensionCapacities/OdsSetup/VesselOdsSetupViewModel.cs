/*
 * Shows the ozone-depleting-substance equipment of one vessel together with its header details.
 * The page navigates to a shared add/edit/view screen and reloads its list on request. Refresh
 * must run first: it stores the vessel id and a refresh callback from the parameter dictionary,
 * then starts the header load and the list load together. The add, edit and view commands all call
 * the same navigation method with a parameter dictionary. Which mode is meant is told only by
 * IsForAdd being true, false or null. A bool message with the "RefreshOdsEquipmentSetup" token
 * reloads the list and then invokes the stored callback. Changing the selection raises command
 * state again, and Cleanup undoes the message registration.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using System.Threading;

namespace EvraTo.Framework.Vessel.ViewModels.Start.DimensionCapacities.OdsSetup
{
    public class VesselOdsSetupViewModel : BaseNavigationViewModel
    {
		/// <summary>
		/// Callback from the caller's Refresh parameters. It is invoked after every reload
		/// triggered by a message, and it stays null until Refresh has run.
		/// </summary>
		private Action _refreshOds;
		#region var

		private string _vesId;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private SpecialisedObservableCollection<EquipmentContainingODSDetailResponseViewModel> _equipmentList;

        private RelayCommand _addEquipmentCommand;
        private RelayCommand _editEquipmentCommand;
        private RelayCommand _deleteEquipmentCommand;
        private RelayCommand _viewEquipmentCommand;
        private RelayCommand<EquipmentContainingODSDetailResponseViewModel> _navigateViewEquipmentCommand;

        #endregion var

        #region properties
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public SpecialisedObservableCollection<EquipmentContainingODSDetailResponseViewModel> EquipmentList
        {
            get { return _equipmentList; }
            set { Set(() => EquipmentList, ref _equipmentList, value); }
        }
        #endregion properties

        #region command
        public RelayCommand AddEquipmentCommand
        {
            get
            {
                return _addEquipmentCommand
                    ?? (_addEquipmentCommand = new RelayCommand(
                                          AddEquipment, CanAddEquipment));
            }
        }
        public RelayCommand EditEquipmentCommand
        {
            get
            {
                return _editEquipmentCommand
                    ?? (_editEquipmentCommand = new RelayCommand(
                                          EditEquipment, CanEditEquipment));
            }
        }
        public RelayCommand DeleteEquipmentCommand
        {
            get
            {
                return _deleteEquipmentCommand
                    ?? (_deleteEquipmentCommand = new RelayCommand(
                                          DeleteEquipment, CanDeleteEquipment));
            }
        }
        public RelayCommand ViewEquipmentCommand
        {
            get
            {
                return _viewEquipmentCommand
                   ?? (_viewEquipmentCommand = new RelayCommand(
                                         ViewEquipment, CanViewEquipment));
            }
        }

        public RelayCommand<EquipmentContainingODSDetailResponseViewModel> NavigateViewEquipmentCommand
        {
            get
            {
                return _navigateViewEquipmentCommand
                    ?? (_navigateViewEquipmentCommand = new RelayCommand<EquipmentContainingODSDetailResponseViewModel>(NavigateViewEquipment));
            }
        }
        #endregion command

        #region constructor
        public VesselOdsSetupViewModel() : base("Edit Equipment Containing ODS", "Edit Equipment Containing ODS")
        {
            // Any bool sent with this token reloads the list, whatever its value. The registration
            // is kept until Cleanup unregisters it.
            Messenger.Default.Register<bool>(this, "RefreshOdsEquipmentSetup", RefreshList);
        }
        #endregion constructor

        #region override
        protected override void Refresh(object parameter)
        {
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                System.Collections.Generic.Dictionary<string, object> headerValidParams = parameter as System.Collections.Generic.Dictionary<string, object>;

                _vesId = (string)headerValidParams["VesId"];
                // Both keys are required: the indexer throws if either is missing, and the casts
                // throw if the values are not a string and an Action.
                _refreshOds = (Action)headerValidParams["RefreshOdsEquipmentSetup"];

                // The token is obtained after the release call, so this load runs on a fresh
                // token. Only the list load takes it, and the header load cannot be cancelled.
                ReleaseCurrentCancelationToken();
                CancellationToken cancellationToken = GetCurrentCancellationToken();

                // The combined task is not awaited. Refresh returns at once while both loads run
                // at the same time, and each load sets the busy state itself.
                Task.WhenAll
                (
                     GetVesselHeaderDetailsAsync(_vesId),
                     GetEquipmentList(cancellationToken)
                );
            }
        }

        public override void RaiseCommandChanges()
        {
            // The getters create a command if it does not exist yet, so these null checks always
            // pass. AddEquipmentCommand is not raised here because CanAddEquipment is constant.
            if (EditEquipmentCommand != null) { EditEquipmentCommand.RaiseCanExecuteChanged(); }
            if (DeleteEquipmentCommand != null) { DeleteEquipmentCommand.RaiseCanExecuteChanged(); }
            if (ViewEquipmentCommand != null) { ViewEquipmentCommand.RaiseCanExecuteChanged(); }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Must be async void to serve as a Messenger callback. The callback runs only after the
        /// reload has ended, including when that reload was cancelled, because the list load
        /// catches the cancellation.
        /// </summary>
        private async void RefreshList(bool value)
        {
            ReleaseCurrentCancelationToken();
            await GetEquipmentList(GetCurrentCancellationToken());
            _refreshOds?.Invoke();
        }

        private async Task GetVesselHeaderDetailsAsync(string vessId)
        {
            // The header view model is created once and reused on later refreshes. Only its
            // VesselId changes.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vessId;

            // AddIsBusy and RemoveIsBusy are paired through finally, so the busy state is released
            // even if RefreshDetail throws.
            AddIsBusy();
            try
            {
                await VesselHeaderDetail.RefreshDetail();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetEquipmentList(CancellationToken cancelToken)
        {
            AddIsBusy();

            EquipmentContainingODSDetailRequest request = new EquipmentContainingODSDetailRequest()
            {
                VesselId = _vesId
            };

            // A new collection replaces the old one before the fetch. The view shows an empty list
            // while loading, the earlier selection is gone, and Edit and View stay disabled until
            // an item is selected again. The selection handler has to be attached to each new
            // collection.
            EquipmentList = new SpecialisedObservableCollection<EquipmentContainingODSDetailResponseViewModel>();
            EquipmentList.OnSelectedItemChanged = OnEquipmentListSelectedItemChanged;
            try
            {
                var response = await VMService.DataService.VesselEnvManService.GetEquipmentContainingODSDetail(request, cancelToken);

                // A null or empty response leaves the list empty rather than null.
                if (response != null && response.Any())
                {
                    EquipmentList.AddRange(response.Select(x => new EquipmentContainingODSDetailResponseViewModel(x, NavigationContext, false)));
                }
            }
            catch (OperationCanceledException)
            {
                // dont need to do anything
            }
            finally
            {
                // Only cancellation is caught. Any other exception still passes through finally,
                // so the busy state is released, and then propagates.
                RemoveIsBusy();
            }
        }

        #region AddEquipment
        private bool CanAddEquipment()
        {
            // Adding is always allowed, even before Refresh has set _vesId.
            return true;
        }

        private void AddEquipment()
        {
            // VesselName falls back to an empty string when the header or its detail has not
            // loaded yet.
            Dictionary<string, object> paramz1 = new Dictionary<string, object>
            {
                {"VesId", _vesId },
                {"IsForAdd", true },
                { "VesselName", VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : string.Empty }
            };
            // The install-date entry takes the vessel built date, or null when the header detail
            // is missing.
            paramz1.Add("ShipsureInstallDate", VesselHeaderDetail == null || VesselHeaderDetail.VesselDetail == null ? null : VesselHeaderDetail.VesselDetail.VesselBuiltDate);
            Dictionary<string, object> vesselAddEditParams = paramz1;
            VMService.ModuleNavigationService.Vessel.NavigateAddEditOdsEquipmentView(NavigationContext, vesselAddEditParams);
        }
        #endregion AddEquipment

        #region EditEquipment
        private bool CanEditEquipment()
        {
            // Edit needs a selected item with a non-blank ComponentId, since that id identifies
            // the equipment on the target screen.
            return EquipmentList != null
                && EquipmentList.SelectedItem != null
                && !string.IsNullOrWhiteSpace(EquipmentList.SelectedItem.ComponentId);
        }

        private void EditEquipment()
        {
            // Checked again here because the method can run without the command's CanExecute being
            // consulted.
            if (CanEditEquipment())
            {
                // IsForAdd false marks edit mode, as opposed to true for add and null for view.
                Dictionary<string, object> vesselAddEditParams = new Dictionary<string, object>
                    {
                        {"VesId", this._vesId },
                        {"IsForAdd", false },
                        { "VesselName", VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : string.Empty },
                        { "ComponentId", EquipmentList.SelectedItem.ComponentId }
                    };
                VMService.ModuleNavigationService.Vessel.NavigateAddEditOdsEquipmentView(NavigationContext, vesselAddEditParams);
            }
        }
        #endregion EditEquipment

        #region ViewEquipment
        private bool CanViewEquipment()
        {
            // View is enabled under exactly the same condition as Edit.
            return CanEditEquipment();
        }

        private void ViewEquipment()
        {
            if (CanViewEquipment())
            {
                // IsForAdd null marks view mode on the shared add/edit screen.
                Dictionary<string, object> paramz = new Dictionary<string, object>
                    {
                        {"VesId", this._vesId },
                        {"IsForAdd", null },
                        { "VesselName", VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : string.Empty },
                        { "ComponentId", EquipmentList.SelectedItem.ComponentId }
                    };
                VMService.ModuleNavigationService.Vessel.NavigateAddEditOdsEquipmentView(NavigationContext, paramz);
            }
        }

        /// <summary>
        /// Opens view mode for the item passed in rather than the selected one. The command has no
        /// CanExecute, so the null and blank-ComponentId guard lives here.
        /// </summary>
        private void NavigateViewEquipment(EquipmentContainingODSDetailResponseViewModel item)
        {
            if (item != null && !string.IsNullOrWhiteSpace(item.ComponentId))
            {
                Dictionary<string, object> paramz = new Dictionary<string, object>
                    {
                        {"VesId", this._vesId },
                        {"IsForAdd", null },
                        { "VesselName", VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : string.Empty },
                        { "ComponentId", item.ComponentId }
                    };
                VMService.ModuleNavigationService.Vessel.NavigateAddEditOdsEquipmentView(NavigationContext, paramz);
            }
        }
        #endregion ViewEquipment

        #region DeleteEquipment
        private bool CanDeleteEquipment()
        {
            // Delete is never executable, so DeleteEquipmentCommand stays disabled.
            return false;
        }

        private void DeleteEquipment()
        {
            if (CanDeleteEquipment())
            {
            }
        }
        #endregion DeleteEquipment

        /// <summary>
        /// A selection change re-evaluates Edit, View and Delete, which all depend on SelectedItem.
        /// </summary>
        private void OnEquipmentListSelectedItemChanged(EquipmentContainingODSDetailResponseViewModel selectedItem)
        {
            RaiseCommandChanges();
        }
        #endregion

        public override void Cleanup()
		{
            // Must match the constructor's registration, so that later messages no longer reload
            // this disposed instance.
            Messenger.Default.Unregister<bool>(this, "RefreshOdsEquipmentSetup", RefreshList);

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            if(EquipmentList != null)
            {
                EquipmentList.Cleanup();
                EquipmentList = null;
            }

            // Clearing the fields means any later read of a command property builds a new command.
            _addEquipmentCommand = null;
            _editEquipmentCommand = null;
            _deleteEquipmentCommand = null;
            _viewEquipmentCommand = null;
            _navigateViewEquipmentCommand = null;

            // Dropping the callback keeps this page from holding a reference to the caller's
            // action.
            _refreshOds = null;
            base.Cleanup();
        }
    }
}
