/*
 * Wraps a task breakdown comment history entity so its fields can be bound and edited. Each
 * property reads from the entity, yielding null or false when there is none, and each setter
 * writes through only when an entity exists. A changed value marks the wrapper dirty through
 * AddConditionalIsDirty, while PropertyChanged is raised on every set that reaches an entity,
 * changed or not.
 */
using System;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class MOCTaskBreakDownCommentHistoryViewModel : BaseEntityWrapper<MOCTaskBreakDownCommentHistory>
    {
        #region Props

        /// <summary>
        /// With no entity a set is dropped without notification, so the view keeps showing null.
        /// </summary>
        public string MsaId
        {
            get => Entity?.MsaId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MsaId, value))
                    {
                        Entity.MsaId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MsaId);
                }
            }
        }

        public string ReferenceId
        {
            get => Entity?.ReferenceId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReferenceId, value))
                    {
                        Entity.ReferenceId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReferenceId);
                }
            }
        }

        /// <summary>
        /// Strings compare with case-sensitive ordinal equality, so changing only the case of a
        /// comment still marks the wrapper dirty.
        /// </summary>
        public string Comment
        {
            get => Entity?.Comment;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Comment, value))
                    {
                        Entity.Comment = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Comment);
                }
            }
        }

        /// <summary>
        /// First and last names are held separately; no combined display name is built here.
        /// </summary>
        public string FirstName
        {
            get => Entity?.FirstName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FirstName, value))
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
            get => Entity?.LastName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastName, value))
                    {
                        Entity.LastName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastName);
                }
            }
        }

        /// <summary>
        /// Nullable dates compare by value and two nulls count as equal, so clearing an already
        /// empty date adds no dirtiness.
        /// </summary>
        public DateTime? CreatedDate
        {
            get => Entity?.CreatedDate;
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

        /// <summary>
        /// Setting this flag is tracked like any other change; nothing here removes the entry from
        /// any list.
        /// </summary>
        public bool IsDeleted
        {
            get => Entity?.IsDeleted ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

       

        /// <summary>
        /// Guid values compare by content, so assigning an equal Guid created elsewhere does not
        /// mark the wrapper dirty.
        /// </summary>
        public Guid? RowIdentifier
        {
            get => Entity?.RowIdentifier;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RowIdentifier, value))
                    {
                        Entity.RowIdentifier = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RowIdentifier);
                }
            }
        }




        #endregion
    }
}
