/*
 * Collects a comment for either deleting or rejecting a hotel defect work order, chosen by the
 * navigation parameters passed to Refresh. Refresh stores the work order and parent ids and the
 * delete flag, sets the title, and builds a fresh DeleteRejectHotelDefectViewModel whose property
 * changes re-evaluate the save command. Save validates that child and starts DeleteDefect or
 * RejectDefect, which call the hotel defect service with the child's entity while the view is
 * marked busy. On a successful result the user is alerted, a true message is sent on the parent id
 * token, and the view closes.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start
{
    public class HDMAddDeleteRejectCommentViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Work order id copied into the child view model; Save does nothing while it is null,
        /// empty or whitespace.
        /// </summary>
        private string _hdwId;
        /// <summary>
        /// Messenger token, so only listeners registered with this id are notified once a delete or
        /// reject succeeds.
        /// </summary>
        private string _parentId;
        private DeleteRejectHotelDefectViewModel _deleteRejectComment;
        public DeleteRejectHotelDefectViewModel DeleteRejectComment
        {
            get { return _deleteRejectComment; }
            set { Set(() => DeleteRejectComment, ref _deleteRejectComment, value); }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            // Created lazily on first access; CanSave is re-queried each time RaiseCommandChanges
            // runs.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        /// <summary>
        /// Selects delete (true) or reject (false); it drives both the title and which service call
        /// Save makes.
        /// </summary>
        private bool _isDelete = false;

        public HDMAddDeleteRejectCommentViewModel()
            : base("Add Comment", "Add Comment", null)
        {
            // Design-time only: fills in a sample title and comment so the designer has data to
            // show.
            if (IsInDesignMode)
            {
                _isDelete = true;

                if (_isDelete)
                {
                    Title = "Delete Comment";
                }
                else
                {
                    Title = "Reject Comment";
                }
                DeleteRejectComment = new DeleteRejectHotelDefectViewModel(NavigationContext.DesignContext());
                DeleteRejectComment.Comment = "Reject/Delete Comment";
            }
        }

        protected override void Refresh(object parameter)
        {
            Dictionary<string, object> dicParam = parameter as Dictionary<string, object>;
            // When the parameter is not a dictionary the fields keep their previous values, and
            // the title and child are still rebuilt from them. A missing key throws
            // KeyNotFoundException, and unboxing a null IsDeleteDefect value also throws.
            if (dicParam != null)
            {
                _hdwId = dicParam["DefectWorkOrderId"] as string;
                _parentId = dicParam["ParentId"] as string;
                _isDelete = (bool)dicParam["IsDeleteDefect"];
            }

            if (_isDelete)
            {
                Title = "Delete Comment";
            }
            else
            {
                Title = "Reject Comment";
            }

            // A new child is created on every refresh, so any earlier comment text is discarded.
            DeleteRejectComment = new DeleteRejectHotelDefectViewModel(NavigationContext, false) { HdwId = _hdwId };

            // Any property change on the child re-runs CanSave, which enables Save once the child
            // reports IsDirty.
            DeleteRejectComment.PropertyChanged += DeleteRejectComment_PropertyChanged;
            DeleteRejectComment.SetStartMarkDirty();
        }

        #region Overrides

        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
                _saveCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }
        public override bool CanClose()
        {
            // Closing is blocked while a service call is in flight, between AddIsBusy and
            // RemoveIsBusy.
            return !IsBusy;
        }
        #endregion

        #region Events
        private void DeleteRejectComment_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }
        #endregion

        private bool CanSave()
        {
            return DeleteRejectComment != null && DeleteRejectComment.IsDirty;
        }

        private void Save()
        {
            if (DeleteRejectComment.Validate())
            {
                // Both branches start the async call without awaiting it, so Save returns before
                // the service call completes.
                if (!string.IsNullOrWhiteSpace(_hdwId))
                {
                    if (_isDelete)
                    {
                        Task tskDeleteDefect = DeleteDefect();
                    }
                    else
                    {
                        Task tskRejectDefect = RejectDefect();
                    }
                }
            }
        }

        private async Task DeleteDefect()
        {
            UpdateResponse<bool> response = null;

            // Releases any earlier cancellation token before creating the one passed to the
            // service, so this call holds the current token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();

            // Cancellation is swallowed and leaves response null, so no alert, message or close
            // follows; RemoveIsBusy runs in finally on every path out of the try.
            try
            {
                response = await VMService.DataService.VesselHDMService.DeleteHotelDefect(DeleteRejectComment.Entity, true, token);

            }
            catch (System.OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Only a non-null response whose Result is true counts as success; a false result
            // leaves the view open.
            if (response != null && response.Result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Defect deleted successfully.");
                Messenger.Default.Send<bool>(true, _parentId);
                CloseAfterSave();
            }
        }

        private async Task RejectDefect()
        {
            UpdateResponse<bool> response = null;

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();

            try
            {
                response = await VMService.DataService.VesselHDMService.RejectHotelDefect(DeleteRejectComment.Entity, true, token);

            }
            catch (System.OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Same success rule as DeleteDefect: a null response or a false Result leaves the view
            // open.
            if (response != null && response.Result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Defect rejected successfully.");
                Messenger.Default.Send<bool>(true, _parentId);
                CloseAfterSave();
            }
        }

        #region Cleanup
        public override void Cleanup()
        {
            // The handler is detached before the child is cleaned up and cleared, after which
            // CanSave returns false.
            if (DeleteRejectComment != null)
            {
                DeleteRejectComment.PropertyChanged -= DeleteRejectComment_PropertyChanged;
                DeleteRejectComment.Cleanup();
                DeleteRejectComment = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
