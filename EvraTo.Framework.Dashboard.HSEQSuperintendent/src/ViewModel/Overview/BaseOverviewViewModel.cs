/*
 * Base for the overview tile models. It carries a content key, a view key and a filter index,
 * which only the constructors set and which stay read-only afterwards.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Overview
{
    public class BaseOverviewViewModel
    {
        private string _viewKey;
        private string _contentKey;
        private int _filterIndex;
        public BaseOverviewViewModel()
        { }
        public BaseOverviewViewModel(string key)
        {
            _contentKey = key;
        }
        public BaseOverviewViewModel(string key, int filterIndex)
        {
            _contentKey = key;
            _filterIndex = filterIndex;
        }
        /// <summary>
        /// Only this constructor sets ViewKey, and the others leave it null. Wherever filterIndex
        /// is omitted, it is 0.
        /// </summary>
        public BaseOverviewViewModel(string contentkey, string viewKey, int filterIndex = 0)
        {
            _contentKey = contentkey;
            _viewKey = viewKey;
            _filterIndex = filterIndex;
        }


        public string ViewKey { get => _viewKey; }
        public string ContentKey { get => _contentKey; }
        public int FilterIndex { get => _filterIndex; }
    }
}
