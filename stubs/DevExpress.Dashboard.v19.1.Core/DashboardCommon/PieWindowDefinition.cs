// Stand-in for the DevExpress dashboard model's calculation window of a pie.
namespace DevExpress.DashboardCommon
{
    public class PieWindowDefinition : MeasureWindowDefinition
    {
        public PieWindowDefinitionMode DefinitionMode { get; set; }
    }
}
