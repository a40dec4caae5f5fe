namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Overview
{
    /// <summary>
    /// Base class for overview view models
    /// </summary>
    public class BaseOverviewViewModel
    {
        private string _viewKey;
        private string _contentKey;
        private int _filterIndex;

        /// <summary>
        /// With this constructor both keys stay null and FilterIndex stays 0.
        /// </summary>
        public BaseOverviewViewModel()
        {
        }

        /// <summary>
        /// When filterIndex is omitted it defaults to 0.
        /// </summary>
        public BaseOverviewViewModel(string contentkey, string viewKey, int filterIndex = default(int))
        {
            _contentKey = contentkey;

            _viewKey = viewKey;

            _filterIndex = filterIndex;
        }

        /// <summary>
        ///  expose _viewKey indentifier
        /// </summary>
        public string ViewKey
        {
            get
            {
                return _viewKey;
            }
        }

        /// <summary>
        ///  expose _contentKey indentifier
        /// </summary>
        public string ContentKey
        {
            get
            {
                return _contentKey;
            }
        }

        /// <summary>
        ///  expose _filterIndex indentifier
        /// </summary>
        public int FilterIndex
        {
            get
            {
                return _filterIndex;
            }
        }
    }
}
