/*
 * Logs tab for a landing form. Each Refresh with a non-null detail response builds a new audit log
 * collection for that form's LfdId and loads it. The design-time constructor binds a sample
 * collection instead.
 */
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Tabs;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.LandingFormDetails
{
    public class LandingFormAuditLogTabViewModel : TabItemViewModel<LandingFormDetailResponseViewModel>
    {
        #region Binding

        private LandingFormAuditLogScrollCollection _auditLogs;
        public LandingFormAuditLogScrollCollection AuditLogs
        {
            get => _auditLogs;
            set => Set(() => AuditLogs, ref _auditLogs, value);
        }

        #endregion

        #region Constructor / Populate

        public LandingFormAuditLogTabViewModel(INavigationContext context) : base(context, "LOGS", true, false)
        {

        }

        public LandingFormAuditLogTabViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "LOGS",false)
        {
            AuditLogs = new LandingFormAuditLogScrollCollection();
        }
        #endregion

        /// <summary>
        /// A null parameter keeps the current collection; otherwise the previous collection is
        /// replaced by the new one, not cleaned up here.
        /// </summary>
        public override void Refresh(LandingFormDetailResponseViewModel parameter)
        {
            if (parameter != null)
            {
                AuditLogs = new LandingFormAuditLogScrollCollection(NavigationContext, parameter.LfdId);
                AuditLogs.Refresh();
            }
        }

        #region Clean Up

        public override void Cleanup()
        {
            // The collection is cleaned up before its reference is dropped, then the base cleanup
            // runs.
            if (_auditLogs != null)
            {
                _auditLogs.Cleanup();
                _auditLogs = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
