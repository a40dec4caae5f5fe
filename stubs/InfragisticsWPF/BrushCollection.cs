// Stand-in for Infragistics' BrushCollection: a list of brushes, e.g. a palette for chart series.
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace Infragistics
{
    public class BrushCollection : ObservableCollection<Brush>
    {
    }
}
