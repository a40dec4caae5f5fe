// Stand-in for the DevExpress dashboard model's saved parameter value.
using System;

namespace DevExpress.DashboardCommon
{
    /// <summary>
    /// Holds a parameter's name, value and type, set once.
    /// </summary>
    public class DashboardParameterState
    {
        public DashboardParameterState(string name, object value, Type type)
        {
            Name = name;
            Value = value;
            Type = type;
        }

        public string Name { get; private set; }

        public object Value { get; private set; }

        public Type Type { get; private set; }
    }
}
