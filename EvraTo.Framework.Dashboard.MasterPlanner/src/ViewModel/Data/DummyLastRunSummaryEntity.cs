/*
 * Holds the values of one last-run summary row as a bindable view model. It has five backing
 * fields, each exposed by a property whose setter goes through the base class's Set. Each setter
 * passes a lambda that names the property, so the name is checked at compile time instead of being
 * written as a string.
 */
using System;

namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Data
{
    public class DummyLastRunSummaryEntity : EvraTo.Framework.Common.ViewModel.BaseViewModel
    {
        #region Propeties

        private string _lastRunId;

        private string _solveType;

        private string _vesselType;

        /// <summary>
        /// A non-nullable DateTime, so an unset run date reads as DateTime.MinValue rather than
        /// null, unlike the string fields, which start as null.
        /// </summary>
        private DateTime _runDate;

        private string _masterPlannerName;

        public string LastRunId
        {
            get
            {
                return _lastRunId;
            }
            set
            {
                Set<string>(() => LastRunId, ref _lastRunId, value);
            }
        }

        public string SolveType
        {
            get
            {
                return _solveType;
            }
            set
            {
                Set<string>(() => SolveType, ref _solveType, value);
            }
        }

        public string VesselType
        {
            get
            {
                return _vesselType;
            }
            set
            {
                Set<string>(() => VesselType, ref _vesselType, value);
            }
        }

        public DateTime RunDate
        {
            get
            {
                return _runDate;
            }
            set
            {
                Set<DateTime>(() => RunDate, ref _runDate, value);
            }
        }

        public string MasterPlannerName
        {
            get
            {
                return _masterPlannerName;
            }
            set
            {
                Set<string>(() => MasterPlannerName, ref _masterPlannerName, value);
            }
        }
        #endregion
    }
}
