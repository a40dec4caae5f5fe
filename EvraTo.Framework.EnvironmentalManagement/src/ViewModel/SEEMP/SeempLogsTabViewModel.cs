/*
 * Fills the SEEMP logs tab with audit log entries for one SEEMP and vessel. Refresh checks both
 * ids, cancels any earlier load and starts the fetch without awaiting it. The fetch turns each
 * returned entry into a view model. The design-time constructor instead seeds two sample entries.
 */
namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using Framework.Common.Module.Patterns.Tabs;
    using Framework.Common.Module.ViewModelBase;
    using Framework.Common.Services;
    using Framework.Common.Services.Default;
    using Contracts.Custom.EnvironmentalManagement.SEEMP;

    public class SeempLogsTabViewModel : TabItemViewModel<SeempHeaderResponseViewModel>
    {
        private List<SeempAuditLogDetailViewModel> _logs;
        public List<SeempAuditLogDetailViewModel> Logs
        {
            get => _logs;
            set => Set(() => this.Logs, ref _logs, value);
        }

        public SeempLogsTabViewModel(INavigationContext context) : base(context, "LOGS", true, false)
        {
        }

        /// <summary>
        /// Design-time constructor; it shows two fixed sample entries instead of calling the
        /// service.
        /// </summary>
        public SeempLogsTabViewModel() : base(NavigationContext.DesignContext(), "LOGS", true, false)
        {
            this.Logs = new List<SeempAuditLogDetailViewModel>()
            {
                new SeempAuditLogDetailViewModel(new SeempAuditLogDetail(){Event="New seemp created", NewValue="O/45",LogDateLocal=System.DateTime.Now,UserName="Local System Administrator"}, NavigationContext),
                new SeempAuditLogDetailViewModel(new SeempAuditLogDetail(){Event="Seemp Status updated.",OldValue="IR",NewValue="P",LogDateLocal=System.DateTime.Now.AddHours(1),UserName="Local System Administrator"}, NavigationContext),
            };
        }

        public override void Refresh(SeempHeaderResponseViewModel parameter)
        {
            if (parameter != null)
            {
                // Both ids are needed for the audit log query. If either is blank, nothing is
                // loaded and the current Logs stay as they are.
                if (!string.IsNullOrWhiteSpace(parameter.SphId) && !string.IsNullOrWhiteSpace(parameter.VesId))
                {
                    // Cancels the previous fetch so a slower, older response cannot overwrite
                    // newer logs.
                    this.ReleaseCurrentCancelationToken();
                    CancellationToken cancelToken = this.CreateCurrentCancelationToken();
                    var getLogsTask = this.SetSeempAuditLogBySeempIdAsync(parameter.SphId, parameter.VesId, cancelToken);
                }
            }
        }

        private async Task SetSeempAuditLogBySeempIdAsync(string sphId, string vesId, CancellationToken token)
        {
            var response = new List<SeempAuditLogDetail>();
            this.AddIsBusy();
            try
            {
                response = await this.VMService.DataService.VesselSEEMPService.GetSeempAuditLogBySeempId(sphId, vesId, token);
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
            // Reset before rebuilding, so a cancelled call, a null response or an empty response
            // leaves Logs null rather than an empty list.
            this.Logs = null;
            if (response != null && response.Any())
            {
                this.Logs = response.Select(obj => new SeempAuditLogDetailViewModel(obj, base.NavigationContext)).ToList();
            }
        }

        /// <summary>
        /// Cleans up each entry and empties the list before releasing it, then lets the base class
        /// finish its own cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if(this.Logs != null)
            {
                this.Logs.ForEach(obj => obj.Cleanup());
                this.Logs.Clear();
                this.Logs = null;
            }
            base.Cleanup();
        }
    }
}
