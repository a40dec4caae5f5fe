/*
 * Shows the audit log of one defect work order as a tab. The runtime constructor stores the work
 * order id. Each Refresh starts an asynchronous fetch of that order's log entries, wraps every
 * returned record in a detail view model and replaces AuditLogsList as a whole. The parameterless
 * constructor fills in sample rows only in design mode. Cleanup tears down the current list before
 * the base tab cleanup runs.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.ResourceHelper;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect
{
    public class DefectAuditLogTabViewModel : TabItemViewModel
    {
        #region Variables
        /// <summary>
        /// Set only by the runtime constructor; a null or blank value stops Refresh from loading
        /// anything.
        /// </summary>
        string _defectWorkOrderId;
        #endregion
        #region Properties
        SpecialisedObservableCollection<DefectAuditLogDetailViewModel> _auditLogsList;
        /// <summary>
        /// Each load assigns a new collection instead of changing the old one, so bindings learn of
        /// the change through the notification that Set raises.
        /// </summary>
        public SpecialisedObservableCollection<DefectAuditLogDetailViewModel> AuditLogsList
        {
            get { return _auditLogsList; }
            set { Set(() => AuditLogsList, ref _auditLogsList, value); }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Design-time constructor that uses a design navigation context and adds sample rows only
        /// when IsInDesignMode is true.
        /// </summary>
        public DefectAuditLogTabViewModel() : base(NavigationContext.DesignContext(), "LOGS", false)
        {
            if (IsInDesignMode)
            {
                GetDummyData();
            }
        }

        public DefectAuditLogTabViewModel(INavigationContext context, string defectWorkOrderId) : base(context, "LOGS", true, false)
        {
            _defectWorkOrderId = defectWorkOrderId;
        }
        #endregion

        public override void Refresh(object parameter)
        {
            // The fetch is not awaited and its task is discarded, so Refresh returns before any
            // data arrives.
            if (!string.IsNullOrWhiteSpace(_defectWorkOrderId))
                _ = GetDefectAuditLogDetail(_defectWorkOrderId);
        }
        private void GetDummyData()
        {
            // Creates the collection only if it is still null, then adds three identical sample
            // entries.
            AuditLogsList ??= new SpecialisedObservableCollection<DefectAuditLogDetailViewModel>(NavigationContext.DesignContext());
            AuditLogsList.Add(new DefectAuditLogDetailViewModel(new DefectAuditLogDetail()
            {
                LogDateUTC = new DateTime(2018, 6, 25),
                LogDateLocal = new DateTime(2018, 6, 26),
                Action = "Defect Created",
                Description = "",
                NewValue = "Testing defect creation",
                UserName = "Alex Sample",
                UserRole = "Fleet Manager"
            }, NavigationContext.DesignContext()));
            AuditLogsList.Add(new DefectAuditLogDetailViewModel(new DefectAuditLogDetail()
            {
                LogDateUTC = new DateTime(2018, 6, 25),
                LogDateLocal = new DateTime(2018, 6, 26),
                Action = "Defect Created",
                Description = "",
                NewValue = "Testing defect creation",
                UserName = "Alex Sample",
                UserRole = "Fleet Manager"
            }, NavigationContext.DesignContext()));
            AuditLogsList.Add(new DefectAuditLogDetailViewModel(new DefectAuditLogDetail()
            {
                LogDateUTC = new DateTime(2018, 6, 25),
                LogDateLocal = new DateTime(2018, 6, 26),
                Action = "Defect Created",
                Description = "",
                NewValue = "Testing defect creation",
                UserName = "Alex Sample",
                UserRole = "Fleet Manager"
            }, NavigationContext.DesignContext()));
        }

        private async Task GetDefectAuditLogDetail(string defectWorkOrderId)
        {
            List<DefectAuditLogDetail> response = null;
            var request = new DefectAuditLogRequest() { DwoId = defectWorkOrderId };
            // Releases the token kept from an earlier request before creating the one this call
            // passes to the service.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            // The busy state is added here and removed in finally, so it is cleared even when the
            // service call throws or is canceled.
            AddIsBusy();
            // Cancellation is swallowed and leaves response null; other exceptions are not caught
            // here.
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.GetDefectAuditLogDetail(request, token).ConfigureAwait(true);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // A null or empty response gives an empty collection rather than null, so a load that
            // returns normally always leaves a list to bind.
            if (response != null && response.Any())
                AuditLogsList = new SpecialisedObservableCollection<DefectAuditLogDetailViewModel>(NavigationContext, response.Select(x => new DefectAuditLogDetailViewModel(x, NavigationContext)));
            else
                AuditLogsList = new SpecialisedObservableCollection<DefectAuditLogDetailViewModel>(NavigationContext);
        }

        /// <summary>
        /// Cleans up the list and sets it to null before the base cleanup; a list that is already
        /// null is skipped.
        /// </summary>
        public override void Cleanup()
        {
            if (AuditLogsList != null)
            {
                AuditLogsList.Cleanup();
                AuditLogsList = null;
            }
            base.Cleanup();
        }
    }
}
