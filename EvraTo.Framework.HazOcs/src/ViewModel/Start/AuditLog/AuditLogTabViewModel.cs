/*
 * Shows the audit log of a hazardous occurrence on a tab. Refresh starts GetAuditLogs without
 * awaiting it. GetAuditLogs cancels any earlier load, fetches the incident logs by the parameter's
 * Identifier, and replaces AuditLogs with a new collection of wrapped entries, or with an empty
 * one. Cleanup clears the items before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Resource.Module;
using EvraTo.Framework.Resource.Properties;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Events;
using EvraTo.Contracts.Custom.HazardousOccurrences;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.AuditLog
{
    public class AuditLogTabViewModel : TabItemViewModel<HazOccPreviewResponseViewModel>
    {
        #region Members
        #endregion


        #region Properties
        /// <summary>
        /// Replaced as a whole on each load rather than edited in place, so bindings see one
        /// property change per load.
        /// </summary>
        private SpecialisedObservableCollection<HazOccAuditLogViewModel> _auditLogs;
        public SpecialisedObservableCollection<HazOccAuditLogViewModel> AuditLogs
        {
            get { return _auditLogs; }
            set
            {
                Set(() => AuditLogs, ref _auditLogs, value);
            }
        }
        #endregion
        #region Construtor
        public AuditLogTabViewModel(INavigationContext context)
            : base(context, "AUDIT LOG", false, false)
        { }


        public AuditLogTabViewModel()
              : base(NavigationContext.DesignContext(), "AUDIT LOG", false, false)
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Refresh
        /// <summary>
        /// Loads using the Parameter property. The returned task is not awaited, so this call
        /// returns before the logs arrive.
        /// </summary>
        public override void Refresh(HazOccPreviewResponseViewModel parameter)
        {
            var getData = GetAuditLogs(Parameter);
        }

        public async Task GetAuditLogs(HazOccPreviewResponseViewModel parameter)
        {
            AddIsBusy();
            // Cancelling the previous token first means a second, quicker refresh stops the older
            // request, which then ends in the swallowed OperationCanceledException.
            ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            List<HazOccAuditLog> items = null;
            try
            {
                // A null parameter or a blank Identifier skips the service call and leaves items
                // null.
                if (parameter != null && string.IsNullOrWhiteSpace(parameter.Identifier) == false)
                {
                    items = await VMService.DataService.VesselHazoccService.GetIncidentLogs(parameter.Identifier, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A result with no entries, whether empty, skipped or cancelled, still sets a new
            // empty collection, so the view does not keep the previous logs.
            if (items != null && items.Any())
            {
                AuditLogs = new SpecialisedObservableCollection<HazOccAuditLogViewModel>(NavigationContext, items.Select(x => new HazOccAuditLogViewModel(x, NavigationContext)));
            }
            else
            {
                AuditLogs = new SpecialisedObservableCollection<HazOccAuditLogViewModel>(NavigationContext);
            }
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Frees the items' own resources and drops the reference before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_auditLogs != null)
            {
                _auditLogs.CleanupItems();
                _auditLogs = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
