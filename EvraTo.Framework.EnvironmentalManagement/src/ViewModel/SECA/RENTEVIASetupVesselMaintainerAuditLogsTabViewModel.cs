/*
 * Loads the RENTEVIA setup audit log for one vessel into LogList as soon as the tab is constructed
 * with a vessel id. Each load first releases any earlier cancellation token and creates a new one
 * for the request, and it keeps the current list when the request fails or returns null.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SECA
{
    /// <summary>
    /// Tab listing the RENTEVIA setup audit log for one vessel, loaded as soon as the tab is
    /// constructed.
    /// </summary>
    public class RENTEVIASetupVesselMaintainerAuditLogsTabViewModel : TabItemViewModel
    {
        private SpecialisedObservableCollection<RenteviaAuditLogResponseViewModel> _logList;

        public SpecialisedObservableCollection<RenteviaAuditLogResponseViewModel> LogList
        {
            get => _logList;
            set
            {
                Set(() => LogList, ref _logList, value);
            }
        }

        /// <summary>
        /// Calls Refresh, which is async void, so the constructor returns before the logs arrive
        /// and LogList is filled in later.
        /// </summary>
        public RENTEVIASetupVesselMaintainerAuditLogsTabViewModel(INavigationContext context, string VesselId) : base(context, "LOGS", true, false)
        {
            Refresh(VesselId);
        }

        /// <summary>
        /// Loads nothing; LogList stays null until Refresh is called with a parameter.
        /// </summary>
        public RENTEVIASetupVesselMaintainerAuditLogsTabViewModel() : base()
        {
            
        }

        private async Task GetAuditLogs(string VesselId)
        {
            AddIsBusy();

            try
            {
                // Releasing the previous token before creating a new one, so each load uses a
                // fresh token for its own request.
                ReleaseCurrentCancelationToken();
                var cancellationToken = CreateCurrentCancelationToken();

                var logs = await VMService.DataService.VesselServiceCoreAPI.RenteviaSetupAuditLog(VesselId, cancellationToken);

                if(logs != null)
                {
                    // The whole collection is replaced, so the view rebinds once. A null response
                    // leaves the earlier list unchanged.
                    LogList = new SpecialisedObservableCollection<RenteviaAuditLogResponseViewModel>(
                        logs
                        .Select(l => new RenteviaAuditLogResponseViewModel(l, NavigationContext))
                        .ToList());
                }
            }
            catch (OperationCanceledException)
            {

            }
            catch (Exception)
            {
                // A failed request keeps the previous list.
            }
            finally
            {
                // Runs after success, cancellation or failure, so the busy count is always lowered.
                RemoveIsBusy();
            }
        }
        public override async void Refresh(object parameter)
        {
            // The check below tests the parameter, not VesselId, so a non-string parameter still
            // triggers a load with a null id.
            string VesselId = parameter as string;

            if (parameter != null)
            {
                await GetAuditLogs(VesselId);
            }

            // Runs only after the awaited load has finished, whether it succeeded, was cancelled
            // or failed.
            base.Refresh(parameter);
        }

        #region [Cleanup]
        public override void Cleanup()
        {
            if (LogList != null)
            {
                LogList.Cleanup();
                LogList = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
