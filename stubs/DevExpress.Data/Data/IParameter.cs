// Stand-in for DevExpress.Data's IParameter: a named, typed value handed to a data source.
using System;

namespace DevExpress.Data
{
    public interface IParameter
    {
        string Name { get; }

        Type Type { get; }

        object Value { get; set; }
    }
}
