/*
 * Binds the creation date, numeric document type and optional cloud upload status of a section
 * rating document to the wrapped entity. All three properties share one write-through pattern.
 * With no entity, reads return null and writes are ignored. A differing value is stored and marks
 * dirty, and any write that reaches the entity raises its notification.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Contracts.Custom.Inspections;
    using EvraTo.DataServices.Shared.Enumerations.Document;
    using EvraTo.Framework.Common.ViewModel;
    using System;

    public partial class InspectionSectionRatingDocumentViewModel : BaseEntityWrapper<InspectionSectionRatingDocument>
    {
        public DateTime? CreatedDate
        {
            get { return Entity == null ? new DateTime?() : Entity.CreatedDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedDate, value))
                    {
                        Entity.CreatedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedDate);
                }
            }
        }
        public int? DocumentType
        {
            // The document type is kept as a raw nullable int, so no range or enum membership is
            // checked on assignment.
            get { return Entity == null ? new int?() : Entity.DocumentType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocumentType, value))
                    {
                        Entity.DocumentType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentType);
                }
            }
        }
        public CloudUploadStatus? CloudDocumentStatus
        {
            get { return Entity == null ? new CloudUploadStatus?() : Entity.CloudDocumentStatus; }
            set
            {
                if (Entity != null)
                {
                    // Boxed enum comparison matches on the underlying value, so assigning the
                    // status already held is not treated as a change.
                    if (!Equals(Entity.CloudDocumentStatus, value))
                    {
                        Entity.CloudDocumentStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CloudDocumentStatus);
                }
            }
        }
    }
}
