/*
 * Wraps a compliance coverage document response for binding, exposing its document and
 * parent-document identifiers and descriptions plus a first-level-parent flag. Every property
 * reads and writes directly on the wrapped entity. A setter stores the new value, marks the
 * wrapper dirty only if the value changed, and raises a change notification. With no entity
 * attached, getters return null or false and setters are ignored. One constructor attaches an
 * entity and a navigation context, and the other supplies neither.
 */
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ComplianceCoverageDocumentResponseViewModel : BaseEntityWrapper<ComplianceCoverageDocumentResponse>
    {
        public string DocumentId
        {
            get => Entity != null ? Entity.DocumentId : null;
            set
            {
                if (Entity != null)
                {
                    // Like every property here, assigning a value equal to the current one leaves
                    // the dirty state untouched. The notification below still fires on every such
                    // assignment.
                    if (!object.Equals(Entity.DocumentId, value))
                    {
                        Entity.DocumentId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentId);
                }
            }
        }
        public string DocumentDescription
        {
            get => Entity != null ? Entity.DocumentDescription : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocumentDescription, value))
                    {
                        Entity.DocumentDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentDescription);
                }
            }
        }
        /// <summary>
        /// Stored separately from ParentDocumentDescription, so setting one never updates the
        /// other. Keeping the pair consistent is up to the caller.
        /// </summary>
        public string ParentDocumentId
        {
            get => Entity != null ? Entity.ParentDocumentId : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentDocumentId, value))
                    {
                        Entity.ParentDocumentId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentDocumentId);
                }
            }
        }
        public string ParentDocumentDescription
        {
            get => Entity != null ? Entity.ParentDocumentDescription : null;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentDocumentDescription, value))
                    {
                        Entity.ParentDocumentDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentDocumentDescription);
                }
            }
        }
        public bool IsFirstLevelParent
        {
            // Falls back to false rather than null because the property is a non-nullable bool.
            get => Entity != null ? Entity.IsFirstLevelParent : false;
            set
            {
                if (Entity != null)
                {
                    // object.Equals boxes both bools and compares their values, so setting true
                    // over true counts as no change and skips the dirty mark.
                    if (!object.Equals(Entity.IsFirstLevelParent, value))
                    {
                        Entity.IsFirstLevelParent = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFirstLevelParent);
                }
            }
        }

        public ComplianceCoverageDocumentResponseViewModel(ComplianceCoverageDocumentResponse entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        /// <summary>
        /// Supplies no entity or context to the base. While Entity is null, every property returns
        /// its default and ignores assignments.
        /// </summary>
        public ComplianceCoverageDocumentResponseViewModel()
        {
        }
    }
}
