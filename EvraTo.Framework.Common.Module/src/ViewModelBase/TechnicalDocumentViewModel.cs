/*
 * Wraps a TechnicalDocument entity for the UI and adds a command that fetches the document's cloud
 * copy and opens it. The bound properties read through to the entity and write back only when one
 * is wrapped, marking the wrapper dirty on a real change and raising PropertyChanged on every
 * accepted assignment. DownloadDocumentCommand runs DownloadDocument, which awaits
 * DownloadDocumentExecute; that method uses EttId as the key for the cloud download, swaps in a
 * fresh cancellation token, and either opens the returned file or alerts that it is missing. The
 * busy mark it adds is removed on success, on cancellation and on failure.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class TechnicalDocumentViewModel : BaseEntityWrapper<TechnicalDocument>
    {

        #region Public Members
        /// <summary>
        /// Gets or sets the DocumentIdentifier
        /// </summary>
        public string DocumentIdentifier
        {
            get
            {
                // Null when no entity is wrapped, like every reference-type property here.
                return Entity?.DocumentIdentifier;
            }
            set
            {


                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocumentIdentifier, value))
                    {
                        Entity.DocumentIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentIdentifier);

                }
            }
        }


        /// <summary>
        /// Gets or sets the EttId
        /// </summary>
        public string EttId
        {
            get
            {
                // DownloadDocumentExecute uses this value as the document key it passes to the
                // cloud download.
                return Entity?.EttId;
            }
            set
            {


                if (Entity != null)
                {
                    if (!object.Equals(Entity.EttId, value))
                    {
                        Entity.EttId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EttId);

                }
            }
        }


        /// <summary>
        /// Gets or sets the AccountingCompanyIdentifier
        /// </summary>
        public string AccountingCompanyIdentifier
        {
            get
            {
                return Entity?.AccountingCompanyIdentifier;
            }
            set
            {


                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountingCompanyIdentifier, value))
                    {
                        Entity.AccountingCompanyIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyIdentifier);

                }
            }
        }


        /// <summary>
        /// Gets or sets the OrderNumber
        /// </summary>
        public string OrderNumber
        {
            get
            {
                return Entity?.OrderNumber;
            }
            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNumber);

                }
            }
        }
        /// <summary>
        /// Gets or sets the Document CreatedOn date.
        /// </summary>
        public DateTime CreatedOn
        {
            get
            {
                // Falls back to DateTime.MinValue when no entity is wrapped.
                return Entity != null ? Entity.CreatedOn : default(DateTime);
            }
            set
            {

                if (Entity != null)
                {
                    // Two DateTime values are equal only with the same ticks, so a date differing
                    // only in time of day still counts as a change.
                    if (!object.Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedOn);

                }
            }
        }

        /// <summary>
        /// Gets or sets the Cloud Status
        /// </summary>  
        public int CloudStatus
        {
            get
            {
                // Reads 0 without an entity, which a caller cannot tell apart from a stored status
                // of 0.
                return Entity != null ? Entity.CloudStatus : default(int);
            }
            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.CloudStatus, value))
                    {
                        Entity.CloudStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CloudStatus);

                }
            }
        }

        /// <summary>
        /// Gets or sets the Comment
        /// </summary>
        public string Comment
        {
            get
            {
                return Entity?.Comment;
            }
            set
            {

                if (Entity != null)
                {
                    // Comment is free text; the wrapper applies no length or content rule before
                    // storing it.
                    if (!object.Equals(Entity.Comment, value))
                    {
                        Entity.Comment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Comment);

                }
            }
        }


        /// <summary>
        /// Gets or sets the Title
        /// </summary>
        public string Title
        {
            get
            {
                return Entity?.Title;
            }
            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.Title, value))
                    {
                        Entity.Title = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Title);

                }
            }
        }


        /// <summary>
        /// Gets or sets the DctId
        /// </summary>
        public string DctId
        {
            get
            {
                return Entity?.DctId;
            }
            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.DctId, value))
                    {
                        Entity.DctId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DctId);

                }
            }
        }


        /// <summary>
        /// Gets or sets the CategoryName
        /// </summary>
        public string CategoryName
        {
            get
            {
                return Entity?.CategoryName;
            }
            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.CategoryName, value))
                    {
                        Entity.CategoryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CategoryName);

                }
            }
        }

        /// <summary>
        /// Gets or sets required to sync document from shore
        /// </summary>
        public bool? RequiredToSync
        {
            get
            {
                // Nullable, so three states are kept: true, false and unset; with no entity it
                // also reads as unset.
                return Entity != null ? Entity.RequiredToSync : default(bool?);
            }
            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequiredToSync, value))
                    {
                        Entity.RequiredToSync = value;
                        // Going from null to false is a change here, since object.Equals treats
                        // null and false as different.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequiredToSync);

                }
            }
        }

        public CloudUploadStatus? CloudDocumentStatus
        {
            get
            {
                // A null here means either no wrapped entity or a status the entity has not set.
                return Entity != null ? Entity.CloudDocumentStatus : default(CloudUploadStatus?);
            }
            set
            {

                if (Entity != null)
                {
                    if (!object.Equals(Entity.CloudDocumentStatus, value))
                    {
                        Entity.CloudDocumentStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CloudDocumentStatus);

                }
            }
        }

        public bool IsB2bUser
        {
            get
            {
                return Entity != null ? Entity.IsB2bUser : default(bool);
            }
            set
            {

                if (Entity != null)
                {
                    // IsB2bUser follows the same write-through pattern as the other fields;
                    // nothing else in this class reads it.
                    if (!object.Equals(Entity.IsB2bUser, value))
                    {
                        Entity.IsB2bUser = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsB2bUser);

                }
            }
        }

        #endregion

        #region Command

        private RelayCommand _downloadDocumentCommand;

        public RelayCommand DownloadDocumentCommand
        {
            get
            {
                // The command is built on first access and cached, so every binding shares one
                // instance.
                return (_downloadDocumentCommand ?? (_downloadDocumentCommand = new RelayCommand(DownloadDocument)));
            }
        }

        /// <summary>
        /// async void so it can serve as the RelayCommand's parameterless action; an exception
        /// rethrown by DownloadDocumentExecute is not returned to the caller but raised on the
        /// synchronization context captured when the command started.
        /// </summary>
        private async void DownloadDocument()
        {
            await DownloadDocumentExecute();
        }

        private async System.Threading.Tasks.Task DownloadDocumentExecute()
        {
            // Without an EttId no token is created and no busy mark is added, so the method ends
            // at once.
            if (!string.IsNullOrWhiteSpace(this.EttId))
            {
                string documentPath = null;
                // The busy mark is set before the download and cleared at the end, or before a
                // failed download's error is rethrown.
                AddIsBusy();
                // The current token is released and a new one created just before the call, and
                // that new token is what the download receives.
                ReleaseCurrentCancelationToken();
                System.Threading.CancellationToken cancelToken = CreateCurrentCancelationToken();
                try
                {
                    // The returned string is treated as a local file path; a null or blank result
                    // skips both the open and the alert below.
                    documentPath = await VMService.DataService.DocumentService.DownloadCloudDocument(EttId, null, DocumentCategory.ShipDocument, new ProgressIndicator(), cancelToken);
                }
                catch (OperationCanceledException)
                {

                }
                catch (Exception)
                {
                    RemoveIsBusy();
                    throw;
                }
                // After a cancellation documentPath is still null, so neither the file nor the
                // alert is shown and only the busy mark is cleared.
                if (!string.IsNullOrWhiteSpace(documentPath))
                {
                    // The path is checked on disk before it is handed to Process.Start; a returned
                    // path with no file behind it shows an exclamation alert instead.
                    if (System.IO.File.Exists(documentPath))
                    {
                        System.Diagnostics.Process.Start(documentPath);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Exclamation, "Document does not exist.");
                    }
                }
                // Reached after success or cancellation; the failure path has already removed the
                // mark before rethrowing, so it is never removed twice for one call.
                RemoveIsBusy();
            }
        }

        #endregion

        /// <summary>
        /// Creates a new, empty TechnicalDocument to wrap and passes true as the third base
        /// argument, where the entity-taking constructor passes false.
        /// </summary>
        public TechnicalDocumentViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new TechnicalDocument(), context, true, isStartMarkingDirty)
        {
        }

        public TechnicalDocumentViewModel(TechnicalDocument entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Passes nothing to the base; the properties' null checks on Entity cover a wrapper with
        /// no entity.
        /// </summary>
        public TechnicalDocumentViewModel()
        {
        }
    }
}
