/*
 * Holds the inputs for an optimiser run as bindable properties: planning cells, rank categories,
 * ranks, a horizon in weeks, a date range and a vessel type. Every setter passes the new value and
 * a property expression to the base Set helper, so all changes go through one path. No property
 * checks its value against another, and nothing is computed here.
 */
using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Data
{
    public class MPDRunOptimiserEntityViewModel : BaseViewModel
    {
        #region Private members

        private List<string> _planningCellIdList;

        private List<string> _rankCategoryIdList;

        private List<string> _rankIdList;

        private int? _planningHorizonInWeeks;

        private DateTime? _fromDate;

        private DateTime? _toDate;

        private Lookup _vesselType;

        #endregion
        #region Public properties

        /// <summary>
        /// The three list properties are swapped only as whole references. Adding or removing items
        /// on the list returned by the getter never reaches Set, so only a newly assigned list goes
        /// through the setter.
        /// </summary>
        public List<string> PlanningCellIdList
        {
            get
            {
                return _planningCellIdList;
            }
            set
            {
                Set(() => PlanningCellIdList, ref _planningCellIdList, value);
            }
        }

        public List<string> RankCategoryIdList
        {
            get
            {
                return _rankCategoryIdList;
            }
            set
            {
                Set(() => RankCategoryIdList, ref _rankCategoryIdList, value);
            }
        }

        public List<string> RankIdList
        {
            get
            {
                return _rankIdList;
            }
            set
            {
                Set(() => RankIdList, ref _rankIdList, value);
            }
        }

        /// <summary>
        /// Nullable, so the horizon can be left unset independently of the date range.
        /// </summary>
        public int? PlanningHorizonInWeeks
        {
            get
            {
                return _planningHorizonInWeeks;
            }
            set
            {
                Set(() => PlanningHorizonInWeeks, ref _planningHorizonInWeeks, value);
            }
        }

        /// <summary>
        /// FromDate and ToDate are separate nullable values. Nothing here requires FromDate to come
        /// before ToDate or both to be set together.
        /// </summary>
        public DateTime? FromDate
        {
            get
            {
                return _fromDate;
            }
            set
            {
                Set(() => FromDate, ref _fromDate, value);
            }
        }

        public DateTime? ToDate
        {
            get
            {
                return _toDate;
            }
            set
            {
                Set(() => ToDate, ref _toDate, value);
            }
        }

        /// <summary>
        /// Lookup comes from the shared common contracts and is stored by reference like the lists.
        /// </summary>
        public Lookup VesselType
        {
            get
            {
                return _vesselType;
            }
            set
            {
                Set(() => VesselType, ref _vesselType, value);
            }
        }
        #endregion
    }
}
