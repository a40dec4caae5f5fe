/*
 * Describes a node with a label, an icon, a context menu, a flag for whether it is a report, and a
 * double-click action.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Reports
{
    public interface IReportNode
    {
        string Label { get; }
        BaseIconViewModel Icon { get; }
        MenuItem ContextMenu { get; }
        bool IsReport { get; }
        void DoubleClick();
    }
}
