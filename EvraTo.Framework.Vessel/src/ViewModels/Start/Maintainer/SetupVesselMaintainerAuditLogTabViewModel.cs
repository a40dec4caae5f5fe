/*
 * A tab view model with no members of its own; it hands its context and the "AUDIT LOGS" label to
 * the base tab class.
 */
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Maintainer
{
    public class SetupVesselMaintainerAuditLogTabViewModel : TabItemViewModel
    {
        public SetupVesselMaintainerAuditLogTabViewModel(INavigationContext context) 
            : base(context, "AUDIT LOGS", true, false) { }
        /// <summary>
        /// Runs the base parameterless constructor, so no context or label is passed.
        /// </summary>
        public SetupVesselMaintainerAuditLogTabViewModel() { }
    }
}
