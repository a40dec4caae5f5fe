/*
 * Turns an inspection summary into two landing-page tiles, one for outstanding findings and one
 * for overdue findings. Each tile carries its count, its filter type and a command that routes
 * back through ActionMethod.
 */
using EvraTo.Contracts.Custom.Vessel;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    [ViewModel(false,false)]
    public partial class DashboardInspectionSummaryViewModel : BaseEntityWrapper<DashboardInspectionSummary>
    {
        #region properties
        /// <summary>
        /// Set by the owner to receive the details of the tile that was acted on.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;
        #endregion
        #region Method

        /// <summary>
        /// Passes the tile's details to ActionCommandMethod only when it is assigned; otherwise the
        /// call is ignored.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod(details);
            }
        }
        void OnInitialised()
        {
            // Both tiles share ActionMethod, so only the Type in the details passed on tells them
            // apart.
            AllOutStandingCount = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(FindingsOutstanding),
                CommandData = ActionMethod,
                Type = InspectionsFilter.AllOutstanding
            };
            AllOverDueCount = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(FindingsOverdue),
                CommandData = ActionMethod,
                Type = InspectionsFilter.AllOverDue
            };
        }
        #endregion
    }
}
