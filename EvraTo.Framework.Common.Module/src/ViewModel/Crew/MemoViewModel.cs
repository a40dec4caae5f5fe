/*
 * Holds the memo history for one header id and memo type, loads it from the crewing data service,
 * and lets the user add notes or remove listed ones locally. The constructor stores the id and
 * type and starts RefreshAsync, which clears the input and the list before GetMemoHistory fetches
 * memos, adds them newest first and raises OnGetMemoHistoryCompleted. AddNote puts a new entry
 * without a MemoId at the top and marks the view model dirty. GetNewMemosList returns those
 * id-less entries so the owner can save them. Each entry's remove request is routed to
 * OnRemoveNotesRequested, which drops the entry and also marks the view model dirty.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Crew
{
    using ModuleNavigation.Common;
    using Common.Module.ViewModelBase;
    using Framework.Common.ViewModel;
    using Resource.Common.Resources;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Framework.Common.Model.Icons;
    using System.Linq;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Crew;
    using EvraTo.Framework.Common.Services;
    using System;
    using System.Threading;
    using Contracts.Custom.Crew;
    public partial class MemoViewModel : BaseViewModel
	{
		#region Private Members

		/// <summary>
		/// Used both as the fetch key and as HeaderId on new notes. A blank value skips the fetch.
		/// </summary>
		private string _fkMatchId;
		private CrewMemoType _memoType;
		private string _memoNotes;
		private SpecialisedObservableCollection<Framework.Common.Module.ViewModelBase.MemoDetailViewModel> _memos;
        #endregion

        #region Public Properties
        #region Command properties		
		private RelayCommand _addNotesCommand;
        public RelayCommand AddNotesCommand
        {
            get
            {
                // Enabled only while MemoNotes holds non-whitespace text.
                if (_addNotesCommand == null) _addNotesCommand = new RelayCommand(AddNote, CanAddNote);
                return _addNotesCommand;
            }
        }
		
		private RelayCommand _cancelNotesCommand;
        public RelayCommand CancelNotesCommand
        {
            get
            {
                if (_cancelNotesCommand == null) _cancelNotesCommand = new RelayCommand(CancelNote, CanCancelNote);
                return _cancelNotesCommand;
            }
        }
        #endregion
        #endregion

        #region Constructor		
		/// <summary>
        /// Initializes a new instance of MemoViewModel 
        /// </summary>
        /// <param name="fkMatchId">fkMatchId Parameter</param>
		public MemoViewModel(string fkMatchId, CrewMemoType crewMemoType, INavigationContext navigationContext): base(navigationContext)
        {
            _fkMatchId = fkMatchId;
            _memoType = crewMemoType;

            Memos = new SpecialisedObservableCollection<Framework.Common.Module.ViewModelBase.MemoDetailViewModel>();
            // Not awaited. With a blank id, GetMemoHistory runs to completion, including
            // RaiseGetMemoHistoryCompleted, before the constructor returns. Otherwise the
            // constructor returns at the first await and the history arrives later.
            RefreshAsync();
		}

        #endregion

        #region Public Methods


        public async void RefreshAsync()
        {
            // Clearing the list before reloading keeps repeated refreshes from duplicating memos.
            MemoNotes = null;
            
            if(Memos != null)
            {
                Memos.Reset();
            }
            await GetMemoHistory(GetCurrentCancellationToken());

        }

        private async Task GetMemoHistory(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_fkMatchId))
            {
                List<MemoDetail> localMemoHistory = null;
                // The memo type goes to the service as an integer. Its key value string is
                // converted with Convert.ToInt32, which throws if that string is not numeric.
                int memotype = Convert.ToInt32(EnumsHelper.GetKeyValue(_memoType));
                // Paired with RemoveIsBusy in the finally block, so the busy count is restored
                // even when the call fails or is cancelled.
                AddIsBusy();

                try
                {
                    // A cancelled call is swallowed and leaves localMemoHistory null. No memos are
                    // added, but the completion callback still runs.
                    localMemoHistory = await VMService.DataService.CrewingDataserviceAPI.GetMemoDetailsById(_fkMatchId, memotype, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // Memos is checked again because Cleanup may have set it to null while the call
                // was awaited.
                if (localMemoHistory != null && localMemoHistory.Any() && Memos != null)
                {
                    Memos.AddRange(localMemoHistory.OrderByDescending(x => x.CreatedDate).Select(x =>
                    {
                        // Each loaded memo keeps its MemoId, which keeps it out of
                        // GetNewMemosList.
                        var memo=new MemoDetailViewModel(new MemoDetail() { CreatedByName=x.CreatedByName, CreatedDate=x.CreatedDate, CreatedOnUTC=x.CreatedOnUTC, MemoId=x.MemoId, Notes=x.Notes, HeaderId=x.HeaderId },
                                                                                 NavigationContext, false);
                        memo.RemoveNotesReqeusted = OnRemoveNotesRequested;
                        return memo;
                        }));
                }
            }

            // Raised in every case: after a load, after a cancellation, and when the id is blank.
            RaiseGetMemoHistoryCompleted();
        }

        public void OnRemoveNotesRequested(MemoDetailViewModel selectedItem)
        {
            if (selectedItem != null && Memos != null && Memos.Any())
            {
                Memos.Remove(selectedItem);
                // Removing either a loaded or a newly added memo marks the view model dirty.
                AddIsDirty();
            }
        }

        /// <summary>
        /// Gets or sets the callback run once the memo history has been loaded.
        /// </summary>
        public System.Action OnGetMemoHistoryCompleted { get; set; }

        private void RaiseGetMemoHistoryCompleted()
        {
            if (OnGetMemoHistoryCompleted != null)
            {
                OnGetMemoHistoryCompleted();
            }
        }

        /// <summary>
        /// Returns null, not an empty list, when there are no memos. Example: three loaded memos
        /// with ids and one added note give a list of one.
        /// </summary>
        public List<MemoDetailViewModel> GetNewMemosList()
        {
            if (Memos != null && Memos.Any())
            {
                return Memos.Where(x => string.IsNullOrWhiteSpace(x.MemoId)).ToList();
            }
            else
            {
                return null;
            }
        }


        private bool CanAddNote()
        {
            return !string.IsNullOrWhiteSpace(MemoNotes);
        }

        private void AddNote()
        {
            // Rechecks the condition because Execute can be called without consulting CanExecute.
            if (CanAddNote() && Memos != null)
            {
                var memo = new MemoDetailViewModel(new MemoDetail
                {
                    HeaderId = _fkMatchId,
                    Notes = MemoNotes.Trim(),
                    CreatedByName = VMService.ModuleService.VesselUserDetail.UserDisplayName,
					CreatedDate = DateTime.Now,
					CreatedOnUTC = DateTime.UtcNow

				},
                        NavigationContext);
                memo.RemoveNotesReqeusted = OnRemoveNotesRequested;

                // Inserting at index 0 matches the newest-first order of the loaded history.
                Memos.Insert(0, memo);
                AddIsDirty();
                // Clearing the text makes both CanAddNote and CanCancelNote false.
                MemoNotes = null;
            }
        }

        private bool CanCancelNote()
        {
            return !string.IsNullOrWhiteSpace(MemoNotes);
        }

        private void CancelNote()
        {
            // CanAddNote checks the same non-blank condition as CanCancelNote.
            if (CanAddNote())
                MemoNotes = null;
        }

        private void RaiseCommandChanges()
        {
            if(_addNotesCommand != null)
            {
                _addNotesCommand.RaiseCanExecuteChanged();
            }
            if(_cancelNotesCommand != null)
            {
               _cancelNotesCommand.RaiseCanExecuteChanged();
            }
        }

        public override void Cleanup()
        {
            if(Memos != null)
            {
                Memos.Cleanup();
                // Setting Memos to null stops a pending GetMemoHistory from adding items after
                // cleanup.
                Memos = null;
            }

            if(_addNotesCommand != null)
            {
                _addNotesCommand = null;
            }

            if(_cancelNotesCommand != null)
            {
                _cancelNotesCommand = null;
            }

            // Dropping the callback releases the owner's delegate.
            OnGetMemoHistoryCompleted = null;

            base.Cleanup();
        }
        #endregion

        public string MemoNotes
        {
            get { return _memoNotes; }
            set
            {
                _memoNotes = value;
                RaisePropertyChanged(() => MemoNotes);
            }
        }

        public SpecialisedObservableCollection<Framework.Common.Module.ViewModelBase.MemoDetailViewModel> Memos
        {
            get { return _memos; }
            set
            {
                _memos = value;
                RaisePropertyChanged(() => Memos);
            }
        }
    }
}
