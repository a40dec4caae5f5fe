/*
 * Drives a dialog for adding memos to a crew record of one memo type. RefreshAsync reads a
 * CrewMemoNavParam, builds a MemoViewModel for the match id, then loads a type-specific header in
 * parallel with the read-history update, both under one cancellation token. The save command is
 * enabled only while the navigation context is dirty and the memo list holds an entry whose MemoId
 * is null; collection and dirty-state events re-raise its CanExecute. Save either posts the new
 * memos to the crewing service or, in local-save mode, hands them back through the caller's
 * callback. Cleanup detaches events and releases the loaded state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using VSFW = EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.Crew;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Crew.SharedResult;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Framework.Common.Module.ViewModel.Crew
{
    public partial class CommonAddMemoDialogViewModel : BaseNavigationViewModel
    {
        #region Variables.

        /// <summary>
        /// Match id used by every header lookup except cadet tracking, by the read-history update
        /// and by each save request; set from the navigation parameter.
        /// </summary>
        private string _fkMatchId;

        /// <summary>
        /// Caller's callback, invoked as (success, match id, payload); the payload is null after a
        /// server save and the list of new memo entities after a local save.
        /// </summary>
        private Action<bool, object, object> _onSaveAction;

        private string _crewId;

        private string _vesselId;

        /// <summary>
        /// When true, Save sends nothing to the service and returns the new memos through
        /// _onSaveAction instead.
        /// </summary>
        private bool _isLocalSave = false;

        /// <summary>
        /// Memos the caller kept from earlier local saves; OnGetMemoHistoryCompleted places them
        /// ahead of the loaded history. Stays null when the parameter carried none.
        /// </summary>
        private List<MemoDetail> _localMemoDetailslist = null;

        private MemoViewModel _memo;

        private CrewMemoType _crewMemoType;

        private CrewPromotionDetails _promotiondetails;

        private CrewCentralisedRequestMemoDetails _centralisedRequestDetails;

        private CrewLineupMemoHeaderDetail _lineupdetails;

        private EvraTo.Framework.Common.Module.ViewModelBase.RecruitmentMemoHeaderDetailsViewModel _recruitmentDetails;

        private CrewRecruitmentTrackingDetails _recruitmentTrackingDetails;

        private CadetProgramDetailsForTimelineResponse _cadetTrackingDetails;

        private OperationalWorkingCrewListResponse _oWLPersonalDetails;

        #endregion

        #region Commands

        private RelayCommand _saveCommand;

        public RelayCommand SaveCommand
        {
            get
            {
                // Created lazily; RaiseCommandChanges checks the field so it raises
                // CanExecuteChanged only once the command exists.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion

        #region Constructor

        public CommonAddMemoDialogViewModel()
            : base("Memo", "Add Memo", new ResourceIcon(string.Empty))
        {

        }

        #endregion

        #region Refresh

        public override async Task RefreshAsync(object parameter)
        {
            CrewMemoNavParam memoparameter = null;

            if (parameter != null)
            {
                memoparameter = parameter as CrewMemoNavParam;
            }

            // A null parameter or one of another type leaves the dialog empty and starts no load.
            if (memoparameter == null)
            {
                return;
            }

            // With a blank FkMatchId no fields are copied and no MemoViewModel is built, but the
            // header loading below still runs with whatever values the fields already hold.
            if (memoparameter != null && !string.IsNullOrWhiteSpace(memoparameter.FkMatchId))
            {
                _fkMatchId = memoparameter.FkMatchId;

                _onSaveAction = memoparameter.SaveExecuted;

                // Set before the MemoViewModel is built, because that constructor takes the memo
                // type.
                CrewMemoType = memoparameter.CrewMemoType;

                _isLocalSave = memoparameter.IsLocalSave;

                _vesselId = memoparameter.VesselId;

                _crewId = memoparameter.CrewId;

                if (memoparameter.LocalSaveMemoDetails != null && memoparameter.LocalSaveMemoDetails.Any())
                {
                    // Copied into a new list, so the Clear in Cleanup empties this copy and not
                    // the caller's list.
                    _localMemoDetailslist = new List<MemoDetail>(memoparameter.LocalSaveMemoDetails);
                }

                Memo = new MemoViewModel(_fkMatchId, CrewMemoType, NavigationContext);

                if (Memo.Memos != null)
                {
                    // Adding or removing a memo re-evaluates SaveCommand through
                    // Memos_CollectionChanged.
                    Memo.Memos.CollectionChanged += Memos_CollectionChanged;

                    Memo.OnGetMemoHistoryCompleted = OnGetMemoHistoryCompleted;
                }
            }

            // Runs even when the match id was blank; only OperationlWorkingCrew takes its header
            // from the parameter rather than from a service call.
            SetMemoHeaderDetails(memoparameter);

            // The previous token is released before a new one is created, so both loads below
            // share a fresh token.
            ReleaseCurrentCancelationToken();

            CancellationToken token = CreateCurrentCancelationToken();

            // The two calls run concurrently and each keeps its own busy count; an exception other
            // than cancellation from either surfaces through this await.
            await Task.WhenAll(this.GetMemoHeaderDetails(token), UpdateCrewMemoReadHistoryDetails(_fkMatchId, token));
        }

        private void OnGetMemoHistoryCompleted()
        {
            // Runs once memo history has loaded. Example: local memos [L1, L2] and loaded history
            // [H1] leave Memos as [L1, L2, H1].
            if (Memo != null && Memo.Memos != null && _localMemoDetailslist != null && _localMemoDetailslist.Any())
            {
                // Each local MemoDetail is wrapped with the same remove handler the loaded memos
                // use, so local entries can be removed in the same way.
                SpecialisedObservableCollection<MemoDetailViewModel> originalCollection = new SpecialisedObservableCollection<MemoDetailViewModel>(_localMemoDetailslist.Select(x => new MemoDetailViewModel(x, NavigationContext) { RemoveNotesReqeusted = Memo.OnRemoveNotesRequested }));

                originalCollection.AddRange(Memo.Memos);
                // The existing collection is cleared and refilled rather than replaced, so the
                // CollectionChanged handler attached in RefreshAsync stays on it.
                Memo.Memos.Clear();
                Memo.Memos.AddRange(originalCollection);
            }

        }
        #endregion

        #region Public Functions.
        public override void RaiseCommandChanges()
        {
            // Skipped until SaveCommand has been read once.
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }
        #endregion

        #region Protected Functions.

        protected override void Initialise()
        {
            if (NavigationContext != null)
            {
                // The dirty flag is one of the two conditions in CanSave, so each change must
                // re-raise CanExecute.
                NavigationContext.IsDirtyChanged += this.NavigationContext_IsDirtyChanged;
            }
        }
        #endregion

        #region Private Functions.

        /// <summary>
        /// Exactly one lookup runs, chosen by CrewMemoType; types without a case here, such as
        /// OperationlWorkingCrew, load nothing from the service.
        /// </summary>
        private async Task GetMemoHeaderDetails(CancellationToken token)
        {
            switch (CrewMemoType)
            {
                case CrewMemoType.CrewPromotion:
                    await GetPromotionDetails(token);
                    break;
                case CrewMemoType.CentralisedRequest:
                    await GetCentralisedRequestDetails(token);
                    break;
                case (CrewMemoType.ShoreCrewLineup):
                    await GetLineupDetails(token);
                    break;
                case (CrewMemoType.CrewRecruitment):
                    await GetRecruitmentRequestDetails(token);
                    break;
                case (CrewMemoType.CrewRecruitmentTracking):
                    await GetRecruitmentTrackingDetails(token);
                    break;
                case (CrewMemoType.CadetTracking):
                    await GetCadetTrackingDetails(token);
                    break;
            }
        }

        private void SetMemoHeaderDetails(CrewMemoNavParam memoparameter)
        {
            if (memoparameter != null)
            {
                switch (CrewMemoType)
                {
                    case CrewMemoType.OperationlWorkingCrew:
                        // If SharedObject is not an OperationalWorkingCrewListResponse, the `as`
                        // cast sets OWLPersonalDetails to null.
                        this.OWLPersonalDetails = (memoparameter.SharedObject as OperationalWorkingCrewListResponse);
                        break;
                }
            }
        }

        private async Task GetPromotionDetails(CancellationToken token)
        {
            // With a blank match id the call and the busy count are both skipped.
            if (!string.IsNullOrWhiteSpace(_fkMatchId))
            {
                // AddIsBusy is paired with RemoveIsBusy in finally, so the busy indicator drops on
                // success, cancellation or any other exception.
                this.AddIsBusy();
                try
                {
                    // Only cancellation is caught; any other exception leaves PromotionDetails
                    // unchanged and propagates to Task.WhenAll in RefreshAsync.
                    this.PromotionDetails = await this.VMService.DataService.CrewingDataserviceAPI.GetCrewPromotionDetailsById(_fkMatchId, false, token);
                }
                catch (OperationCanceledException)
                {
                    // ignored
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
        }

        private async Task GetCentralisedRequestDetails(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_fkMatchId))
            {
                this.AddIsBusy();
                try
                {
                    this.CentralisedRequestDetails = await this.VMService.DataService.CrewingDataserviceAPI.GetCentralisedRequestDetailsById(_fkMatchId, token);
                }
                catch (OperationCanceledException)
                {
                    // ignored
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
        }

        private async Task GetLineupDetails(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_fkMatchId))
            {
                this.AddIsBusy();
                try
                {
                    this.LineupDetails = await this.VMService.DataService.CrewingDataserviceAPI.GetLineupMemoHeaderById(_fkMatchId, token);
                }
                catch (OperationCanceledException)
                {
                    // ignored
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
        }

        private async Task GetRecruitmentRequestDetails(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_fkMatchId))
            {
                this.AddIsBusy();

                // The header is wrapped in a view model only after the busy count is released; a
                // canceled call leaves the local null, so RecruitmentDetails keeps its previous
                // value.
                RecruitmentMemoHeaderDetails recruitmentDetails = null;

                try
                {
                    recruitmentDetails = await this.VMService.DataService.CrewingDataserviceAPI.GetRecruitmentRequestMemoHeaderDetails(_fkMatchId, token);
                }
                catch (OperationCanceledException)
                {
                    // ignored
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                if (recruitmentDetails != null)
                {
                    this.RecruitmentDetails = new RecruitmentMemoHeaderDetailsViewModel(recruitmentDetails, this.NavigationContext);
                }
            }
        }

        private async Task GetRecruitmentTrackingDetails(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_fkMatchId))
            {
                this.AddIsBusy();
                try
                {
                    this.RecruitmentTrackingDetails = await this.VMService.DataService.CrewingDataserviceAPI.GetRecruitmentTrackingDetailsById(_fkMatchId, null, token);
                }
                catch (OperationCanceledException)
                {
                    // ignored
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
        }

        private async Task GetCadetTrackingDetails(CancellationToken token)
        {
            // Cadet tracking is keyed by the crew id rather than the match id and goes through
            // SSCrewingAPI.
            if (!string.IsNullOrWhiteSpace(_crewId))
            {
                this.AddIsBusy();
                try
                {
                    this.CadetTrackingDetails = await this.VMService.DataService.SSCrewingAPI.GetCadetProgramDetails(_crewId, token);
                }
                catch (OperationCanceledException)
                {
                    // ignored
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// crqId is the match id passed from RefreshAsync; the update runs only for
        /// CentralisedRequest memos.
        /// </summary>
        private async Task UpdateCrewMemoReadHistoryDetails(string crqId, CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(crqId) && this.CrewMemoType == CrewMemoType.CentralisedRequest)
            {
                bool isUpdated = false;
                this.AddIsBusy();
                try
                {
                    isUpdated = await this.VMService.DataService.CrewingDataserviceAPI.UpdateCrewMemoReadHistoryDetails(crqId, token);
                }
                catch (OperationCanceledException)
                {
                    // ignored
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
        }

        private bool CanSave()
        {
            // Example: a dirty context with memos [MemoId 5, MemoId null] returns true; if every
            // memo has an id, or the context is clean, it returns false.
            return (NavigationContext != null && NavigationContext.IsDirty) && (Memo != null && Memo.Memos != null && Memo.Memos.Where(x => x.MemoId == null).Any());
        }

        /// <summary>
        /// async void because it is a command handler; an error from the server save is caught
        /// and treated as a failed save.
        /// </summary>
        private async void Save()
        {
            // The memos that this call sends to the service or hands back to the caller.
            List<MemoDetailViewModel> memoListForSave = Memo != null ? Memo.GetNewMemosList() : null;

            // The server path needs at least one new memo with local save off; with no new memos
            // and local save off, the method does nothing.
            if (Memo != null && memoListForSave != null && memoListForSave.Any() && !_isLocalSave)
            {
                bool isSuccess = false;

                CancellationToken token = CreateCurrentCancelationToken();

                this.AddIsBusy();

                // One request per new memo, ordered by CreatedDate; crew, vessel, match id and
                // memo type are the same in each, and only Notes differs. MemoType is the enum's
                // key value converted to int.
                List<EvraTo.Contracts.Custom.Crew.SaveCrewMemoDetailsRequest> saveRequest = new List<EvraTo.Contracts.Custom.Crew.SaveCrewMemoDetailsRequest>(memoListForSave.OrderBy(x => x.CreatedDate).Select(y => new
                     EvraTo.Contracts.Custom.Crew.SaveCrewMemoDetailsRequest()
                     {
                         CrewId = _crewId,
                         VesselId = _vesselId,
                         FkMatchId = _fkMatchId,
                         MemoType = Convert.ToInt32(EnumsHelper.GetKeyValue(this.CrewMemoType)),
                         Notes = y.Notes,
                     }).ToList());

                try
                {
                    isSuccess = await this.VMService.DataService.CrewingDataserviceAPI.SaveCrewMemoDetails(saveRequest, token);
                }
                catch (OperationCanceledException)
                {
                    // ignored
                }
                catch (Exception)
                {
                    isSuccess = false;
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                // On failure the dialog stays open, so the user can try again.
                if (isSuccess)
                {

                    this.VMService.DialogService.AlertOnUI(VSFW.Model.MessageType.Success, "Memo Saved Successfully");

                    // The dialog is closed before the callback runs.
                    CloseAfterSave();

                    if (_onSaveAction != null)
                    {
                        _onSaveAction.Invoke(true, _fkMatchId, null);
                    }
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(VSFW.Model.MessageType.Failure, "Failed to Save Memo");
                }
            }

            else if (Memo != null && _isLocalSave)
            {
                // Local save with new memos: the memo entities go to the caller, and the dialog
                // closes only if a callback is set.
                if (memoListForSave != null && memoListForSave.Any())
                {
                    if (_onSaveAction != null)
                    {
                        _onSaveAction.Invoke(true, _fkMatchId, memoListForSave.Select(x => x.Entity).ToList());

                        CloseAfterSave();
                    }
                }
                else
                {
                    if (_onSaveAction != null)
                    {
                        // Local save with no new memos still notifies the caller with false and
                        // closes the dialog.
                        _onSaveAction.Invoke(false, _fkMatchId, null);
                        CloseAfterSave();
                    }
                }
            }
        }





        #endregion

        #region Cleanup.

        /// <summary>
        /// Handlers are detached first, so the navigation context and memo collection no longer
        /// hold a reference to this instance.
        /// </summary>
        public override void Cleanup()
        {
            if (NavigationContext != null)
            {
                NavigationContext.IsDirtyChanged -= this.NavigationContext_IsDirtyChanged;
            }

            if (_onSaveAction != null)
            {
                _onSaveAction = null;
            }

            if (Memo != null)
            {
                if (Memo.Memos != null)
                {
                    Memo.Memos.CollectionChanged -= Memos_CollectionChanged;
                }

                Memo.Cleanup();

                Memo = null;
            }

            if (PromotionDetails != null)
            {
                PromotionDetails = null;
            }

            if (CentralisedRequestDetails != null)
            {
                CentralisedRequestDetails = null;
            }

            if (LineupDetails != null)
            {
                LineupDetails = null;
            }

            // Clearing touches only the copy made in RefreshAsync.
            if (_localMemoDetailslist != null && _localMemoDetailslist.Any())
            {
                _localMemoDetailslist.Clear();
                _localMemoDetailslist = null;
            }

            if (RecruitmentDetails != null)
            {
                // RecruitmentDetails is a view model with its own Cleanup; the other header
                // objects are just dropped.
                RecruitmentDetails.Cleanup();
                RecruitmentDetails = null;
            }

            if (RecruitmentTrackingDetails != null)
            {
                RecruitmentTrackingDetails = null;
            }
            if (CadetTrackingDetails != null)
            {
                CadetTrackingDetails = null;
            }

            OWLPersonalDetails = null;

            _onSaveAction = null;
            // Dropping the field makes the next read of SaveCommand create a new command.
            _saveCommand = null;

            base.Cleanup();
        }



        #endregion


        public string FkMatchId
        {
            get { return _fkMatchId; }
            set
            {
                _fkMatchId = value;
                RaisePropertyChanged(() => FkMatchId);
            }
        }

        public string CrewId
        {
            get { return _crewId; }
            set
            {
                _crewId = value;
                RaisePropertyChanged(() => CrewId);
            }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public MemoViewModel Memo
        {
            get { return _memo; }
            set
            {
                _memo = value;
                RaisePropertyChanged(() => Memo);
            }
        }

        public CrewMemoType CrewMemoType
        {
            get { return _crewMemoType; }
            set
            {
                _crewMemoType = value;
                RaisePropertyChanged(() => CrewMemoType);
            }
        }

        public CrewCentralisedRequestMemoDetails CentralisedRequestDetails
        {
            get { return _centralisedRequestDetails; }
            set
            {
                _centralisedRequestDetails = value;
                RaisePropertyChanged(() => CentralisedRequestDetails);
            }
        }

        public EvraTo.Framework.Common.Module.ViewModelBase.RecruitmentMemoHeaderDetailsViewModel RecruitmentDetails
        {
            get { return _recruitmentDetails; }
            set
            {
                _recruitmentDetails = value;
                RaisePropertyChanged(() => RecruitmentDetails);
            }
        }

        public CrewRecruitmentTrackingDetails RecruitmentTrackingDetails
        {
            get { return _recruitmentTrackingDetails; }
            set
            {
                _recruitmentTrackingDetails = value;
                RaisePropertyChanged(() => RecruitmentTrackingDetails);
            }
        }

        public CadetProgramDetailsForTimelineResponse CadetTrackingDetails
        {
            get { return _cadetTrackingDetails; }
            set
            {
                _cadetTrackingDetails = value;
                RaisePropertyChanged(() => CadetTrackingDetails);
            }
        }

        public OperationalWorkingCrewListResponse OWLPersonalDetails
        {
            get { return _oWLPersonalDetails; }
            set
            {
                _oWLPersonalDetails = value;
                RaisePropertyChanged(() => OWLPersonalDetails);
            }
        }

        public CrewLineupMemoHeaderDetail LineupDetails
        {
            get { return _lineupdetails; }
            set
            {
                _lineupdetails = value;
                RaisePropertyChanged(() => LineupDetails);
            }
        }

        public CrewPromotionDetails PromotionDetails
        {
            get { return _promotiondetails; }
            set
            {
                _promotiondetails = value;
                RaisePropertyChanged(() => PromotionDetails);
            }
        }

        /// <summary>
        /// Any change to the memo list can change the result of CanSave.
        /// </summary>
        private void Memos_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        private void NavigationContext_IsDirtyChanged(object sender, EventArgs e)
        {
            RaiseCommandChanges();
        }
    }
}
