/*
 * Wraps a TransactionListDetail record for data binding: each property reads straight from the
 * inherited Entity and writes back into it. A setter stores a value and calls
 * AddConditionalIsDirty only when the value really changes, then raises a change notification.
 * Every setter keeps the same order of compare, store, mark dirty and notify, so the stored record
 * and the dirty state stay in step. Text and Reference build on GltText and GltRef and give
 * trimmed, read-only forms. When no Entity is wrapped, getters return null, 0 or an empty
 * nullable, and setters do nothing at all.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Declares no fields of its own; every property value lives on the inherited Entity.
    /// </summary>
    public class TransactionListDetailViewModel : BaseEntityWrapper<TransactionListDetail>
    {
        /// <summary>
        /// Leaves all setup to the base parameterless constructor; until an entity is present,
        /// every property below falls back to its null or zero branch.
        /// </summary>
        public TransactionListDetailViewModel()
        {
        }

        /// <summary>
        /// Passes the entity and navigation context straight to the base wrapper.
        /// </summary>
        public TransactionListDetailViewModel(TransactionListDetail entity, INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Same as the two-argument form, but also forwards isStartMarkingDirty, with a fixed false
        /// as the base's third argument; what those flags switch on is decided in
        /// BaseEntityWrapper.
        /// </summary>
        public TransactionListDetailViewModel(TransactionListDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Pattern shared by every wrapped property below: object.Equals gates the write, so
        /// assigning the stored value again leaves both the entity and the dirty state untouched.
        /// Strings compare ordinally, so "A1" and "A1 " count as different and mark the wrapper
        /// dirty.
        /// </summary>
        public string GltId
        {
            // The null check makes the wrapper readable before an entity is attached; reads then
            // give null rather than throwing.
            get { return Entity == null ? null : Entity.GltId; }
            set
            {
                // With no entity the assignment is dropped silently, with no notification either.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GltId, value))
                    {
                        Entity.GltId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Sits outside the equality check, so listeners are notified on any assignment
                    // while an entity is present, even when the value did not change.
                    RaisePropertyChanged(() => GltId);
                }
            }
        }

        /// <summary>
        /// DateTime equality looks only at ticks, so a value that differs only in DateTimeKind is
        /// treated as unchanged: it is neither written nor marked dirty.
        /// </summary>
        public DateTime? GltDateTran
        {
            get { return Entity == null ? default(DateTime?) : Entity.GltDateTran; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GltDateTran, value))
                    {
                        Entity.GltDateTran = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltDateTran);
                }
            }
        }

        public string GltVoucher
        {
            get { return Entity == null ? null : Entity.GltVoucher; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GltVoucher, value))
                    {
                        Entity.GltVoucher = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltVoucher);
                }
            }
        }

        /// <summary>
        /// Non-nullable, so a missing entity reads as 0, the same as an entity whose count really
        /// is zero; this property cannot tell the two apart. object.Equals boxes both ints but
        /// still compares by value.
        /// </summary>
        public int DocumentCount
        {
            get { return Entity == null ? 0 : Entity.DocumentCount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocumentCount, value))
                    {
                        Entity.DocumentCount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentCount);
                }
            }
        }

        public string DocumentId
        {
            get { return Entity == null ? null : Entity.DocumentId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocumentId, value))
                    {
                        Entity.DocumentId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentId);
                }
            }
        }

        public string GltPayrunno
        {
            get { return Entity == null ? null : Entity.GltPayrunno; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GltPayrunno, value))
                    {
                        Entity.GltPayrunno = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltPayrunno);
                }
            }
        }

        public string CurId
        {
            get { return Entity == null ? null : Entity.CurId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurId, value))
                    {
                        Entity.CurId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurId);
                }
            }
        }

        public string GltRef
        {
            get { return Entity == null ? null : Entity.GltRef; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GltRef, value))
                    {
                        Entity.GltRef = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltRef);
                }
            }
        }

        public string GltText
        {
            get { return Entity == null ? null : Entity.GltText; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GltText, value))
                    {
                        Entity.GltText = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltText);
                }
            }
        }

        /// <summary>
        /// Decimals compare by value, not by scale. If 1.0 is stored and 1.00 is assigned,
        /// object.Equals reports them equal, so the entity keeps 1.0 and nothing is marked dirty,
        /// though the notification still fires. The same holds for the other decimal amounts below.
        /// </summary>
        public decimal? GltAmountOrig
        {
            get { return Entity == null ? default(decimal?) : Entity.GltAmountOrig; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GltAmountOrig, value))
                    {
                        Entity.GltAmountOrig = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltAmountOrig);
                }
            }
        }

        public decimal? GltAmountBaseUsd
        {
            get { return Entity == null ? default(decimal?) : Entity.GltAmountBaseUsd; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GltAmountBaseUsd, value))
                    {
                        Entity.GltAmountBaseUsd = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltAmountBaseUsd);
                }
            }
        }

        /// <summary>
        /// Clearing this to null from a number counts as a change, because object.Equals returns
        /// false when exactly one side is null.
        /// </summary>
        public int? GltOpen
        {
            get { return Entity == null ? default(int?) : Entity.GltOpen; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GltOpen, value))
                    {
                        Entity.GltOpen = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltOpen);
                }
            }
        }

        public decimal? GltAmountBase
        {
            get { return Entity == null ? default(decimal?) : Entity.GltAmountBase; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GltAmountBase, value))
                    {
                        Entity.GltAmountBase = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltAmountBase);
                }
            }
        }

        public decimal? GltAmountLocal
        {
            get { return Entity == null ? default(decimal?) : Entity.GltAmountLocal; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GltAmountLocal, value))
                    {
                        Entity.GltAmountLocal = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltAmountLocal);
                }
            }
        }

        public string JrnType
        {
            get { return Entity == null ? null : Entity.JrnType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JrnType, value))
                    {
                        Entity.JrnType = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JrnType);
                }
            }
        }

        public string JrnShortDesc
        {
            get { return Entity == null ? null : Entity.JrnShortDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JrnShortDesc, value))
                    {
                        Entity.JrnShortDesc = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JrnShortDesc);
                }
            }
        }

        public string JrnDesc
        {
            get { return Entity == null ? null : Entity.JrnDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JrnDesc, value))
                    {
                        Entity.JrnDesc = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JrnDesc);
                }
            }
        }

        public string JrnCategory
        {
            get { return Entity == null ? null : Entity.JrnCategory; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JrnCategory, value))
                    {
                        Entity.JrnCategory = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JrnCategory);
                }
            }
        }

        public string InhSupInv
        {
            get { return Entity == null ? null : Entity.InhSupInv; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InhSupInv, value))
                    {
                        Entity.InhSupInv = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InhSupInv);
                }
            }
        }

        public string TaxCode
        {
            get { return Entity == null ? null : Entity.TaxCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TaxCode, value))
                    {
                        Entity.TaxCode = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TaxCode);
                }
            }
        }

        public string GltOrder
        {
            get { return Entity == null ? null : Entity.GltOrder; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GltOrder, value))
                    {
                        Entity.GltOrder = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltOrder);
                }
            }
        }

        public string DocumentEttId
        {
            get { return Entity == null ? null : Entity.DocumentEttId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DocumentEttId, value))
                    {
                        Entity.DocumentEttId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentEttId);
                }
            }
        }

        /// <summary>
        /// Computed on each read from GltText and trimmed. It has no setter and raises no
        /// notification of its own, since the GltText setter notifies only GltText. Null and empty
        /// both give null, but whitespace is not empty: "   " passes the check and trims to an
        /// empty string, not null. Example: "  Paid " becomes "Paid".
        /// </summary>
        public string Text
        {
            get
            {
                if (!string.IsNullOrEmpty(GltText))
                {
                    return GltText.Trim();
                }
                return null;
            }
        }
        /// <summary>
        /// Applies the same rule as Text to GltRef. The check goes through the null-safe GltRef
        /// property, so by the time Entity.GltRef is read directly, a non-empty value proves an
        /// entity is present.
        /// </summary>
        public string Reference
        {
            get
            {
                if (!string.IsNullOrEmpty(GltRef))
                {
                    return Entity.GltRef.Trim();
                }
                return null;
            }
        }
    }

}
