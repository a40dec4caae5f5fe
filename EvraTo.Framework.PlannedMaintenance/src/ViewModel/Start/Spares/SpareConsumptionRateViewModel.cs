/*
 * Loads consumption data for one vessel inventory item and turns it into chart state: a list of
 * per-period view models, vertical axis bounds and a header that carries the year span. Refresh is
 * the single entry point. It fetches the data and replaces ConsumptionList, and only then calls
 * SetMinMaxValue and SetConsumptionHeader. Both of those read the new list through its backing
 * field, so they must run after the assignment. A blank id, an empty result or a cancelled call
 * all end with an empty list, a 0 to 10 axis and the bare header.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    public class SpareConsumptionRateViewModel : BaseViewModel
    {
        /// <summary>
        /// Set only by the first constructor; when it is null or whitespace, Refresh skips the
        /// service call.
        /// </summary>
        String _vesselInventoryId;

        private String _consumptionRateHeader;
        public String ConsumptionRateHeader
        {
            get { return _consumptionRateHeader; }
            set { Set(() => ConsumptionRateHeader, ref _consumptionRateHeader, value); }
        }

        private Int32 _averageBurnRate;
        public Int32 AverageBurnRate
        {
            get { return _averageBurnRate; }
            set { Set(() => AverageBurnRate, ref _averageBurnRate, value); }
        }

        private SpecialisedObservableCollection<InventoryConsumptionDataViewModel> _consumptionList;
        public SpecialisedObservableCollection<InventoryConsumptionDataViewModel> ConsumptionList
        {
            get { return _consumptionList; }
            set { Set(() => ConsumptionList, ref _consumptionList, value); }
        }

        private Int32 _minVerticalAxisValue;
        public Int32 MinVerticalAxisValue
        {
            get { return _minVerticalAxisValue; }
            set { Set(() => MinVerticalAxisValue, ref _minVerticalAxisValue, value); }
        }

        private Int32 _maxVerticalAxisValue;
        public Int32 MaxVerticalAxisValue
        {
            get { return _maxVerticalAxisValue; }
            set { Set(() => MaxVerticalAxisValue, ref _maxVerticalAxisValue, value); }
        }

        public SpareConsumptionRateViewModel(INavigationContext context, string vesselInventoryId)
            : base(context)
        {
            _vesselInventoryId = vesselInventoryId;
        }

        /// <summary>
        /// Design-time constructor stores no inventory id, so Refresh on this instance produces an
        /// empty list.
        /// </summary>
        public SpareConsumptionRateViewModel()
            : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }

        public async Task Refresh()
        {
            // The busy counter is raised before the request and lowered in finally, so a cancelled
            // or failing request still clears the indicator.
            AddIsBusy();
            List<InventoryConsumptionData> result = null;
            // Cancellation is swallowed and leaves result null, so the else branch below builds an
            // empty list instead of keeping old rows.
            try
            {
                if (!String.IsNullOrWhiteSpace(_vesselInventoryId))
                {
                    result = await VMService.DataService.SSMarinePMSInventoryAPI.GetInventoryConsumptionData(_vesselInventoryId);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A new collection replaces the old one rather than being filled in place, so the
            // binding sees a single property change.
            if (result != null && result.Any())
            {
                ConsumptionList = new SpecialisedObservableCollection<InventoryConsumptionDataViewModel>(NavigationContext,
                                          result.Select(r => new InventoryConsumptionDataViewModel(r, NavigationContext)));
            }
            else
            {
                ConsumptionList = new SpecialisedObservableCollection<InventoryConsumptionDataViewModel>(NavigationContext);
            }

            SetMinMaxValue();

            SetConsumptionHeader();
        }

        private void SetConsumptionHeader()
        {
            ConsumptionRateHeader = "Consumption Rate In Last";

            // With data, the year span is appended. For example, rows with Year values Y1 and Y2,
            // where Y1 is smaller, give "Consumption Rate In Last (Y1 - Y2)". A single row shows
            // the same year twice.
            if (_consumptionList != null && _consumptionList.Any())
            {
                var minYear = _consumptionList.Min(x => x.Year);
                var maxYear = _consumptionList.Max(x => x.Year);

                ConsumptionRateHeader += " (" + minYear.ToString() + " - " + maxYear.ToString() + ")";
            }
        }

        /// <summary>
        /// The axis starts at 0 to 10 and is widened only when there is data. The top becomes the
        /// highest received quantity, used quantity or AverageBurnRate, plus 10, and the computed
        /// lower bound is then replaced by 0. Example: received 2 to 8, used 1 to 12 and burn rate
        /// 0 give an axis of 0 to 22; an empty list keeps 0 to 10.
        /// </summary>
        private void SetMinMaxValue()
        {
            Int32 minCons = 0;
            Int32 maxRece = 0;
            MinVerticalAxisValue = minCons = 0;
            MaxVerticalAxisValue = maxRece = 10;
            if (_consumptionList != null && _consumptionList.Any())
            {
                minCons = _consumptionList.Min(x => x.ReceivedQuantity);
                maxRece = _consumptionList.Max(x => x.ReceivedQuantity);
                var maxCons = _consumptionList.Max(x => x.UsedQuantity);
                var minRece = _consumptionList.Min(x => x.UsedQuantity);

                MinVerticalAxisValue = minCons < minRece ? minCons : minRece;
                MaxVerticalAxisValue = maxRece > maxCons ? maxRece : maxCons;

                if (AverageBurnRate > MaxVerticalAxisValue)
                {
                    MaxVerticalAxisValue = AverageBurnRate;
                }

                MinVerticalAxisValue = 0;
                // The +10 leaves headroom above the tallest value; the floor of 5 below only takes
                // effect when the largest value is under -5.
                MaxVerticalAxisValue += 10;

                //Fail Safe reset to Default
                if (MaxVerticalAxisValue < 5)
                {
                    MaxVerticalAxisValue = 5;
                }
            }
        }

        #region Finalise

        /// <summary>
        /// Cleans up and drops the collection this class created before base cleanup;
        /// AverageBurnRate and the axis values are left as they are.
        /// </summary>
        public override void Cleanup()
        {

            if (_consumptionList != null)
            {
                _consumptionList.Cleanup();
                _consumptionList = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
