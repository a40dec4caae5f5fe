/*
 * Exposes ViewAttachment, a command built on first read that runs ViewSelectedAttachment with no
 * CanExecute check, so it is always enabled.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class JSABookmarkDetailViewModel : BaseEntityWrapper<JSABookmarkDetail>
    {
        /// <summary>
        /// Null until first read, and again after CleanupDetails.
        /// </summary>
        private RelayCommand _viewAttachment;

        public RelayCommand ViewAttachment
        {
            get
            {
                return this._viewAttachment ?? (this._viewAttachment = new RelayCommand(this.ViewSelectedAttachment));
            }
        }
    }
}
