/*
 * Carries the criteria for a site search as a bindable object whose setters notify only on change;
 * all three criteria start null.
 */
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DatabaseReplication.Data
{
    public class ManageSiteSearchRequest : BaseViewModel
    {
        #region [Property]
        private string _siteId;
        private bool? _status;
        private string _siteShortName;

        public string SiteId
        {
            get { return _siteId; }
            set { Set(() => SiteId, ref _siteId, value); }
        }

        /// <summary>
        /// Nullable, so null is a third state alongside true and false.
        /// </summary>
        public bool? Status
        {
            get { return _status; }
            set { Set(() => Status, ref _status, value); }
        }

        public string SiteShortName
        {
            get { return _siteShortName; }
            set { Set(() => SiteShortName, ref _siteShortName, value); }
        }
        #endregion
    }
}
