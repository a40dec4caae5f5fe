/*
 * Wraps a ClientChartHeaderDetail entity and exposes the header id, renumber value, last-update
 * user and time, deleted and rebuild flags, and description as bindable properties. Reads fall
 * back to null, 0, false or default(DateTime) when no entity is wrapped. Writes are dropped while
 * Entity is null. Otherwise a differing value is stored and followed by AddConditionalIsDirty, and
 * PropertyChanged is raised for the property in either case.
 */
using GalaSoft.MvvmLight;
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ClientChartHeaderDetailViewModel : BaseEntityWrapper<ClientChartHeaderDetail>
    { 
        #region Properties

        public string ClhId
        {
            get { return Entity?.ClhId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClhId, value))
                    {
                        Entity.ClhId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClhId);
                }
            }
        }

        /// <summary>
        /// The getter returns 0 without an entity, which cannot be told apart from a stored zero.
        /// </summary>
        public int ClhRenumber
        {
            get { return Entity != null ? Entity.ClhRenumber : 0; }
            set
            {
                if (Entity != null)
                {
                    // For example, writing 2 over 2 only notifies, while writing 3 over 2 stores
                    // the value and makes the dirty call.
                    if (!Equals(Entity.ClhRenumber, value))
                    {
                        Entity.ClhRenumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClhRenumber);
                }
            }
        }

        public string ClhUpdatedBy
        {
            get { return Entity?.ClhUpdatedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClhUpdatedBy, value))
                    {
                        Entity.ClhUpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClhUpdatedBy);
                }
            }
        }

        /// <summary>
        /// The null-conditional read lifts the entity value to a nullable, and ?? turns the
        /// no-entity case into default(DateTime), which equals DateTime.MinValue.
        /// </summary>
        public DateTime ClhUpdatedOn
        {
            get { return Entity?.ClhUpdatedOn ?? default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks and ignores Kind, so two values that differ
                    // only in Kind do not trigger the dirty call.
                    if (!Equals(Entity.ClhUpdatedOn, value))
                    {
                        Entity.ClhUpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClhUpdatedOn);
                }
            }
        }

        /// <summary>
        /// Returns false both when no entity is wrapped and when the entity is not flagged.
        /// </summary>
        public bool ClhDeleted
        {
            get { return Entity != null ? Entity.ClhDeleted : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClhDeleted, value))
                    {
                        Entity.ClhDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClhDeleted);
                }
            }
        }

        /// <summary>
        /// Uses the same false fallback as ClhDeleted.
        /// </summary>
        public bool ClhRebuildRequired
        {
            get { return Entity != null ? Entity.ClhRebuildRequired : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClhRebuildRequired, value))
                    {
                        Entity.ClhRebuildRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClhRebuildRequired);
                }
            }
        }

        public string ClhDesc
        {
            get { return Entity?.ClhDesc; }
            set
            {
                if (Entity != null)
                {
                    // Comparison is by plain text, so a change in letter case alone still counts
                    // as a change.
                    if (!Equals(Entity.ClhDesc, value))
                    {
                        Entity.ClhDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClhDesc);
                }
            }
        }

        #endregion
    }
}
