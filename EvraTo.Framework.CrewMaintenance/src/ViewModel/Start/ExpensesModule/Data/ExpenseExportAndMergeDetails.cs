/*
 * Holds the per-expense values used for export and merging: crew, rank, vessel and category text,
 * an optional submission date, and a list of image ids. Every member is a plain settable property
 * with no logic.
 */
using System;
using System.Collections.Generic;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpensesModule.Data
{
    /// <summary>
    /// Class to store data related to export and merge.
    /// </summary>
    public class ExpenseExportAndMergeDetails
    {

        #region Properties
        public string Category { get; set; }
        public string RankShortCode { get; set; }
        public string CrewLastName { get; set; }
        public string CrewPcn { get; set; }
        public string CrwId { get; set; }
        public string VesselName { get; set; }
        /// <summary>
        /// The list can be null until a caller sets it.
        /// </summary>
        public List<int> ImageIds { get; set; }
        public DateTime? SubmittedOnDate { get; set; }

        #endregion

    }
}
