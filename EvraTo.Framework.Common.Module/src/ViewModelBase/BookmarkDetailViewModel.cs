/*
 * Wraps a BookmarkDetail entity and exposes a lazily built command that runs
 * ViewSelectedAttachment. Cleanup drops that command before the base cleanup runs.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using GalaSoft.MvvmLight.Command;

    using EvraTo.Contracts.Custom.Risk_Assessment;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// BookmarkDetail view model
    /// </summary>
    public partial class BookmarkDetailViewModel : BaseEntityWrapper<BookmarkDetail>
    {
        private bool _isSEPVisible;

        private bool _isSEPRemoveCheck;

        private bool _isAvailableSEPChecked;

        private bool _isOperationalManualChecked;

        private bool _isSafetyCardsChecked;

        private bool _isBookMarkOperationalManualExist;

        private bool _isBookmarkSafetyCardExist;

        /// <summary>
        /// Created on the first read of ViewAttachment and reused afterwards.
        /// </summary>
        private RelayCommand _viewAttachment;

        #region Public Properties

        /// <summary>
        /// Gets the view attachment.
        /// </summary>
        /// <value>
        /// The view attachment.
        /// </value>
        public RelayCommand ViewAttachment
        {
            get
            {
                // After Cleanup the field is null, so a later read builds a fresh command.
                return this._viewAttachment ?? (this._viewAttachment = new RelayCommand(this.ViewSelectedAttachment));
            }
        }

        /// <summary>
        /// Clean Up Operation
        /// </summary>
        public override void Cleanup()
        {
            if (this._viewAttachment != null)
            {
                this._viewAttachment = null;
            }

            // The base cleanup still runs after the command field is cleared.
            base.Cleanup();
        }
        #endregion
    }
}
