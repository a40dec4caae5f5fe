/*
 * Declares the report forms tab titled REPORT FORMS, which holds no state of its own. Both
 * constructors only pass the context, title and flags to the base, and the runtime one ignores the
 * summary it receives.
 */
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.DefectHistory
{
    public class ReportFormHistoryTabViewModel : TabItemViewModel<DefectReportWorkOrderSummaryViewModel>
    {
        #region Fields

        #endregion

        #region Properties

        #endregion

        #region Constructors
        public ReportFormHistoryTabViewModel(INavigationContext context, DefectReportWorkOrderSummaryViewModel sharedObject)
            : base(context, "REPORT FORMS", true, false)
        {

        }

        /// <summary>
        /// Builds on a design context, so the designer can create it without arguments; its
        /// design-mode branch adds nothing.
        /// </summary>
        public ReportFormHistoryTabViewModel()
            : base(NavigationContext.DesignContext(), "REPORT FORMS", true, false)
        {
            if (IsInDesignMode)
            {

            }
        }
        #endregion
    }
}
