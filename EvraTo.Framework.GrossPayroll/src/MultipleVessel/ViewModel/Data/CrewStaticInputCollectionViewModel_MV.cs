/*
 * Loads the crew contract rows used to edit static payroll inputs across vessels and wraps each
 * one with the pension, travel-day and access settings given to the constructor. Rows are
 * numbered, checked for overdue dates within the request's range, and given a clean dirty-tracking
 * baseline. When one row's IsLeaver changes, every row with the same CrewId takes the same value.
 * Any property change on a row invokes the supplied callback so the owner can re-evaluate its
 * commands.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data
{
    public class CrewStaticInputCollectionViewModel_MV : BaseEditableCollection<CrewTransactionContracViewModel>
    {
        /// <summary>
        /// Invoked after every property change on any row, including changes made while leaver
        /// values are being copied.
        /// </summary>
        private Action _raiseCommandChanges;
        private PayrollSummaryRequest _requestObject;
        private decimal? _maxTravelDays;
        private decimal? _maxPensionFund;
        private bool _isPensionFundApplicable;
        private string _ppcId;
        private bool _hasCrewListAccess;
        /// <summary>
        /// Stops the leaver copy from starting again while its own assignments raise IsLeaver
        /// changes.
        /// </summary>
        private bool _checkLeaverFlag = false;
        public CrewStaticInputCollectionViewModel_MV(INavigationContext context, PayrollSummaryRequest request, Action raiseCommandChanges, decimal? maxTravelDays, decimal? maxPensionFund, bool isPensionFundAvailable, string ppcId,bool hasCrewListAccess) : base(context)
        {
            _hasCrewListAccess = hasCrewListAccess;  
            _maxPensionFund = maxPensionFund;
            _maxTravelDays = maxTravelDays;
            _isPensionFundApplicable = isPensionFundAvailable;
            _raiseCommandChanges = raiseCommandChanges;
            _requestObject = request;
            _ppcId = ppcId;
            // Refresh runs last, after every setting it relies on has been stored.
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
                    // The lookup is sent with no vessel filter, which also changes the request
                    // object held here.
                    _requestObject.VesselId = null;
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewForEditStaticInput_MV(this._requestObject,_ppcId, token);
                }
                catch (OperationCanceledException)
                { } //Do nothing
                finally
                {
                    RemoveIsBusy();
                }
                if (result != null && result.Any())
                {
                    AddRange(result.Select(x => new CrewTransactionContracViewModel(x, this.NavigationContext) { MaxPensionFund = _maxPensionFund, MaxTravelDays=_maxTravelDays, IsPensionFundApplicable = _isPensionFundApplicable,HasCrewListAccess= _hasCrewListAccess }));
                    // Serial numbers start at 1 and run over all Items, so three rows get 1, 2 and
                    // 3. SetStartMarkDirty runs after SetOverDue, so the overdue values become
                    // part of the starting state.
                    int count = 0;
                    Items.ToList().ForEach(x =>
                    {
                        x.SerialNumber = ++count;
                        x.SetOverDue(_requestObject.FromDate, _requestObject.ToDate);
                        x.SetStartMarkDirty();
                        x.PropertyChanged += CrewPropertyChanged;
                    });
                }
            }
        }
        /// <summary>
        /// For example, crew 7 has two rows and IsLeaver is set on one of them. The guard is
        /// raised, both rows get the value, and the nested IsLeaver events skip the copy because
        /// the guard is up. The command callback still runs for each of these events.
        /// </summary>
        private void CrewPropertyChanged(object sender, PropertyChangedEventArgs eventOccurred)
        {
            if (eventOccurred != null && sender != null)
            {
                CrewTransactionContracViewModel objLeaver = sender as CrewTransactionContracViewModel;
                if (eventOccurred.PropertyName == "IsLeaver" && !_checkLeaverFlag)
                {
                    if ((this.Items.Count(x => x.CrewId == objLeaver.CrewId)) > 1)
                    {
                        _checkLeaverFlag = true;
                        this.Items.Where(x => x.CrewId == objLeaver.CrewId).ToList().ForEach(x => x.IsLeaver = objLeaver.IsLeaver);
                        _checkLeaverFlag = false;
                    }
                }
            }
            if (_raiseCommandChanges != null)
            {
                _raiseCommandChanges();
            }
        }
        /// <summary>
        /// Dropping the callback stops rows that are still subscribed from reaching the owner after
        /// cleanup.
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
