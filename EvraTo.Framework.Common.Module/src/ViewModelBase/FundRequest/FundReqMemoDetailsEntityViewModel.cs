/*
 * Wraps a FundReqMemoDetails entity, passing its memo date and resolved flag straight through, and
 * loads the message text of a chosen memo on demand. GetMessageCommand hands its parameter to
 * GetEscalationMessage, which asks the finance API for that memo's details and stores the returned
 * text in Message. Cleanup drops the command before the base cleanup runs.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Finance;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
    public partial class FundReqMemoDetailsEntityViewModel : BaseEntityWrapper<FundReqMemoDetails>
    {
        #region Private Fields
        private string _message;
        private GalaSoft.MvvmLight.Command.RelayCommand<FundReqMemoDetailsEntityViewModel> _getMessageCommand;
        #endregion

        #region Public Properties

        public DateTime? MemoDate
        {
            get
            {
                return base.Entity != null ? base.Entity.MemoDate : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!(object.Equals(base.Entity.MemoDate, value)))
                    {
                        base.Entity.MemoDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MemoDate);
                }
            }
        }

        public bool? Resolved
        {
            get
            {
                // Both getter and setter fall back quietly when no entity is wrapped: the getter
                // returns null and the setter ignores the value.
                return base.Entity != null ? base.Entity.Resolved : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!(object.Equals(base.Entity.Resolved, value)))
                    {
                        base.Entity.Resolved = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Resolved);
                }
            }
        }
        #endregion
        #region Commands
        public RelayCommand<FundReqMemoDetailsEntityViewModel> GetMessageCommand
        {
            get { return _getMessageCommand ?? (_getMessageCommand = new RelayCommand<FundReqMemoDetailsEntityViewModel>(GetEscalationMessage)); }
        }
        #endregion

        #region Private Functions
        /// <summary>
        /// The parameter named MemoId is a view model, and its own MemoId property is the key sent
        /// to the API. A null parameter makes the call a no-op.
        /// </summary>
        private async void GetEscalationMessage(FundReqMemoDetailsEntityViewModel MemoId)
        {
            if (MemoId != null)
            {
                // The current token is released before a new one is created, so this fetch runs
                // under a token of its own.
                this.ReleaseCurrentCancelationToken();
                var _token = this.CreateCurrentCancelationToken();
                this.AddIsBusy();
                try
                {
                    var res = await VMService.DataService.SSFinanceAPI.GetFundReqSelectedMemoDetails(MemoId.MemoId, _token);
                    // A null result or a null message keeps whatever Message already holds.
                    if (res != null && res.Message != null)
                    {
                        this.Message = res.Message;
                    }                  
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // Inside finally, so the busy count is lowered whatever the outcome.
                    this.RemoveIsBusy();
                }
            }
        }
        #endregion

        #region Public Functions
        public override void Cleanup()
        {
            // Clearing the field means the next read of GetMessageCommand builds a fresh command.
            if (this._getMessageCommand != null)
            {
                this._getMessageCommand = null;
            }
            base.Cleanup();
        }
        #endregion

    }
}
