/*
 * Wraps a FundReqDocumentDetails entity, passes its creation and update timestamps straight
 * through, and lets the user ask the finance API to generate a fund request report. OnInitialised
 * copies the date parts of those timestamps into CreatedOnDate and UpdatedOnDate. PrintCommand
 * runs Print, which sends FrdId, EttId, FRReportType and IsNOI to the API while the busy indicator
 * is raised. A returned request id is announced to the user and then broadcast through the MVVM
 * Light messenger as a CustomQueueRequest.
 */
using System;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Finance;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
    public partial class FundReqDocumentDetailsViewModel : BaseEntityWrapper<FundReqDocumentDetails>
    {
        #region Private Fields

        private string _frdId;
        private DateTime? _createdOnDate;
        private DateTime? _updatedOnDate;
        private bool _isNOI;
        private GalaSoft.MvvmLight.Command.RelayCommand _printCommand;
        #endregion

        #region Public Properties
        public DateTime? CreatedOn
        {
            get
            {
                return base.Entity != null ? base.Entity.CreatedOn : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    // object.Equals on the boxed nullables treats two nulls as equal and compares
                    // DateTime by ticks alone, so only a real change marks the wrapper dirty. The
                    // change notification still fires on every set while an entity exists.
                    if (!(object.Equals(base.Entity.CreatedOn, value)))
                    {
                        base.Entity.CreatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedOn);
                }
            }
        }
        public DateTime? UpdatedOn
        {
            get
            {
                return base.Entity != null ? base.Entity.UpdatedOn : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!(object.Equals(base.Entity.UpdatedOn, value)))
                    {
                        base.Entity.UpdatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }
        #endregion

        #region Private Functions
        /// <summary>
        /// .Date keeps the day and drops the time, so a timestamp taken mid-afternoon yields
        /// midnight of that same day. A null timestamp leaves the matching date property untouched.
        /// </summary>
        private void OnInitialised()
        {
            if (this.CreatedOn != null)
            {
                this.CreatedOnDate = this.CreatedOn.Value.Date;
            }
            if (this.UpdatedOn != null)
            {
                this.UpdatedOnDate = this.UpdatedOn.Value.Date;
            }
        }
        #endregion

        #region Commands
        public GalaSoft.MvvmLight.Command.RelayCommand PrintCommand
        {
            // The command is created on first access and reused after that.
            get { return _printCommand ?? (_printCommand = new GalaSoft.MvvmLight.Command.RelayCommand(Print)); }
        }

        private async void Print()
        {
            // All three values must be non-blank; otherwise the command does nothing and shows no
            // message.
            if (!string.IsNullOrWhiteSpace(this.FrdId) && !string.IsNullOrWhiteSpace(this.EttId) && !string.IsNullOrWhiteSpace(this.FRReportType))
            {
                string _reportRequestResponse = null;
                this.AddIsBusy();
                try
                {
                    // The API call runs under a cancellation token from
                    // CreateCurrentCancelationToken, and RemoveIsBusy in the finally block lowers
                    // the busy state whether the call succeeds, is cancelled or throws.
                    _reportRequestResponse = await VMService.DataService.SSFinanceAPI.DownloadFundReqReport(new FundReportDownloadRequest()
                    {
                        FrdId = this.FrdId,
                        EttId = this.EttId,
                        ReportType = this.FRReportType,
                        IsNOI=this.IsNOI                      
                    }, this.CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                // The API's reply is treated as the queued request id. A cancelled call leaves it
                // null, and a null or blank reply is passed over with no alert.
                if (!string.IsNullOrWhiteSpace(_reportRequestResponse))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Document request has been queued for processing.");
                    SendRequestMessenger(_reportRequestResponse);
                }
            }
        }
        #endregion
         
        #region Private Functions
        /// <summary>
        /// The queued request asks for the downloaded file to be opened and a download message
        /// shown. It is sent as an Add change that carries this view model's NavigationContext.ID.
        /// </summary>
        private void SendRequestMessenger(string _reportRequestId)
        {
            CustomQueueRequest _request = new CustomQueueRequest();
            _request.RequestId = _reportRequestId;
            _request.OpenDownloadedFile = true;
            _request.ShowFileDownloadedMessage = true;
            _request.SuccessMessage = "Report generated successfully.";
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(
                new EntityChangedMessage<CustomQueueRequest>(_request, ChangeTypes.Add, this.NavigationContext.ID));
        }
        #endregion
    }
}
