/*
 * Exposes a HotelDefectJobPreview record to bindings as change-notifying properties, with no
 * derived or cached values. Every getter reads through to Entity, returning null for strings or
 * false for flags when no record is wrapped. Every setter writes the new value back only when it
 * differs and calls AddConditionalIsDirty in that case. It then raises PropertyChanged, and it
 * does nothing at all when Entity is null.
 */
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.HotelDefectManager;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class HotelDefectJobPreviewViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<HotelDefectJobPreview>
    {
        /// <summary>
        /// Wraps the given record.
        /// </summary>
        public HotelDefectJobPreviewViewModel(HotelDefectJobPreview entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        //Entity props

        public string HjbId
        {
            get
            {
                // A missing record reads as null, the same as an unset HjbId, so this getter alone
                // can't tell the two cases apart.
                return (Entity != null) ? Entity.HjbId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Compared by value before writing, so re-assigning the same HjbId leaves
                    // dirty tracking untouched.
                    if (!Equals(Entity.HjbId, value))
                    {
                        Entity.HjbId = value;
                        AddConditionalIsDirty();
                    }

                    // The notification sits inside the null check but outside the equality check.
                    // An unchanged value still notifies, while a missing record never does.
                    RaisePropertyChanged(() => HjbId);
                }
            }
        }

        public string JobName
        {
            get
            {
                return (Entity != null) ? Entity.JobName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobName);
                }
            }
        }

        public bool IsHODApproverRequired
        {
            get
            {
                // A missing record reads as false, so both approver flags and IsCritical report
                // not required or not critical until a record is wrapped.
                return (Entity != null) ? Entity.IsHODApproverRequired : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    // Equals boxes both bools and compares their values, so assigning true over
                    // true skips the write and the dirty mark.
                    if (!Equals(Entity.IsHODApproverRequired, value))
                    {
                        Entity.IsHODApproverRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsHODApproverRequired);
                }
            }
        }

        public bool IsOfficeApproverRequired
        {
            get
            {
                return (Entity != null) ? Entity.IsOfficeApproverRequired : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsOfficeApproverRequired, value))
                    {
                        Entity.IsOfficeApproverRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsOfficeApproverRequired);
                }
            }
        }

        public bool IsCritical
        {
            get
            {
                return (Entity != null) ? Entity.IsCritical : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        /// <summary>
        /// Holds the raw description text only; nothing here converts it to HTML or merges it with
        /// JobGuidelineTemplate, unlike the response wrapper.
        /// </summary>
        public string JobDescription
        {
            get
            {
                return (Entity != null) ? Entity.JobDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobDescription, value))
                    {
                        Entity.JobDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobDescription);
                }
            }
        }

        /// <summary>
        /// Kept as its own string, separate from JobDescription, so setting one never changes the
        /// other.
        /// </summary>
        public string JobGuidelineTemplate
        {
            get
            {
                return (Entity != null) ? Entity.JobGuidelineTemplate : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobGuidelineTemplate, value))
                    {
                        // Writes straight into the wrapped record, so any other holder of the same
                        // HotelDefectJobPreview instance sees the change at once.
                        Entity.JobGuidelineTemplate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobGuidelineTemplate);
                }
            }
        }
    }
}
