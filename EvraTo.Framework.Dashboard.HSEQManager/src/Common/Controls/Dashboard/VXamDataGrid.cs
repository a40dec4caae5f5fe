using Infragistics.Windows.DataPresenter;

namespace EvraTo.Framework.Dashboard.HSEQManager.Common.Controls.Dashboard
{
    /// <summary>
    /// The dashboard's data grid: shows its rows with the field layouts a layout behaviour gives it.
    /// </summary>
    public class VXamDataGrid : DataPresenterBase
    {
    }
}
