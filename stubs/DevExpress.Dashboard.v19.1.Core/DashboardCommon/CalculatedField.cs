// Stand-in for the DevExpress dashboard model's calculated field: a named expression over a data source.
using System.ComponentModel;

namespace DevExpress.DashboardCommon
{
    public class CalculatedField : ISupportInitialize
    {
        public string Name { get; set; }

        public string Expression { get; set; }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
