/*
 * Edits a free-text comment for a parent screen and hands it back through the MVVM Light
 * messenger. RefreshAsync takes the parent token, vessel id, period and current comment from a
 * parameter dictionary and then loads a vessel header for display. Editing the comment marks the
 * view dirty, which together with non-blank text enables SaveCommentCommand; saving sends the text
 * with the parent id as token and closes the view.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook.Remarks
{
    public class UpdateCommentViewModel : BaseNavigationViewModel
    {
        #region Private and Protected Members  

        string _parentId;
        string _vesselId;
        #endregion
        #region Handlers

        #endregion

        #region Constructors
        public UpdateCommentViewModel() : base("Update Comment", "Update Comment")
        {
        }
        #endregion

        /// <summary>
        /// Nothing is read or loaded unless the parameter is a dictionary; absent keys keep earlier
        /// values.
        /// </summary>
        public async override System.Threading.Tasks.Task RefreshAsync(object parameter)
        {
            var parameterDictionary = parameter as Dictionary<string, object>;

            if(parameterDictionary != null) 
            {
                if (parameterDictionary.ContainsKey("ParentId"))
                {
                    _parentId = Convert.ToString(parameterDictionary["ParentId"]);
                }

                if (parameterDictionary.ContainsKey("VesselId"))
                {
                    _vesselId = Convert.ToString(parameterDictionary["VesselId"]);
                }

                if (parameterDictionary.ContainsKey("FromDate"))
                {
                    FromDate = Convert.ToDateTime(parameterDictionary["FromDate"]);
                }

                if (parameterDictionary.ContainsKey("ToDate"))
                {
                    ToDate = Convert.ToDateTime(parameterDictionary["ToDate"]);
                }

                if (parameterDictionary.ContainsKey("Comment"))
                {
                    // The comment goes into the backing field so loading it does not run the
                    // setter's AddIsDirty; the change notification is raised by hand right after.
                    _comment = Convert.ToString(parameterDictionary["Comment"]);
                }

                RaisePropertyChanged(() => Comment);

                await GetVesselHeader();
            }
        }

        #region Refresh

        #endregion

        #region Properties
        string _comment;
        public string Comment
        {
            get { return _comment; }
            set
            {
                // Only a real change marks the view dirty and re-evaluates SaveCommentCommand, so
                // assigning the same text does nothing.
                if (Set(() => Comment, ref _comment, value) == true)
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        DateTime? _fromDate;
        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                Set(() => FromDate, ref _fromDate, value);
            }
        }

        DateTime? _toDate;
        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {
                Set(() => ToDate, ref _toDate, value);
            }
        }
        #endregion

        #region Vessel Header
        VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }
        #endregion        

        #region Methods

        public override void RaiseCommandChanges()
        {
            // Reading the property creates the command on first use, so the check passes and
            // can-execute is refreshed on every call.
            if (SaveCommentCommand != null)
                SaveCommentCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }
        #endregion

        #region Vessel Header
        async System.Threading.Tasks.Task GetVesselHeader()
        {
            // The header view model is created once and reused on later refreshes; only its vessel
            // id is updated before reloading.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;

            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }
        #endregion

        #region Commands
        private GalaSoft.MvvmLight.Command.RelayCommand _saveCommentCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand SaveCommentCommand
        {
            get
            {
                return _saveCommentCommand ?? (_saveCommentCommand = new GalaSoft.MvvmLight.Command.RelayCommand(SaveComment, CanSaveComment));
            }
        }

        private RelayCommand _navigateToVesselDetailsCommand;
        public RelayCommand NavigateToVesselDetailsCommand
        {
            get
            {
                return _navigateToVesselDetailsCommand ?? (_navigateToVesselDetailsCommand = new GalaSoft.MvvmLight.Command.RelayCommand(NavigateVesselDetails));
            }
        }

        bool CanSaveComment()
        {
            // Save needs non-blank text and a dirty navigation context, so whitespace-only
            // comments keep it disabled.
            return !string.IsNullOrWhiteSpace(Comment) && NavigationContext != null && NavigationContext.IsDirty;
        }

        void SaveComment()
        {
            // With no parent id there is no token to send to, so nothing happens and the view
            // stays open.
            if(!string.IsNullOrWhiteSpace(_parentId))
            {
                // Dirty flags on this model and its navigation context are cleared before the
                // message is sent and the view closes.
                ClearIsDirty();
                NavigationContext?.ClearIsDirty();
                // The comment string reaches receivers registered with the parent id as token.
                Messenger.Default.Send(Comment, _parentId);
                CloseAfterSave();
            }
        }

        void NavigateVesselDetails()
        {
            if(!string.IsNullOrWhiteSpace(_vesselId))
            {
                // Opens the vessel listing item for the current vessel; skipped when no vessel id
                // was supplied.
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(_vesselId);
            }
        }
        #endregion       

        #region Clean up

        public override void Cleanup()
        {
            // The save command is dropped and the vessel header cleaned up and released before the
            // base cleanup runs.
            _saveCommentCommand = null;

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
