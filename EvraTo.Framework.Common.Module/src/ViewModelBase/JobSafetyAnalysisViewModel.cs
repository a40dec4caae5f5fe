/*
 * Turns the wrapped job safety analysis record's counts into clickable landing-page tiles.
 * OnInitialised builds one LandingPageDetails per count and gives each ActionMethod as its
 * command. ActionMethod passes a clicked tile to whatever handler the owner has placed in
 * ActionCommandMethod. Cleanup first detaches that handler, then cleans up and clears the Low,
 * MediumHigh and both approval tiles, then lets the base class finish.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region Using Directives

    using System;
    using System.Linq.Expressions;

    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Contracts.Custom.VesselDashboard;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Contracts;

    #endregion

    /// <summary>
    /// This is the Viewmodel for <see cref="T:JobSafetyAnalysis"/>.
    /// </summary>
    public partial class JobSafetyAnalysisViewModel : BaseEntityWrapper<JobSafetyAnalysis>
    {
        /// <summary>
        /// The action command method
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;

        /// <summary>
        /// Actions the method.
        /// </summary>
        /// <param name="details">The details.</param>
        public void ActionMethod(LandingPageDetails details)
        {
            // The handler is optional: with none assigned, a tile click does nothing and raises no
            // error.
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod(details);
            }
        }

        /// <summary>
        /// This method is called to clean up the viewmodel.
        /// </summary>
        public override void Cleanup()
        {
            // Once the handler is cleared, a tile that is still bound calls ActionMethod, which
            // then reaches nothing, so no call can get back into the owner after cleanup.
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod = null;
            }

            // Each tile runs its own Cleanup before its reference is dropped. The null checks let
            // Cleanup run safely if OnInitialised never ran or Cleanup is called twice.
            if (Low != null)
            {
                Low.Cleanup();
                Low = null;
            }

            if (MediumHigh != null)
            {
                MediumHigh.Cleanup();
                MediumHigh = null;
            }

            if (VesselAwaitingApproval != null)
            {
                VesselAwaitingApproval.Cleanup();
                VesselAwaitingApproval = null;
            }

            if (OfficeAwaitingApproval != null)
            {
                OfficeAwaitingApproval.Cleanup();
                OfficeAwaitingApproval = null;
            }

            base.Cleanup();
        }

        /// <summary>
        /// This method is called when the view model is initialised.
        /// </summary>
        private void OnInitialised()
        {
            //Landing Page Counts
            Low = new LandingPageDetails { ValueData = Convert.ToInt32(LowCount), CommandData = ActionMethod, Type = RiskAssessment.Low };
            // Convert.ToInt32 turns a null count into 0. Risk tiles are tagged with a
            // RiskAssessment value and the review and closure tiles with a JSAStatus value, so a
            // click handler has to check the Type's enum type as well as its value.
            MediumHigh = new LandingPageDetails { ValueData = Convert.ToInt32(MediumHighCount), CommandData = ActionMethod, Type = RiskAssessment.MediumHigh };
            VesselAwaitingApproval = new LandingPageDetails { ValueData = Convert.ToInt32(VesselAwaitingApprovalCount), CommandData = ActionMethod, Type = JSAStatus.Vessel_Review };
            OfficeAwaitingApproval = new LandingPageDetails { ValueData = Convert.ToInt32(OfficeAwaitingApprovalCount), CommandData = ActionMethod, Type = JSAStatus.Office_Review };
            AwaitingClosure = new LandingPageDetails { ValueData = Convert.ToInt32(OverdueForClosureCount), CommandData = ActionMethod, Type = JSAStatus.Closed_Outstanding_Action };
        }
    }
}
