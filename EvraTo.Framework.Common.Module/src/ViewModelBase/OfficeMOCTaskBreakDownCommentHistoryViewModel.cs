/*
 * Exposes the fields of a wrapped comment-history record as bindable properties that read from,
 * and write through to, the entity held by the base wrapper. Every getter falls back to null, or
 * to false for IsDeleted, when no entity is wrapped, and every setter then does nothing at all,
 * not even notify. When an entity is present, a setter stores the value and calls
 * AddConditionalIsDirty only if it differs from the stored one, then raises the change
 * notification either way. All eight properties repeat this pattern, so a change to one usually
 * belongs in all of them.
 */
using System;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.Framework.Common.ViewModel;
using OfficeMOCTaskBreakDownCommentHistory = EvraTo.Framework.Common.Model.Marine.OfficeMoc.OfficeMOCTaskBreakDownCommentHistory;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class OfficeMOCTaskBreakDownCommentHistoryViewModel : BaseEntityWrapper<OfficeMOCTaskBreakDownCommentHistory>
    {

        public string MsaId
        {
            get { return Entity != null ? Entity.MsaId : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and otherwise compares by value, so
                    // setting "abc" over a stored "abc" skips both the write and the dirty call.
                    if (!object.Equals(Entity.MsaId, value))
                    {
                        Entity.MsaId = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised outside the equality check, so bound views are notified even
                    // when the value did not change, for example when the same text is set again.
                    RaisePropertyChanged(() => MsaId);
                }
            }
        }
        public string ReferenceId
        {
            get { return Entity != null ? Entity.ReferenceId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReferenceId, value))
                    {
                        Entity.ReferenceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReferenceId);
                }
            }
        }
        public string Comment
        {
            get { return Entity != null ? Entity.Comment : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Comment, value))
                    {
                        Entity.Comment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Comment);
                }
            }
        }
        public string FirstName
        {
            get { return Entity != null ? Entity.FirstName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FirstName, value))
                    {
                        Entity.FirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FirstName);
                }
            }
        }
        public string LastName
        {
            get { return Entity != null ? Entity.LastName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastName, value))
                    {
                        Entity.LastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastName);
                }
            }
        }
        public DateTime? CreatedDate
        {
            // The null-conditional access gives a nullable result, so a missing entity yields null
            // rather than an exception.
            get { return Entity?.CreatedDate; }
            set
            {
                if (Entity != null)
                {
                    // The nullable dates are boxed here, but object.Equals still compares them by
                    // value, and a null date equals only another null.
                    if (!object.Equals(Entity.CreatedDate, value))
                    {
                        Entity.CreatedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedDate);
                }
            }
        }
        public bool IsDeleted
        {
            // With no entity the property reads as false, which a binding cannot tell apart from a
            // record that is not deleted.
            get { return Entity != null ? Entity.IsDeleted : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        public Guid? RowIdentifier
        {
            get { return Entity?.RowIdentifier; }
            set
            {
                if (Entity != null)
                {
                    // A null Guid equals only null, so assigning null over an existing identifier
                    // counts as a change and marks the wrapper dirty.
                    if (!object.Equals(Entity.RowIdentifier, value))
                    {
                        Entity.RowIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RowIdentifier);
                }
            }
        }
    }
}
