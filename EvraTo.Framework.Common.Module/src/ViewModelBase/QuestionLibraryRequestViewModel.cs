/*
 * Wraps a QuestionLibraryRequest for binding. Each property reads from the wrapped entity and
 * writes back to it. Setters mark the wrapper dirty only when the value really changes. The
 * wrapper always holds its own new entity, because both constructors pass a fresh
 * QuestionLibraryRequest to the base.
 */
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// This class wraps the QuestionLibraryRequest contracts entity and provides a data-bindable and property-validatable "Wrapper" layer for use inside the Views/UI of the application.
    ///</summary> 
    public class QuestionLibraryRequestViewModel : BaseEntityWrapper<QuestionLibraryRequest>
    {
        public QuestionLibraryRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// The third base argument is true here, as in the other wrappers that create their own
        /// entity. Wrappers handed an existing entity pass false.
        /// </summary>
        public QuestionLibraryRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new QuestionLibraryRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Get or Set Question Description. 
        /// </summary>
        public string QuestionDescription
        {
            // Returns null instead of throwing when there is no entity, so bindings can read
            // before an entity exists.
            get { return (Entity != null ? Entity.QuestionDescription : default(string)); }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares strings by value and treats two nulls as equal, so
                    // writing the same text again leaves the dirty state untouched.
                    if (!object.Equals(Entity.QuestionDescription, value))
                    {
                        Entity.QuestionDescription = value;
                        AddConditionalIsDirty();
                    }
                    // Change notification is raised even when the value was unchanged, so a
                    // binding that pushed an equal value is still refreshed. With no entity the
                    // setter does nothing at all.
                    RaisePropertyChanged(() => QuestionDescription);
                }
            }
        }

        /// <summary>
        /// Get or Set IsRiskRatingApplicableOnly. 
        /// </summary>
        public bool IsRiskRatingApplicableOnly
        {
            // A missing entity reads as false.
            get { return (Entity != null ? Entity.IsRiskRatingApplicableOnly : default(bool)); }
            set
            {
                if (Entity != null)
                {
                    // Equal bool values skip both the write and the dirty mark.
                    if (!object.Equals(Entity.IsRiskRatingApplicableOnly, value))
                    {
                        Entity.IsRiskRatingApplicableOnly = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRiskRatingApplicableOnly);
                }
            }
        }

        /// <summary>
        /// Get or Set Question Reference Number. 
        /// </summary>
        public string QuestionReferenceNumber
        {
            get { return (Entity != null ? Entity.QuestionReferenceNumber : default(string)); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.QuestionReferenceNumber, value))
                    {
                        Entity.QuestionReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => QuestionReferenceNumber);
                }
            }
        }

        /// <summary>
        /// Get or Set Vessel List Source Id. 
        /// </summary>
        public string VlkSourceId
        {
            get { return (Entity != null ? Entity.VlkSourceId : default(string)); }
            set
            {
                if (Entity != null)
                {
                    // Example: setting VlkSourceId from null to an empty string counts as a change
                    // and marks the wrapper dirty, since object.Equals(null, "") is false.
                    if (!object.Equals(Entity.VlkSourceId, value))
                    {
                        Entity.VlkSourceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VlkSourceId);
                }
            }
        }
    }
}
