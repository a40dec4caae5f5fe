/*
 * Binds the optional flag on a rating document request that asks for child section attachments to
 * the wrapped entity.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Contracts.Custom.Inspections;
    using EvraTo.Framework.Common.ViewModel;

    public partial class InspectionRatingDocumentRequestViewModel : BaseEntityWrapper<InspectionRatingDocumentRequest>
    {
        public bool? GetChildSectionAttachments
        {
            get { return Entity == null ? new bool?() : Entity.GetChildSectionAttachments; }
            set
            {
                if (Entity != null)
                {
                    // Null, true and false are three distinct states here, and only moving between
                    // them marks the wrapper dirty.
                    if (!Equals(Entity.GetChildSectionAttachments, value))
                    {
                        Entity.GetChildSectionAttachments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GetChildSectionAttachments);
                }
            }
        }
    }
}
