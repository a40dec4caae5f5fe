/*
 * Backs the equipment tab of a vessel view: it lists the vessel's machinery, tracks the selected
 * item, shows propeller pitch, and exposes commands to add, edit and delete equipment and to edit
 * the pitch. Refresh starts loading machinery and pitch concurrently under a new cancellation
 * token. It also replaces the detail child view model, carrying over that child's visibility.
 * Selecting a machinery item re-queries the edit and delete commands and sends a SelectionMessage
 * tagged with the navigation context ID. The pitch editor is given this tab's ID, and a true bool
 * message on that ID triggers another Refresh. Cleanup unregisters that listener and releases the
 * child view models.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using GalaSoft.MvvmLight.Messaging;
using System.Linq;
using VesselPreviewViewModel = EvraTo.Framework.Common.Module.ViewModel.VesselDashboard.VesselPreviewViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Equipment
{


    public class EquipmentTabViewModel : EvraTo.Framework.Common.Module.Patterns.Tabs.TabItemViewModel<VesselPreviewViewModel>
    {
        #region Variables

        private string _propellerPitchSuccessMessage;
        private SpecialisedObservableCollection<VesselMachineryViewModel> _machinery;
        private VesselMachineryViewModel _selectedMachinery;
        private VesselPropellerPitchType _selectedPropellerPitch;
        private VesselPropellerPitchViewModel _propellerPitchInfo;
        private EquipmentDetailViewModel _equipmentDetailView;
        /// <summary>
        /// Carries the detail panel's visibility across Refresh, where the detail view model is
        /// recreated.
        /// </summary>
        private bool _isDetailVisible;
        private string _editIconToolTip;

        // Equipment         
        private RelayCommand _addEquipmentCommand;
        private RelayCommand _editEquipmentCommand;
        private RelayCommand _deleteEquipmentCommand;

        //Propeller
        private RelayCommand _editPropellerPitchCommand;

        #endregion Variables


        #region Public Properties

        public SpecialisedObservableCollection<VesselMachineryViewModel> Machinery
        {
            get { return _machinery; }
            set { Set(() => Machinery, ref _machinery, value); }
        }

        public VesselMachineryViewModel SelectedMachinery
        {
            get { return _selectedMachinery; }
            set
            {
                // Set returns true only when the value actually changed, so assigning the same
                // item again neither re-queries commands nor resends the message.
                if (Set(() => SelectedMachinery, ref _selectedMachinery, value))
                {
                    // Edit and Delete require a selection, so their CanExecute must be
                    // re-evaluated whenever the selection changes.
                    RaiseCommandChanges();

                    // Code added to accommodate and maintain the relationship with the equipment  being selected and loaded  with the Equipment detail viewmodel
                    Messenger.Default.Send<SelectionMessage<VesselMachineryViewModel>>(new SelectionMessage<VesselMachineryViewModel>(SelectedMachinery,
                        NavigationContext.ID));
                }
            }
        }

        public VesselPropellerPitchType SelectedPropellerPitch
        {
            get { return _selectedPropellerPitch; }
            set { Set(() => SelectedPropellerPitch, ref _selectedPropellerPitch, value); }
        }

        public VesselPropellerPitchViewModel PropellerPitchInfo
        {
            get { return _propellerPitchInfo; }
            set { Set(() => PropellerPitchInfo, ref _propellerPitchInfo, value); }
        }

        public EquipmentDetailViewModel EquipmentDetailView
        {
            get { return _equipmentDetailView; }
            set
            {
                Set(() => EquipmentDetailView, ref _equipmentDetailView, value);
            }
        }
        public bool IsDetailVisible
        {
            get { return _isDetailVisible; }
            set
            {
                Set(() => IsDetailVisible, ref _isDetailVisible, value);
            }
        }

        public string EditIconToolTip
        {
            get { return _editIconToolTip; }
            set { Set(() => EditIconToolTip, ref _editIconToolTip, value); }
        }

        //Equipment
        public RelayCommand AddEquipmentCommand
        {
            get
            {
                // Each command is created on first access and cached; CleanupMachinery nulls these
                // fields, so a later access builds a new instance.
                return _addEquipmentCommand ?? (_addEquipmentCommand = new RelayCommand(AddEquipment));
            }
        }

        public RelayCommand EditEquipmentCommand
        {
            get
            {
                return _editEquipmentCommand ?? (_editEquipmentCommand = new RelayCommand(EditEquipment, CanEditEquipment));
            }
        }

        public RelayCommand DeleteEquipmentCommand
        {
            get
            {
                return _deleteEquipmentCommand ?? (_deleteEquipmentCommand = new RelayCommand(DeleteEquipment, CanDeleteEquipment));
            }
        }

        //Propeller
        public RelayCommand EditPropellerPitchCommand
        {
            get
            {
                return _editPropellerPitchCommand ?? (_editPropellerPitchCommand = new RelayCommand(OpenAddEditPropellerPitch, CanOpenAddEditPropellerPitch));
            }
        }

        #endregion Public Properties

        #region Constructors
        public EquipmentTabViewModel(INavigationContext navigationContext)
            : base(navigationContext, "EQUIPMENT", false)
        {
            // Listens for bool messages tagged with this tab's ID. OpenAddEditPropellerPitch
            // passes the same ID to the pitch dialog, so a message sent with that ID reaches
            // PropellerDetailsSaved.
            Messenger.Default.Register<bool>(this, ID, PropellerDetailsSaved);
        }

        /// <summary>
        /// Uses a design-time navigation context; the sample pitch and detail rows below are filled
        /// only when IsInDesignMode is true.
        /// </summary>
        public EquipmentTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), string.Empty, false)
        {
            if (IsInDesignMode)
            {
                //Propeller
                PropellerPitchInfo = new VesselPropellerPitchViewModel();
                PropellerPitchInfo.VESPropPitch = 45.8M;
                PropellerPitchInfo.VESCountFit = true;
                SelectedPropellerPitch = VesselPropellerPitchType.Constant;

                //Equipment
                EquipmentDetailView = new EquipmentDetailViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), true);
                EquipmentDetailView.EquipmentDetail = new Common.ViewModel.SpecialisedObservableCollection<VesselParticularSpecificDetailViewModel>();
                EquipmentDetailView.EquipmentDetail.Add(new VesselParticularSpecificDetailViewModel() { VesselParticularSpecificName = "A) Evaporation Rate (max.)", VesselParticularSpecificValue = "5500 kg/h" });
                EquipmentDetailView.EquipmentDetail.Add(new VesselParticularSpecificDetailViewModel() { VesselParticularSpecificName = "C)  Output @ CSR (kW)", VesselParticularSpecificValue = "11120" });
                EquipmentDetailView.EquipmentDetail.Add(new VesselParticularSpecificDetailViewModel() { VesselParticularSpecificName = "E)  No. of Cylinders\t", VesselParticularSpecificValue = "40" });
                EquipmentDetailView.EquipmentDetail.Add(new VesselParticularSpecificDetailViewModel() { VesselParticularSpecificName = "F)  Firing Order\t", VesselParticularSpecificValue = "1 - 5 - 3 - 4 - 2 - 6" });
                EquipmentDetailView.EquipmentDetail.Add(new VesselParticularSpecificDetailViewModel() { VesselParticularSpecificName = "G)  Stroke (mm)", VesselParticularSpecificValue = "2400" });
                EquipmentDetailView.EquipmentDetail.Add(new VesselParticularSpecificDetailViewModel() { VesselParticularSpecificName = "H)  P max @ MCR (bar)", VesselParticularSpecificValue = "150 bar" });
                EquipmentDetailView.EquipmentDetail.Add(new VesselParticularSpecificDetailViewModel() { VesselParticularSpecificName = "K)  Fuel used ( ISO 8217 grade)  i.e RMG 380\t", VesselParticularSpecificValue = "HFO 380 cSt" });
                EquipmentDetailView.EquipmentDetail.Add(new VesselParticularSpecificDetailViewModel() { VesselParticularSpecificName = "L)  SFOC g/KWhr @ CSR design", VesselParticularSpecificValue = "169.8" });
            }
        }
        #endregion Constructors


        #region Private Methods

        private void AddEquipment()
        {
            VMService.ModuleNavigationService.Vessel.NavigateAddEditEquipmentDialog(NavigationContext);
        }

        private bool CanEditEquipment()
        {
            return SelectedMachinery != null;
        }
        private void EditEquipment()
        {
            VMService.ModuleNavigationService.Vessel.NavigateAddEditEquipmentDialog(NavigationContext, SelectedMachinery);
        }

        private bool CanDeleteEquipment()
        {
            return SelectedMachinery != null;
        }

        private void DeleteEquipment()
        {
            // Builds a Yes/No confirmation for the selected item and shows it through the dialog
            // service.
            DialogParameters param = new DialogParameters
            {
                Content = "Do you want to delete the selected equipment",
                CancelButtonContent = "No",
                OkButtonContent = "Yes"
            };

            VMService.DialogService.Confirm(param);
        }

        private void RaiseCommandChanges()
        {
            // Reading the properties creates each command if needed, so CanExecuteChanged is
            // raised on the cached instances.
            if (EditEquipmentCommand != null)
            {
                EditEquipmentCommand.RaiseCanExecuteChanged();
            }

            if (DeleteEquipmentCommand != null)
            {
                DeleteEquipmentCommand.RaiseCanExecuteChanged();
            }
        }


        private async Task RefreshAsync(VesselPreviewViewModel parameter)
        {
            // With a null parameter or entity, nothing loads and the busy state is not touched.
            if (parameter != null && parameter.Entity != null)
            {
                AddIsBusy();
                // The previous refresh's token is released before a new one is created, so each
                // refresh runs under its own token.
                this.ReleaseCurrentCancelationToken();
                CancellationToken token = this.CreateCurrentCancelationToken();

                try
                {
                    // Both loads share the token and run concurrently. Any non-cancellation
                    // exception from either one propagates after RemoveIsBusy has run in the
                    // finally block.
                    await Task.WhenAll(GetVesselMachinerySummary(parameter.Entity.Id, token),
                                                       GetVesselPropellerPitch(parameter.Entity.Id, token));

                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

            }
        }

        private async Task GetVesselPropellerPitch(string vesselId, CancellationToken token)
        {
            DataServices.Shared.Contracts.Vessel.VesselPropellerPitch propellerPitchInfo = null;

            // With a blank id no call is made; propellerPitchInfo stays null and the current
            // PropellerPitchInfo and tooltip are left as they were.
            if (!string.IsNullOrWhiteSpace(vesselId))
            {
                try
                {
                    propellerPitchInfo = await VMService.DataService.VesselServiceCoreAPI.GetVesselPropellerPitch(vesselId, token);
                }
                catch (OperationCanceledException) { }
            }

            if (propellerPitchInfo != null)
            {
                PropellerPitchInfo = new VesselPropellerPitchViewModel(propellerPitchInfo, NavigationContext);

                //Select Vessel Pitch : Constant / Variable
                if (PropellerPitchInfo.VESPitch == VesselPropellerPitchType.Constant.GetKeyValue())
                {
                    SelectedPropellerPitch = VesselPropellerPitchType.Constant;
                }
                else if (PropellerPitchInfo.VESPitch == VesselPropellerPitchType.Variable.GetKeyValue())
                {
                    SelectedPropellerPitch = VesselPropellerPitchType.Variable;
                }
                else
                {
                    SelectedPropellerPitch = VesselPropellerPitchType.None;
                }

                // The tooltip depends only on whether the raw VESPitch is blank, not on which enum
                // it matched. A non-blank value matching neither key still gives "Edit propeller
                // pitch".
                if (string.IsNullOrWhiteSpace(propellerPitchInfo.VESPitch))
                {
                    EditIconToolTip = "Add propeller pitch";
                }
                else
                {
                    EditIconToolTip = "Edit propeller pitch";
                }

            }
        }

        private async Task GetVesselMachinerySummary(string vesselId, CancellationToken token)
        {
            System.Collections.Generic.List<DataServices.Shared.Contracts.Vessel.VesselMachinery> machinery = null;
            try
            {
                machinery = await VMService.DataService.VesselServiceCoreAPI.GetVesselMachinerySummary(vesselId, token);

            }
            catch (OperationCanceledException) { }

            // A null result, which includes the cancelled case, or an empty result yields an empty
            // collection, so Machinery is never null once this method returns.
            if (machinery != null && machinery.Any())
            {
                Machinery = new Common.ViewModel.SpecialisedObservableCollection<VesselMachineryViewModel>(
                    Enumerable.Select(machinery, x => new VesselMachineryViewModel(x, NavigationContext)).ToList());
            }
            else
            {
                Machinery = new SpecialisedObservableCollection<VesselMachineryViewModel>();
            }
            // Picks the first item, or null when the list is empty. Because it goes through the
            // setter, this re-queries the commands and sends the selection message.
            SelectedMachinery = Machinery.FirstOrDefault();
        }

        //----------Propeller----------//
        private void OpenAddEditPropellerPitch()
        {
            // The dialog needs the current vessel id from Parameter; without it the command does
            // nothing.
            if (base.Parameter != null && base.Parameter.Entity != null && !string.IsNullOrWhiteSpace(base.Parameter.Entity.Id))
            {
                VMService.ModuleNavigationService.Vessel.NavigateAddEditPropellerPitch(NavigationContext, base.Parameter.Entity.Id, this.ID);
            }
        }

        private bool CanOpenAddEditPropellerPitch()
        {
            // The command is enabled only when the security key looked up for the "Vessel" module
            // grants permission.
            var permission = base.VMService.ModuleService.GetSecurityKey("Vessel", "9B0115D2-AA41-4206-8483-4FC61E9E1E94");
            return permission.Permission;
        }

        private void PropellerDetailsSaved(bool result)
        {
            if (result)
            {
                // Reloads for the same parameter and rebuilds the detail view model; a false
                // message is ignored.
                this.Refresh(this.Parameter);
            }
        }
        #endregion Private Methods

        #region Public Methods
        public override void Refresh(VesselPreviewViewModel parameter)
        {
            // RefreshAsync is not awaited, so this method returns while the loads are still
            // running, and the detail view model below is replaced at once.
            Task taskToken = RefreshAsync(parameter);

            // The outgoing detail's visibility is read before replacement. On the first call there
            // is no detail yet, so IsDetailVisible keeps its current value, false unless set
            // earlier.
            if (EquipmentDetailView != null)
            {
                IsDetailVisible = EquipmentDetailView.IsVisible;
            }
            EquipmentDetailView = new EquipmentDetailViewModel(this.NavigationContext, IsDetailVisible);

        }
        public override void Cleanup()
        {
            // Matches the registration in the constructor, so later bool messages on this ID no
            // longer refresh the tab.
            Messenger.Default.Unregister<bool>(this, ID, PropellerDetailsSaved);

            if (PropellerPitchInfo != null)
            {
                PropellerPitchInfo.Cleanup();
                PropellerPitchInfo = null;
            }

            if (_editPropellerPitchCommand != null)
            {
                _editPropellerPitchCommand = null;
            }


            // Child view models and commands are released before the base class cleans up.
            CleanupMachinery();
            base.Cleanup();
        }

        private void CleanupMachinery()
        {
            if (Machinery != null)
            {
                // Machinery is cleaned up before SelectedMachinery, which is normally one of its
                // items.
                Machinery.Cleanup();
                Machinery = null;
            }

            if (SelectedMachinery != null)
            {
                SelectedMachinery.Cleanup();
                // Assigning null through the setter still re-queries the commands and sends a
                // SelectionMessage carrying null.
                SelectedMachinery = null;
            }

            if (EquipmentDetailView != null)
            {
                EquipmentDetailView.Cleanup();
                EquipmentDetailView = null;
            }
            // Dropping the cached commands means any later property access creates fresh
            // instances.
            _editEquipmentCommand = null;
            _deleteEquipmentCommand = null;
            _addEquipmentCommand = null;


        }
        #endregion Public Methods
    }
}
