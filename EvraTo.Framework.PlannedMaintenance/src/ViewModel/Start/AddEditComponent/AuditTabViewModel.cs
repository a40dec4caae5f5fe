/*
 * A tab titled "LOGS" that shows the audit log of the component passed to Refresh. Each Refresh
 * with a component builds a new ComponentAuditLogDetailScrollCollection keyed on that component's
 * PtrId and tells it to load. Cleanup disposes of the current collection. The parameterless
 * constructor installs an empty collection so the view has something to bind to at design time.
 */
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;


namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent
{
    public class AuditTabViewModel : TabItemViewModel<ComponentMainViewModel>
    {
        #region Private Members
        private ComponentAuditLogDetailScrollCollection _auditLogs;
        #endregion

        public ComponentAuditLogDetailScrollCollection AuditLogs
        {
            get => _auditLogs;
            set => Set(() => AuditLogs, ref _auditLogs, value);
        }

        #region Constructor
        /// <summary>
        /// Initialises a new instance of AuditTabViewModel
        /// </summary>
        /// <param name="context"></param>
        public AuditTabViewModel(INavigationContext context) : base(context, "LOGS", showUnderlineOnly: true)
        {

        }

        /// <summary>
        /// Initialises a new instance of AuditTabViewModel for Design Time
        /// </summary>
        public AuditTabViewModel() : base(NavigationContext.DesignContext(), "LOGS", false)
        {
            // This is the only constructor that fills AuditLogs, so at runtime the property stays
            // null until the first Refresh with a component.
            AuditLogs = new ComponentAuditLogDetailScrollCollection();
        }
        #endregion

        public override void Refresh(ComponentMainViewModel parameter)
        {
            // A null parameter leaves the current AuditLogs and its data as they are.
            if (parameter != null)
            {
                // A new collection is built on every Refresh, so the log always reflects the PtrId
                // of the component just passed in.
                AuditLogs = new ComponentAuditLogDetailScrollCollection(NavigationContext, parameter.PtrId);
                // The collection is assigned first, so bindings switch to it, and then asked to
                // load its data.
                AuditLogs.Refresh();
            }
        }

        public override void Cleanup()
        {
            if (AuditLogs != null)
            {
                // The collection is cleaned up and then released, so a second Cleanup call does
                // nothing here.
                AuditLogs.Cleanup();
                AuditLogs = null;
            }
            base.Cleanup();
        }
    }
}
