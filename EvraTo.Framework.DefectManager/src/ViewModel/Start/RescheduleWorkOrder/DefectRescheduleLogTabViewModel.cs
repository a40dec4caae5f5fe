using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.RescheduleWorkOrder
{
    /// <summary>
    /// Tab that holds the reschedule log entries as plain strings; the constructor leaves the list
    /// unset.
    /// </summary>
    public class DefectRescheduleLogTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Invoked with true each time this tab is selected.
        /// </summary>
        public Action<bool> Selected;

        private List<string> _auditLogsList;
        public List<string> AuditLogsList
        {
            get { return _auditLogsList; }
            set { Set(() => AuditLogsList, ref _auditLogsList, value); }
        }

        /// <summary>
        /// Initializes a new instance of DefectRescheduleLogTabViewModel
        /// </summary>
        /// <param name="context"></param>
        public DefectRescheduleLogTabViewModel(INavigationContext context)
            : base(context, "LOGS", true)
        {
        }

        /// <summary>
        /// Initializes a new instance of DefectRescheduleLogTabViewModel
        /// It is required for blend support
        /// </summary>
        public DefectRescheduleLogTabViewModel() : base(NavigationContext.DesignContext(), "LOGS")
        {
            if (IsInDesignMode)
            {
                IsSelected = false;
            }
        }

        #region Specifics

        /// <summary>
        /// Actions to perform when the tab is selected
        /// </summary>
        protected override void OnSelected()
        {
            if (Selected != null)
                Selected(true);

            base.OnSelected();
        }

        /// <summary>
        /// Cleans the resources
        /// </summary>
        public override void Cleanup()
        {
            if (Selected != null)
                Selected = null;

            // AuditLogsList may still be null here, because nothing in this class assigns it.
            if (AuditLogsList != null)
            {
                // Emptied before the reference is dropped, so any other holder of the same list
                // also sees it empty.
                AuditLogsList.Clear();
                AuditLogsList = null;
            }

            base.Cleanup();
        }

        #endregion Specifics
    }
}
