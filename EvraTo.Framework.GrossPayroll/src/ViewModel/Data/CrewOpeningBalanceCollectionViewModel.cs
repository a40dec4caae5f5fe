/*
 * Loads crew opening-balance rows for editing from the gross payroll service and wraps each record
 * in an editable row view model. The constructor stores the request, the ppc id and an owner
 * callback, then calls Refresh. RefreshItems fetches the rows, adds them and prepares every item:
 * it sets the overdue state against the request's date range, sets the start dirty state, numbers
 * the rows from 1 and wires them to the callback. Cleanup drops the request and the callback
 * before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    public class CrewOpeningBalanceCollectionViewModel : BaseEditableCollection<CrewTransactionContracViewModel>
    {
        #region Variables

        /// <summary>
        /// Invoked whenever any loaded row raises PropertyChanged. It is set to null by Cleanup,
        /// after which CrewPropertyChanged does nothing.
        /// </summary>
        private Action _raiseCommandChanges;
        private PayrollSummaryRequest _requestObject;
        private string _ppcId;

        #endregion


        #region Constructor

        public CrewOpeningBalanceCollectionViewModel(INavigationContext context, PayrollSummaryRequest request, Action raiseCommandChanges, string ppcId) : base(context)
        {
            _requestObject = request;
            _ppcId = ppcId;
            _raiseCommandChanges = raiseCommandChanges;
            Refresh();
        }

        #endregion


        #region Method

        public override async Task RefreshItems(CancellationToken token)
        {
            // With no request nothing is fetched, and any existing items are left as they are.
            if (_requestObject != null)
            {
                int srNo = 1;
                List<CrewEarningDeductionSummaryResponse> result = null;
                AddIsBusy();
                // Cancellation is swallowed and leaves result null, so no rows are added. The busy
                // marker is released in finally whether the call succeeds, is cancelled or throws.
                try
                {
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewForEditOpeningBalance(_requestObject, _ppcId, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                if (result != null && result.Any())
                {
                    AddRange(result.Select(x => new CrewTransactionContracViewModel(x, NavigationContext)));
                    // The loop walks every entry in Items, not only the rows just added, and
                    // numbers them 1, 2, 3 in list order.
                    Items.ToList().ForEach(x =>
                    {
                        x.SetOverDue(_requestObject.FromDate, _requestObject.ToDate);
                        x.SetStartMarkDirty();
                        x.PropertyChanged += CrewPropertyChanged;
                        // The row's own RaiseCommandChanged event invokes the same callback
                        // directly, in addition to the PropertyChanged route.
                        x.RaiseCommandChanged += _raiseCommandChanges;
                        x.SerialNumber = srNo++;
                    });
                }
            }
        }
        /// <summary>
        /// Ignores the sender and the property name, so a change to any property of any row
        /// triggers the callback.
        /// </summary>
        private void CrewPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventOccurred)
        {
            if (_raiseCommandChanges is not null)
            {
                _raiseCommandChanges();
            }
        }

        /// <summary>
        /// With the request cleared, a later RefreshItems fetches nothing.
        /// </summary>
        public override void Cleanup()
        {
            _requestObject = null;
            if (_raiseCommandChanges is not null)
            {
                _raiseCommandChanges = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
