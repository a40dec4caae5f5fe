// Stand-in for the DevExpress dashboard model's data item: a data member bound into an item.
using System.ComponentModel;

namespace DevExpress.DashboardCommon
{
    public abstract class DataItem : ISupportInitialize
    {
        private readonly DataItemNumericFormat _numericFormat = new DataItemNumericFormat();

        public string DataMember { get; set; }

        public string Name { get; set; }

        public DataItemNumericFormat NumericFormat
        {
            get { return _numericFormat; }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
