/*
 * Shows the audit log of a single spare on the "LOGS" tab. The runtime constructor stores the
 * inventory id and starts loading at once through Refresh. GetSpareAuditLogDetail runs
 * asynchronously and fetches the log from the vessel PMS data service. It tracks the busy state
 * while it waits, wraps each returned entry in a view model, and replaces SpareAuditLog as a
 * whole. The design-time constructor fills three sample entries instead.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Model.VesselPMS;
using System.Linq;
using System.Collections.Generic;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    public class SparesLogTabViewModel : TabItemViewModel
    {
        #region Private Members

        private string _vesselInventoryId;
        #endregion

        #region Properties
        /// <summary>
        /// Stays null until a load finishes or design-time data is added. After any completed load
        /// it is a collection, possibly empty, and never null.
        /// </summary>
        private EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<PPMAuditLogDetailViewModel> _spareAuditLog;
        public EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<PPMAuditLogDetailViewModel> SpareAuditLog
        {
            get { return _spareAuditLog; }
            set { Set(() => SpareAuditLog, ref _spareAuditLog, value); }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Calling Refresh here starts the fetch while the object is still being constructed.
        /// </summary>
        public SparesLogTabViewModel(INavigationContext navigtionContext, string vesselInventoryId)
            : base(navigtionContext, "LOGS", true)
        {
            _vesselInventoryId = vesselInventoryId;
            Refresh(null);
        }

        /// <summary>
        /// Design-time constructor: the created, updated and deleted sample entries exist only
        /// inside the designer.
        /// </summary>
        public SparesLogTabViewModel()
            : base(NavigationContext.DesignContext(), "LOGS", false)
        {
            if (IsInDesignMode)
            {
                // Spare Audit Log
                SpareAuditLog = new EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<PPMAuditLogDetailViewModel>(NavigationContext.DesignContext());
                SpareAuditLog.Add(new PPMAuditLogDetailViewModel(new EvraTo.Contracts.Custom.Common.PPMAuditLogDetail
                {
                    LogDateUTC = DateTime.UtcNow,
                    LogDateLocal = DateTime.Now,
                    Event = "Spare Created",
                    FieldDescription = "Inventory created",
                    OldValue = null,
                    NewValue = "All In One Piston",
                    UserName = "Alex Morgan",
                    UserRole = "Information System Manager"
                }, NavigationContext.DesignContext()));
                SpareAuditLog.Add(new PPMAuditLogDetailViewModel(new EvraTo.Contracts.Custom.Common.PPMAuditLogDetail
                {
                    LogDateUTC = DateTime.UtcNow,
                    LogDateLocal = DateTime.Now,
                    Event = "Spare Updated",
                    FieldDescription = "Inventory name changed",
                    OldValue = "All In One Piston",
                    NewValue = "In One Piston",
                    UserName = "Alex Morgan",
                    UserRole = "Information System Manager"
                }, NavigationContext.DesignContext()));
                SpareAuditLog.Add(new PPMAuditLogDetailViewModel(new EvraTo.Contracts.Custom.Common.PPMAuditLogDetail
                {
                    LogDateUTC = DateTime.UtcNow,
                    LogDateLocal = DateTime.Now,
                    Event = "Spare Deleted",
                    FieldDescription = "Inventory deleted",
                    OldValue = "In One Piston",
                    NewValue = null,
                    UserName = "Alex Morgan",
                    UserRole = "Information System Manager"
                }, NavigationContext.DesignContext()));
            }
        }

        /// <summary>
        /// The parameter is ignored, and the stored id is used instead. If that id is null or
        /// whitespace, nothing is fetched and SpareAuditLog keeps its current value.
        /// </summary>
        public override void Refresh(object parameter)
        {
            if (!string.IsNullOrWhiteSpace(_vesselInventoryId))
            {
                // The task is not awaited, so Refresh returns at once and SpareAuditLog is
                // replaced later, when the fetch completes.
                var task = GetSpareAuditLogDetail(_vesselInventoryId);
            }
        }

        #region Spare Audit Log Retrieval Methods

        /// <summary>
        /// Assigns SpareAuditLog only after the service call has returned or been cancelled, so the
        /// view sees one replacement rather than incremental adds.
        /// </summary>
        async Task GetSpareAuditLogDetail(string vesselInventoryId)
        {
            // The current token is released before a new one is created, and the new token is
            // handed to the service call.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            List<PPMAuditLogDetail> response = null;
            // Paired with RemoveIsBusy in the finally block, so the busy count is decremented on
            // success, on cancellation and when an exception escapes.
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselPMSService.GetSpareAuditLogDetail(new GetSpareAuditLogDetailRequest
                {
                    VesselInventoryId = vesselInventoryId
                }, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // This runs before the result is applied, so the busy state clears even when the
                // collection is assigned afterwards.
                RemoveIsBusy();
            }
            // A cancelled call leaves response null, and a null or empty response both produce an
            // empty collection.
            if (response != null && response.Any())
            {
                // Example: three returned log details become a new collection of three view models
                // in service order.
                SpareAuditLog = new EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<PPMAuditLogDetailViewModel>(NavigationContext, response.Select(x => new PPMAuditLogDetailViewModel(x, NavigationContext)));
            }
            else
            {
                SpareAuditLog = new EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<PPMAuditLogDetailViewModel>(NavigationContext);
            }
        }

        #endregion

        public override void Cleanup()
        {
            // The collection is cleaned up before the reference is nulled, so its items are
            // released first.
            if (SpareAuditLog != null)
            {
                SpareAuditLog.Cleanup();
                SpareAuditLog = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
