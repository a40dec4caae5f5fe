using System;
using System.Threading.Tasks;
using System.Linq;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.Model.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Collections.Generic;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;



namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption
{
    /// <summary>
    /// Tab listing the change history of one monthly lube oil report, identified by the vessel id
    /// and LosId taken from the summary passed to Refresh.
    /// </summary>
    public class LubeOilConsumptionLogTabViewModel : TabItemViewModel<LubeOilSummaryDetailViewModel>
    {
        #region Variables
        private string _vesselId;
        private string _losId;
        private SpecialisedObservableCollection<LubeOilConsumptionAuditLogDetailViewModel> _auditLogs;
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or Sets Lube Oil Consumption logs
        /// </summary>
        public SpecialisedObservableCollection<LubeOilConsumptionAuditLogDetailViewModel> AuditLogs
        {
            get { return _auditLogs; }
            set { Set(() => AuditLogs, ref _auditLogs, value); }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Data method implements the parameter less model constructor
        /// The navigation context is provided in the instantiation.
        /// </summary>
        /// <param name="navigationContext"></param>
        public LubeOilConsumptionLogTabViewModel(INavigationContext navigationContext)
            : base(navigationContext, "LOGS", true, false)
        {
        }

        /// <summary>
        /// Design time
        /// </summary>
        public LubeOilConsumptionLogTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "LOGS", true, false)
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Over ridden methods
        /// <summary>
        /// Initialize or refresh the view model. Assures that the view based on this model is visible when the parameter is populated.
        /// </summary>
        /// <param name="parameter"></param>
        public override void Refresh(LubeOilSummaryDetailViewModel parameter)
        {
            // A null parameter keeps the previous vessel and report ids, so a refresh without a
            // parameter reloads the same report's logs.
            if (parameter != null)
            {
                _vesselId = parameter.VesId;
                _losId = parameter.LosId;
            }

            // The load is started but not awaited, so base.Refresh runs straight away and the list
            // fills in whenever the service answers.
            var logTask = GetLubeOilConsumptionAuditLogs();
            base.Refresh(parameter);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Gets Lube Oil Consumption Logs
        /// </summary>
        private async Task GetLubeOilConsumptionAuditLogs()
        {
            AddIsBusy();

            // Cancels any load still running before a new token is made, so an earlier request
            // cannot overwrite this one's results.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            List<LubeOilConsumptionAuditLogDetail> auditLogs = null;

            try
            {
                //Get the Lube Oil Consumption Logs
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_losId))
                {
                    var request = new LubeOilGradeConsumptionRequest()
                    {
                        VesselId = _vesselId,
                        LosId = _losId
                    };

                    auditLogs = await VMService.DataService.VesselPMSService.GetLubeOilConsumptionAuditLog(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { return; }
            finally
            {
                RemoveIsBusy();
            }

            //Display Log
            if (auditLogs != null && auditLogs.Any())
            {
                AuditLogs = new SpecialisedObservableCollection<LubeOilConsumptionAuditLogDetailViewModel>(NavigationContext,
                    auditLogs.Select(x => new LubeOilConsumptionAuditLogDetailViewModel(x, NavigationContext)));
            }
            else
            {
                AuditLogs = new SpecialisedObservableCollection<LubeOilConsumptionAuditLogDetailViewModel>(NavigationContext,
                    Enumerable.Empty<LubeOilConsumptionAuditLogDetailViewModel>());
            }

        }

        #endregion
        #region IDisposable Members
        /// <summary>
        /// Implements the IDisposable interface and will clean up any lingering resources.
        /// Call base.Dispose after your own Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // The collection is cleaned up and released before base.Cleanup, as the summary above
            // asks.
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
