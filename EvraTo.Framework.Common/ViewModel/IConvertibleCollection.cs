using System.Collections;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// A collection that takes a control's selection (untyped items) as its own typed selection.
    /// </summary>
    public interface IConvertibleCollection
    {
        /// <summary>
        /// Replaces the collection's selection with the given items.
        /// </summary>
        void TypeCastSelectedItems(IEnumerable selectedItems);
    }
}
