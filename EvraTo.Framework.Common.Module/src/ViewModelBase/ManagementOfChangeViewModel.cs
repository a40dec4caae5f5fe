/*
 * Presents the management-of-change record's counts as five landing-page tiles. OnInitialised
 * wraps each count in a LandingPageDetails that is tagged with a ManagementOfChangeFiltersType and
 * uses ActionMethod as its command. ActionMethod forwards a clicked tile to the handler the owner
 * sets in ActionCommandMethod. Cleanup releases the five tiles, then drops the handler, then calls
 * the base cleanup.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region Using Directives

    using System;
    using System.Linq.Expressions;

    using EvraTo.Contracts.Custom.VesselDashboard;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Contracts;

    #endregion

    /// <summary>
    /// This is the Viewmodel for <see cref="T:ManagementOfChange"/>.
    /// </summary>
    public partial class ManagementOfChangeViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.VesselDashboard.ManagementOfChange>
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
            // Forwarding only when a handler is set lets tiles be built and clicked before any
            // owner has wired a handler, or after Cleanup has removed it.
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
             #region Generated Data Binding X
            // Every tile that OnInitialised creates is cleaned up here. Each null check lets this
            // run on a view model that was never initialised, or a second time.
            if (TempOpen != null)
            {
                TempOpen.Cleanup();
                TempOpen = null;
            }
            if (PermOpen != null)
            {
                PermOpen.Cleanup();
                PermOpen = null;
            }
            if (OfficeAwaitingApproval != null)
            {
                OfficeAwaitingApproval.Cleanup();
                OfficeAwaitingApproval = null;
            }
            if (ClosedInLast3Months != null)
            {
                ClosedInLast3Months.Cleanup();
                ClosedInLast3Months = null;
            }
            if (ApprovedByOffice != null)
            {
                ApprovedByOffice.Cleanup();
                ApprovedByOffice = null;
            }
            // The handler is dropped only after the tiles are released, so nothing here depends on
            // it still being set.
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod = null;
            }

            #endregion

            // The base cleanup runs last, after every reference this class added has been
            // released.
            base.Cleanup();
        }

         /// <summary>
        /// This method is called when the view model is initialised.
        /// </summary>
        private void OnInitialised()
        {
            
            #region Generated Data Binding X
            //Landing Page Counts
            TempOpen = new LandingPageDetails { ValueData = Convert.ToInt32(TempOpenCount), CommandData = ActionMethod, Type = ManagementOfChangeFiltersType.TempOpen };
            // Each tile's Type is a distinct ManagementOfChangeFiltersType value, so one shared
            // handler can tell which tile was clicked. Convert.ToInt32 gives 0 for a null count.
            PermOpen = new LandingPageDetails { ValueData = Convert.ToInt32(PermOpenCount), CommandData = ActionMethod, Type = ManagementOfChangeFiltersType.PermOpen };
            OfficeAwaitingApproval = new LandingPageDetails { ValueData = Convert.ToInt32(OfficeAwaitingApprovalCount), CommandData = ActionMethod, Type = ManagementOfChangeFiltersType.OfficeAwaitingApproval };
            ClosedInLast3Months = new LandingPageDetails { ValueData = Convert.ToInt32(ClosedInLast3MonthsCount), CommandData = ActionMethod, Type = ManagementOfChangeFiltersType.ClosedInLast3Months};
            ApprovedByOffice = new LandingPageDetails { ValueData = Convert.ToInt32(ApprovedByOfficeCount), CommandData = ActionMethod, Type = ManagementOfChangeFiltersType.ApprovedByOffice };

            #endregion
        }
    }
}
