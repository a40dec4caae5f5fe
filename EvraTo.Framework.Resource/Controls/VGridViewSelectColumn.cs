using Telerik.Windows.Controls;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// The grid column of check boxes that select rows.
    /// </summary>
    public class VGridViewSelectColumn : GridViewSelectColumn
    {
    }
}
