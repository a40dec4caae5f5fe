/*
 * Plain holder pairing a start date with a timesheet tracker search result. It raises no change
 * notifications.
 */
using System;
using EvraTo.Contracts.Custom.ZENNOZA;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    public class CrewTimesheetParameters
    {
        public DateTime FromDate { get; set; }
        public TimesheetTrackerSearchResponse TimesheetTracker { get; set; }
    }
}
