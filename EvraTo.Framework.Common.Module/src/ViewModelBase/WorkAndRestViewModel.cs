/*
 * Turns the work and rest counts of a WorkAndRest entity into four LandingPageDetails items. Each
 * item is tagged with its WorkAndRestCrewCount type and wired to ActionMethod. OnInitialised
 * builds the items. When one is used, ActionMethod hands it to the owner's ActionCommandMethod, so
 * the owner must assign that callback for the items to have any effect. Cleanup clears the
 * callback, then cleans up and drops each item.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using EvraTo.Contracts.Custom.VesselDashboard;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Work And Rest View Model
    /// </summary>
    public partial class WorkAndRestViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.VesselDashboard.WorkAndRest>
    {
        public Action<LandingPageDetails> ActionCommandMethod;

        /// <summary>
        /// Receives the item that was used and forwards it unchanged; with no callback assigned,
        /// the call is ignored.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            if (this.ActionCommandMethod != null)
            {
                this.ActionCommandMethod(details);
            }
        }

        public override void Cleanup()
        {
            if (this.ActionCommandMethod != null)
            {
                this.ActionCommandMethod = null;
            }

            // Each item is cleaned up before its reference is dropped, and a null item is skipped.
            if (this.NotSubmitted != null)
            {
                this.NotSubmitted.Cleanup();
                this.NotSubmitted = null;
            }

            if (this.Alert != null)
            {
                this.Alert.Cleanup();
                this.Alert = null;
            }

            if (this.UnsyncedCrew != null)
            {
                this.UnsyncedCrew.Cleanup();
                this.UnsyncedCrew = null;
            }

            if (this.SignOffDateLapsed != null)
            {
                this.SignOffDateLapsed.Cleanup();
                this.SignOffDateLapsed = null;
            }
        }

        private void OnInitialised()
        {
            // Convert.ToInt32 turns each count into the item's integer value, and the Type tag
            // lets the shared ActionMethod callback tell the four items apart.
            this.NotSubmitted = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(this.NotSubmittedCount),
                CommandData = this.ActionMethod,
                Type = WorkAndRestCrewCount.NotSubmitted
            };
            this.Alert = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(this.AlertCount),
                CommandData = this.ActionMethod,
                Type = WorkAndRestCrewCount.Alert
            };
            this.UnsyncedCrew = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(this.UnsyncedCount),
                CommandData = this.ActionMethod,
                Type = WorkAndRestCrewCount.UnsyncedCrew
            };
            this.SignOffDateLapsed = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(this.SignOffLapsedCount),
                CommandData = this.ActionMethod,
                Type = WorkAndRestCrewCount.SignOffDateLapsed
            };
        }
    }
}
