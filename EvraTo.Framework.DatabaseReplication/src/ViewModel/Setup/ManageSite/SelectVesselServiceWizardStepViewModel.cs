using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Setup.ManageSite
{
    /// <summary>
    /// Logic and data used by the select vessel step view
    /// </summary> 
    public class SelectVesselServiceWizardStepViewModel : WizardStepViewModel<ManageSiteDetailViewModel>
    {

        #region Member Variables

        private AvailableVesselCollectionViewModel _vesselList;

        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the Vessel collection.
        /// </summary>
        /// <value>
        /// List item collection.
        /// </value>
        public AvailableVesselCollectionViewModel VesselList
        {
            get
            {
                return _vesselList;
            }
            set
            {
                Set(() => VesselList, ref _vesselList, value);
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectVesselServiceWizardStepViewModel"/> class.
        /// </summary>
        /// <param name="context">Navigation Context details.</param>
        public SelectVesselServiceWizardStepViewModel(INavigationContext context, Action raiseCommandChangesAction, ManageSiteDetailViewModel vesselDetails, uint stepNumber)
            : base(context, "Select Vessel", raiseCommandChangesAction, vesselDetails, (int)stepNumber)
        {

            // Vessel loading starts in the constructor, so the list is filling while the wizard is
            // being built.
            GetVesselList();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectVesselServiceWizardStepViewModel"/> class.
        /// </summary>
        public SelectVesselServiceWizardStepViewModel(INavigationContext navigationContext)
        {
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Loads the available vessels.
        /// </summary>
        private void GetVesselList()
        {
            VesselList = new AvailableVesselCollectionViewModel(NavigationContext);
            // A change of selected vessel re-evaluates the wizard commands, which is what lets
            // CanGoNext enable the Next button.
            VesselList.OnSelectedVesselChanged += RaiseCommandChanges;
            VesselList.Refresh();
            
        }

        /// <summary>
        /// Go to the Next screen.
        /// </summary>
        public override void GoNext()
        {
            // Nothing is written unless a vessel is selected and the list is not empty, so moving
            // on without a selection keeps the previous VesselId.
            if (VesselList != null && VesselList.Any() && VesselList.SelectedItem != null)
            {
                if (SharedData != null && SharedData.Entity != null)
                {

                    SharedData.Entity.VesselId = VesselList.SelectedItem.VesselId;
                    // Marks the shared data dirty once the vessel id has been copied, so later
                    // steps count this change as an edit.
                    SharedData.SetStartMarkDirty();
                }
            }
        }
        #endregion
        #region Validate And Validation Rules 

        /// <summary>
        /// Determines whether the wizard can move to the next step.
        /// </summary>
        public override bool CanGoNext()
        {
            return VesselList != null && VesselList.SelectedItem != null;
        }
               
        #endregion


        #region IDispose

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public override void Cleanup()
        {
            if (VesselList != null)
            {
                // Unsubscribe before cleanup so the list no longer holds a reference to this
                // step's handler.
                VesselList.OnSelectedVesselChanged -= RaiseCommandChanges;
                VesselList.Cleanup();
                VesselList = null;
            }
            
            base.Cleanup();
        }
        #endregion
    }
}
