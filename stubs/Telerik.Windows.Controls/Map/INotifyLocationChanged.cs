// Stand-in for Telerik UI for WPF's INotifyLocationChanged: an item that reports moving.

namespace Telerik.Windows.Controls.Map
{
    public interface INotifyLocationChanged
    {
    }
}
