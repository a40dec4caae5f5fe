// Stand-in for the DevExpress dashboard model's object data source: a data source over objects of one type.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.DataAccess.Native;

namespace DevExpress.DashboardCommon
{
    public class DashboardObjectDataSource : IDashboardDataSource, IDataSetProvider, ISupportInitialize
    {
        private readonly List<CalculatedField> _calculatedFields = new List<CalculatedField>();

        public string ComponentName { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The type of the objects, or an object that holds them.
        /// </summary>
        public object DataSource { get; set; }

        public string Filter { get; set; }

        public List<CalculatedField> CalculatedFields
        {
            get { return _calculatedFields; }
        }

        public IDataSetProvider GetDataSourceInternal()
        {
            return this;
        }

        /// <summary>
        /// An object data source holds one data set, named after the source's component.
        /// </summary>
        public IEnumerable<string> GetDataSets()
        {
            return new[] { ComponentName };
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
