using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using EvraTo.Framework.Common.Model.Marine.V1.PscInspection;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// A search over tags: the tags offered and the ones the user picked.
    /// </summary>
    /// <typeparam name="T">The kind of tag.</typeparam>
    public abstract class BaseTagSearchViewModel<T> : BaseViewModel
        where T : BaseTagSearchItem
    {
        private ObservableCollection<T> _tags = new ObservableCollection<T>();

        /// <summary>
        /// Gets or sets the tags offered.
        /// </summary>
        public ObservableCollection<T> Tags
        {
            get { return _tags; }
            set { Set(() => Tags, ref _tags, value); }
        }

        /// <summary>
        /// Gets the tags the user picked; null when none is picked.
        /// </summary>
        public List<T> GetSelectedTags()
        {
            var selected = _tags?.Where(t => t.IsSelected).ToList();
            return selected != null && selected.Any() ? selected : null;
        }
    }
}
