/*
 * Wraps the record of the user who completed a hazardous occurrence report, so a view can bind to
 * the user, role, completion date and approval comments. Each property reads and writes straight
 * through to the wrapped entity and keeps no copy of its own. All setters follow one pattern. If
 * there is no entity, the setter does nothing. If the value changed, it is stored and the wrapper
 * is marked dirty through the base class. The change notification is raised whether or not the
 * value differed.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.HazOcc
{
    /// <summary>
    /// Entity comes from BaseEntityWrapper, and every property here needs it to be non-null before
    /// it can store anything.
    /// </summary>
    public class HazoccReportCompletedByUserDetailViewModel : BaseEntityWrapper<HazoccReportCompletedByUserDetail>
    {
        #region Constructor

        public HazoccReportCompletedByUserDetailViewModel(HazoccReportCompletedByUserDetail entity, INavigationContext context)
            : base(entity, context)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets User Id.
        /// </summary>
        public String UserId
        {
            // A null entity reads as null rather than throwing, so bindings can attach before an
            // entity is supplied.
            get { return Entity != null ? Entity.UserId : null; }
            set
            {
                if (Entity != null)
                {
                    // Setting the value that is already stored skips AddConditionalIsDirty, so
                    // rebinding an unchanged field does not flag unsaved changes.
                    if (!Equals(Entity.UserId, value))
                    {
                        Entity.UserId = value;
                        AddConditionalIsDirty();
                    }

                    // Notification is raised even when the value was unchanged, but only when an
                    // entity exists.
                    RaisePropertyChanged(() => UserId);
                }
            }
        }

        /// <summary>
        /// Gets or sets User Name.
        /// </summary>
        public String UserName
        {
            get { return Entity != null ? Entity.UserName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UserName, value))
                    {
                        Entity.UserName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UserName);
                }
            }
        }

        /// <summary>
        /// Gets or sets Role Id.
        /// </summary>
        public String RoleId
        {
            get { return Entity != null ? Entity.RoleId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RoleId, value))
                    {
                        Entity.RoleId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RoleId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the User Role.
        /// </summary>
        public String RoleName
        {
            get { return Entity != null ? Entity.RoleName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RoleName, value))
                    {
                        Entity.RoleName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RoleName);
                }
            }
        }

        /// <summary>
        /// Gets or sets Completed Date.
        /// </summary>
        public DateTime? CompletedOn
        {
            get { return Entity != null ? Entity.CompletedOn : null; }
            set
            {
                if (Entity != null)
                {
                    // Clearing the date to null while a date is stored counts as a change, so it
                    // is written and marked dirty like any other value.
                    if (!Equals(Entity.CompletedOn, value))
                    {
                        Entity.CompletedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompletedOn);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Approval Comments.
        /// </summary>
        public String ApprovalComments
        {
            get { return Entity != null ? Entity.ApprovalComments : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApprovalComments, value))
                    {
                        Entity.ApprovalComments = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ApprovalComments);
                }
            }
        }

        #endregion
    }
}
