/*
 * Binds the transfer, status and change-log frequencies of one SchedulerFrequencyDetail. Each
 * property forwards to the entity, marks the wrapper dirty through AddConditionalIsDirty only on a
 * real change, and raises PropertyChanged. Constructors either wrap an entity they are given or
 * create a new, empty one, and the shorter overloads set isStartMarkingDirty to true.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.DTO.ShipSure;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Replication;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// Wraps the three scheduler frequencies; each one is null while Entity is null.
	/// </summary>
	public class SchedulerFrequencyDetailViewModel : BaseEntityWrapper<SchedulerFrequencyDetail>
	{        
        #region Properties
        /// <summary>
        /// The setters below mark the wrapper dirty only on a real change, but always raise
        /// PropertyChanged.
        /// </summary>
        public TimeSpan? TransferFrequency
        {
            get { return Entity != null ? Entity.TransferFrequency : default(TimeSpan?); }
            set
            {
                // With no Entity the value is dropped, and no change notice goes out.
                if (Entity != null)
                {
                    // Nullable TimeSpan equality: 00:05:00 over 00:05:00 is no change, but null
                    // over 00:05:00 is a change.
                    if (!object.Equals(Entity.TransferFrequency, value))
                    {
                        Entity.TransferFrequency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TransferFrequency);
                }
            }
        }
        public TimeSpan? StatusFrequency
        {
            get { return Entity != null ? Entity.StatusFrequency : default(TimeSpan?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusFrequency, value))
                    {
                        Entity.StatusFrequency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusFrequency);
                }
            }
        }
        public TimeSpan? ChangeLogFrequency
        {
            get { return Entity != null ? Entity.ChangeLogFrequency : default(TimeSpan?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ChangeLogFrequency, value))
                    {
                        Entity.ChangeLogFrequency = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ChangeLogFrequency);
                }
            }
        }        
        #endregion

        #region Constructors

        /// <summary>
        /// Shorter overload that always passes true for isStartMarkingDirty.
        /// </summary>
        public SchedulerFrequencyDetailViewModel(SchedulerFrequencyDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public SchedulerFrequencyDetailViewModel(SchedulerFrequencyDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public SchedulerFrequencyDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new SchedulerFrequencyDetail whose three frequencies start out unset.
        /// </summary>
        public SchedulerFrequencyDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SchedulerFrequencyDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// No entity or context is passed to the base here, so the setters store nothing until
        /// Entity is set.
        /// </summary>
        public SchedulerFrequencyDetailViewModel()
        {
        }

        #endregion
    }
}
