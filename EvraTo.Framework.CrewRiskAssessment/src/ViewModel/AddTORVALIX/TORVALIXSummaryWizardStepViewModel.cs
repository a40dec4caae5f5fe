/*
 * Serves as a wizard step that, each time it is selected, takes the attachment object from the
 * shared job detail and exposes it as an editable attachment list. Cleanup empties and drops that
 * list. The parameterless constructor fills sample data only in design mode.
 */
using System;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.CrewRiskAssessment.ViewModel.Data;

namespace EvraTo.Framework.CrewRiskAssessment.ViewModel.AddTORVALIX
{
    /// <summary>
    /// Final "Summary" step of the add-TORVALIX wizard; shares the job detail with the other steps
    /// through SharedData and exposes the job's attachments while the step is shown.
    /// </summary>
    public class TORVALIXSummaryWizardStepViewModel : WizardStepViewModel<TorvalixJobDetailViewModel>
    {

        public Action GoNextStep;

        private AttachmentEditableCollectionViewModel _attachmentList;
        public AttachmentEditableCollectionViewModel AttachmentList
        {
            get { return _attachmentList; }
            set { Set(() => AttachmentList, ref _attachmentList, value); }
        }

        /// <summary>
        /// The step name "Summary" and the step number go to the base wizard step, along with the
        /// shared job detail.
        /// </summary>
        public TORVALIXSummaryWizardStepViewModel(INavigationContext navigationContext,
           Action raiseCommandChanges, TorvalixJobDetailViewModel sharedData, int stepNumber) : base(navigationContext, "Summary", raiseCommandChanges, sharedData, stepNumber)
        {
          
        }

        public TORVALIXSummaryWizardStepViewModel()
        {
            // At runtime this constructor leaves SharedData unset, so OnSelected loads nothing
            // unless SharedData is assigned elsewhere.
            if (IsInDesignMode)
            {
                this.SharedData = new TorvalixJobDetailViewModel(new Contracts.Custom.OfficeSafetyAnalysis.TorvalixJobDetail() { VesselName = "Ami" },
                 EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
            }
        }

        protected override void OnSelected()
        {
            if (SharedData != null)
            {
                //To load the attachments
                if (SharedData.AttachmentObject != null)
                {
                  
                    // The `as` cast yields null when AttachmentObject is another type, so any list
                    // shown before is replaced with null.
                    AttachmentList = (SharedData.AttachmentObject) as AttachmentEditableCollectionViewModel;

                }
            }
            base.OnSelected();
        }

        public override void Cleanup()
        {
            if (this.AttachmentList != null)
            {
                // AttachmentList is the same instance as SharedData.AttachmentObject, so clearing
                // it also empties the job detail's attachments.
                this.AttachmentList.Clear();
                this.AttachmentList = null;
            }

            base.Cleanup();
        }
    }
}
