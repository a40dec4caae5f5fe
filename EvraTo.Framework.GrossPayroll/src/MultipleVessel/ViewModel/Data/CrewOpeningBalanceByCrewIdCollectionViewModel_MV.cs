/*
 * Loads the opening-balance rows of one crew member, identified by a ppc id within a payroll
 * request, for editing. The constructor stores the request, the id and a change callback, then
 * calls Refresh. RefreshItems fetches the rows, wraps each one, sets its overdue state for the
 * request's date range and its dirty baseline, and connects it to the callback. Any property
 * change on any row, and each row's own command notification, ends up calling that one callback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data
{
    public class CrewOpeningBalanceByCrewIdCollectionViewModel_MV : BaseEditableCollection<CrewTransactionContracViewModel>
    {
        private Action _raiseCommandChanges;
        private PayrollSummaryRequest _requestObject;
        private string _ppcId;

        private int _crewCount;
        public int CrewCount
        {
            get => _crewCount;
            set => Set(() => CrewCount, ref _crewCount, value);
        }

        private bool _hasCrewListAccess;
        public bool HasCrewListAccess
        {
            get => _hasCrewListAccess;
            set => Set(() => HasCrewListAccess, ref _hasCrewListAccess, value);
        }

        /// <summary>
        /// The fields are assigned before Refresh is called, so a load started from there sees the
        /// request, the id and the callback.
        /// </summary>
        public CrewOpeningBalanceByCrewIdCollectionViewModel_MV(INavigationContext context, PayrollSummaryRequest request, Action raiseCommandChanges, string ppcId) : base(context)
        {
            _requestObject = request;
            _ppcId = ppcId;
            _raiseCommandChanges = raiseCommandChanges;
            Refresh();
        }

        public override async Task RefreshItems(CancellationToken token)
        {
            if (_requestObject != null)
            {
                List<CrewEarningDeductionSummaryResponse> result = null;
                AddIsBusy();
                try
                {
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI
                       .GetCrewForEditOpeningBalanceByCrewId_MV(_requestObject, _ppcId, token);
                }
                catch (OperationCanceledException)
                {
                    
                }
                finally
                {
                    RemoveIsBusy();
                }
                // A cancelled fetch leaves result null, and the collection is left unchanged.
                if (result != null)
                {
                    if (result.Any())
                    {
                        AddRange(result.Select(x => new CrewTransactionContracViewModel(x, NavigationContext)));
                        // Goes over all Items, not only the rows just added. Any rows already
                        // present are set up again and get the callback once more through +=.
                        Items.ToList().ForEach(x =>
                        {
                            x.SetOverDue(_requestObject.FromDate, _requestObject.ToDate);
                            x.SetStartMarkDirty();
                            x.PropertyChanged += CrewPropertyChanged;
                            x.RaiseCommandChanged += _raiseCommandChanges;
                            // The flag is copied when rows load; changing HasCrewListAccess later
                            // does not update existing rows.
                            x.HasCrewListAccess = HasCrewListAccess;
                        });
                        // Counted from the fetched result, not from Items, so rows already in the
                        // collection do not change it.
                        CrewCount = result.GroupBy(x => x.CrewId).Count();
                    }
                }
            }
        }

        /// <summary>
        /// Fires the callback for every property change, whatever the property; after Cleanup the
        /// callback is null and this does nothing.
        /// </summary>
        private void CrewPropertyChanged(object sender, PropertyChangedEventArgs eventOccurred)
        {
            if (_raiseCommandChanges != null)
            {
                _raiseCommandChanges();
            }
        }
        /// <summary>
        /// Only the request and the callback are released here; the row handlers added in
        /// RefreshItems stay attached.
        /// </summary>
        public override void Cleanup()
        {
            _requestObject = null;
            if (_raiseCommandChanges != null)
            {
                _raiseCommandChanges = null;
            }

            base.Cleanup();
        }
    }
}
