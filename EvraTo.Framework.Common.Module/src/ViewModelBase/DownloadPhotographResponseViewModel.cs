/*
 * Exposes three nullable fields of a download-photograph response for binding through the wrapped
 * Entity. Each setter writes through only when the value differs, then calls
 * AddConditionalIsDirty. It raises a change notification whenever an entity is present, even for
 * an unchanged value. With no entity the setter does nothing and the getter yields null.
 */
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class DownloadPhotographResponseViewModel : BaseEntityWrapper<DownloadPhotographResponse>
    {
        public decimal? SectionSequence
        {
            get { return Entity?.SectionSequence; }
            set
            {
                if (Entity != null)
                {
                    // The static object.Equals compares boxed values, so decimal scale is ignored:
                    // setting 2.50 while the entity holds 2.5 counts as equal, keeps 2.5 and skips
                    // the dirty call.
                    if (!Equals(Entity.SectionSequence, value))
                    {
                        Entity.SectionSequence = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SectionSequence);
                }
            }
        }
        public int? TotalAttachments
        {
            get { return Entity?.TotalAttachments; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalAttachments, value))
                    {
                        Entity.TotalAttachments = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalAttachments);
                }
            }
        }
        public bool? HasAttachmentAdded
        {
            get { return Entity?.HasAttachmentAdded; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HasAttachmentAdded, value))
                    {
                        Entity.HasAttachmentAdded = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HasAttachmentAdded);
                }
            }
        }
    }
}
