/*
 * Wraps an engine-logbook document record for binding and lets the user fetch and open its file.
 * The entity-backed properties read through to the entity and mark the wrapper dirty only on a
 * change. The document category is held only on the wrapper and must be set through
 * SetDocumentCategory or Category before a download can run. The download command starts
 * DownloadLogbookReportAsync, which marks the wrapper busy and downloads with a fresh cancellation
 * token and a progress indicator. It then opens the file or warns that it is missing, and the
 * indicator is torn down either when it reports completion or when the download ends.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.IO;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.EngineLogbook;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EngineLogbookDocumentResponseViewModel : BaseEntityWrapper<EngineLogbookDocumentResponse>
    {
        #region Member
        /// <summary>
        /// Bound progress indicator for the running download; it is null before a download starts
        /// and after teardown.
        /// </summary>
        private ProgressIndicator _progress;
        /// <summary>
        /// Category passed to the document service; without a value the download is skipped.
        /// </summary>
        private DocumentCategory? _category;
        /// <summary>
        /// Built on the first read of DownloadFileCommand.
        /// </summary>
        private RelayCommand _downloadFileCommand;
        #endregion

        #region Properties

        /// <summary>
        /// Follows the same read-through pattern as the other properties. EttId is the document id
        /// used by the download, and a blank id skips the download.
        /// </summary>
        public string EttId
        {
            get { return this.Entity == null ? null : this.Entity.EttId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.EttId, value))
                    {
                        this.Entity.EttId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EttId);
                }
            }
        }

        /// <summary>
        /// Passed to the download alongside EttId, but it is not checked for blank first.
        /// </summary>
        public string DatId
        {
            get { return this.Entity == null ? null : this.Entity.DatId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.DatId, value))
                    {
                        this.Entity.DatId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DatId);
                }
            }
        }

        public string EngineLogbookId
        {
            get { return this.Entity == null ? null : this.Entity.EngineLogbookId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.EngineLogbookId, value))
                    {
                        this.Entity.EngineLogbookId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EngineLogbookId);
                }
            }
        }

        public string FileName
        {
            get { return this.Entity == null ? null : this.Entity.FileName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.FileName, value))
                    {
                        this.Entity.FileName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FileName);
                }
            }
        }

        public string CompletedBy
        {
            get { return this.Entity == null ? null : this.Entity.CompletedBy; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CompletedBy, value))
                    {
                        this.Entity.CompletedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CompletedBy);
                }
            }
        }

        public string ApprovedBy
        {
            get { return this.Entity == null ? null : this.Entity.ApprovedBy; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ApprovedBy, value))
                    {
                        this.Entity.ApprovedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ApprovedBy);
                }
            }
        }

        public DateTime? LogDate
        {
            get { return this.Entity == null ? null : this.Entity.LogDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.LogDate, value))
                    {
                        this.Entity.LogDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LogDate);
                }
            }
        }

        public string MonthName
        {
            get { return this.Entity == null ? null : this.Entity.MonthName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.MonthName, value))
                    {
                        this.Entity.MonthName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.MonthName);
                }
            }
        }

        public RelayCommand DownloadFileCommand
        {
            get { return _downloadFileCommand ?? (_downloadFileCommand = new RelayCommand(DownloadLogbookReport)); }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Wraps an existing entity with dirty marking started.
        /// </summary>
        public EngineLogbookDocumentResponseViewModel(EngineLogbookDocumentResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity.
        /// </summary>
        public EngineLogbookDocumentResponseViewModel(EngineLogbookDocumentResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates a wrapper around a new empty document entity.
        /// </summary>
        public EngineLogbookDocumentResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EngineLogbookDocumentResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        protected override void OnInitialised()
        {
            base.OnInitialised();
        }
        #endregion

        #region Methods
        /// <summary>
        /// The task is held in a local and not awaited, so the command returns as soon as the
        /// download starts.
        /// </summary>
        private void DownloadLogbookReport()
        {
            var task = DownloadLogbookReportAsync();
        }

        public async Task DownloadLogbookReportAsync()
        {
            // The previous token is released before a new one is created, so each download runs
            // with its own token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // Busy is raised before the try block so the finally block always balances it,
            // including on cancellation.
            AddIsBusy();
            string documentPath = null;
            try
            {
                if(!string.IsNullOrWhiteSpace(EttId) && _category.HasValue)
                {
                    CreateProgess();
                    // Progress and the token are passed on. If this call is cancelled,
                    // documentPath stays null.
                    documentPath = await base.VMService.DataService.DocumentService.DownloadCloudDocument(EttId, DatId, _category.Value, Progress, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // A cancelled or skipped download leaves documentPath null, so nothing is opened and
            // no warning is shown.
            if(!string.IsNullOrWhiteSpace(documentPath))
            {
                if(File.Exists(documentPath))
                {
                    // Starts a process with the downloaded file's path as its target.
                    System.Diagnostics.Process.Start(documentPath);
                }
                else
                {
                    // A path that was returned but does not exist on disk produces a warning alert
                    // instead.
                    base.VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Warning, "Document does not exist.");
                }
            }

            // Runs after both a finished and a cancelled download; if ProgressComplete already
            // cleared the indicator, the null check turns this into a no-op.
            CleanupProgess();
        }

        private void CreateProgess()
        {
            // An indicator left over from an earlier download is reused and not subscribed again,
            // so the handler is attached only once.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// Sets the same field as the Category setter and raises the same notification.
        /// </summary>
        public void SetDocumentCategory(DocumentCategory? category)
        {
            _category = category;
            this.RaisePropertyChanged(() => this.Category);
        }

        private void CleanupProgess()
        {
            // The work runs on the UI dispatcher through Invoke, which blocks until it finishes,
            // because Progress is a bound property whose change notification the view reads.
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (Progress != null)
                {
                    Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                    Progress = null;
                }
            });
        }
        #endregion

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set
            {
                _progress = value;
                RaisePropertyChanged(() => Progress);
            }
        }

        public DocumentCategory? Category
        {
            get { return _category; }
            set
            {
                _category = value;
                RaisePropertyChanged(() => Category);
            }
        }

        /// <summary>
        /// Tears the indicator down as soon as it reports completion, instead of waiting for the
        /// download method to finish.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }
    }
}
