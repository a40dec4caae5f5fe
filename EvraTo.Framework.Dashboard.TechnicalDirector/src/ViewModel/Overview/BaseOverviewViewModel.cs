/*
 * Holds a content key and a filter index for overview view models. Both are fixed at construction,
 * and they default to null and 0 when a constructor omits them.
 */
using Unity;

namespace EvraTo.Framework.Dashboard.TechnicalDirector.ViewModel.Overview
{
    public class BaseOverviewViewModel
    {
        private readonly string _contentKey;
        private readonly int _filterIndex;

        public BaseOverviewViewModel()
        {
        }

        public BaseOverviewViewModel(string key)
        {
            _contentKey = key;
        }

        public BaseOverviewViewModel(string key, int filterIndex)
        {
            _contentKey = key;
            _filterIndex = filterIndex;
        }

        public string ContentKey
        {
            get { return _contentKey; }
        }

        public int FilterIndex
        {
            get { return _filterIndex; }
        }
    }
}
