/*
 * Wraps a plain record of one process entry (date, process, description) in a view model whose
 * properties read from and write to the entity. A write calls AddConditionalIsDirty only on an
 * actual change, and raises a notification on every write while an entity is attached.
 */
using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DatabaseReplication.Data
{
    public class ProcessRunningResponse
    {
        public DateTime ProcessDate;
        public string Process;
        public string Description;
    }

    public class ProcessRunningResponseViewModel : BaseEntityWrapper<ProcessRunningResponse>
    {
        public DateTime ProcessDate
        {
            // A missing entity reads as DateTime.MinValue through default(DateTime), never as
            // null.
            get { return Entity?.ProcessDate ?? default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProcessDate, value))
                    {
                        Entity.ProcessDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ProcessDate);
                }
            }
        }

        public string Process
        {
            get { return Entity?.Process; }
            set
            {
                // Writes made with no entity are discarded without notification, so a binding
                // keeps showing null.
                if (Entity != null)
                {
                    if (!Equals(Entity.Process, value))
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
            get { return Entity?.Description; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }

        /// <summary>
        /// Does no setup of its own, unlike the constructor below, which hands an entity to the
        /// base.
        /// </summary>
        public ProcessRunningResponseViewModel()
        {

        }

        /// <summary>
        /// Passes false for the other two base flags whatever the caller supplies.
        /// </summary>
        public ProcessRunningResponseViewModel(ProcessRunningResponse entity, INavigationContext context,
            bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, false)
        {
        }
    }
}
