/*
 * Holds one detail row of vessel, rank, seafarer, DUE and estimated sign-on as a bindable view
 * model. Each property's setter hands its backing field by reference to the base class's Set,
 * together with a lambda naming the property, so the name is checked at compile time.
 */
using System;

namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Data
{
    public class DummyPlanningCellRowDetailsEntity : EvraTo.Framework.Common.ViewModel.BaseViewModel
    {
        #region Propeties

        private string _vesselName;

        private string _rank;

        private string _seafarerName;

        /// <summary>
        /// Kept as a string, so whatever format DUE arrives in is stored as given, with no date
        /// parsing or range check here.
        /// </summary>
        private string _due;

        /// <summary>
        /// A non-nullable DateTime, so a row whose sign-on was never set shows DateTime.MinValue.
        /// </summary>
        private DateTime _estimatedSignOn;

        public string VesselName
        {
            get
            {
                return _vesselName;
            }
            set
            {
                Set<string>(() => VesselName, ref _vesselName, value);
            }
        }

        public string Rank
        {
            get
            {
                return _rank;
            }
            set
            {
                Set<string>(() => Rank, ref _rank, value);
            }
        }

        public string SeafarerName
        {
            get
            {
                return _seafarerName;
            }
            set
            {
                Set<string>(() => SeafarerName, ref _seafarerName, value);
            }
        }

        public string DUE
        {
            get
            {
                return _due;
            }
            set
            {
                Set<string>(() => DUE, ref _due, value);
            }
        }

        public DateTime EstimatedSignOn
        {
            get
            {
                return _estimatedSignOn;
            }
            set
            {
                Set<DateTime>(() => EstimatedSignOn, ref _estimatedSignOn, value);
            }
        }
        #endregion
    }
}
