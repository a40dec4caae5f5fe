using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Ledger.ViewModel.Start.Memo
{
    /// <summary>
    /// Details pane of the ledger memo tab; it shows the memo chosen in the memo list, which the
    /// tab hands in through SelectedMemoNote.
    /// </summary>
    public class MemoDetailsViewModel : BaseDetailsViewModel<GeneralLedgerMemoMainViewModel>
    {
        private GeneralLedgerMemoMainViewModel _selectedMemoNote;

        /// <summary>
        /// The memo shown in the pane; null clears it.
        /// </summary>
        public GeneralLedgerMemoMainViewModel SelectedMemoNote
        {
            get { return _selectedMemoNote; }
            set { Set(() => SelectedMemoNote, ref _selectedMemoNote, value); }
        }

        public MemoDetailsViewModel(INavigationContext context, bool isDetailVisible) : base(context)
        {
            // The caller decides visibility; the memo tab creates it hidden.
            IsVisible = isDetailVisible;
        }

        protected override void Reset()
        {
            if (SelectedMemoNote != null)
            {
                SelectedMemoNote = null;
            }
        }

        /// <summary>
        /// A memo selected in the list through the selection message is shown as is.
        /// </summary>
        protected override Task Refresh(GeneralLedgerMemoMainViewModel entity, CancellationToken token)
        {
            SelectedMemoNote = entity;
            return Task.FromResult(entity);
        }

        public override void Cleanup()
        {
            _selectedMemoNote = null;
            base.Cleanup();
        }
    }
}
