/*
 * Wraps one crew scanned-document record in a bindable row model whose properties write through to
 * the wrapped entity, call AddConditionalIsDirty when a value changes and raise a change
 * notification. Both constructors and SetClassObject end in OnInitialised, which rebuilds the
 * derived display values (cloud status text, size in MB, file-name text, an optional thumbnail and
 * time-free dates) from the current entity. Deleting sorts the record's ids into old-system and
 * new-system lists by AttachmentSource and sends both lists in one request to the crewing data
 * service. Viewing and selection are passed to callbacks that the owner assigns to the public
 * delegate fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Linq.Expressions;
using System.IO;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System.Threading;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using EvraTo.DataServices.Shared.Enumerations.Crew;
    using EvraTo.Contracts.Custom.Crew;
    using EvraTo.Contracts.Custom.Document;

    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Document;

    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Crew;
    using EvraTo.Framework.Common.Model.DocumentAPI;
    using EvraTo.Framework.Common.Module.Model;
    using EvraTo.Framework.Common.Module.ViewModel.Crew;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
    using EvraTo.Framework.Common.ModuleNavigation.Crew;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource.Helpers;

    using CrewScannedDocDetails = EvraTo.Contracts.Custom.Crew.CrewScannedDocDetails;

    using CommonServiceLocator;
    using Unity;

    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;

    using EvraTo.Framework.Common.Helpers;

    /// <summary>
    /// Represents the class that is used to manage the attachments of a seafarer in the application.
    /// </summary>
    public partial class CrewScannedDocDetailsViewModel : BaseEntityWrapper<CrewScannedDocDetails>
    {
        #region Public Fields

        /// <summary>
        /// Gets or sets the OnSelected delegate that is trigged when a row is selected.
        /// </summary>
        public Action OnSelected;

        /// <summary>
        /// Gets or sets the ViewAttachment action.
        /// </summary>
        public Action<CrewScannedDocDetailsViewModel> ViewAttachment;

        /// <summary>
        /// Gets or sets the func to determine if the attachment can be viewed.
        /// </summary>
        public Func<CrewScannedDocDetailsViewModel, bool> CanViewAttachment;

        #endregion

        #region Private Fields

        /// <summary>
        /// The view attachment command.
        /// </summary>
        private RelayCommand _viewAttachmentCommand;

        /// <summary>
        /// The linked description.
        /// </summary>
        private string _linkedDescription;

        /// <summary>
        /// The cloud status description.
        /// </summary>
        private string _cloudStatusDescription;

        /// <summary>
        /// The file size in MB.
        /// </summary>
        private double _fileSizeInMB;

        /// <summary>
        /// Whether the file exists.
        /// </summary>
        private bool _isFileExists;

        /// <summary>
        /// The thumbnail.
        /// </summary>
        private BaseImageViewModel _thumbnail;

        /// <summary>
        /// Whether the attachment comes from the additional section.
        /// </summary>
        private bool _isAttachmentFromAdditionalSection;

        /// <summary>
        /// Whether this row is selected.
        /// </summary>
        private bool _isSelected;

        /// <summary>
        /// The display text.
        /// </summary>
        private DisplayTextViewModel _displayText;

        /// <summary>
        /// The scanned date without time.
        /// </summary>
        private DateTime? _scannedDateFilter;
        /// <summary>
        /// Backing value for DeleteConfirmationMessage, which the owner sets. When it is blank,
        /// GetConfirmDeleteMessage falls back to a fixed question, so leaving it unset still gives
        /// a usable prompt.
        /// </summary>
        private string _deleteConfirmationMessage;

        #endregion

        #region Instance properties

        /// <summary>
        /// Gets or sets the scanned document id.
        /// </summary>
        public string ScannedDocumentId
        {
            // Each entity-backed getter in this region returns the type's default when no entity
            // is wrapped, so a binding reads null, zero or false instead of throwing.
            get { return this.Entity == null ? null : this.Entity.ScannedDocumentId; }
            set
            {
                // With no entity the setter drops the value silently and raises no notification,
                // so a binding that writes before an entity exists loses that value.
                if (this.Entity != null)
                {
                    // object.Equals accepts null on either side, so a change from null to text
                    // counts as a change and calls AddConditionalIsDirty. Assigning an equal value
                    // skips the dirty step.
                    if (!object.Equals(this.Entity.ScannedDocumentId, value))
                    {
                        // On delete this id goes into the new-system list for New and NewSystem
                        // sources, and into the old-system list for the Old source.
                        this.Entity.ScannedDocumentId = value;
                        this.AddConditionalIsDirty();
                    }

                    // The notification is raised whenever an entity exists, even if the value did
                    // not change, so bound views refresh on every assignment.
                    RaisePropertyChanged(() => this.ScannedDocumentId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        public string Type
        {
            get { return this.Entity == null ? null : this.Entity.Type; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Type, value))
                    {
                        // GetCloudDocumentType also writes Type through this setter, so a derived
                        // type name counts as an edit and can call AddConditionalIsDirty.
                        this.Entity.Type = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Type);
                }
            }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public string Description
        {
            get { return this.Entity == null ? null : this.Entity.Description; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Description, value))
                    {
                        this.Entity.Description = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Description);
                }
            }
        }

        /// <summary>
        /// Gets or sets the scanned date.
        /// </summary>
        public DateTime ScannedDate
        {
            // ScannedDate is not nullable, so the no-entity default is DateTime.MinValue rather
            // than null.
            get { return this.Entity == null ? default(DateTime) : this.Entity.ScannedDate; }
            set
            {
                if (this.Entity != null)
                {
                    // Both DateTime values are boxed, and object.Equals then compares them by
                    // ticks. Two values that differ only in DateTimeKind are therefore treated as
                    // unchanged.
                    if (!object.Equals(this.Entity.ScannedDate, value))
                    {
                        this.Entity.ScannedDate = value;
                        this.AddConditionalIsDirty();
                    }

                    // This setter does not refresh ScannedDateFilter. That date-only copy is
                    // computed in RemoveTimeFromDates, which runs from OnInitialised.
                    RaisePropertyChanged(() => this.ScannedDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the scanned by.
        /// </summary>
        public string ScannedBy
        {
            get { return this.Entity == null ? null : this.Entity.ScannedBy; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ScannedBy, value))
                    {
                        this.Entity.ScannedBy = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ScannedBy);
                }
            }
        }

        /// <summary>
        /// Gets or sets the issue date.
        /// </summary>
        public DateTime? IssueDate
        {
            // RemoveTimeFromDates sets this value to midnight of the same day by writing the
            // entity directly, which bypasses this setter and its dirty marking.
            get { return this.Entity == null ? default(DateTime?) : this.Entity.IssueDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IssueDate, value))
                    {
                        this.Entity.IssueDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IssueDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the country.
        /// </summary>
        public string Country
        {
            get { return this.Entity == null ? null : this.Entity.Country; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Country, value))
                    {
                        this.Entity.Country = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Country);
                }
            }
        }

        /// <summary>
        /// Gets or sets the cloud status.
        /// </summary>
        public CloudUploadStatus? CloudStatus
        {
            // OnInitialised reads this once to fill CloudStatusDescription. Setting it later
            // through this property does not recompute that description.
            get { return this.Entity == null ? default(CloudUploadStatus?) : this.Entity.CloudStatus; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CloudStatus, value))
                    {
                        this.Entity.CloudStatus = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CloudStatus);
                }
            }
        }

        /// <summary>
        /// Gets or sets the file type.
        /// </summary>
        public string FileType
        {
            // CustomFileType is derived from this value, but this setter raises only FileType, so
            // a binding on CustomFileType is not notified when the file type changes.
            get { return this.Entity == null ? null : this.Entity.FileType; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FileType, value))
                    {
                        this.Entity.FileType = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.FileType);
                }
            }
        }

        /// <summary>
        /// Gets or sets the file name.
        /// </summary>
        public string FileName
        {
            // ShowFileName copies this value into the display-text model during OnInitialised.
            // Later changes made here are not copied into that model.
            get { return this.Entity == null ? null : this.Entity.FileName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FileName, value))
                    {
                        this.Entity.FileName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.FileName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the crew document id.
        /// </summary>
        public string CrewDocumentId
        {
            get { return this.Entity == null ? null : this.Entity.CrewDocumentId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewDocumentId, value))
                    {
                        this.Entity.CrewDocumentId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.CrewDocumentId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the entity reference 1.
        /// </summary>
        public string EntityReference1
        {
            // For NewSystem rows, the delete request puts this reference in the old-system id list
            // and ScannedDocumentId in the new-system list.
            get { return this.Entity == null ? null : this.Entity.EntityReference1; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EntityReference1, value))
                    {
                        this.Entity.EntityReference1 = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.EntityReference1);
                }
            }
        }

        /// <summary>
        /// Gets or sets the attachment source.
        /// </summary>
        public string AttachmentSource
        {
            // The code compares this value with the descriptions of the CrewDocumentSource values
            // using ordinary case-sensitive string equality. A value that differs from them only
            // in case matches none of the source-specific branches.
            get { return this.Entity == null ? null : this.Entity.AttachmentSource; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AttachmentSource, value))
                    {
                        this.Entity.AttachmentSource = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AttachmentSource);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the size of the file.
        /// </summary>
        /// <value>
        /// The size of the file.
        /// </value>
        public int FileSize
        {
            // GetFileSizeInMB reads this as a byte count. With no entity it reads 0, which gives a
            // size of 0 MB.
            get { return this.Entity == null ? 0 : this.Entity.FileSize; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FileSize, value))
                    {
                        this.Entity.FileSize = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.FileSize);
                }
            }
        }

        /// <summary>
        /// Gets or sets the entity table id.
        /// </summary>
        public string EntityTableId
        {
            // SetNewSystemSourceValues compares this key with the CrewCloudDocumentTables keys to
            // choose a description format. When EntityReference2 is blank, GetCloudDocumentType
            // maps it back to an enum name.
            get { return this.Entity == null ? null : this.Entity.EntityTableId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EntityTableId, value))
                    {
                        this.Entity.EntityTableId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.EntityTableId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the entity table enumerator.
        /// </summary>
        public DocumentCategory? EntityTableEnum
        {
            get { return this.Entity == null ? default(DocumentCategory?) : this.Entity.EntityTableEnum; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EntityTableEnum, value))
                    {
                        this.Entity.EntityTableEnum = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.EntityTableEnum);
                }
            }
        }

        /// <summary>
        /// Gets or sets the document type description.
        /// </summary>
        public string DocumentTypeDescription
        {
            // This is the first half of the 'type - number' linked description for crew-document
            // rows, in both the new-system and old-system builders.
            get { return this.Entity == null ? null : this.Entity.DocumentTypeDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DocumentTypeDescription, value))
                    {
                        this.Entity.DocumentTypeDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.DocumentTypeDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets the document group id.
        /// </summary>
        public string DocumentScannedGroupId
        {
            // SetOldSystemSourceValues compares this group key with the CrewDocumentScannedGroup
            // keys. If it is blank, that method sets no linked description.
            get { return this.Entity == null ? null : this.Entity.DocumentScannedGroupId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DocumentScannedGroupId, value))
                    {
                        this.Entity.DocumentScannedGroupId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.DocumentScannedGroupId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the entity reference 2.
        /// </summary>
        public string EntityReference2
        {
            // When this is non-blank, GetCloudDocumentType derives Type from it instead of from
            // EntityTableId.
            get { return this.Entity == null ? null : this.Entity.EntityReference2; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EntityReference2, value))
                    {
                        this.Entity.EntityReference2 = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.EntityReference2);
                }
            }
        }

        /// <summary>
        /// Gets or sets the document number.
        /// </summary>
        public string DocumentNumber
        {
            get { return this.Entity == null ? null : this.Entity.DocumentNumber; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DocumentNumber, value))
                    {
                        this.Entity.DocumentNumber = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.DocumentNumber);
                }
            }
        }

        /// <summary>
        /// Gets or sets the type of the note.
        /// </summary>
        public string NoteType
        {
            // Both builders pair this with NoteShortDescription as 'type - short description' for
            // personal-note rows.
            get { return this.Entity == null ? null : this.Entity.NoteType; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NoteType, value))
                    {
                        this.Entity.NoteType = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.NoteType);
                }
            }
        }

        /// <summary>
        /// Gets or sets the note short description.
        /// </summary>
        public string NoteShortDescription
        {
            get { return this.Entity == null ? null : this.Entity.NoteShortDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NoteShortDescription, value))
                    {
                        this.Entity.NoteShortDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.NoteShortDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is [crew personal notes locked].
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is [crew personal notes locked]; otherwise, <c>false</c>.
        /// </value>
        public bool IsCrewPersonalNotesLocked
        {
            get { return this.Entity == null ? default(bool) : this.Entity.IsCrewPersonalNotesLocked; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsCrewPersonalNotesLocked, value))
                    {
                        this.Entity.IsCrewPersonalNotesLocked = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsCrewPersonalNotesLocked);
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the vessel.
        /// </summary>
        public string ServiceVesselName
        {
            // Several linked descriptions read this vessel name: service-detail, NTBR-reason and
            // payslip rows in the new-system builder, the personal-details, sea and service groups
            // in the old-system builder, and the sent-to-seafarer text.
            get { return this.Entity == null ? null : this.Entity.ServiceVesselName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ServiceVesselName, value))
                    {
                        this.Entity.ServiceVesselName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ServiceVesselName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the rank.
        /// </summary>
        public string ServiceRankShortCode
        {
            get { return this.Entity == null ? null : this.Entity.ServiceRankShortCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ServiceRankShortCode, value))
                    {
                        this.Entity.ServiceRankShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ServiceRankShortCode);
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the vessel.
        /// </summary>
        public string AppraisalVesselName
        {
            // Appraisal rows display this vessel and AppraisalRankShortCode as 'vessel - rank' in
            // both builders.
            get { return this.Entity == null ? null : this.Entity.AppraisalVesselName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AppraisalVesselName, value))
                    {
                        this.Entity.AppraisalVesselName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AppraisalVesselName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the rank.
        /// </summary>
        public string AppraisalRankShortCode
        {
            get { return this.Entity == null ? null : this.Entity.AppraisalRankShortCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AppraisalRankShortCode, value))
                    {
                        this.Entity.AppraisalRankShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.AppraisalRankShortCode);
                }
            }
        }

        /// <summary>
        /// Gets or sets the medical date.
        /// </summary>
        public DateTime? MedicalDate
        {
            // Medical descriptions show only the date part of this value, formatted with
            // ToShortDateString, which follows the current culture's short date pattern.
            get { return this.Entity == null ? default(DateTime?) : this.Entity.MedicalDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MedicalDate, value))
                    {
                        this.Entity.MedicalDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.MedicalDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the medical type description.
        /// </summary>
        public string MedicalTypeDescription
        {
            get { return this.Entity == null ? null : this.Entity.MedicalTypeDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MedicalTypeDescription, value))
                    {
                        this.Entity.MedicalTypeDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.MedicalTypeDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets the uploaded by.
        /// </summary>
        public string UploadedBy
        {
            get { return this.Entity == null ? null : this.Entity.UploadedBy; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UploadedBy, value))
                    {
                        this.Entity.UploadedBy = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.UploadedBy);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the thumbnail identifier.
        /// </summary>
        public string ThumbnailIdentifier
        {
            // GetThumbnail asks the document service for a thumbnail only when this identifier is
            // non-blank. Otherwise the row shows the placeholder image.
            get { return this.Entity == null ? null : this.Entity.ThumbnailIdentifier; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ThumbnailIdentifier, value))
                    {
                        this.Entity.ThumbnailIdentifier = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ThumbnailIdentifier);
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the vessel.
        /// </summary>
        public string FormalWarningVesselName
        {
            // Misconduct rows display this vessel and FormalWarningDescription joined by ' - '.
            get { return this.Entity == null ? null : this.Entity.FormalWarningVesselName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FormalWarningVesselName, value))
                    {
                        this.Entity.FormalWarningVesselName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.FormalWarningVesselName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the formal warning description.
        /// </summary>
        public string FormalWarningDescription
        {
            get { return this.Entity == null ? null : this.Entity.FormalWarningDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FormalWarningDescription, value))
                    {
                        this.Entity.FormalWarningDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.FormalWarningDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets the dispensation description.
        /// </summary>
        public string DispensationDescription
        {
            // Waiver rows use this text alone as the linked description, so a null value leaves
            // the description null.
            get { return this.Entity == null ? null : this.Entity.DispensationDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DispensationDescription, value))
                    {
                        this.Entity.DispensationDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.DispensationDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the vessel.
        /// </summary>
        public string DebriefingVesselName
        {
            // Debriefing rows display this vessel and DebriefingRankShortCode as 'vessel - rank'.
            get { return this.Entity == null ? null : this.Entity.DebriefingVesselName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DebriefingVesselName, value))
                    {
                        this.Entity.DebriefingVesselName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.DebriefingVesselName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the rank.
        /// </summary>
        public string DebriefingRankShortCode
        {
            get { return this.Entity == null ? null : this.Entity.DebriefingRankShortCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DebriefingRankShortCode, value))
                    {
                        this.Entity.DebriefingRankShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.DebriefingRankShortCode);
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the allotee.
        /// </summary>
        /// <value>The name of the allotee.</value>
        public string AlloteeName
        {
            // Allotment rows use this name alone as the linked description.
            get { return this.Entity == null ? null : this.Entity.AlloteeName; }
            set
            {
                if (this.Entity != null)
                {
                    // Equals here is the static object.Equals inherited by every type, which is
                    // the same comparison the earlier setters spell out in full.
                    if (!Equals(this.Entity.AlloteeName, value))
                    {
                        this.Entity.AlloteeName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AlloteeName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the crew full.
        /// </summary>
        /// <value>The name of the crew full.</value>
        public string CrewFullName
        {
            // Salary transfer letter rows use this name alone as the linked description.
            get { return this.Entity == null ? null : this.Entity.CrewFullName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CrewFullName, value))
                    {
                        this.Entity.CrewFullName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CrewFullName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the cloud extension identifier.
        /// </summary>
        /// <value>The cloud extension identifier.</value>
        public string CloudExtensionId
        {
            get { return this.Entity == null ? null : this.Entity.CloudExtensionId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CloudExtensionId, value))
                    {
                        this.Entity.CloudExtensionId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CloudExtensionId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the attachment sub type identifier.
        /// </summary>
        /// <value>The attachment sub type identifier.</value>
        public string AttachmentSubTypeId
        {
            get { return this.Entity == null ? null : this.Entity.AttachmentSubTypeId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.AttachmentSubTypeId, value))
                    {
                        this.Entity.AttachmentSubTypeId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AttachmentSubTypeId);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the downloaded by seafarer.
        /// </summary>
        /// <value>The downloaded by seafarer.</value>
        public DateTime? DownloadedBySeafarer
        {
            get { return this.Entity == null ? default(DateTime?) : this.Entity.DownloadedBySeafarer; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.DownloadedBySeafarer, value))
                    {
                        this.Entity.DownloadedBySeafarer = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DownloadedBySeafarer);
                }
            }
        }

        /// <summary>
        /// Gets or sets the last downloaded by seafarer.
        /// </summary>
        /// <value>The last downloaded by seafarer.</value>
        public DateTime? LastDownloadedBySeafarer
        {
            get { return this.Entity == null ? default(DateTime?) : this.Entity.LastDownloadedBySeafarer; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.LastDownloadedBySeafarer, value))
                    {
                        this.Entity.LastDownloadedBySeafarer = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LastDownloadedBySeafarer);
                }
            }
        }

        /// <summary>
        /// Gets or sets the read by seafarer.
        /// </summary>
        /// <value>The read by seafarer.</value>
        public DateTime? ReadBySeafarer
        {
            get { return this.Entity == null ? default(DateTime?) : this.Entity.ReadBySeafarer; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ReadBySeafarer, value))
                    {
                        this.Entity.ReadBySeafarer = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReadBySeafarer);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the cloud extension notes.
        /// </summary>
        /// <value>The cloud extension notes.</value>
        public string CloudExtensionNotes
        {
            get { return this.Entity == null ? null : this.Entity.CloudExtensionNotes; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CloudExtensionNotes, value))
                    {
                        this.Entity.CloudExtensionNotes = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CloudExtensionNotes);
                }
            }
        }

        /// <summary>
        /// Gets or sets the type of the ats.
        /// </summary>
        /// <value>
        /// The type of the ats.
        /// </value>
        public string AtsType
        {
            get { return this.Entity == null ? null : this.Entity.AtsType; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.AtsType, value))
                    {
                        this.Entity.AtsType = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AtsType);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the LNP description.
        /// </summary>
        /// <value>The LNP description.</value>
        public string LnpDescription
        {
            // On sent-to-seafarer rows, this text comes first in the linked description when it is
            // non-blank.
            get { return this.Entity == null ? null : this.Entity.LnpDescription; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.LnpDescription, value))
                    {
                        this.Entity.LnpDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.LnpDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is sent to seafarer.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is sent to seafarer; otherwise, <c>false</c>.
        /// </value>
        public bool IsSentToSeafarer
        {
            // When this is true, SetNewSystemSourceValues skips the per-table formats and builds
            // the description from LnpDescription, the service vessel and the service rank.
            get { return this.Entity == null ? default(bool) : this.Entity.IsSentToSeafarer; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsSentToSeafarer, value))
                    {
                        this.Entity.IsSentToSeafarer = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsSentToSeafarer);
                }
            }
        }

        /// <summary>
        /// Gets or sets the payroll date.
        /// </summary>
        /// <value>The payroll date.</value>
        public DateTime? PayrollDate
        {
            // Payslip descriptions print this date as an abbreviated month name and a four-digit
            // year. For example, a March value gives 'Mar' and its year under an English culture.
            get { return this.Entity == null ? default(DateTime?) : this.Entity.PayrollDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.PayrollDate, value))
                    {
                        this.Entity.PayrollDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PayrollDate);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the date of crew interview.
        /// </summary>
        /// <value>The date of crew interview.</value>
        public DateTime? DateOfCrewInterview
        {
            // Interview descriptions format this date with Constants.ApplicationDateFormat. A null
            // date adds nothing to the text.
            get { return this.Entity == null ? default(DateTime?) : this.Entity.DateOfCrewInterview; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.DateOfCrewInterview, value))
                    {
                        this.Entity.DateOfCrewInterview = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DateOfCrewInterview);
                }
            }
        }

        /// <summary>
        /// Gets or sets the crew interview rank.
        /// </summary>
        /// <value>The crew interview rank.</value>
        public string CrewInterviewRank
        {
            // This is the middle part of the interview description; it is skipped when blank.
            get { return this.Entity == null ? default(string) : this.Entity.CrewInterviewRank; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CrewInterviewRank, value))
                    {
                        this.Entity.CrewInterviewRank = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CrewInterviewRank);
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the crew interview vessel.
        /// </summary>
        /// <value>The name of the crew interview vessel.</value>
        public string CrewInterviewVesselName
        {
            get { return this.Entity == null ? default(string) : this.Entity.CrewInterviewVesselName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CrewInterviewVesselName, value))
                    {
                        this.Entity.CrewInterviewVesselName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CrewInterviewVesselName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the contract vessel.
        /// </summary>
        /// <value>The name of the contract vessel.</value>
        public string ContractVesselName
        {
            get { return this.Entity == null ? default(string) : this.Entity.ContractVesselName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ContractVesselName, value))
                    {
                        this.Entity.ContractVesselName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ContractVesselName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the contract rank codes.
        /// </summary>
        /// <value>The contract rank codes.</value>
        public string ContractRankShortCode
        {
            get { return this.Entity == null ? default(string) : this.Entity.ContractRankShortCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ContractRankShortCode, value))
                    {
                        this.Entity.ContractRankShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ContractRankShortCode);
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the contract template.
        /// </summary>
        /// <value>The name of the contract template.</value>
        public string ContractTemplateName
        {
            get { return this.Entity == null ? default(string) : this.Entity.ContractTemplateName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ContractTemplateName, value))
                    {
                        this.Entity.ContractTemplateName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ContractTemplateName);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the crew promotion attachment linkk desc.
        /// </summary>
        /// <value>The crew promotion attachment linkk desc.</value>
        public string CrewPromotionAttachmentLinkkDesc
        {
            // Promotion rows use this text as the linked description, and blank text becomes an
            // empty string.
            get { return this.Entity == null ? default(string) : this.Entity.CrewPromotionAttachmentLinkkDesc; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CrewPromotionAttachmentLinkkDesc, value))
                    {
                        this.Entity.CrewPromotionAttachmentLinkkDesc = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CrewPromotionAttachmentLinkkDesc);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the cadet program details link description.
        /// </summary>
        /// <value>The cadet program details link description.</value>
        public string CadetProgramDetailsLinkkDesc
        {
            // Cadet-program rows use this value unchanged, including null, as the linked
            // description.
            get { return this.Entity == null ? default(string) : this.Entity.CadetProgramDetailsLinkkDesc; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CadetProgramDetailsLinkkDesc, value))
                    {
                        this.Entity.CadetProgramDetailsLinkkDesc = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CadetProgramDetailsLinkkDesc);
                }
            }
        }

        /// <summary>
        /// This value is held in a field of the view model and not on the entity, so setting it
        /// never calls AddConditionalIsDirty.
        /// </summary>
        public string DeleteConfirmationMessage
        {
            get
            {
                return _deleteConfirmationMessage;
            }
            set
            {
                _deleteConfirmationMessage = value;
                RaisePropertyChanged(() => DeleteConfirmationMessage);
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewScannedDocDetailsViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
        public CrewScannedDocDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CrewScannedDocDetails(), context, true, isStartMarkingDirty, true)
        {
            // This constructor wraps a new empty entity and never sets
            // IsAttachmentFromAdditionalSection, so OnInitialised does not request a thumbnail.
            // The third base argument is true here and false in the constructor that takes an
            // entity.
            this.OnInitialised();
        }

        /// <summary>
        /// Called when [initialised].
        /// </summary>
        private void OnInitialised()
        {
            // Rebuilds the derived display values from the current entity in a fixed order. It
            // runs from both constructors and after SetClassObject installs a new entity. When
            // CloudStatus is null, CloudStatusDescription keeps its previous text.
            if (this.CloudStatus.HasValue)
            {
                // The enum description supplies the text shown for the upload state, which is
                // stored in a separate property.
                this.CloudStatusDescription = EnumsHelper.GetDescription(this.CloudStatus.Value);
            }

            // The size in MB is recomputed from the current entity's FileSize, so a replaced
            // entity gets its own size.
            this.GetFileSizeInMB();

            // The display-text model is replaced with one built from the current FileName.
            this.ShowFileName();

            // The thumbnail depends on IsAttachmentFromAdditionalSection being set first, which is
            // why the entity constructor assigns that flag before calling this method.
            if (this.IsAttachmentFromAdditionalSection)
            {
                // GetThumbnail starts here, and its pending Task<object> is passed to
                // BaseImageViewModel instead of a finished image, so construction does not wait
                // for the download.
                this.Thumbnail = new BaseImageViewModel(this.NavigationContext, this.GetThumbnail());
            }

            // This step runs last so that ScannedDateFilter and the trimmed IssueDate come from
            // the entity that was just installed.
            this.RemoveTimeFromDates();
        }

        #region View Attachment

        /// <summary>
        /// Gets or sets the view attachment command.
        /// </summary>
        /// <value>The view attachment command.</value>
        public RelayCommand ViewAttachmentCommand
        {
            get
            {
                // The command is created on first read. RaiseCommands checks the field for null so
                // that it does not create the command just to refresh it.
                return this._viewAttachmentCommand ?? (this._viewAttachmentCommand = new RelayCommand(this.ViewAttachmentInternal, this.CanViewAttachmentInternal));
            }
        }

        /// <summary>
        /// Gets the Custom File type.
        /// </summary>
        /// <value>The type of the file.</value>
        public string CustomFileType
        {
            get
            {
                // The double negation reduces to: FileType is non-blank and, once upper-cased,
                // equals 'PDF DOCUMENT'. For example, 'Pdf Document' gives 'PDF File', 'Word'
                // gives 'Word', and null or blank returns the raw value.
                return (!(string.IsNullOrWhiteSpace(this.FileType) || !(this.FileType.ToUpper() == "PDF DOCUMENT"))) ? "PDF File" : this.FileType;
            }
        }

        #endregion View Attachment

        /// <summary>
        /// Wraps an existing entity. The additional-section flag is stored before OnInitialised, so
        /// a thumbnail download starts only for rows from that section.
        /// </summary>
        public CrewScannedDocDetailsViewModel(CrewScannedDocDetails entity, INavigationContext context, bool isStartMarkingDirty, bool isAttachmentFromAdditionalSection)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.IsAttachmentFromAdditionalSection = isAttachmentFromAdditionalSection;
            this.OnInitialised();
        }
        
        /// <summary>
        /// Executes the delete.
        /// </summary>
        /// <param name="entity">the entity.</param>
        /// <param name="token">the cancellation token.</param>
        /// <returns>UpdateResponse of entity.</returns>
        protected async override Task<UpdateResponse<CrewScannedDocDetails>> ExecuteDelete(CrewScannedDocDetails entity, CancellationToken token)
        {
            // A null entity returns null without calling the service. The ids are read from the
            // wrapped Entity through this view model's properties, not from the entity argument.
            if (entity != null)
            {
                // The flag stays false unless the service call completes and reports success, and
                // it alone decides between a response and null.
                var documentResponse = false;
                var oldDocumentId = new List<string>();
                var newDocumentId = new List<string>();

                // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy state is
                // released even when the call throws.
                this.AddIsBusy();
                // Ids are sorted by source. Old puts ScannedDocumentId in the old list, New puts
                // it in the new list, and NewSystem puts EntityReference1 in the old list and
                // ScannedDocumentId in the new list. A source that matches none of these sends two
                // empty lists.
                if (this.AttachmentSource == EnumsHelper.GetDescription(CrewDocumentSource.Old))
                {
                    oldDocumentId.Add(this.ScannedDocumentId);
                }

                if (this.AttachmentSource == EnumsHelper.GetDescription(CrewDocumentSource.New))
                {
                    newDocumentId.Add(this.ScannedDocumentId);
                }

                if (this.AttachmentSource == EnumsHelper.GetDescription(CrewDocumentSource.NewSystem))
                {
                    oldDocumentId.Add(this.EntityReference1);
                    newDocumentId.Add(this.ScannedDocumentId);
                }

                try
                {
                    // Cancellation is caught both here and inside DeleteCrewScannedDocument, and
                    // the result stays false. Other exceptions propagate after the finally block
                    // clears the busy state.
                    documentResponse = await this.DeleteCrewScannedDocument(oldDocumentId, newDocumentId);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                if (documentResponse)
                {
                    // On success the response carries the wrapped entity. Failure or cancellation
                    // falls through to the null return below.
                    return new UpdateResponse<CrewScannedDocDetails>() { Result = this.Entity };
                }
            }

            return null;
        }

        /// <summary>
        /// Get the confirm delete message.
        /// </summary>
        /// <param name="entity">the entity</param>
        /// <returns>string.</returns>
        protected override string GetConfirmDeleteMessage(CrewScannedDocDetails entity)
        {
            // Returns the owner's message when it has visible text and the fixed question
            // otherwise. The entity argument is not used.
            return !string.IsNullOrWhiteSpace(this.DeleteConfirmationMessage) ? this.DeleteConfirmationMessage : "Are you sure you want to delete the selected attachment(s)?";
        }

        /// <summary>
        /// Removes the time from dates.
        /// </summary>
        private void RemoveTimeFromDates()
        {
            // Nothing is changed when no entity is wrapped. For example, a scan stamped 14:35
            // gives a ScannedDateFilter of midnight on the same day, while ScannedDate keeps its
            // time.
            if (this.Entity != null)
            {
                this.ScannedDateFilter = this.ScannedDate.Date;
               
                if (this.Entity.IssueDate.HasValue && this.Entity.IssueDate.HasValue)
                {
                    // Writing Entity.IssueDate directly skips the IssueDate setter, so removing
                    // the time never calls AddConditionalIsDirty. The notification on the next
                    // line is therefore raised by hand.
                    this.Entity.IssueDate = this.Entity.IssueDate.Value.Date;
                    this.RaisePropertyChanged(() => this.IssueDate);
                }

                this.RaisePropertyChanged(() => this.ScannedDateFilter);
            }
        }

        /// <summary>
        /// Deletes the crew scanned document.
        /// </summary>
        /// <param name="oldDocumentId">The old system document ids.</param>
        /// <param name="newDocumentId">The new system document ids.</param>
        /// <returns><c>true</c> if the document was deleted; otherwise, <c>false</c>.</returns>
        private async Task<bool> DeleteCrewScannedDocument(List<string> oldDocumentId, List<string> newDocumentId)
        {
            // Both id lists go to the crewing data service in a single request, using the current
            // cancellation token. The method returns false when the call is cancelled and
            // otherwise returns the service's answer.
            var result = false;
            try
            {
                // DeleteCrewDocumentScanned receives the same list instances that ExecuteDelete
                // built, including empty ones when the source matched no branch.
                result = await this.VMService.DataService.CrewingDataserviceAPI.DeleteCrewDocumentScanned(new DeleteCrewDocumentScannedRequest()
                    {
                        OldSystemDocumentId = oldDocumentId,
                        NewSystemDocumentId = newDocumentId
                    }, this.GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }

            return result;
        }

        /// <summary>
        /// Deletes the cloud document.
        /// </summary>
        /// <param name="cloudDocumentDeleteRequest">The cloud document delete request.</param>
        /// <returns><c>true</c> if the document was deleted; otherwise, <c>false</c>.</returns>
        private async Task<bool> DeleteCloudDocument(CloudDocumentDeleteRequest cloudDocumentDeleteRequest)
        {
            // Only the request's Identifier is passed to the document service. Cancellation gives
            // false, and other errors propagate to the caller.
            var result = false;
            try
            {
                result = await this.VMService.DataService.SolmeLixDocumentServiceAPI.DeleteDocument(cloudDocumentDeleteRequest.Identifier, this.GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }

            return result;
        }

        /// <summary>
        /// Gets the thumbnail.
        /// </summary>
        /// <returns>The thumbnail image</returns>
        public async Task<object> GetThumbnail()
        {
            // The current cancellation token is released and replaced before the download. Later
            // calls that read GetCurrentCancellationToken, such as the delete request, then use
            // this new token.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            ThumbnailDownloadResponse response = null;
            // A blank ThumbnailIdentifier skips the service call and leaves response null, which
            // selects the placeholder image below.
            if (!string.IsNullOrWhiteSpace(this.ThumbnailIdentifier))
            {
                response = await this.VMService.DataService.SolmeLixDocumentServiceAPI.DownloadThumbnail(
                              new ThumbnailDownloadRequestNew()
                              {
                                  ThumbnailId = this.ThumbnailIdentifier
                              }, token);
            }

            ImageSource bitmap;
            // A response that has no bytes also falls back to the placeholder, so the method
            // returns an image whenever it completes.
            if (response != null && response.DocumentBytes != null)
            {
                // The downloaded bytes are wrapped in a MemoryStream and converted to an
                // ImageSource by StreamHelper.
                bitmap = StreamHelper.GetImageAndDisposeStream(new MemoryStream(response.DocumentBytes));
            }
            else
            {
                // The placeholder is an image packaged in the resource assembly and loaded through
                // a WPF pack URI.
                bitmap = new BitmapImage(new System.Uri("pack://application:,,,/EvraTo.Framework.Resource;component/Images/Inspections/No_Image_Available.jpg"));
            }

            // The image is returned as object so that the task fits the Task<object> that
            // BaseImageViewModel is given in OnInitialised.
            return bitmap;
        }
        
        /// <summary>
        /// Gets the Custom cloud document type.
        /// </summary>
        private void GetCloudDocumentType()
        {
            // EntityReference2 takes priority: when it is non-blank, Type comes from the
            // CrewDocumentScannedGroup enum; otherwise it comes from CrewCloudDocumentTables. When
            // both are blank, Type keeps its current value.
            if (!string.IsNullOrWhiteSpace(this.EntityReference2))
            {
                this.Type = EnumsHelper.GetEnumNameFromKeyValue(typeof(CrewDocumentScannedGroup), this.EntityReference2);
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(this.EntityTableId))
                {
                    this.Type = EnumsHelper.GetEnumNameFromKeyValue(typeof(CrewCloudDocumentTables), this.EntityTableId);
                }
            }

            // For Old-source rows, a derived name of 'PersonalNotes' is replaced with the
            // description of the Notes group. Any other name is left as derived.
            if (this.AttachmentSource == EnumsHelper.GetDescription(CrewDocumentSource.Old))
            {
                if (this.Type == "PersonalNotes")
                {
                    this.Type = EnumsHelper.GetDescription(CrewDocumentScannedGroup.Notes);
                }
            }
        }

        /// <summary>
        /// Sets the display text to the attachment's file name.
        /// </summary>
        private void ShowFileName()
        {
            // Writes the backing field directly, so no change notification is raised for the
            // display text.
            this._displayText = new DisplayTextViewModel(this.FileName);
        }

        /// <summary>
        /// Gets the size of the file in MB.
        /// </summary>
        /// <value>The size of the file in MB.</value>
        private void GetFileSizeInMB()
        {
            // The int byte count is converted to double for SharedFunctions, and the result is
            // rounded to two decimals with Math.Round's default banker's rounding; for example,
            // 2.3456 becomes 2.35. Assigning through FileSizeInMB raises its notification.
            this.FileSizeInMB = Math.Round(SharedFunctions.ConvertFileSizeFromBytes(Convert.ToDouble(this.FileSize), MemoryUnitInBytes.MB), 2);
        }

        /// <summary>
        /// Sets the linked description, in case of new system documents 
        /// </summary>
        private void SetNewSystemSourceValues()
        {
            // The per-table branch runs only for New or NewSystem rows that have an EntityTableId
            // and are not sent to the seafarer. The first table key that matches chooses the
            // format, and a key that matches none leaves LinkedDescription unchanged.
            if (!string.IsNullOrWhiteSpace(AttachmentSource) &&
                (AttachmentSource == EnumsHelper.GetDescription(CrewDocumentSource.NewSystem) || AttachmentSource == EnumsHelper.GetDescription(CrewDocumentSource.New))
                && !string.IsNullOrWhiteSpace(EntityTableId) && !IsSentToSeafarer)
            {
                if (this.EntityTableId == EnumsHelper.GetKeyValue(CrewCloudDocumentTables.CrewDocumnents))
                {
                    // For example, a document type 'Passport' with number 'X1' gives 'Passport -
                    // X1'.
                    this.LinkedDescription = this.DocumentTypeDescription + " - " + this.DocumentNumber;
                }
                else if (this.EntityTableId == EnumsHelper.GetKeyValue(CrewCloudDocumentTables.CRWAppraisal))
                {
                    this.LinkedDescription = this.AppraisalVesselName + " - " + this.AppraisalRankShortCode;
                }
                else if (this.EntityTableId == EnumsHelper.GetKeyValue(CrewCloudDocumentTables.CRWMedicalHistory))
                {
                    // The null-conditional gives null for a missing date, and concatenation treats
                    // null as empty. So type 'Annual' with no date gives 'Annual - ', and with
                    // neither value the text is ' - ', which the check at the end clears.
                    this.LinkedDescription = this.MedicalTypeDescription + " - " + this.MedicalDate?.Date.ToShortDateString();
                }
                else if (this.EntityTableId == EnumsHelper.GetKeyValue(CrewCloudDocumentTables.CrewPersonalNotes))
                {
                    this.LinkedDescription = this.NoteType + " - " + this.NoteShortDescription;
                }
                else if (this.EntityTableId == EnumsHelper.GetKeyValue(CrewCloudDocumentTables.CrewServiceDetail))
                {
                    this.LinkedDescription = this.ServiceVesselName + " - " + this.ServiceRankShortCode;
                }
                else if (this.EntityTableId == EnumsHelper.GetKeyValue(CrewCloudDocumentTables.CrewMisconduct))
                {
                    this.LinkedDescription = this.FormalWarningVesselName + " - " + this.FormalWarningDescription;
                }
                else if (this.EntityTableId == EnumsHelper.GetKeyValue(CrewCloudDocumentTables.CRWWaiver))
                {
                    this.LinkedDescription = this.DispensationDescription;
                }
                else if (this.EntityTableId == EnumsHelper.GetKeyValue(CrewCloudDocumentTables.Debriefing))
                {
                    this.LinkedDescription = this.DebriefingVesselName + " - " + this.DebriefingRankShortCode;
                }
                else if (this.EntityTableId == EnumsHelper.GetKeyValue(CrewCloudDocumentTables.Allotment))
                {
                    this.LinkedDescription = this.AlloteeName;
                }
                else if (this.EntityTableId == EnumsHelper.GetKeyValue(CrewCloudDocumentTables.SalaryTransferLetter))
                {
                    this.LinkedDescription = this.CrewFullName;
                }
                else if (this.EntityTableId == EnumsHelper.GetKeyValue(CrewCloudDocumentTables.PayrollPayslips)
                         || this.EntityTableId == EnumsHelper.GetKeyValue(CrewCloudDocumentTables.ApsPayslips))
                {
                    // Both payroll tables use one format: vessel, ' - ', then month abbreviation
                    // and year. When PayrollDate is null, nothing follows the dash.
                    this.LinkedDescription = this.ServiceVesselName + " - " + (!this.PayrollDate.HasValue ? string.Empty : this.PayrollDate.Value.ToString("MMM") + " " + this.PayrollDate.Value.Year.ToString());
                }
                else if (this.EntityTableId == EnumsHelper.GetKeyValue(CrewCloudDocumentTables.CrewContractDetails))
                {
                    // The contract text appears only when ContractVesselName is non-blank. A blank
                    // vessel gives an empty string even when a rank is present.
                    this.LinkedDescription = !string.IsNullOrWhiteSpace(this.ContractVesselName) ? this.ContractVesselName + " - " + this.ContractRankShortCode : string.Empty;
                }
                else if (this.EntityTableId == EnumsHelper.GetKeyValue(CrewCloudDocumentTables.CrewInterviewDetails))
                {
                    // The parts are the interview date formatted with the application date format,
                    // then the rank, then the vessel. Blank parts are dropped before joining.
                    var descList = new List<string> { this.DateOfCrewInterview != null
                                                          ? this.DateOfCrewInterview.Value.ToString(Constants.ApplicationDateFormat):
                                                          string.Empty
                                                      , this.CrewInterviewRank, this.CrewInterviewVesselName };

                    // Filtering blanks before the join stops the result from having leading,
                    // trailing or doubled dashes.
                    var descValue = descList.Where(item => !string.IsNullOrWhiteSpace(item)).ToList();
                    if (descValue.Any())
                    {
                        // The parts are joined with a bare '-' with no spaces, unlike the ' - '
                        // used elsewhere. For example, no date, rank 'C/O' and vessel 'Alpha' give
                        // 'C/O-Alpha'. When all three parts are blank, LinkedDescription is left
                        // as it was.
                        this.LinkedDescription = string.Join("-", descValue);
                    }
                }
                else if (this.EntityTableId == EnumsHelper.GetKeyValue(CrewCloudDocumentTables.CrewPromotionDetails))
                {
                    this.LinkedDescription = !string.IsNullOrWhiteSpace(this.CrewPromotionAttachmentLinkkDesc) ? this.CrewPromotionAttachmentLinkkDesc : string.Empty;
                }
                else if (this.EntityTableId == EnumsHelper.GetKeyValue(CrewCloudDocumentTables.CrewNTBRReason))
                {
                    // NTBR-reason rows use the same service vessel and rank pair as service-detail
                    // rows.
                    this.LinkedDescription = this.ServiceVesselName + " - " + this.ServiceRankShortCode;
                }
                else if (this.EntityTableId == EnumsHelper.GetKeyValue(CrewCloudDocumentTables.CadetProgramDetails))
                {
                    this.LinkedDescription = this.CadetProgramDetailsLinkkDesc;
                }
            }
            else if (this.IsSentToSeafarer)
            {
                // Sent-to-seafarer rows build up to three parts, LnpDescription, ServiceVesselName
                // and ServiceRankShortCode, and add '-' only when text already comes before. For
                // example, on a row whose description starts empty, vessel 'Alpha' and rank 'AB'
                // with no LNP text give 'Alpha-AB'.
                var nextText = string.Empty;
                if (!string.IsNullOrWhiteSpace(this.LnpDescription))
                {
                    this.LinkedDescription = this.LnpDescription;
                }

                // The separator is recomputed before each append, because the previous step may or
                // may not have added text.
                nextText = string.IsNullOrWhiteSpace(this.LinkedDescription) ? string.Empty : "-";

                if (!string.IsNullOrWhiteSpace(this.ServiceVesselName))
                {
                    this.LinkedDescription = this.LinkedDescription + nextText + this.ServiceVesselName;
                }

                nextText = string.IsNullOrWhiteSpace(this.LinkedDescription) ? string.Empty : "-";

                if (!string.IsNullOrWhiteSpace(this.ServiceRankShortCode))
                {
                    this.LinkedDescription = this.LinkedDescription + nextText + this.ServiceRankShortCode;
                }
            }

            // Text that is only a dash after trimming is cleared to null. This is what ' - '
            // becomes when both halves of a pair are empty, so a service row with no vessel and no
            // rank ends as null.
            if (this.LinkedDescription != null && this.LinkedDescription.Trim() == "-")
            {
                this.LinkedDescription = null;
            }
        }

        /// <summary>
        /// Sets the linked description, in case of old system documents
        /// </summary>
        private void SetOldSystemSourceValues()
        {
            // Applies only to Old-source rows that have a group id. Unmatched groups leave
            // LinkedDescription unchanged.
            if (!string.IsNullOrWhiteSpace(this.AttachmentSource) && this.AttachmentSource == EnumsHelper.GetDescription(CrewDocumentSource.Old)
                && !string.IsNullOrWhiteSpace(this.DocumentScannedGroupId))
            {
                // The attachment, document and others groups all use the crew-document 'type -
                // number' format.
                if (this.DocumentScannedGroupId == EnumsHelper.GetKeyValue(CrewDocumentScannedGroup.Attachment)
                    || this.DocumentScannedGroupId == EnumsHelper.GetKeyValue(CrewDocumentScannedGroup.Document)
                    || this.DocumentScannedGroupId == EnumsHelper.GetKeyValue(CrewDocumentScannedGroup.Others))
                {
                    this.LinkedDescription = this.DocumentTypeDescription + " - " + this.DocumentNumber;
                }
                else if (this.DocumentScannedGroupId == EnumsHelper.GetKeyValue(CrewDocumentScannedGroup.Appraisal))
                {
                    this.LinkedDescription = this.AppraisalVesselName + " - " + this.AppraisalRankShortCode;
                }
                else if (this.DocumentScannedGroupId == EnumsHelper.GetKeyValue(CrewDocumentScannedGroup.Medicals))
                {
                    this.LinkedDescription = this.MedicalTypeDescription + " - " + this.MedicalDate?.Date.ToShortDateString();
                }
                else if (this.DocumentScannedGroupId == EnumsHelper.GetKeyValue(CrewDocumentScannedGroup.Notes))
                {
                    this.LinkedDescription = this.NoteType + " - " + this.NoteShortDescription;
                }
                else if (this.DocumentScannedGroupId == EnumsHelper.GetKeyValue(CrewDocumentScannedGroup.PersonalDetails)
                    || this.DocumentScannedGroupId == EnumsHelper.GetKeyValue(CrewDocumentScannedGroup.Sea)
                    || this.DocumentScannedGroupId == EnumsHelper.GetKeyValue(CrewDocumentScannedGroup.Service))
                {
                    this.LinkedDescription = this.ServiceVesselName + " - " + this.ServiceRankShortCode;
                }
            }
        }

        /// <summary>
        /// Raise on selected event
        /// </summary>
        private void RaiseOnSelected()
        {
            // Calls the owner's callback if one is assigned. After Cleanup clears it, this method
            // does nothing.
            if (this.OnSelected != null)
            {
                this.OnSelected();
            }
        }

        #region Instance methods

        /// <summary>
        /// Changes the selection.
        /// </summary>
        /// <param name="isSelected">if set to <c>true</c> [is selected].</param>
        public void ChangeSelection(bool isSelected)
        {
            // Sets the field directly and raises IsSelected without calling RaiseOnSelected, so
            // selecting through this method does not call the owner's OnSelected callback.
            this._isSelected = isSelected;
            this.RaisePropertyChanged(() => this.IsSelected);
        }

        /// <summary>
        /// Determines whether this instance [can view attachment internal].
        /// </summary>
        /// <returns><c>true</c> if this instance [can view attachment internal]; otherwise, <c>false</c>.</returns>
        private bool CanViewAttachmentInternal()
        {
            // With no predicate assigned, the command can always run. Otherwise the owner's
            // predicate decides for this particular row.
            return this.CanViewAttachment == null || this.CanViewAttachment(this);
        }

        /// <summary>
        /// View attachment command.
        /// </summary>
        private async void ViewAttachmentInternal()
        {
            // Viewing is handled entirely by the owner's callback, which receives this row. If no
            // callback is assigned, running the command does nothing.
            if (this.ViewAttachment != null)
            {
                this.ViewAttachment(this);
            }
        }

        /// <summary>
        /// Sets the class object.
        /// </summary>
        /// <param name="dataDetail">the object of class.</param>
        protected override void SetClassObject(object dataDetail)
        {
            // A CrewScannedDocDetails argument is installed as it is, and any other object is
            // copied field by field into a new instance. A null argument fails both the type test
            // and the null check, so the entity is left unchanged.
            if (dataDetail is CrewScannedDocDetails)
            {
                SetEntity((CrewScannedDocDetails)dataDetail);
                // OnInitialised runs again so the derived values match the newly installed entity.
                OnInitialised();
            }
            else
            {
                // The new entity comes from the Unity container through the common service
                // locator, so any container registration for CrewScannedDocDetails applies.
                var crewScannedDetail = ServiceLocator.Current.GetInstance<IUnityContainer>().Resolve<CrewScannedDocDetails>();
                // Using dynamic moves member lookup to run time. A source object that lacks one of
                // the properties read below throws a RuntimeBinderException, and each value must
                // convert to the target property's type.
                dynamic crewAttach = dataDetail;

                if (crewAttach != null)
                {
                    // These assignments go straight to the new entity, not through this view
                    // model's setters, so the copy neither calls AddConditionalIsDirty nor raises
                    // per-field notifications.
                    crewScannedDetail.AttachmentSource = crewAttach.AttachmentSource;
                    crewScannedDetail.ScannedDocumentId = crewAttach.ScannedDocumentId;
                    crewScannedDetail.Type = crewAttach.Type;
                    crewScannedDetail.Description = crewAttach.Description;
                    crewScannedDetail.ScannedDate = crewAttach.ScannedDate;
                    crewScannedDetail.ScannedBy = crewAttach.ScannedBy;
                    crewScannedDetail.IssueDate = crewAttach.IssueDate;
                    crewScannedDetail.Country = crewAttach.Country;
                    crewScannedDetail.CloudStatus = crewAttach.CloudStatus;
                    crewScannedDetail.FileType = crewAttach.FileType;
                    crewScannedDetail.FileName = crewAttach.FileName;
                    crewScannedDetail.CrewDocumentId = crewAttach.CrewDocumentId;
                    crewScannedDetail.EntityReference1 = crewAttach.EntityReference1;
                    crewScannedDetail.FileSize = crewAttach.FileSize;
                    crewScannedDetail.EntityTableId = crewAttach.EntityTableId;
                    crewScannedDetail.EntityTableEnum = crewAttach.EntityTableEnum;
                    crewScannedDetail.DocumentTypeDescription = crewAttach.DocumentTypeDescription;
                    crewScannedDetail.DocumentScannedGroupId = crewAttach.DocumentScannedGroupId;
                    crewScannedDetail.EntityReference2 = crewAttach.EntityReference2;
                    crewScannedDetail.DocumentNumber = crewAttach.DocumentNumber;
                    crewScannedDetail.NoteType = crewAttach.NoteType;
                    crewScannedDetail.NoteShortDescription = crewAttach.NoteShortDescription;
                    crewScannedDetail.IsCrewPersonalNotesLocked = crewAttach.IsCrewPersonalNotesLocked;
                    crewScannedDetail.ServiceVesselName = crewAttach.ServiceVesselName;
                    crewScannedDetail.ServiceRankShortCode = crewAttach.ServiceRankShortCode;
                    crewScannedDetail.AppraisalVesselName = crewAttach.AppraisalVesselName;
                    crewScannedDetail.AppraisalRankShortCode = crewAttach.AppraisalRankShortCode;
                    crewScannedDetail.MedicalDate = crewAttach.MedicalDate;
                    crewScannedDetail.MedicalTypeDescription = crewAttach.MedicalTypeDescription;
                    crewScannedDetail.UploadedBy = crewAttach.UploadedBy;
                    crewScannedDetail.ThumbnailIdentifier = crewAttach.ThumbnailIdentifier;
                    crewScannedDetail.FormalWarningVesselName = crewAttach.FormalWarningVesselName;
                    crewScannedDetail.FormalWarningDescription = crewAttach.FormalWarningDescription;
                    crewScannedDetail.DispensationDescription = crewAttach.DispensationDescription;
                    crewScannedDetail.DebriefingVesselName = crewAttach.DebriefingVesselName;
                    crewScannedDetail.DebriefingRankShortCode = crewAttach.DebriefingRankShortCode;
                    crewScannedDetail.AlloteeName = crewAttach.AlloteeName;
                    crewScannedDetail.CrewFullName = crewAttach.CrewFullName;
                    crewScannedDetail.CloudExtensionId = crewAttach.CloudExtensionId;
                    crewScannedDetail.AttachmentSubTypeId = crewAttach.AttachmentSubTypeId;
                    crewScannedDetail.DownloadedBySeafarer = crewAttach.DownloadedBySeafarer;
                    crewScannedDetail.LastDownloadedBySeafarer = crewAttach.LastDownloadedBySeafarer;
                    crewScannedDetail.ReadBySeafarer = crewAttach.ReadBySeafarer;
                    crewScannedDetail.CloudExtensionNotes = crewAttach.CloudExtensionNotes;
                    crewScannedDetail.AtsType = crewAttach.AtsType;
                    crewScannedDetail.LnpDescription = crewAttach.LnpDescription;
                    crewScannedDetail.IsSentToSeafarer = crewAttach.IsSentToSeafarer;
                    crewScannedDetail.PayrollDate = crewAttach.PayrollDate;
                    crewScannedDetail.DateOfCrewInterview = crewAttach.DateOfCrewInterview;
                    crewScannedDetail.CrewInterviewRank = crewAttach.CrewInterviewRank;
                    crewScannedDetail.CrewInterviewVesselName = crewAttach.CrewInterviewVesselName;
                    crewScannedDetail.ContractVesselName = crewAttach.ContractVesselName;
                    crewScannedDetail.ContractRankShortCode = crewAttach.ContractRankShortCode;
                    crewScannedDetail.ContractTemplateName = crewAttach.ContractTemplateName;
                    crewScannedDetail.CrewPromotionAttachmentLinkkDesc = crewAttach.CrewPromotionAttachmentLinkkDesc;
                    crewScannedDetail.CadetProgramDetailsLinkkDesc = crewAttach.CadetProgramDetailsLinkkDesc;

                    // The copy is installed only after every field is set, and OnInitialised then
                    // rebuilds the derived values. IsAttachmentFromAdditionalSection keeps its
                    // current value on both paths.
                    SetEntity(crewScannedDetail);
                    OnInitialised();
                }
            }
        }

        /// <summary>
        /// Raises the commands.
        /// </summary>
        public void RaiseCommands()
        {
            // Makes the command re-evaluate CanViewAttachmentInternal, for example after the
            // owner's CanViewAttachment predicate would return a different answer.
            if (this._viewAttachmentCommand != null)
            {
                this._viewAttachmentCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // The thumbnail field is cleared directly, so no change notification is raised for
            // Thumbnail.
            if (this._thumbnail != null)
            {
                this._thumbnail = null;
            }

            // Because the getter recreates the command when this field is null, reading
            // ViewAttachmentCommand after cleanup builds a new command.
            this._viewAttachmentCommand = null;
            this.OnSelected = null;

            // The references held here are released before the base cleanup runs.
            base.Cleanup();
        }

        #endregion Instance methods

        /// <summary>
        /// This text is derived and not stored on the entity. Its setter always raises a
        /// notification and never marks the wrapper dirty.
        /// </summary>
        public string LinkedDescription
        {
            get { return _linkedDescription; }
            set
            {
                _linkedDescription = value;
                RaisePropertyChanged(() => LinkedDescription);
            }
        }

        /// <summary>
        /// OnInitialised fills this from the enum description of CloudStatus when a status is
        /// present.
        /// </summary>
        public string CloudStatusDescription
        {
            get { return _cloudStatusDescription; }
            set
            {
                _cloudStatusDescription = value;
                RaisePropertyChanged(() => CloudStatusDescription);
            }
        }

        /// <summary>
        /// GetFileSizeInMB sets this to the size in megabytes rounded to two decimals. The value is
        /// not written back to the entity.
        /// </summary>
        public double FileSizeInMB
        {
            get { return _fileSizeInMB; }
            set
            {
                _fileSizeInMB = value;
                RaisePropertyChanged(() => FileSizeInMB);
            }
        }

        /// <summary>
        /// OnInitialised sets this for additional-section rows. Other rows keep null unless it is
        /// assigned from outside.
        /// </summary>
        public BaseImageViewModel Thumbnail
        {
            get { return _thumbnail; }
            set
            {
                _thumbnail = value;
                RaisePropertyChanged(() => Thumbnail);
            }
        }

        /// <summary>
        /// This must be set before OnInitialised runs for a thumbnail to be requested. Setting it
        /// later does not start a download.
        /// </summary>
        public bool IsAttachmentFromAdditionalSection
        {
            get { return _isAttachmentFromAdditionalSection; }
            set
            {
                _isAttachmentFromAdditionalSection = value;
                RaisePropertyChanged(() => IsAttachmentFromAdditionalSection);
            }
        }

        /// <summary>
        /// Holds the date part of ScannedDate for comparisons by day, while the entity's own
        /// timestamp stays unchanged.
        /// </summary>
        public DateTime? ScannedDateFilter
        {
            get { return _scannedDateFilter; }
            set
            {
                _scannedDateFilter = value;
                RaisePropertyChanged(() => ScannedDateFilter);
            }
        }
    }
}
