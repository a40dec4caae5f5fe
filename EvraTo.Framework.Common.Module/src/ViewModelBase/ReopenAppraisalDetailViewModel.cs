/*
 * Wraps a ReopenAppraisalDetail entity for binding. It exposes four of the entity's string fields
 * as properties that read from it and write back to it, and it declares one validation rule that
 * requires a non-blank reopen comment. Every setter follows the same path: it ignores the write
 * when no entity is wrapped, stores the value and flags the wrapper dirty only on a real change,
 * then raises PropertyChanged.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Reflection;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.AppraisalManagement;
using EvraTo.Framework.Common.ValidationAttributes;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ReopenAppraisalDetailViewModel : BaseEntityWrapper<ReopenAppraisalDetail>
    {
        public string CahId
        {
            get
            {
                // With no wrapped entity the getter returns null instead of throwing.
                return Entity == null ? default(string) : Entity.CahId;
            }
            set
            {
                // A write made before an entity is attached is dropped silently, with no dirty
                // flag and no change notification.
                if (Entity == null) 
                {
                    return;
                }
                // object.Equals treats two nulls as equal, so assigning null over null does not
                // mark the wrapper dirty.
                if (!object.Equals(Entity.CahId, value))
                {
                    Entity.CahId = value;
                    AddConditionalIsDirty();
                }
                // The notification is raised even when the value was unchanged, so bound controls
                // re-read the property either way.
                RaisePropertyChanged(() => CahId);
            }
        }

        public string VesselId
        {
            get
            {
                return Entity == null ? default(string) : Entity.VesselId;
            }
            set
            {
                if (Entity == null) 
                {
                    return;
                }
                if (!object.Equals(Entity.VesselId, value))
                {
                    Entity.VesselId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesselId);
            }
        }

        public string SetId
        {
            get
            {
                return Entity == null ? default(string) : Entity.SetId;
            }
            set
            {
                if (Entity == null) 
                {
                    return;
                }
                if (!object.Equals(Entity.SetId, value))
                {
                    Entity.SetId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SetId);
            }
        }

        public string ReopenComment
        {
            get
            {
                return Entity == null ? default(string) : Entity.ReopenComment;
            }
            set
            {
                if (Entity == null) 
                {
                    return;
                }
                if (!object.Equals(Entity.ReopenComment, value))
                {
                    Entity.ReopenComment = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ReopenComment);
            }
        }

        private void CreateValidations()
        {
            // The rule returns an empty string for valid input and a message otherwise;
            // whitespace-only text such as "   " counts as blank and fails.
            AddPropertyValidation(() => ReopenComment , () => {
                    return string.IsNullOrWhiteSpace(ReopenComment) ? "Comment cannot be blank." : string.Empty;
                });
        }
    }
}
