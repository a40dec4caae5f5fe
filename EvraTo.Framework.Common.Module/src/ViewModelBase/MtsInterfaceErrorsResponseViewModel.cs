/*
 * Wraps an MtsInterfaceErrorsResponse entity for binding, exposing RowId, InvoiceDate, InvoiceNo
 * and Process as pass-through properties plus two display flags. Each pass-through setter writes
 * to the entity and calls AddConditionalIsDirty only when the value differs, and raises a change
 * notification whenever an entity is present. The navigation-context constructor delegates to the
 * three-argument one and then derives IsError and IsNotError once from Process.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MtsInterfaceErrorsResponseViewModel : BaseEntityWrapper<MtsInterfaceErrorsResponse>
    {
        private bool _isError;
        private bool _isNotError;
        public string RowId
        {
            get => Entity?.RowId;
            set
            {
                // With no entity the assignment is dropped silently and no notification is raised.
                if (Entity is not null)
                {
                    if (!Equals(Entity.RowId, value))
                    {
                        Entity.RowId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bindings refresh on every set
                    // while an entity exists.
                    RaisePropertyChanged(() => RowId);
                }
            }
        }

        public DateTime? InvoiceDate
        {
            get => Entity?.InvoiceDate;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.InvoiceDate, value))
                    {
                        Entity.InvoiceDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceDate);
                }
            }
        }

        public string InvoiceNo
        {
            get => Entity?.InvoiceNo;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.InvoiceNo, value))
                    {
                        Entity.InvoiceNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceNo);
                }
            }
        }

        public int? Process
        {
            get => Entity?.Process;
            set
            {
                if (Entity is not null)
                {
                    // Equals on the boxed nullable ints treats null and null as equal, so setting
                    // null over null marks nothing dirty, while going from 0 to null does.
                    if (!Equals(Entity.Process, value))
                    {
                        Entity.Process = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Process);
                }
            }
        }

        #region Constructor
        /// <summary>
        /// Passes false for isStartMarkingDirty, then sets the flags. Process 1 gives IsError true
        /// and IsNotError false; Process 0, a null Process or a null entity give IsError false and
        /// IsNotError true. The Process setter does not update these flags.
        /// </summary>
        public MtsInterfaceErrorsResponseViewModel(INavigationContext context, MtsInterfaceErrorsResponse entity) : this(entity, context, false)
        {
            // Both flags are cleared first so the branch below leaves exactly one of them true.
            IsError = false;
            IsNotError = false;
            if (entity is not null && entity.Process == 1)
            {
                IsError = true;
            }
            else
            {
                IsNotError = true;
            }
        }
        #endregion

        /// <summary>
        /// Raises a change notification on every set, even when the value is the same, and does not
        /// call AddConditionalIsDirty.
        /// </summary>
        public bool IsError
        {
            get { return _isError; }
            set
            {
                _isError = value;
                RaisePropertyChanged(() => IsError);
            }
        }

        public bool IsNotError
        {
            get { return _isNotError; }
            set
            {
                _isNotError = value;
                RaisePropertyChanged(() => IsNotError);
            }
        }

        public MtsInterfaceErrorsResponseViewModel(MtsInterfaceErrorsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
    }
}
