/*
 * Exposes one running-process log row to data binding. Each property reads from and writes to the
 * wrapped RunningProcessDetail, and each write goes through the base wrapper's
 * AddConditionalIsDirty and RaisePropertyChanged. The constructors end in one of two base calls:
 * one wraps an entity it is given, the other wraps a newly created RunningProcessDetail. The
 * shorter overloads pass true for isStartMarkingDirty.
 */
using System;
using EvraTo.DataServices.Shared.DTO.ShipSure;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// Wraps one running-process log row; reads return 0 or null while Entity is null.
	/// </summary>
	public class RunningProcessDetailViewModel : BaseEntityWrapper<RunningProcessDetail>
	{        
        #region Properties
        /// <summary>
        /// Setters mark the wrapper dirty only when the value differs; PropertyChanged is raised
        /// either way.
        /// </summary>
        public Int64 RunningProcessLogId
        {
            get { return Entity != null ? Entity.RunningProcessLogId : 0; }
            // With no Entity the set is dropped without a sound: nothing is stored and no
            // PropertyChanged is raised.
            set
            {
                if (Entity != null)
                {
                    // object.Equals boxes both Int64 values and compares them by value, so writing
                    // 42 over 42 leaves the dirty state alone.
                    if (!object.Equals(Entity.RunningProcessLogId, value))
                    {
                        Entity.RunningProcessLogId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RunningProcessLogId);
                }
            }
        }
        /// <summary>
        /// Null means the log row carries no date, and it is also what is read when there is no
        /// Entity.
        /// </summary>
        public DateTime? LogDate
        {
            get { return Entity != null ? Entity.LogDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    // Two nulls count as equal, while null against any date counts as a change and
                    // marks the wrapper dirty.
                    if (!object.Equals(Entity.LogDate, value))
                    {
                        Entity.LogDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LogDate);
                }
            }
        }

        public string Process
        {
            get { return Entity != null ? Entity.Process : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Process, value))
                    {
                        Entity.Process = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Process);
                }
            }
        }

        public string Description
        {
            get { return Entity != null ? Entity.Description : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Shorter overload that always passes true for isStartMarkingDirty.
        /// </summary>
        public RunningProcessDetailViewModel(RunningProcessDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// The caller supplies the entity here, and the third base argument is false.
        /// </summary>
        public RunningProcessDetailViewModel(RunningProcessDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public RunningProcessDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates a new, empty RunningProcessDetail as the entity, so setters store values from
        /// the start. This path passes true as the third base argument, where the entity overloads
        /// pass false.
        /// </summary>
        public RunningProcessDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new RunningProcessDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// No entity or context is passed to the base here, so setters store nothing until Entity
        /// is set.
        /// </summary>
        public RunningProcessDetailViewModel()
        {
        }

        #endregion
    }
}
