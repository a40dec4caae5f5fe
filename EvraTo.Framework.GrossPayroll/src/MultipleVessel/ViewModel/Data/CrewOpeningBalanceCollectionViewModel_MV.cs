/*
 * Loads the crew opening-balance rows for one payroll request and wraps each row in an editable
 * view model. Any change on a row is passed on to a callback the caller supplies. The constructor
 * stores the request, the ppc id and the callback, then calls Refresh. RefreshItems fetches the
 * rows, marks each one and subscribes to its events. Cleanup drops the request and the callback.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data
{
    public class CrewOpeningBalanceCollectionViewModel_MV : BaseEditableCollection<CrewTransactionContracViewModel>
    {
        private System.Action _raiseCommandChanges;

        private PayrollSummaryRequest _requestObject;
        private string _ppcId;

        private int _crewCount;
        public int CrewCount
        {
            get { return _crewCount; }
            set { Set(() => CrewCount, ref _crewCount, value); }
        }


        public CrewOpeningBalanceCollectionViewModel_MV(INavigationContext context, PayrollSummaryRequest request, System.Action raiseCommandChanges, string ppcId)
            : base(context)
        {
            _requestObject = request;
            _ppcId = ppcId;

            _raiseCommandChanges = raiseCommandChanges;
            Refresh();
        }


        public override async Task RefreshItems(CancellationToken token)
        {
            // A null request, as left by Cleanup, skips loading entirely and leaves Items
            // unchanged.
            if (_requestObject != null)
            {
                var result = null as System.Collections.Generic.List<CrewEarningDeductionSummaryResponse>;

                AddIsBusy();

                try
                {
                    // On cancellation the exception is swallowed, result stays null and no rows
                    // are added. Other exceptions still propagate once finally removes the busy
                    // flag.
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewForEditOpeningBalance_MV(_requestObject, _ppcId, token);
                }
                catch (System.OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (result != null && result.Any())
                {
                    AddRange(result.Select(x => new CrewTransactionContracViewModel(x, NavigationContext)));

                    // Each row gets its overdue state from the request's date range and a starting
                    // dirty baseline. Both of its change events are routed to the caller's
                    // callback.
                    Items.ToList().ForEach(x =>
                    {
                        x.SetOverDue(_requestObject.FromDate, _requestObject.ToDate);
                        x.SetStartMarkDirty();
                        x.PropertyChanged += CrewPropertyChanged;
                        x.RaiseCommandChanged += _raiseCommandChanges;
                    });

                    // Counts distinct crew, not rows: rows for crew A, A and B give 2 while Items
                    // holds three.
                    CrewCount = result.GroupBy(x => x.CrewId).Count();
                }
            }
        }

        /// <summary>
        /// Ignores which property changed; any change on a row only re-triggers the caller's
        /// command refresh.
        /// </summary>
        private void CrewPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventOccurred)
        {
            if (_raiseCommandChanges != null)
                _raiseCommandChanges.Invoke();
        }

        public override void Cleanup()
        {
            _requestObject = null;
            if (_raiseCommandChanges != null)
                _raiseCommandChanges = null;
            base.Cleanup();
        }
    }
}
