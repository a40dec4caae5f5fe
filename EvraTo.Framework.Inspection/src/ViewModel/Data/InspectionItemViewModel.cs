/*
 * Holds one inspection row for display. Id, name, inspector and date are fixed at construction.
 * Location, vessel, the outstanding, overdue and total counts, and their KPI values are observable
 * and settable afterwards.
 */
using GalaSoft.MvvmLight;
using System;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Inspection.ViewModel.Data
{
    public class InspectionItemViewModel : ObservableObject
    {
        /// <summary>
        /// The four readonly fields are assigned only in the constructor, and their properties have
        /// no setters, so they never raise change notifications.
        /// </summary>
        private readonly string _id;

        private readonly string _name;

        private readonly string _inspectedBy;

        private readonly DateTime _dateInspected;

        /// <summary>
        /// Seeded by the constructor but settable later through Location, which notifies bindings.
        /// </summary>
        private string _location;

        private string _vesselId;

        private string _vesselName;

        /// <summary>
        /// Each count has a KPI companion that is set separately; nothing here derives the KPI from
        /// its count.
        /// </summary>
        private int _outstanding;

        private KPI _outstandingKPI;

        private int _overdue;

        private KPI _overdueKPI;

        private int _total;

        private KPI _totalKPI;

        public string Id
        {
            get { return _id; }
        }

        public string Name
        {
            get { return _name; }
        }

        public string InspectedBy
        {
            get { return _inspectedBy; }
        }

        public DateTime DateInspected
        {
            get { return _dateInspected; }
        }

        public string Location
        {
            get { return _location; }
            set { Set(() => Location, ref _location, value); }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        public int Outstanding
        {
            get { return _outstanding; }
            set { Set(() => Outstanding, ref _outstanding, value); }
        }

        public KPI OutstandingKPI
        {
            get { return _outstandingKPI; }
            set { Set(() => OutstandingKPI, ref _outstandingKPI, value); }
        }

        public int Overdue
        {
            get { return _overdue; }
            set { Set(() => Overdue, ref _overdue, value); }
        }

        public KPI OverdueKPI
        {
            get { return _overdueKPI; }
            set { Set(() => OverdueKPI, ref _overdueKPI, value); }
        }

        public int Total
        {
            get { return _total; }
            set { Set(() => Total, ref _total, value); }
        }

        public KPI TotalKPI
        {
            get { return _totalKPI; }
            set { Set(() => TotalKPI, ref _totalKPI, value); }
        }

        /// <summary>
        /// Writes _location straight to the field, so construction raises no PropertyChanged event.
        /// Vessel fields, counts and KPIs keep their defaults (null or 0) until they are set.
        /// </summary>
        public InspectionItemViewModel(string id, string name, string inspectedBy, DateTime dateInspected, string location)
        {
            _id = id;
            _name = name;
            _inspectedBy = inspectedBy;
            _dateInspected = dateInspected;
            _location = location;
        }
    }
}
