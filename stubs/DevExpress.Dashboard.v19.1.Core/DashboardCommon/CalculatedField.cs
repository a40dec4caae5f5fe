// Stand-in for the DevExpress dashboard model's calculated field: a named expression over a data source.
namespace DevExpress.DashboardCommon
{
    public class CalculatedField
    {
        public string Name { get; set; }

        public string Expression { get; set; }
    }
}
