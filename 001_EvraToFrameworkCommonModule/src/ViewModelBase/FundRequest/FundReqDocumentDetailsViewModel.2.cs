using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
    /// <summary>
    /// Wraps a FundReqDocumentDetails. Entity-backed properties write through to it, while FrdId,
    /// the date-only copies and IsNOI live only on this view model and are never written to the
    /// entity.
    /// </summary>
    public class FundReqDocumentDetailsViewModel : BaseEntityWrapper<FundReqDocumentDetails>
    {
        #region USER CODE REGION 1 - Properties
        public string EttId
        {
            get { return (Entity != null) ? Entity.EttId : null; }
            // Every entity-backed setter follows this pattern. With no Entity it does nothing at
            // all, not even raise a change. Dirty is marked only when the value really differs,
            // but the change notification is raised even for an equal value.
            set { if (Entity != null) { if (!Object.Equals(Entity.EttId, value)) { Entity.EttId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.EttId); } }
        }
        public string FileName
        {
            get { return (Entity != null) ? Entity.FileName : null; }
            set { if (Entity != null) { if (!Object.Equals(Entity.FileName, value)) { Entity.FileName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.FileName); } }
        }
        public DateTime? CreatedOn
        {
            get { return (Entity != null) ? Entity.CreatedOn : null; }
            set { if (Entity != null) { if (!Object.Equals(Entity.CreatedOn, value)) { Entity.CreatedOn = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.CreatedOn); } }
        }
        public string CreatedBy
        {
            get { return (Entity != null) ? Entity.CreatedBy : null; }
            set { if (Entity != null) { if (!Object.Equals(Entity.CreatedBy, value)) { Entity.CreatedBy = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.CreatedBy); } }
        }
        public DateTime? UpdatedOn
        {
            get { return (Entity != null) ? Entity.UpdatedOn : null; }
            set { if (Entity != null) { if (!Object.Equals(Entity.UpdatedOn, value)) { Entity.UpdatedOn = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.UpdatedOn); } }
        }
        public string UpdatedBy
        {
            get { return (Entity != null) ? Entity.UpdatedBy : null; }
            set { if (Entity != null) { if (!Object.Equals(Entity.UpdatedBy, value)) { Entity.UpdatedBy = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.UpdatedBy); } }
        }
        public string EtxId
        {
            get { return (Entity != null) ? Entity.EtxId : null; }
            set { if (Entity != null) { if (!Object.Equals(Entity.EtxId, value)) { Entity.EtxId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.EtxId); } }
        }
        public string FRReportType
        {
            get { return (Entity != null) ? Entity.FRReportType : null; }
            set { if (Entity != null) { if (!Object.Equals(Entity.FRReportType, value)) { Entity.FRReportType = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => this.FRReportType); } }
        }

        /// <summary>
        /// Print needs this to be non-blank, and nothing here sets it from the entity.
        /// </summary>
        private String _frdId = default(String);
        public String FrdId { get { return _frdId; } set { Set(() => FrdId, ref _frdId, value); } }

        private DateTime? _createdOnDate = default(DateTime?);
        public DateTime? CreatedOnDate { get { return _createdOnDate; } set { Set(() => CreatedOnDate, ref _createdOnDate, value); } }

        private DateTime? _updatedOnDate = default(DateTime?);
        public DateTime? UpdatedOnDate { get { return _updatedOnDate; } set { Set(() => UpdatedOnDate, ref _updatedOnDate, value); } }

        private bool _isNOI = default(bool);
        public bool IsNOI { get { return _isNOI; } set { Set(() => IsNOI, ref _isNOI, value); } }
        #endregion

        #region USER CODE REGION 2 - Constructors

        public FundReqDocumentDetailsViewModel(FundReqDocumentDetails entity, INavigationContext context) : this(entity, context, true) { }
        public FundReqDocumentDetailsViewModel(FundReqDocumentDetails entity, INavigationContext context, Boolean isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }
        public FundReqDocumentDetailsViewModel(INavigationContext context) : this(context, true) { }
        public FundReqDocumentDetailsViewModel(INavigationContext context, Boolean isStartMarkingDirty) : base(new FundReqDocumentDetails(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }
        /// <summary>
        /// This constructor skips OnInitialised, so CreatedOnDate and UpdatedOnDate stay null.
        /// </summary>
        public FundReqDocumentDetailsViewModel() { }

        #endregion

        #region USER CODE REGION 3 - Methods
        /// <summary>
        /// The copies are taken once, at construction. For example, a CreatedOn of 14:30 on some
        /// day gives midnight of that day. Setting CreatedOn or UpdatedOn later does not refresh
        /// these copies.
        /// </summary>
        private void OnInitialised()
        {
            if (CreatedOn != null) CreatedOnDate = CreatedOn.Value.Date;
            if (UpdatedOn != null) UpdatedOnDate = UpdatedOn.Value.Date;
        }
        #endregion

        #region USER CODE REGION 4 - Commands

        private RelayCommand _printCommand;
        public RelayCommand PrintCommand => _printCommand ?? (_printCommand = new RelayCommand(Print));

        /// <summary>
        /// If FrdId, EttId or FRReportType is null or blank, nothing happens and no message is
        /// shown.
        /// </summary>
        private async void Print()
        {
            if (!string.IsNullOrWhiteSpace(FrdId) && !string.IsNullOrWhiteSpace(EttId) && !string.IsNullOrWhiteSpace(FRReportType))
            {
                string response = null;

                AddIsBusy();

                try
                {
                    // Only cancellation is caught here. A cancelled call leaves response null, so
                    // no alert is shown and nothing is queued. The finally block clears the busy
                    // marker on every path.
                    response = await VMService.DataService.SSFinanceAPI.DownloadFundReqReport(new FundReportDownloadRequest
                    {
                        FrdId = FrdId,
                        EttId = EttId,
                        ReportType = FRReportType,
                        IsNOI = IsNOI
                    },
                        CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
                // A non-blank response is used as the id of the queued report request.
                if (!string.IsNullOrWhiteSpace(response))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Document request has been queued for processing.");
                    SendRequestMessenger(response);
                }
            }
        }
        /// <summary>
        /// Broadcasts the queued request so a listener can open the file and show the success text
        /// once the report is ready.
        /// </summary>
        private void SendRequestMessenger(string _reportRequestId)
        {

            CustomQueueRequest QueueRequest = new CustomQueueRequest
            {
                RequestId = _reportRequestId,
                OpenDownloadedFile = true,
                ShowFileDownloadedMessage = true,
                SuccessMessage = "Report generated successfully."
            };

            // The navigation context id scopes the message to listeners in the same context.
            Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(QueueRequest, ChangeTypes.Changed, NavigationContext.ID));
        }

        #endregion
    }
}
