/*
 * Holds string constants for the Master Planner dashboard: the captions of its commands, the
 * confirmation messages shown before re-running or reloading a configuration, key names, and
 * display formats for history ranges.
 */
namespace EvraTo.Framework.Dashboard.MasterPlanner
{
    public class Constant
    {
        public const string MasterPlannerDashboard = "Master Planner Dashboard";
        public const string PublishOptimiserResult = "Publish";
        public const string DiscardOptimiserResult = "Discard";
        public const string ReloadConfiguration = "Reload Configuration";
        public const string ReRunConfiguration = "Re-run Configuration";
        public const string Refresh = "Refresh";
        public const string Export = "Export";
        public const string CancelRequest = "Cancel Request";
        /// <summary>
        /// These are key names rather than captions, and each value matches its field name except
        /// for IsOptimiseReRun.
        /// </summary>
        public const string MPDRunOptimiserEntityViewModel = "MPDRunOptimiserEntityViewModel";
        public const string OptimiserRequestId = "OptimiserRequestId";
        /// <summary>
        /// The stored value is "IsOptimiserreRun", so any lookup must use this constant and not a
        /// string built from the field name.
        /// </summary>
        public const string IsOptimiseReRun = "IsOptimiserreRun";
        public const string ReRunConfigurationAlertMessage = "You will now be re-directed to the controlling screen with the configuration parameters reloaded from this run. Select the vessel and berths that this reloaded configuration applies too, before running the optimizer.\nDo you want to proceed?";
        public const string ReloadTheProblem = "Reload the Problem";
        public const string ReloadTheProblemAlertMessage = "You will now be re-directed to the controlling screen to rerun the problem.  The problem parameters, vessels and berths will be selected for you.  Do you want to proceed?";
        public const string ConsiderLastXMonths = "ConsiderLastXMonths";
        public const string ConsiderAll = "ConsiderAll";
        /// <summary>
        /// Composite format string: passing 6 to string.Format gives "Last 6 Months".
        /// </summary>
        public const string ConsiderLastXMonthsDescription = "Last {0} Months";
        public const string ConsiderAllExpDescription = "OverAll";
    }
}
