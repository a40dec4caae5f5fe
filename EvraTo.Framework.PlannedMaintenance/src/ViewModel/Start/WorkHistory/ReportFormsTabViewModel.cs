using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Contracts.Custom.PlannedMaintenance;


namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory
{
    /// <summary>
    /// Report forms tab. It holds no data of its own, so Refresh and Cleanup do only the base
    /// behaviour.
    /// </summary>
    internal class ReportFormsTabViewModel : TabItemViewModel
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportFormsTabViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="changeTabOnDirty">if set to <c>true</c> [change tab on dirty].</param>
        public ReportFormsTabViewModel(INavigationContext context, bool changeTabOnDirty)
            : base(context, "REPORT FORMS", changeTabOnDirty)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportFormsTabViewModel"/> class.
        /// </summary>
        public ReportFormsTabViewModel()
            : base(NavigationContext.DesignContext(), "REPORT FORMS", false)
        {
            // set content for designer for quick prototyping
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// <see cref="TabItemViewModel.Refresh(object)"/>.
        /// </summary>
        /// <param name="parameter">parameter only used for Tabs</param>
        public override void Refresh(object parameter)
        {
            // Kept as an override only to delegate. Any tab-specific reload would go here, before
            // or after this call.
            base.Refresh(parameter);
        }

        /// <summary>
        /// <see cref="TabItemViewModel.Cleanup"/>.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
        }

        #endregion
    }
}
