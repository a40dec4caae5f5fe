// In accordance with StyleCop rules
#region namespaces

using System;
using System.Collections.Generic;
using System.Threading;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.EngineLogBook;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

using GalaSoft.MvvmLight.Command;

#endregion

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.SetupLogBook
{
    public class PropulsionTypeDialogViewModel : BaseNavigationViewModel
    {
        #region Private variables

        private string _vesselId;
        #endregion

        #region Properties


        /// <summary>
        /// Set and Get if engine type selected is Slow Motor Engine
        /// </summary>
        private bool _isSlowMotorPropulsionSelected;

        /// <summary>
        /// Gets and sets if Slow Motor Engine type selected
        /// </summary>
        public bool IsSlowMotorPropulsionSelected
        {
            get
            {
                return this._isSlowMotorPropulsionSelected;
            }

            set
            {
                Set(() => IsSlowMotorPropulsionSelected, ref _isSlowMotorPropulsionSelected, value);
            }
        }

        /// <summary>
        /// Set and Get if engine type selected is Medium Motor Engine
        /// </summary>
        private bool _isMediumMotorPropulsionSelected;

        /// <summary>
        /// Gets and sets if Medium Motor Engine type selected
        /// </summary>
        public bool IsMediumMotorPropulsionSelected
        {
            get
            {
                return this._isMediumMotorPropulsionSelected;
            }

            set
            {
                Set(() => IsMediumMotorPropulsionSelected, ref _isMediumMotorPropulsionSelected, value);
            }
        }


        /// <summary>
        /// Set and Get if engine type selected is Diesel Electric
        /// </summary>
        private bool _isDieselElectricPropulsionSelected;

        /// <summary>
        /// Gets and sets if Diesel Electric engine type selected
        /// </summary>
        public bool IsDieselElectricPropulsionSelected
        {
            get
            {
                return this._isDieselElectricPropulsionSelected;
            }

            set
            {
                Set(() => IsDieselElectricPropulsionSelected, ref _isDieselElectricPropulsionSelected, value);
            }
        }


        /// <summary>
        /// Set and Get if engine type selected is Steam
        /// </summary>
        private bool _isSteamPropulsionSelected;

        /// <summary>
        /// Gets and sets if Steam engine type selected
        /// </summary>
        public bool IsSteamPropulsionSelected
        {
            get
            {
                return this._isSteamPropulsionSelected;
            }

            set
            {
                Set(() => IsSteamPropulsionSelected, ref _isSteamPropulsionSelected, value);
            }
        }



        /// <summary>
        /// Set and Get save the command
        /// </summary>
        private RelayCommand _saveCommand;

        /// <summary>
        /// Gets the save command
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // A null field means a new RelayCommand is returned on every read; the field is
                // never assigned in this class.
                return this._saveCommand ?? new RelayCommand(this.Save);
            }
        }

        /// <summary>
        /// Set and Get cancel command
        /// </summary>
        private RelayCommand _cancelCommand;

        /// <summary>
        /// Gets the cancel Command
        /// </summary>
        /// <returns>Relay Command</returns>
        public RelayCommand CancelCommand
        {
            get
            {
                return this._cancelCommand ?? new RelayCommand(this.Cancel);
            }
        }

        #endregion       

        /// <summary>
        /// Initializes a new instance of the <see cref="PropulsionTypeDialogViewModel"/> class.
        /// PropulsionTypeDialogModel - Constructor
        /// </summary>
        public PropulsionTypeDialogViewModel() : base("Propulsion Type", "Propulsion Type", new ResourceIcon("VesselGeometry"))
        {
        }

        /// <summary>
        /// Refresh method for loads
        /// </summary>
        /// <param name="parameter">navigated parameter</param>
        protected override void Refresh(object parameter)
        {
            // Each navigation resets the default choice to slow motor. The other flags are not
            // cleared here, and Save checks slow motor first, so it wins whenever it is still set.
            IsSlowMotorPropulsionSelected = true;
            // The navigation parameter must be non-null; its string form is used as the vessel id
            // for both the save request and the return navigation.
            _vesselId = parameter.ToString();           
                        
            base.Refresh(parameter);
        }

        /// <summary>
        /// Methods to save happen here
        /// </summary>
        private async void Save()
        {
            Dictionary<string, object> navigationParameter = new Dictionary<string, object>();
            navigationParameter.Add("VesId", _vesselId);

            EngineType selectedEngineType;

            // The flags are checked in a fixed order: slow motor, medium motor, diesel electric.
            // When none of them is set, the choice falls through to Steam.
            if(IsSlowMotorPropulsionSelected)
            {
                selectedEngineType = EngineType.Motor;
                navigationParameter.Add("PropulsionType", EngineType.Motor);
            }
            else if (IsMediumMotorPropulsionSelected)
            {
                selectedEngineType = EngineType.MediumMotor;
                navigationParameter.Add("PropulsionType", EngineType.MediumMotor);
            }
            else if (IsDieselElectricPropulsionSelected)
            {
                selectedEngineType = EngineType.DieselElectric;
                navigationParameter.Add("PropulsionType", EngineType.DieselElectric);
            }
            else
            {
                selectedEngineType = EngineType.Steam;
                navigationParameter.Add("PropulsionType", EngineType.Steam);
            }

            bool result = false;

            // Any earlier pending request is released before a new token is made, so a repeated
            // save replaces the previous one.
            this.ReleaseCurrentCancelationToken();
            CancellationToken currentCancellationToken = this.CreateCurrentCancelationToken();
            this.AddIsBusy();
            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.SaveVesselMETypeByVesselId(
                    new SaveVesselMETypeByVesselIdRequest
                    {
                        VesselId = _vesselId,
                        EngineProplsionType = selectedEngineType
                    }, currentCancellationToken);
            }           
            catch (OperationCanceledException) { }
            this.RemoveIsBusy();

            if(result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Complete, "Vessel propulsion type saved successfully");
            }
            else
            {
                // The failure alert uses the same message type as success; only the text tells
                // them apart.
                VMService.DialogService.AlertOnUI(MessageType.Complete, "Vessel propulsion type could not be saved");
            }                                  

            // Navigation back to setup happens whether or not the save succeeded. It carries the
            // vessel id and the selected propulsion type.
            VMService.ModuleNavigationService.EngineLogBook.NavigateSetupEngineLogBook(base.NavigationContext, navigationParameter);
            this.Close();
        }

        /// <summary>
        /// Cancel the action
        /// </summary>
        private void Cancel()
        {
            this.Close();
        }

        /// <summary>
        /// Clean up method
        /// </summary>
        public override void Cleanup()
        {
            this._saveCommand = null;
            this._cancelCommand = null;
            base.Cleanup();
        }
    }
}
