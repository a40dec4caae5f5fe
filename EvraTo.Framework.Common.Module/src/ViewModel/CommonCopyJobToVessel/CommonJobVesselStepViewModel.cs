/*
 * Runs the vessel selection step of the copy-job-to-vessel wizard. On construction it creates a
 * vessel picker and hands it this step's command-changes callback, so changes in the selection
 * re-evaluate CanGoNext. GoNext reconciles the picker's selection into the shared copy data's
 * SelectedVessels list. Vessels that are no longer picked are removed, newly picked ones are added
 * as copy requests, and entries already present keep whatever they hold. Cleanup releases the
 * picker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.Framework.Common.Module.ViewModel.CopyToVessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonCopyJobToVessel
{
    public partial class CommonJobVesselStepViewModel : EvraTo.Framework.Common.Module.Patterns.Wizard.WizardStepViewModel<CommonJobCopyToVesselViewModel>
    {
        #region Field Declaration
        private CommonCopyToVesselViewModel _vesselsView;
        #endregion

        #region Constructor
        public CommonJobVesselStepViewModel(INavigationContext context, Action commandChangesAction, CommonJobCopyToVesselViewModel sharedObject) : base(context, "Vessel Mapping", commandChangesAction, sharedObject, 1)
        {
            this.InitialiseVesselsView();
        }

        public CommonJobVesselStepViewModel() : base(NavigationContext.DesignContext(), "Vessel Mapping", null, null, 1)
        {
            if (this.IsInDesignMode)
            {
                //// Code runs in Blend --> create design time data.
            }
        }

        public override void GoNext()
        {
            if (this.SharedData != null && this._vesselsView != null)
            {
                List<MappingVesselDetailsViewModel> selectedVessels = this._vesselsView.GetSelectedVessels();
                if (selectedVessels != null && selectedVessels.Any())
                {
                    if (this.SharedData.SelectedVessels == null)
                    {
                        // The shared list is created the first time the user moves on with a
                        // selection.
                        this.SharedData.SelectedVessels = new SpecialisedObservableCollection<CopyToVesselRequestViewModel>(this.NavigationContext);
                    }
                    if (this.SharedData.SelectedVessels != null)
                    {
                        // Example: the shared list holds A and B and the picker now has B and C; A
                        // is removed here, C is added below, and B's existing request is left
                        // untouched.
                        IEnumerable<CopyToVesselRequestViewModel> toBeRemoved = this.SharedData.SelectedVessels.Where(x => !selectedVessels.Select(y => y.VesselId).Contains(x.VesselId));
                        if (toBeRemoved != null && toBeRemoved.Any())
                        {
                            this.SharedData.SelectedVessels.RemoveRange(toBeRemoved);
                        }

                        IEnumerable<MappingVesselDetailsViewModel> toBeAdded = selectedVessels.Where(x => !this.SharedData.SelectedVessels.Select(y => y.VesselId).Contains(x.VesselId));
                        if (toBeAdded != null && toBeAdded.Any())
                        {
                            // Each new request starts from the vessel's build date, falls back to
                            // today when that date is missing, and is flagged for copying.
                            this.SharedData.SelectedVessels.AddRange(toBeAdded.Select(vessel => new CopyToVesselRequestViewModel(new CopyToVesselRequest() { Lastdate = vessel.BuiltDate != null ? vessel?.BuiltDate : DateTime.Today.Date, VesselId = vessel.VesselId, VesselName = vessel.VesselName },this.NavigationContext) { CopyJobToVessel = true }));
                        }
                    }

                    // Reached only when the picker returned at least one vessel.
                    this.SharedData.SubscribeSelectionChanged();
                }
            }

            // Base navigation runs even when nothing was reconciled.
            base.GoNext();
        }


        /// <summary>
        /// Ignores the base CanGoNext and depends only on the picker's selected count; for example,
        /// zero selected vessels disables Next.
        /// </summary>
        public override bool CanGoNext()
        {
            return this._vesselsView != null && this._vesselsView.VesselList != null && this._vesselsView.VesselList.SelectedVesselsCount > 0;
        }
        #endregion

        #region Methods
        private void InitialiseVesselsView()
        {
            // The guard means a repeated call never replaces an existing picker.
            if (this._vesselsView == null)
            {
                this.VesselsView = new CommonCopyToVesselViewModel(this.NavigationContext, this.RaiseCommandChanges);
            }
        }

        public override void Cleanup()
        {
            // The picker's own Cleanup runs before the reference is dropped, and the base cleanup
            // follows.
            if (this._vesselsView != null)
            {
                this._vesselsView.Cleanup();
                this._vesselsView = null;
            }
            base.Cleanup();
        }
        #endregion

        public CommonCopyToVesselViewModel VesselsView
        {
            get { return _vesselsView; }
            set
            {
                _vesselsView = value;
                RaisePropertyChanged(() => VesselsView);
            }
        }
    }
}
