/*
 * Wraps a logbook document response entity for binding and downloads its document on demand.
 * DownloadFileCommand starts DownloadLogbookReportAsync, which needs a non-blank EttId and a
 * category set through SetDocumentCategory or Category. While DownloadCloudDocument runs, the view
 * model stays busy, uses a new cancellation token and reports through a ProgressIndicator created
 * only when needed. When the download ends, it opens the returned file, or alerts if that file is
 * missing. The indicator is dropped on the UI dispatcher, either when it reports completion or
 * when the method finishes. The entity-backed properties follow the same rules: they write only
 * when an entity is present and call AddConditionalIsDirty only on a real change.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EnvironmentLogbookDocumentResponseViewModel : BaseEntityWrapper<EnvironmentLogbookDocumentResponse>
    {
        /// <summary>
        /// Handed to the download call while a download runs, and null between downloads.
        /// </summary>
        private ProgressIndicator _progress;
        /// <summary>
        /// Backing field for Category. It must hold a value before a download can start, and it is
        /// not saved on the entity.
        /// </summary>
        private DocumentCategory? _category;

        private RelayCommand _downloadFileCommand;
        public RelayCommand DownloadFileCommand
        {
            get
            {
                // Created on first access and reused on later accesses.
                return _downloadFileCommand ?? (_downloadFileCommand = new RelayCommand(DownloadLogbookReport));
            }
        }

        private void DownloadLogbookReport()
        {
            // Starts the download without awaiting it. The command returns once the download
            // reaches its first await, and the returned task is not observed here.
            var task = DownloadLogbookReportAsync();
        }

        public async Task DownloadLogbookReportAsync()
        {
            // Releases the token from any earlier download before creating the one passed to this
            // call.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            // Paired with RemoveIsBusy in the finally block, so busy state is cleared after
            // success, cancellation or error.
            AddIsBusy();

            string documentPath = null;

            try
            {
                // With no EttId or no category the download is skipped, documentPath stays null,
                // and nothing is opened or reported.
                if (!string.IsNullOrWhiteSpace(EttId)
                    && _category.HasValue)
                {
                    CreateProgess();
                    // EttId, DatId and the category select the document. The returned path is the
                    // one opened below.
                    documentPath = await VMService.DataService.DocumentService.DownloadCloudDocument(EttId, DatId, _category.Value,
                        Progress, token);

                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // Cancellation is swallowed, so the method goes on to the progress cleanup. Any
                // other exception leaves the method after this block and skips the open and the
                // cleanup below.
                RemoveIsBusy();
            }

            // A blank path, from a skipped or cancelled download, means nothing is opened.
            if (!string.IsNullOrWhiteSpace(documentPath))
            {
                if (File.Exists(documentPath))
                {
                    // The path goes to Process.Start. If the service returns a path that is not on
                    // disk, the user gets an error alert instead.
                    Process.Start(documentPath);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Document does not exist.");
                }
            }
            // Runs whether or not a document was opened. It does nothing if ProgressComplete
            // already cleared the indicator.
            CleanupProgess();
        }

        #region progess 
        private void CreateProgess()
        {
            // Keeps an existing indicator, so the completion handler is subscribed only once.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;                
            }
        }

        /// <summary>
        /// Has the same effect as the Category setter. It does not touch the entity or its dirty
        /// state.
        /// </summary>
        public void SetDocumentCategory(DocumentCategory? documentCategory)
        {
            _category = documentCategory;
            RaisePropertyChanged(() => Category);
        }
        #endregion

        #region Public Properties
        public string EttId
        {
            get
            {
                return Entity != null ? Entity.EttId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // In this setter and the ones below, the entity is updated and marked dirty
                    // only when the value differs. Notification is raised whenever an entity is
                    // present.
                    if (!Equals(Entity.EttId, value))
                    {
                        Entity.EttId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EttId);
                }
            }
        }

        public string DatId
        {
            get
            {
                return Entity != null ? Entity.DatId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DatId, value))
                    {
                        Entity.DatId = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DatId);
                }
            }
        }

        public string FileName
        {
            get
            {
                return Entity != null ? Entity.FileName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FileName, value))
                    {
                        Entity.FileName = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FileName);
                }
            }
        }

        public string Month
        {
            get
            {
                return Entity != null ? Entity.Month : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Month, value))
                    {
                        Entity.Month = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Month);
                }
            }
        }

        public DateTime? LastModifiedDate
        {
            get
            {
                return Entity != null ? Entity.LastModifiedDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastModifiedDate, value))
                    {
                        Entity.LastModifiedDate = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastModifiedDate);
                }
            }
        }

        public DateTime? ToDate
        {
            get
            {
                return Entity != null ? Entity.ToDate : default(DateTime?);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ToDate);
                }
            }
        }

        public string VerifiedBy
        {
            get
            {
                return Entity != null ? Entity.VerifiedBy : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VerifiedBy, value))
                    {
                        Entity.VerifiedBy = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VerifiedBy);
                }
            }
        }

        public bool IsCompleted
        {
            get
            {
                // With no entity this reads as false.
                return Entity != null ? Entity.IsCompleted : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCompleted, value))
                    {
                        Entity.IsCompleted = value;

                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCompleted);
                }
            }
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

        /// <summary>
        /// Setting it does not change the entity or its dirty state, but a download needs it to be
        /// set.
        /// </summary>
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
        /// Can fire while the download is still running. The cleanup at the end of the download
        /// method then finds Progress already null.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Detaches and drops the indicator, so the next download builds a fresh one. Runs on the
        /// UI dispatcher because it can follow an await and Progress is bound to the view.
        /// </summary>
        private void CleanupProgess()
        {
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                if (Progress != null)
                {
                    Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                    Progress = null;
                }
            });
        }

        /// <summary>
        /// Wraps the entity supplied by the caller. Unlike the request view model, it registers no
        /// validation rules.
        /// </summary>
        public EnvironmentLogbookDocumentResponseViewModel(EnvironmentLogbookDocumentResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
