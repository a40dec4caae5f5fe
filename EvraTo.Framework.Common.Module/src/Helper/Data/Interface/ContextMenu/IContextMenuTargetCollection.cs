using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.Helper.Data.Interface.ContextMenu
{
    /// <summary>
    /// The grid's item collection that builds the crew context menu for the clicked column.
    /// </summary>
    public interface IContextMenuTargetCollection
    {
        CrewContextMenuType? CurrentSate { get; set; }

        void OnContextMenuOpen(CrewContextMenuType? menuType);
    }
}
