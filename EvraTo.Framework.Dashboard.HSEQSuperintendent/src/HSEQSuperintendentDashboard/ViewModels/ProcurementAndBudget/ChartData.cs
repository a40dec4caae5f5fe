/*
 * Holds one value, percentage and label for each of eight fixed color slots of a chart, with one
 * ColorChartData per color.
 */
namespace HSEQSuperintendentDashboard.ViewModels.ProcurementAndBudget
{
    public class ChartData
    {
        public ColorChartData Blue { get; set; }
        public ColorChartData DarkBlue { get; set; }
        public ColorChartData LightBlue { get; set; }
        public ColorChartData Red { get; set; }
        public ColorChartData Green { get; set; }
        public ColorChartData DarkGreen { get; set; }
        public ColorChartData Yellow { get; set; }
        public ColorChartData LightGray { get; set; }
    }

    /// <summary>
    /// One chart segment: a label, its raw value and its share as a percentage.
    /// </summary>
    public class ColorChartData
    {
        public string Name { get; set; }
        public double Val { get; set; }
        public double Percent { get; set; }
    }
}
