// Stand-in for the DevExpress dashboard model's DashboardParameter: a named, typed value.
using System;
using DevExpress.Data;

namespace DevExpress.DashboardCommon
{
    public class DashboardParameter : IParameter
    {
        public DashboardParameter()
        {
        }

        public DashboardParameter(string name, Type type, object value)
        {
            Name = name;
            Type = type;
            Value = value;
        }

        public string Name { get; set; }

        public Type Type { get; set; }

        public object Value { get; set; }
    }
}
