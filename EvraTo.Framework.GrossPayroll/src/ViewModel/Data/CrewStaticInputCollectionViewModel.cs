/*
 * Loads crew static-input rows for editing and wraps each record in a row view model carrying the
 * pension fund limit, travel days limit and pension applicability given to the constructor. After
 * the fetch, every row is tagged as joiner, leaver, both or neither relative to the request's date
 * range. Each row is also numbered from 1, has its overdue state set against the same range, has
 * its start dirty state set, and is subscribed so that any property change invokes the owner
 * callback. Cleanup drops the request and the callback.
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
    public class CrewStaticInputCollectionViewModel : BaseEditableCollection<CrewTransactionContracViewModel>
    {
        #region Variable

        private Action _raiseCommandChanges;
        private PayrollSummaryRequest _requestObject;
        private decimal? _maxTravelDays;
        private decimal? _maxPensionFund;
        /// <summary>
        /// Filled from the constructor's isPensionFundAvailable argument and copied onto every row.
        /// </summary>
        private bool _isPensionFundApplicable;

        #endregion


        #region Constructor

        public CrewStaticInputCollectionViewModel(INavigationContext context, PayrollSummaryRequest request, Action raiseCommandChanges, decimal? maxTravelDays, decimal? maxPensionFund, bool isPensionFundAvailable) : base(context)
        {
            _maxPensionFund = maxPensionFund;
            _maxTravelDays = maxTravelDays;
            _isPensionFundApplicable = isPensionFundAvailable;
            _raiseCommandChanges = raiseCommandChanges;
            _requestObject = request;
            Refresh();
        }

        #endregion


        #region Method

        public override async Task RefreshItems(CancellationToken token)
        {
            // With no request nothing is fetched.
            if (_requestObject != null)
            {
                List<CrewEarningDeductionSummaryResponse> result = null;
                AddIsBusy();
                // Cancellation is swallowed and leaves result null, so nothing is added. The busy
                // marker is always released in finally.
                try
                {
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewForEditStaticInput(_requestObject, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                if (result != null && result.Any())
                {
                    AddRange(result.Select(x => new CrewTransactionContracViewModel(x, NavigationContext)
                    {
                        MaxPensionFund = _maxPensionFund,
                        MaxTravelDays = _maxTravelDays,
                        IsPensionFundApplicable = _isPensionFundApplicable
                    }));
                    int count = 0;
                    Items.ToList().ForEach(x =>
                    {
                        // Both bounds are inclusive. For a range of 1 to 31 March, a StartDate of
                        // 15 March makes the row a joiner, and an EndDate of 31 March also makes
                        // it a leaver. A null EndDate never counts as leaving.
                        bool joiner = _requestObject.FromDate <= x.StartDate && _requestObject.ToDate >= x.StartDate;
                        bool leaver = x.EndDate is not null && _requestObject.FromDate <= x.EndDate && _requestObject.ToDate >= x.EndDate;
                        // Joiner and leaver gives "J & L", joiner only gives "J", leaver only
                        // gives "L", and neither gives an empty string. The description on the
                        // next line follows the same mapping.
                        x.JoinerLeaver = joiner ? leaver ? "J & L" : "J" : leaver ? "L" : string.Empty;
                        x.JoinerLeaverDescription = joiner ? leaver ? "Joiner & Leaver" : "Joiner" : leaver ? "Leaver" : string.Empty;
                        // Pre-increment from zero gives numbers 1, 2, 3 across all items in list
                        // order.
                        x.SerialNumber = ++count;
                        x.SetOverDue(_requestObject.FromDate, _requestObject.ToDate);
                        x.SetStartMarkDirty();
                        // Only PropertyChanged is wired here. The rows' RaiseCommandChanged event
                        // is not subscribed.
                        x.PropertyChanged += CrewPropertyChanged;
                    });
                }

            }
        }
        /// <summary>
        /// Ignores the sender and the property name, so any change on any row triggers the
        /// callback.
        /// </summary>
        private void CrewPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventOccurred)
        {
            if (_raiseCommandChanges is not null)
            {
                _raiseCommandChanges();
            }
        }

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
