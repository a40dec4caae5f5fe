/*
 * Picks display brush names for a work order statistics entry from its Label text when
 * OnInitialised runs. The label is tested against a fixed chain of exact matches followed by
 * substring matches, and the first hit sets BrushName. The separator brush defaults to one name
 * and changes only for overdue labels.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.ComponentModel.DataAnnotations;
    using System.Linq.Expressions;
    using System.Windows;

    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices;

    /// <summary>
    /// View Model Class for WorkOrderStatistics entity 
    /// </summary> 
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseEntityWrapper{EvraTo.Contracts.Custom.PlannedMaintenance.WorkOrderStatistics}" />
    public partial class WorkOrderStatisticsViewModel : BaseEntityWrapper<WorkOrderStatistics>
    {
        private string _brushName;

        private string _separatorBrushName;

        private void OnInitialised()
        {
            // A null, empty or whitespace label leaves both brush names untouched. Any other label
            // that matches no test below still gets BrushBorder as its separator but keeps its
            // earlier BrushName.
            if (!string.IsNullOrWhiteSpace(Label))
            {
                SeparatorBrushName = "BrushBorder";
                // Equals here is ordinal and case-sensitive, so "planned for" matches none of
                // these exact tests.
                if (Label.Equals("Planned For"))
                {
                    BrushName = "BrushVividOrange";
                }
                else if (Label.Equals("Total"))
                {
                    BrushName = "BrushBlack";
                }
                else if (Label.Equals("Req. Resch."))
                {
                    BrushName = "BrushOrange";
                }
                else if (Label.Equals("Scheduled"))
                {
                    BrushName = "BrushGray";
                }
                else if (Label.Equals("Reported"))
                {
                    BrushName = "BrushGreen";
                }
                else if (Label.Equals("Completed"))
                {
                    BrushName = "BrushGreen";
                }
                else if (Label.Contains("Ships WO"))
                {
                    // Substring tests start here and run in order, so a label containing both
                    // "Ships WO" and "OverDue" gets BrushPurple and keeps BrushBorder.
                    BrushName = "BrushPurple";
                }
                else if (Label.Contains("Defect WO"))
                {
                    BrushName = "BrushPurple";
                }
                else if (Label.Contains("OverDue"))
                {
                    BrushName = "BrushRed";
                    // Only the overdue case overrides the separator set above.
                    SeparatorBrushName = "BrushBlack";
                }
                else if (Label.Contains("Draft Report E-Form"))
                {
                    BrushName = "BrushOrange";
                }
            }
        }
    }
}
