using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
    /// <summary>
    /// Wraps a FundReqMemoDetails. The memo text is not on the entity and is fetched only when
    /// GetMessageCommand runs.
    /// </summary>
    public class FundReqMemoDetailsEntityViewModel : BaseEntityWrapper<FundReqMemoDetails>
    {
        public string MemoId
        {
            get { return (Entity != null) ? Entity.MemoId : null; }
            set { if (Entity != null) { if (!Object.Equals(Entity.MemoId, value)) { Entity.MemoId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.MemoId); } }
        }
        public DateTime? MemoDate
        {
            get { return (Entity != null) ? Entity.MemoDate : null; }
            set { if (Entity != null) { if (!Object.Equals(Entity.MemoDate, value)) { Entity.MemoDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.MemoDate); } }
        }
        public string Title
        {
            get { return (Entity != null) ? Entity.Title : null; }
            set { if (Entity != null) { if (!Object.Equals(Entity.Title, value)) { Entity.Title = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.Title); } }
        }
        public string MemoType
        {
            get { return (Entity != null) ? Entity.MemoType : null; }
            set { if (Entity != null) { if (!Object.Equals(Entity.MemoType, value)) { Entity.MemoType = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.MemoType); } }
        }
        public string SentFrom
        {
            get { return (Entity != null) ? Entity.SentFrom : null; }
            set { if (Entity != null) { if (!Object.Equals(Entity.SentFrom, value)) { Entity.SentFrom = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.SentFrom); } }
        }
        public string SentTo
        {
            get { return (Entity != null) ? Entity.SentTo : null; }
            set { if (Entity != null) { if (!Object.Equals(Entity.SentTo, value)) { Entity.SentTo = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.SentTo); } }
        }
        public bool? Resolved
        {
            get { return (Entity != null) ? Entity.Resolved : null; }
            set { if (Entity != null) { if (!Object.Equals(Entity.Resolved, value)) { Entity.Resolved = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.Resolved); } }
        }

        private string _message = default(string);
        /// <summary>
        /// Held only on the view model. It keeps its previous text when a fetch returns nothing.
        /// </summary>
        public string Message { get { return _message; } set { Set(() => Message, ref _message, value); } }

        #region USER CODE REGION 2 - Constructors

        public FundReqMemoDetailsEntityViewModel(FundReqMemoDetails entity, INavigationContext context) : this(entity, context, true) { }
        public FundReqMemoDetailsEntityViewModel(FundReqMemoDetails entity, INavigationContext context, Boolean isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
        }
        public FundReqMemoDetailsEntityViewModel(INavigationContext context) : this(context, true) { }
        public FundReqMemoDetailsEntityViewModel(INavigationContext context, Boolean isStartMarkingDirty) : base(new FundReqMemoDetails(), context, true, isStartMarkingDirty)
        {
        }
        public FundReqMemoDetailsEntityViewModel() { }

        #endregion

        #region USER CODE REGION 4 - Commands

        private RelayCommand<FundReqMemoDetailsEntityViewModel> _getMessageCommand;
        /// <summary>
        /// The command parameter is a memo view model, not an id string.
        /// </summary>
        public RelayCommand<FundReqMemoDetailsEntityViewModel> GetMessageCommand => _getMessageCommand ?? (_getMessageCommand = new RelayCommand<FundReqMemoDetailsEntityViewModel>(GetEscalationMessage));

        private async void GetEscalationMessage(FundReqMemoDetailsEntityViewModel MemoId)
        {

            if (MemoId != null)
            {
                // The previous token is released before a new one is created, so each fetch gets
                // its own token.
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();

                this.AddIsBusy();

                try
                {
                    // The id comes from the parameter, but the result is written to this
                    // instance's Message, even when the parameter is a different memo.
                    FundRequestSelectedMemoDetails Response = await VMService.DataService.SSFinanceAPI.GetFundReqSelectedMemoDetails(MemoId.MemoId, token);

                    // A null response or a null message leaves Message unchanged. An empty string
                    // still replaces it.
                    if (Response != null && Response.Message != null)
                    {
                        this.Message = Response.Message;
                    }
                }
                catch (OperationCanceledException)
                {
                    // ignore
                }


                // Pairs with AddIsBusy above. This line is reached only when the call returns or
                // is cancelled.
                this.RemoveIsBusy();

            }

        }
        #endregion

        #region USER CODE REGION 5 - Cleanup
        /// <summary>
        /// Dropping the cached command means a later access to GetMessageCommand builds a new one.
        /// </summary>
        public override void Cleanup()
        {
            if (_getMessageCommand != null)
            {
                _getMessageCommand = null;
            }
            base.Cleanup();
        }
        #endregion

    }
}
