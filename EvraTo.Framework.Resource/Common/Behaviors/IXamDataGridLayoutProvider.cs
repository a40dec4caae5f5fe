using System;
using System.Collections.Generic;
using Infragistics.Windows.DataPresenter;

namespace EvraTo.Framework.Resource.Common.Behaviors
{
    /// <summary>
    /// Supplies the field layouts (columns, widths, sorting) of a data grid for one type of row.
    /// </summary>
    public interface IXamDataGridLayoutProvider
    {
        /// <summary>
        /// Tells whether the provider lays out rows of the given type.
        /// </summary>
        bool HandlesType(Type type);

        /// <summary>
        /// Creates the layouts.
        /// </summary>
        List<FieldLayout> CreateLayouts();
    }
}
