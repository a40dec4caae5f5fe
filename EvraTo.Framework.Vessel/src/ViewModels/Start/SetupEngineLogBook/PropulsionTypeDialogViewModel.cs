/*
 * A dialog lets the user choose a propulsion type for a vessel and then opens the engine log book
 * setup with that choice. Refresh receives the vessel id and preselects slow motor propulsion.
 * Save packs the id and the chosen EngineType into a dictionary, requests navigation and closes
 * the dialog, while Cancel only closes it.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Vessel.ViewModels.Start.SetupEngineLogBook
{
    public class PropulsionTypeDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Refresh fills this from the navigation parameter, and Save sends it as "VesId"; if Save
        /// runs before any Refresh, null is sent.
        /// </summary>
        private string _vesselId;

        private bool _isSlowMotorPropulsionSelected;
        private bool _isMediumMotorPropulsionSelected;
        private bool _isDieselElectricPropulsionSelected;
        private bool _isSteamPropulsionSelected;

        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;

        public bool IsSlowMotorPropulsionSelected
        {
            get { return _isSlowMotorPropulsionSelected; }
            set { Set(() => IsSlowMotorPropulsionSelected, ref _isSlowMotorPropulsionSelected, value);}
        }

        public bool IsMediumMotorPropulsionSelected
        {
            get { return _isMediumMotorPropulsionSelected; }
            set { Set(() => IsMediumMotorPropulsionSelected, ref _isMediumMotorPropulsionSelected, value); }
        }

        public bool IsDieselElectricPropulsionSelected
        {
            get { return _isDieselElectricPropulsionSelected; }
            set { Set(() => IsDieselElectricPropulsionSelected, ref _isDieselElectricPropulsionSelected, value); }
        }

        public bool IsSteamPropulsionSelected
        {
            get { return _isSteamPropulsionSelected; }
            set { Set(() => IsSteamPropulsionSelected, ref _isSteamPropulsionSelected, value); }
        }

        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? new RelayCommand(Save); }
        }

        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? new RelayCommand(Cancel); }
        }

        public PropulsionTypeDialogViewModel() : base("Propulsion Type", "Propulsion Type", new ResourceIcon("VesselGeometry"))
        {
        }

        protected override void Refresh(object parameter)
        {
            //Set the checkbox value for propulsion to slow speed for default
            this.IsSlowMotorPropulsionSelected = true;
            // The parameter must not be null, because ToString is called on it directly.
            _vesselId = parameter.ToString();
            base.Refresh(parameter);
        }

        private void Save()
        {
            Dictionary<string, object> toNavigateValues = new Dictionary<string, object>();
            // This dictionary is the only data handed to NavigateSetupEngineLogBook, so the keys
            // "VesId" and "PropulsionType" must match whatever reads them on the receiving side.
            toNavigateValues.Add("VesId", _vesselId);

            // The flags are checked in a fixed order and the first true one wins: with slow and
            // diesel-electric both true, SlowMotorPropulsion is sent, and with none true, the
            // final branch sends SteamPropulsion.
            if (this.IsSlowMotorPropulsionSelected)
            {
                toNavigateValues.Add("PropulsionType", EngineType.SlowMotorPropulsion);
                this.VMService.ModuleNavigationService.EngineLogBook.NavigateSetupEngineLogBook(this.NavigationContext, toNavigateValues);
            }
            else if (this.IsMediumMotorPropulsionSelected)
            {
                toNavigateValues.Add("PropulsionType", EngineType.MediumMotorPropulsion);
                this.VMService.ModuleNavigationService.EngineLogBook.NavigateSetupEngineLogBook(this.NavigationContext, toNavigateValues);
            }
            else if (this.IsDieselElectricPropulsionSelected)
            {
                toNavigateValues.Add("PropulsionType", EngineType.DieselelectricPropulsion);
                this.VMService.ModuleNavigationService.EngineLogBook.NavigateSetupEngineLogBook(this.NavigationContext, toNavigateValues);
            }
            else
            {
                toNavigateValues.Add("PropulsionType", EngineType.SteamPropulsion);
                this.VMService.ModuleNavigationService.EngineLogBook.NavigateSetupEngineLogBook(this.NavigationContext, toNavigateValues);
            }

            // The dialog closes only after navigation has been requested; if
            // NavigateSetupEngineLogBook throws, this line is not reached.
            this.CloseAfterSave();
        }

        private void Cancel()
        {
            // This uses the same close call as Save but requests no navigation, so nothing is
            // passed on.
            this.CloseAfterSave();
        }

        public override void Cleanup()
        {
            _saveCommand = null;
            _cancelCommand = null;
            base.Cleanup();
        }
    }
}
