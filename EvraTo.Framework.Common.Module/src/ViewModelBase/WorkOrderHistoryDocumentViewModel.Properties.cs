/*
 * Exposes a work order history document record to data binding and lets the user open its stored
 * file. Every field property here reads and writes the wrapped Entity, so edits land on the record
 * itself and feed the base class's dirty tracking. The constructors decide whether the wrapper
 * gets an existing record or a freshly created one, and pass the dirty-marking switch through to
 * the base. Opening a file flows from ViewFileCommand to ViewFile, which starts ViewDocument. The
 * shared Progress field is filled for the download and cleared by whichever of the completion
 * handler, the end of ViewDocument or Cleanup runs first; later clears find it null and do
 * nothing.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations.Document;
using System.Threading.Tasks;
using System.IO;
using System.Linq;
using System.Diagnostics;
using EvraTo.Framework.Common.Model;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a WorkOrderHistoryDocument for binding. Each property reads and writes straight
    /// through to Entity. ViewFileCommand downloads the document from cloud storage by EttId and
    /// opens the local copy.
    /// </summary>
    public partial class WorkOrderHistoryDocumentViewModel : BaseEntityWrapper<WorkOrderHistoryDocument>
    {
        /// <summary>
        /// All pass-through properties follow one rule. While Entity is null, the getter returns
        /// the type default and the setter does nothing, with no change notification. Otherwise the
        /// entity is marked dirty only when the value actually differs, but PropertyChanged is
        /// raised on every set.
        /// </summary>
        public string WhdId
        {
            // Reading never calls the dirty tracking, so bindings can query these getters as often
            // as they like without changing the record's state.
            get { return Entity != null ? Entity.WhdId : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    // For strings Equals compares contents, so a different string instance with
                    // the same text counts as unchanged, while null and an empty string count as
                    // different and mark the record dirty.
                    if (!Equals(Entity.WhdId, value))
                    {
                        Entity.WhdId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WhdId);
                }
            }
        }

        public string PwhId
        {
            get { return Entity != null ? Entity.PwhId : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PwhId, value))
                    {
                        Entity.PwhId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PwhId);
                }
            }
        }

        public string MlaId
        {
            get { return Entity != null ? Entity.MlaId : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MlaId, value))
                    {
                        Entity.MlaId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MlaId);
                }
            }
        }

        /// <summary>
        /// Besides being shown, Title drives file handling: a non-blank Title alone enables
        /// ViewFileCommand, and its extension picks the file type sent with the download request.
        /// </summary>
        public string Title
        {
            get { return Entity != null ? Entity.Title : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Title, value))
                    {
                        Entity.Title = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Title);
                }
            }
        }

        /// <summary>
        /// With no entity this reads false, so a view cannot tell a missing entity apart from a
        /// record that is simply not marked deleted.
        /// </summary>
        public System.Boolean IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : default(System.Boolean); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// As with IsDeleted, a missing entity reads as false here rather than as an unknown value.
        /// </summary>
        public System.Boolean TransferToOffice
        {
            get { return Entity != null ? Entity.TransferToOffice : default(System.Boolean); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TransferToOffice, value))
                    {
                        Entity.TransferToOffice = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TransferToOffice);
                }
            }
        }

        public string FilePath
        {
            get { return Entity != null ? Entity.FilePath : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FilePath, value))
                    {
                        Entity.FilePath = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FilePath);
                }
            }
        }

        /// <summary>
        /// ViewDocument sends this value as the download identifier; while it is blank the download
        /// is skipped even when the command is enabled through Title.
        /// </summary>
        public string EttId
        {
            get { return Entity != null ? Entity.EttId : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EttId, value))
                    {
                        Entity.EttId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EttId);
                }
            }
        }

        public string ThbId
        {
            get { return Entity != null ? Entity.ThbId : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ThbId, value))
                    {
                        Entity.ThbId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ThbId);
                }
            }
        }

        public string FileDescription
        {
            get { return Entity != null ? Entity.FileDescription : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FileDescription, value))
                    {
                        Entity.FileDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FileDescription);
                }
            }
        }

        public string DatId
        {
            get { return Entity != null ? Entity.DatId : default(System.String); }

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

        public string VesId
        {
            get { return Entity != null ? Entity.VesId : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string DctId
        {
            get { return Entity != null ? Entity.DctId : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DctId, value))
                    {
                        Entity.DctId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DctId);
                }
            }
        }

        public string SsmId
        {
            get { return Entity != null ? Entity.SsmId : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SsmId, value))
                    {
                        Entity.SsmId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SsmId);
                }
            }
        }

        public string Originator
        {
            get { return Entity != null ? Entity.Originator : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Originator, value))
                    {
                        Entity.Originator = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Originator);
                }
            }
        }

        public string CategoryName
        {
            get { return Entity != null ? Entity.CategoryName : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CategoryName, value))
                    {
                        Entity.CategoryName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CategoryName);
                }
            }
        }

        public string CloudFileName
        {
            get { return Entity != null ? Entity.CloudFileName : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CloudFileName, value))
                    {
                        Entity.CloudFileName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CloudFileName);
                }
            }
        }

        public string SourceId
        {
            get { return Entity != null ? Entity.SourceId : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SourceId, value))
                    {
                        Entity.SourceId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SourceId);
                }
            }
        }

        public string WebAddress
        {
            get { return Entity != null ? Entity.WebAddress : default(System.String); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WebAddress, value))
                    {
                        Entity.WebAddress = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WebAddress);
                }
            }
        }

        /// <summary>
        /// Like the other Boolean properties, this reads false while Entity is null.
        /// </summary>
        public bool CanRequestDocument
        {
            get { return Entity != null ? Entity.CanRequestDocument : default(System.Boolean); }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CanRequestDocument, value))
                    {
                        Entity.CanRequestDocument = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CanRequestDocument);
                }
            }
        }


        /// <summary>
        /// Existing entities pass false as the third base argument, while the entity-less overloads
        /// create a new WorkOrderHistoryDocument and pass true. The shorter overloads always start
        /// dirty tracking.
        /// </summary>
        public WorkOrderHistoryDocumentViewModel(WorkOrderHistoryDocument entity, INavigationContext context) : this(entity, context, true) { }

        /// <summary>
        /// The entity is handed to the base as given; a null entity here leaves every property on
        /// its null-entity path.
        /// </summary>
        public WorkOrderHistoryDocumentViewModel(WorkOrderHistoryDocument entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {

        }

        public WorkOrderHistoryDocumentViewModel(INavigationContext context) : this(context, true) { }

        /// <summary>
        /// Entity is never null for this overload, so setters take effect from the first call and
        /// can mark the new record dirty.
        /// </summary>
        public WorkOrderHistoryDocumentViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new WorkOrderHistoryDocument(), context, true, isStartMarkingDirty)
        {
                   
        }

        /// <summary>
        /// No entity or context reaches the base here, so until the base provides one the
        /// properties follow the null-entity rule and CanViewFile returns false.
        /// </summary>
        public WorkOrderHistoryDocumentViewModel()
        {

        }


        /// <summary>
        /// Holds the download progress for the current request. It is set back to null when the
        /// indicator reports completion and again after the open attempt.
        /// </summary>
        public ProgressIndicator Progress
        {
            get { return _progress; }
            // MvvmLight's Set raises PropertyChanged only when the stored reference actually
            // changes, so clearing an already null Progress sends no notice.
            set { Set(() => Progress, ref _progress, value); }
        }

        /// <summary>
        /// The task is not awaited. ViewFile returns at the first await inside ViewDocument, and
        /// the rest runs as a continuation.
        /// </summary>
        public void ViewFile()
        {
            // A failure that ViewDocument rethrows after its own cleanup is stored in this task,
            // which nothing awaits, so it never reaches the command that called ViewFile.
            var task = ViewDocument();
        }

        /// <summary>
        /// Drops the indicator as soon as it reports completion, without waiting for the open step.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            // This can run while ViewDocument is still awaiting the download; when ViewDocument
            // later calls CleanupProgess, Progress is already null and that second call does
            // nothing.
            CleanupProgess();
        }

        /// <summary>
        /// Releases the progress indicator and its handler before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            // When no download is running Progress is null and this call does nothing, so Cleanup
            // behaves the same whether or not a file was ever viewed.
            CleanupProgess();
            base.Cleanup();
        }
    }
}
