/*
 * Dashboard tile view model that turns an incident summary into four chart rows (incident,
 * accident, near miss, unsafe act), each holding open and closed counts, plus a total of open
 * items and an axis step for the chart. Refresh checks the view key and then starts the load
 * without awaiting it, so base.Refresh runs while the load may still be pending. The load marks
 * the tile busy, rebuilds the list and always clears the busy mark. Cleanup empties and drops the
 * list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module;
using Microsoft.Practices.Prism.PubSubEvents;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared;
using System.Linq;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels;
using EvraTo.Framework.Dashboard.HSEQManager.Model;
using Unity;
using GalaSoft.MvvmLight;
using System.Windows;
using Contracts.Custom;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.HazOcc
{
    public class HazardousOccurrencesViewModel : TileViewModel
    {
        #region Variable

        string _selectedId;

        private bool _isInitialised;

        #region Normal List

        private int _total;

        public int Total
        {
            get { return this._total; }
            set { base.Set(ref _total, value, "Total"); }
        }

        private List<HazOcsCategoryDetail> _hazOcsVesselData;
        public List<HazOcsCategoryDetail> HazOcsVesselData
        {
            get
            {
                return this._hazOcsVesselData;
            }
            set
            {
                base.Set(() => this.HazOcsVesselData, ref this._hazOcsVesselData, value);
            }
        }

        private int _chartInterval;

        public int ChartInterval
        {
            get { return this._chartInterval; }
            set
            {
                base.Set(() => this.ChartInterval, ref this._chartInterval, value);
            }
        }
        #endregion

        #endregion Variable

        #region Connstructor

        public HazardousOccurrencesViewModel(IEventAggregator eventAggregator) :
           base(eventAggregator, "HSEQManagerHazardousOccurencesView", true)
        {
        }
        #endregion

        #region Function
        private async Task GetHazOcs(DashboardContentParameters parameter)
        {
            bool isEnteringMgmt = false;
            bool isLeftMgmt = false;
            bool isLeavingMgmt = false;
            int typeId = 0;
            if (parameter != null)
            {
                isEnteringMgmt = parameter.IsEnteringMgmt;
                isLeftMgmt = parameter.IsLeftMgmt;
                isLeavingMgmt = parameter.IsLeavingMgmt;

                // The chained assignments store the filter values on the inherited properties and
                // keep local copies in the same step.
                typeId = this.TypeId = parameter.TypeId;
                this._selectedId = this.SelectedId = parameter.SelectedFilterId;
            }
            base.AddIsBusy();
            try
            {
                // Cleared first so that a failed load, or data that is not an
                // IncidentDashboardSummary, leaves no stale rows bound to the chart.
                HazOcsVesselData = null;

                if (parameter.HazOccsData is IncidentDashboardSummary result)
                {
                    // Total counts only open items across the four categories; closed counts feed
                    // the chart rows but not this figure.
                    Total = (Convert.ToInt32(result.ObservationOpen))
                        + Convert.ToInt32(result.NearMissOpen)
                        + Convert.ToInt32(result.AccidentOpen)
                        + Convert.ToInt32(result.IncidentOpen);
                    List<HazOcsCategoryDetail> summaries = new List<HazOcsCategoryDetail>();
                    summaries.Add(new HazOcsCategoryDetail { Label = "Incident", IncidentClosed = Convert.ToInt32(result.IncidentClosed), IncidentOpen = Convert.ToInt32(result.IncidentOpen) });
                    summaries.Add(new HazOcsCategoryDetail { Label = "Accident", AccidentClosed = Convert.ToInt32(result.AccidentClosed), AccidentOpen = Convert.ToInt32(result.AccidentOpen) });
                    summaries.Add(new HazOcsCategoryDetail { Label = "Near Miss", NearMissClosed = Convert.ToInt32(result.NearMissClosed), NearMissOpen = Convert.ToInt32(result.NearMissOpen) });
                    // The Unsafe Act row is filled from the Observation fields of the summary.
                    summaries.Add(new HazOcsCategoryDetail { Label = "Unsafe Act", UnsafeActClosed = Convert.ToInt32(result.ObservationClosed), UnsafeActOpen = Convert.ToInt32(result.ObservationOpen) });


                    int highest = GetLargestNo(result);
                    // The step is a tenth of the largest category total, rounded with midpoints
                    // away from zero: 47 gives 4.7 and then 5, 45 gives 4.5 and then 5, and 4
                    // gives 0.4 and then 0.
                    ChartInterval = Convert.ToInt32(Math.Round(((double)highest) / 10, MidpointRounding.AwayFromZero));
                    // Clamped so the chart axis never gets a zero step when every category total
                    // is below 5.
                    if (ChartInterval < 1)
                        ChartInterval = 1;

                    HazOcsVesselData = summaries;
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                // Runs on success and on a swallowed exception alike, so each AddIsBusy is matched
                // by one RemoveIsBusy.
                base.RemoveIsBusy();
            }
        }
        private int GetLargestNo(IncidentDashboardSummary result)
        {
            // Adding nullable ints yields null if either side is null, so that category drops out
            // of Max, which ignores nulls.
            int?[] items = new int?[]  {
                (result.AccidentOpen) + (result.AccidentClosed),
                (result.IncidentClosed) + (result.IncidentOpen),
                (result.NearMissClosed) + (result.NearMissOpen),
                (result.ObservationClosed) + (result.ObservationOpen)
                };
            // If every sum is null, Max returns null and Convert.ToInt32 turns it into 0, which
            // the caller then clamps to a step of 1.
            return Convert.ToInt32(items.Max());
        }
        #endregion

        #region Override Functions

        public override void Refresh(DashboardContentParameters parameter)
        {
            // Accepts a parameter with a blank view key as a broadcast, or one whose key exactly
            // matches this tile's key.
            if (parameter != null
                && (string.IsNullOrWhiteSpace(parameter.ViewKey)
                    || (!string.IsNullOrWhiteSpace(parameter.ViewKey) && parameter.ViewKey.Equals("HSEQManagerHazardousOccurencesView"))))
            {
                _isInitialised = true;
                // Not awaited, so exceptions stay inside GetHazOcs, where they are swallowed.
                GetHazOcs(parameter);
            }
            base.Refresh(parameter);
        }

        public override void Cleanup()
        {
            if (HazOcsVesselData != null)
            {
                // The list is emptied and then the property set to null, so the setter raises a
                // change notice for bound views.
                HazOcsVesselData.Clear();
                HazOcsVesselData = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
