using System.Collections.Generic;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// A view model that takes dragged items.
    /// </summary>
    public interface IDropTarget
    {
        /// <summary>
        /// Tells whether the dragged items can be dropped here.
        /// </summary>
        /// <param name="data">The dragged items.</param>
        bool CanDrop(IEnumerable<IDragData> data);

        /// <summary>
        /// Takes the dropped items.
        /// </summary>
        /// <param name="data">The dropped items.</param>
        void Drop(IEnumerable<IDragData> data);
    }
}
