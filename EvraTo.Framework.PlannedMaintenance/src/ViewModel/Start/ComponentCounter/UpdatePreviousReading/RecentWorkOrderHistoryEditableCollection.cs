/*
 * Loads the recent work orders for one component counter as editable rows, then adjusts their
 * readings to match the historical counter changes held in the wizard's shared request. The owning
 * wizard step builds it with a request, hands it the shared data through UpdateSharedDataObject,
 * and then refreshes it. RefreshItems fetches rows from the planned maintenance data service and
 * rewrites each row's previous, next and reported readings. ExternalChanges is raised after a load
 * and before each row update, so the owner can re-evaluate its commands.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentCounter.UpdatePreviousReading
{
    public class RecentWorkOrderHistoryEditableCollection : BaseEditableCollection<RecentWorkOrderHistoryResponseViewModel>
    {
        public RecentWorkOrderHistoryEditableCollection(INavigationContext navigationContext, RecentWorkOrderHistoryRequest request) : base(navigationContext) 
        {
            _request = request;
        }

        /// <summary>
        /// Design-time constructor: no request is set, so RefreshItems fetches nothing.
        /// </summary>
        public RecentWorkOrderHistoryEditableCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode) { }
        }

        public override async Task RefreshItems(CancellationToken token)
        {
            // The busy marker is removed in finally, so a failed or cancelled call does not leave
            // the view marked busy. A cancellation is swallowed and leaves response null, so no
            // rows are added.
            AddIsBusy();
            List<RecentWorkOrderHistoryResponse> response = null;

            try
            {
                if (_request != null)
                { response = await VMService.DataService.VesselPMSService.GetRecentWorkOrderHistoryToUpdate(request: _request, token); }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
               
            if (response != null && response.Any())
            {
                // This line runs only when the request was set, so _request is not null here. Each
                // row records the request's interval type and vessel.
                AddRange(response.Select(x => new RecentWorkOrderHistoryResponseViewModel(x, NavigationContext) { SelectedIntervalTypeId = _request.PjiId, VesselId = _request.VesselId}));
            }

            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach((wo) =>
                {
                  if (_sharedData != null)
                  {
                        if (_sharedData.HistoricalReadingsToUpdate != null && _sharedData.HistoricalReadingsToUpdate.Any())
                        {
                            // Dates are compared for exact equality. A historical reading replaces
                            // a row's previous or next values only when its ReadingDate equals
                            // that row's date exactly.
                            var prevReading = _sharedData.HistoricalReadingsToUpdate.FirstOrDefault(rd => wo.PreviousCounterReadingDate == rd.ReadingDate);
                            if (prevReading != null)
                            {
                                wo.PreviousMeterCounterReading = prevReading.NewTotalMeterReading;
                                wo.PreviousCounterReading = prevReading.NewCumulativeReading;
                            }

                            var nextReading = _sharedData.HistoricalReadingsToUpdate.FirstOrDefault(rd => wo.NextCounterReadingDate == rd.ReadingDate);
                            if (nextReading != null)
                            {
                                wo.NextMeterCounterReading = nextReading.NewTotalMeterReading;
                                wo.NextCounterReading = nextReading.NewCumulativeReading;
                            }
                        }

                        if (_sharedData.CounterToUpdate != null)
                        {
                            // The adjustment is added to each row in Items on every run. For
                            // example, a reported reading of 1000 with an adjustment of 50 becomes
                            // 1050.
                            wo.ReportedMeterReading = wo.ReportedMeterReading + _sharedData.CounterToUpdate.AdjustmentValue;
                        }
                    }
                });
            }

            RaiseExternalChanges();
        }

        protected override void UpdateItem(RecentWorkOrderHistoryResponseViewModel item)
        {
            // The owner is notified before the base update runs, so its commands can reflect the
            // edit.
            RaiseExternalChanges();
            base.UpdateItem(item);
        }

        protected override bool ValidateItem(RecentWorkOrderHistoryResponseViewModel item, IDictionary<string, object> oldValues)
        {
            return item.Validate();
        }

        public void UpdateSharedDataObject(UpdateHistoricalCounterReadingRequestViewModel sharedData)
        {
            _sharedData = sharedData;
        }
        private void RaiseExternalChanges()
        {
            ExternalChanges?.Invoke();
        }

        /// <summary>
        /// Releases the request and the shared data, calling Cleanup on the shared data object. It
        /// then drops the ExternalChanges handler before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_request != null)
            { _request = null; }

            if (_sharedData != null)
            {
                _sharedData.Cleanup();
                _sharedData = null;
            }

            ExternalChanges = null;

            base.Cleanup();
        }

        #region Internal Objects
        RecentWorkOrderHistoryRequest _request;
        UpdateHistoricalCounterReadingRequestViewModel _sharedData;
        public Action ExternalChanges;
        #endregion
    }
}
