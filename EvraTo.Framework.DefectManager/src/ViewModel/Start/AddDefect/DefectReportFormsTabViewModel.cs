/*
 * Defines a report-forms tab view model that adds nothing to its base class except storing the
 * base validation result in IsTabValid.
 */
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

using EvraTo.Framework.Resource;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect
{
    public class DefectReportFormsTabViewModel : TabItemViewModel
    {
        public DefectReportFormsTabViewModel(INavigationContext context)
          : base(context, "REPORT FORMS", true, false)
        {

        }

        /// <summary>
        /// Uses NavigationContext.DesignContext() in place of a caller-supplied context.
        /// </summary>
        public DefectReportFormsTabViewModel()
            : base(NavigationContext.DesignContext(), "REPORT FORMS", true, false)
        {

        }
        #region Overrides



        public override bool Validate()
        {
            // Stores the base result in IsTabValid and returns that same value, so after each call
            // the flag matches the answer.
            return this.IsTabValid = base.Validate();
        }

        public override void Cleanup()
        {
            base.Cleanup();
        }
        #endregion
    }
}
