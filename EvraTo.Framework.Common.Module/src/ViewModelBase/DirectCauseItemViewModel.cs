/*
 * Holds three string values for one direct-cause entry. Each value has its own backing field and
 * is assigned through the base Set helper with its property expression. Nothing here is backed by
 * a wrapped entity or tracks dirty state.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class DirectCauseItemViewModel : BaseViewModel
    {
        #region Constructors

        /// <summary>
        /// Only forwards the navigation context to BaseViewModel, so all three values start as null
        /// until assigned.
        /// </summary>
        public DirectCauseItemViewModel(INavigationContext context) : base(context)
        {
        }

        #endregion
        #region Property
        #region IadId
        private string _iadId;

        public string IadId
        {
            get => _iadId;
            set => Set(() => IadId, ref _iadId, value);
        }
        #endregion
        #region SubStandardName
        private string _subStandardName;

        public string SubStandardName
        {
            get => _subStandardName;
            set => Set(() => SubStandardName, ref _subStandardName, value);
        }
        #endregion
        #region Cause
        private string _cause;

        public string Cause
        {
            get => _cause;
            set => Set(() => Cause, ref _cause, value);
        }
        #endregion
        #endregion
    }
}
