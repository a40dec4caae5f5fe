/*
 * Dialog that lists the audit log entries of one expense line, showing each entry's creator by
 * user name. RefreshAsync takes the source id as its parameter, empties the list and loads the
 * logs. It then resolves creator ids to names with one batched call to the security API and wraps
 * each log in a row view model. Cleanup releases the collection before the base cleanup.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Framework.Common.Model.CrewExpenses;
using EvraTo.Framework.Common.Model.Security;
using EvraTo.Framework.Common.Module.ViewModelBase.CrewMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpensesModule.Data
{
    public class LineDetailsLogsDialogViewModel : BaseNavigationViewModel
    {
        private SpecialisedObservableCollection<ExpensesAuditLogResponseViewModel> _expenseAuditLogs;
        public SpecialisedObservableCollection<ExpensesAuditLogResponseViewModel> ExpenseAuditLogs
        {
            get { return _expenseAuditLogs; }
            set { Set(() => ExpenseAuditLogs, ref _expenseAuditLogs, value); }
        }

        public LineDetailsLogsDialogViewModel() : base("Logs", "Logs")
        {
            ExpenseAuditLogs = new SpecialisedObservableCollection<ExpensesAuditLogResponseViewModel>();
        }

        public override async Task RefreshAsync(object parameter)
        {
            // Any parameter that is not a boxed int leaves sourceId null, so the list is only
            // cleared and nothing is loaded.
            int? sourceId = parameter as int?;

            // Clearing happens before the id check and the load, so a cancelled or empty load
            // leaves the list empty rather than showing the previous line's logs.
            if (ExpenseAuditLogs.Any())
            {
                ExpenseAuditLogs.Clear();
            }

            if (sourceId.HasValue)
            {
                AddIsBusy();
                System.Threading.CancellationToken token = GetCurrentCancellationToken();
                try
                {
                    List<ExpensesAuditLogResponse> resonse = await VMService.DataService.CrewExpensesService.GetExpensesAuditLogDetails(sourceId.Value, token);

                    if (resonse != null && resonse.Any())
                    {
                        //to make less network calls to identity api, we first get the user ids particularly the createdby fields
                        UserDetailRequest request = new UserDetailRequest
                        {
                            userIds = resonse.Select(x => x.CreatedBy).Distinct().ToList()
                        };

                        //then call the identity api to retrieve the list of users
                        List<UserDetailResponse> userDetailresponse = await VMService.DataService.VSSSecurityAPI.GetUserDetails(request, token);

                        if (userDetailresponse != null && userDetailresponse.Any())
                        {
                            //simply do some visible assignments
                            foreach (UserDetailResponse userDetail in userDetailresponse)
                            {
                                // Overwrites CreatedBy in place with the user name; for example,
                                // logs created by "u1", "u1" and "u2" send ["u1", "u2"] in one
                                // request, and a creator with no returned user keeps the raw id.
                                resonse.Where(x => x.CreatedBy == userDetail.userId).ForEach(x => x.CreatedBy = userDetail.userName);
                            }
                        }

                        // Rows are built after name resolution, so each view model is constructed
                        // from a log whose CreatedBy already holds the resolved name.
                        ExpenseAuditLogs.AddRange(resonse.Select(x => new ExpensesAuditLogResponseViewModel(x, NavigationContext)));
                    }
                }
                catch (System.OperationCanceledException)
                {
                    return;
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        public override void Cleanup()
        {
            if (_expenseAuditLogs != null)
            {
                _expenseAuditLogs.Cleanup();
                _expenseAuditLogs = null;
            }

            base.Cleanup();
        }
    }
}
