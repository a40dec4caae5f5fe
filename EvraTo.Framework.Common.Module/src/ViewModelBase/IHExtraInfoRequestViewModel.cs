/*
 * Binds an IHExtraInfoRequest's company id and promised invoice date. The constructors let a
 * caller wrap an existing entity, build a fresh one from a navigation context, or supply none. The
 * setters write through only while Entity is non-null.
 */
using GalaSoft.MvvmLight;
using System;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps an IHExtraInfoRequest. When Entity is null, both setters are no-ops and raise no
    /// PropertyChanged.
    /// </summary>
    public class IHExtraInfoRequestViewModel: BaseEntityWrapper<IHExtraInfoRequest>
    {
        /// <summary>
        /// No entity is supplied here. Until one is set, reads return defaults and the setters
        /// change nothing.
        /// </summary>
        public IHExtraInfoRequestViewModel()
        {
        }

        /// <summary>
        /// Chains to the two-argument constructor with isStartMarkingDirty set to true.
        /// </summary>
        public IHExtraInfoRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// A new, empty IHExtraInfoRequest is created here, so Entity is non-null and the setters
        /// write through from the start. The two literal true flags and isStartMarkingDirty go to
        /// the base as given.
        /// </summary>
        public IHExtraInfoRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new IHExtraInfoRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Wraps the caller's own entity, so the setters change that same object.
        /// </summary>
        public IHExtraInfoRequestViewModel(IHExtraInfoRequest entity, INavigationContext context)
            : base(entity, context)
        {
        }

        public string CoyId
        {
            get
            {
                return Entity == null ? default(String) : Entity.CoyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public DateTime? InvoicePromisedDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.InvoicePromisedDate;
            }
            set
            {
                if (Entity != null)
                {
                    // Null against null counts as equal. Clearing a set date to null counts as a
                    // change and calls AddConditionalIsDirty.
                    if (!Object.Equals(Entity.InvoicePromisedDate, value))
                    {
                        Entity.InvoicePromisedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoicePromisedDate);
                }
            }
        }
    }
}
