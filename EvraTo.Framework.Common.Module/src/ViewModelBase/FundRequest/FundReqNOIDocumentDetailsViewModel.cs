/*
 * Wraps a FundReqNOIDocumentDetails entity, passing its creation and update timestamps straight
 * through, and opens a stored document from the document service. OnInitialised copies only the
 * date part of the update timestamp into UpdatedOnDate. PrintCommand runs Print, which downloads
 * the document for EttId and, when the returned path points at an existing file, starts it with
 * Process.Start. SendRequestMessenger packs a request id into a CustomQueueRequest and broadcasts
 * it through the MVVM Light messenger.
 */
using System;
using System.IO;
using System.Diagnostics;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.DocumentAPI;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
    public partial class FundReqNOIDocumentDetailsViewModel : BaseEntityWrapper<FundReqNOIDocumentDetails>
    {
        #region Private Fields

        private string _frdId;
        private DateTime? _updatedOnDate;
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
                    // The wrapper is marked dirty only when the value differs, but the
                    // notification is raised on every set while an entity exists.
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
        private void OnInitialised()
        {
                      
            // A null timestamp leaves UpdatedOnDate as it was; otherwise the time of day is
            // dropped.
            if (this.UpdatedOn != null)
            {
                this.UpdatedOnDate = this.UpdatedOn.Value.Date;
            }
        }
        #endregion

        #region Commands
        public GalaSoft.MvvmLight.Command.RelayCommand PrintCommand
        {
            get { return _printCommand ?? (_printCommand = new GalaSoft.MvvmLight.Command.RelayCommand(Print)); }
        }

        private async void Print()
        {
            // Only EttId is required here, and a blank EttId makes the command a no-op with no
            // message.
            if (!string.IsNullOrWhiteSpace(this.EttId))
            {

                string _documentPath = null;
                this.AddIsBusy();
                try
                {
                    // The reply is taken as a local file path, and the second argument is passed
                    // as null.
                    _documentPath = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest()
                    {
                        EttId = this.EttId,
                        EtxId = "GLAS00000201"
                    }, null, this.CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }
                // A cancelled download leaves the path null, so it also ends in the "Document does
                // not exist." warning.
                if (!string.IsNullOrWhiteSpace(_documentPath))
                {
                    // The path is checked on disk before it is started, so a path to a file that
                    // is no longer there yields the same warning as an empty reply.
                    if (System.IO.File.Exists(_documentPath))
                    {
                        Process.Start(_documentPath);

                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Document does not exist.");
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Document does not exist.");
                }
            }
        }

        #endregion
         
        #region Private Functions
        private void SendRequestMessenger(string _reportRequestId)
        {
            // The queued request asks for the downloaded file to be opened and a download message
            // shown. The broadcast carries NavigationContext.ID with an Add change type.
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
