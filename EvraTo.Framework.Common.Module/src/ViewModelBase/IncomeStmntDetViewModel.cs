/*
 * Presents an IncomeStmntDet line for binding: its identifiers, account description, sequence
 * number and two flags are read from and written to the wrapped entity. Each setter compares with
 * Object.Equals, writes the entity and calls AddConditionalIsDirty only on a difference. While an
 * entity exists, it then raises PropertyChanged for its own name.
 */
using GalaSoft.MvvmLight;
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps an IncomeStmntDet line. The setters write through only when Entity exists, and call
    /// AddConditionalIsDirty only on a real change.
    /// </summary>
    public class IncomeStmntDetViewModel: BaseEntityWrapper<IncomeStmntDet>
    {
		#region Public Properties	

        public String IsaId
        {
            get
            {
                return Entity == null ? default(String) : Entity.IsaId;
            }
            set
            {
                if (Entity != null)
                {
                    // Example: IsaId is null and "" is assigned. Object.Equals(null, "") is false,
                    // so the empty string is written.
                    if (!Object.Equals(Entity.IsaId, value))
                    {
                        Entity.IsaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsaId);
                }
            }
        }

        public String AccountId
        {
            get
            {
                return Entity == null ? default(String) : Entity.AccountId;
            }
            set
            {
                if (Entity != null)
                {
                    // AccountId and AccDesc are not kept in step. Changing one leaves the other as
                    // it was.
                    if (!Object.Equals(Entity.AccountId, value))
                    {
                        Entity.AccountId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountId);
                }
            }
        }

        public String AccDesc
        {
            get
            {
                return Entity == null ? default(String) : Entity.AccDesc;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccDesc, value))
                    {
                        Entity.AccDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccDesc);
                }
            }
        }

        public decimal? SeqNo
        {
            get
            {
                // SeqNo is a nullable decimal. Null sorts and compares differently from 0, and
                // setting 0 over null counts as a change.
                return Entity == null ? default(decimal?) : Entity.SeqNo;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SeqNo, value))
                    {
                        // Example: 2 and 2.0 compare equal as decimals. Assigning one over the
                        // other writes nothing, so the entity keeps whichever was stored first.
                        Entity.SeqNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SeqNo);
                }
            }
        }

        public Boolean IsDeleted
        {
            get
            {
                // With no entity, IsDeleted reads false. A missing entity therefore looks like a
                // live line.
                return Entity == null ? default(Boolean) : Entity.IsDeleted;
            }
            set
            {
                if (Entity != null)
                {
                    // Setting IsDeleted only flips the flag on the entity. Nothing here removes
                    // the line.
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public Boolean IsAccountCodeLine
        {
            get
            {
                // With no entity this reads false, the same as a line whose flag is false.
                return Entity == null ? default(Boolean) : Entity.IsAccountCodeLine;
            }
            set
            {
                if (Entity != null)
                {
                    // Unqualified Equals with two arguments binds to the static
                    // Object.Equals(object, object), which boxes both booleans and compares their
                    // values.
                    if (!Equals(Entity.IsAccountCodeLine, value))
                    {
                        Entity.IsAccountCodeLine = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAccountCodeLine);
                }
            }
        }
		#endregion
    }
}
