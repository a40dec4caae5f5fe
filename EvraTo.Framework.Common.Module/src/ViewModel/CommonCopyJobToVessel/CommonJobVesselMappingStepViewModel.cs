using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonCopyJobToVessel
{
    partial class CommonJobVesselMappingStepViewModel : EvraTo.Framework.Common.Module.Patterns.Wizard.WizardStepViewModel<CommonJobCopyToVesselViewModel>
    {
        #region Command
        /// <summary>
        /// Gets the map components command.
        /// </summary>
        /// <value>The map components command.</value>
        public RelayCommand MapComponentsCommand
        {
            get { return this._mapComponentsCommand ?? (this._mapComponentsCommand = new RelayCommand(this.MapComponents, this.CanMapComponents)); }
        }

        /// <summary>
        /// Gets the unmap components command.
        /// </summary>
        /// <value>The unmap components command.</value>
        public RelayCommand UnmapComponentsCommand
        {
            get { return this._unmapComponentsCommand ?? (this._unmapComponentsCommand = new RelayCommand(this.UnmapComponents, this.CanUnmapComponents)); }
        }

        private RelayCommand _mapComponentsCommand;
        private RelayCommand _unmapComponentsCommand;
        #endregion

        #region Constructor
        /// <summary>
        /// Hooks the shared data so that removing vessels in the earlier step re-evaluates this
        /// step's command states.
        /// </summary>
        public CommonJobVesselMappingStepViewModel(INavigationContext context, Action commandChangesAction, CommonJobCopyToVesselViewModel sharedObject) : base(context, "Map Component", commandChangesAction, sharedObject, 2)
        {
            if (this.SharedData != null)
            {
                this.SharedData.OnVesselsRemoved = this.RaiseCommandChanges;
            }
        }

        /// <summary>
        /// Design-time constructor with no shared data, so every SharedData access in this class
        /// must tolerate null.
        /// </summary>
        public CommonJobVesselMappingStepViewModel() : base(NavigationContext.DesignContext(), "Vessel Mapping", null, null, 1)
        {
            if (this.IsInDesignMode)
            {
                //// Code runs in Blend --> create design time data.
            }
        }
        #endregion

        #region Methods
        public override bool CanGoNext()
        {
            // Next stays disabled until at least one vessel has been carried over from the vessel
            // step.
            return this.SharedData != null && this.SharedData.SelectedVessels != null && this.SharedData.SelectedVessels.Any() && base.CanGoNext();
        }


        public override bool Validate()
        {
            bool isValid = true;
            // If there is no component mapping for any of the selected vessels then do not allow to proceed to the next screen.
            if (this.SharedData != null && this.SharedData.SelectedVessels != null && this.SharedData.SelectedVessels.Any())
            {
                // Every vessel is validated even after one fails, because isValid is on the right
                // of the and; each vessel can then flag its own errors.
                this.SharedData.SelectedVessels.ToList().ForEach(vessel => isValid = vessel.Validate() && isValid);
            }

            if (!isValid)
            {
                // The warning is shown once however many vessels fail.
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Warning, "All vessels should have atleast one component mapped.");
            }

            // Both base and local validation must pass; the alert already fired if only the local
            // part failed.
            return base.Validate() && isValid;
        }

        /// <summary>
        /// The shared copy data holds the vessel selection, so its rules decide whether components
        /// can be mapped or unmapped.
        /// </summary>
        private bool CanMapComponents()
        {
            return this.SharedData != null && this.SharedData.MapComponentsCommand.CanExecute(null);
        }

        private bool CanUnmapComponents()
        {
            return this.SharedData != null && this.SharedData.UnmapComponentsCommand.CanExecute(null);
        }

        /// <summary>
        /// Unmapping works on the shared data's current vessel.
        /// </summary>
        private void UnmapComponents()
        {
            if (this.CanUnmapComponents())
            {
                this.SharedData.UnmapComponentsCommand.Execute(null);
            }
        }

        /// <summary>
        /// Navigates to PMS library dialog to select components.
        /// </summary>
        private void MapComponents()
        {
            VMService.ModuleNavigationService.MarineMaintenance.NavigateMapComponentToJobDialog(NavigationContext, null);
        }
        #endregion
    }
}
