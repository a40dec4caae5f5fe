/*
 * Maps each field of the wrapped HfmGLTransactionsResponse onto a bindable property of the same
 * name. Every setter compares the old and new values with Object.Equals. It writes the entity and
 * calls AddConditionalIsDirty only when they differ, then raises PropertyChanged for that one
 * property name. No property reads or updates another, so the amounts, the currency and the
 * auxiliary codes change independently and each notifies only for itself.
 */
using GalaSoft.MvvmLight;
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps an HfmGLTransactionsResponse row. Each property reads the entity's default when Entity
    /// is null. Each setter changes nothing and raises nothing when Entity is null.
    /// </summary>
    public class HfmGLTransactionsResponseViewModel: BaseEntityWrapper<HfmGLTransactionsResponse>
    {
		#region Public Properties	

        public String Company
        {
            get
            {
                // With no entity this returns null, which looks the same as an entity whose
                // Company is null, so callers can't tell the two cases apart from this value.
                return Entity == null ? default(String) : Entity.Company;
            }
            set
            {
                if (Entity != null)
                {
                    // AddConditionalIsDirty is called only after the entity has the new value. Its
                    // effect for equal values is skipped entirely.
                    if (!Object.Equals(Entity.Company, value))
                    {
                        // The entity is written before PropertyChanged is raised, so a handler
                        // that reads Company sees the new value.
                        Entity.Company = value;
                        AddConditionalIsDirty();
                    }
                    // PropertyChanged is raised even when the value was equal, so bound controls
                    // refresh on every assignment.
                    RaisePropertyChanged(() => Company);
                }
            }
        }

        public String Account
        {
            get
            {
                return Entity == null ? default(String) : Entity.Account;
            }
            set
            {
                if (Entity != null)
                {
                    // Example: Account is null and "" is assigned. Object.Equals(null, "") is
                    // false, so the empty string is written and counts as a change.
                    if (!Object.Equals(Entity.Account, value))
                    {
                        Entity.Account = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Account);
                }
            }
        }

        public String AccountDesc
        {
            get
            {
                return Entity == null ? default(String) : Entity.AccountDesc;
            }
            set
            {
                if (Entity != null)
                {
                    // The static Object.Equals checks for null before calling Equals, so a null
                    // AccountDesc on the entity does not throw here.
                    if (!Object.Equals(Entity.AccountDesc, value))
                    {
                        Entity.AccountDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountDesc);
                }
            }
        }

        public DateTime? TransDate
        {
            get
            {
                // A missing entity reads as null, not as a default date.
                return Entity == null ? default(DateTime?) : Entity.TransDate;
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed DateTime values compare by ticks only and ignore Kind. A local and a
                    // UTC date with the same ticks count as equal, so the entity keeps its old
                    // Kind.
                    if (!Object.Equals(Entity.TransDate, value))
                    {
                        Entity.TransDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransDate);
                }
            }
        }

        public String Voucher
        {
            get
            {
                return Entity == null ? default(String) : Entity.Voucher;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Voucher, value))
                    {
                        Entity.Voucher = value;
                        AddConditionalIsDirty();
                    }
                    // The lambda lets RaisePropertyChanged take the property name from the
                    // expression, so renaming Voucher keeps the notified name in step.
                    RaisePropertyChanged(() => Voucher);
                }
            }
        }

        public String Type
        {
            get
            {
                return Entity == null ? default(String) : Entity.Type;
            }
            set
            {
                if (Entity != null)
                {
                    // The value is stored exactly as given. Nothing here checks it against any
                    // fixed list.
                    if (!Object.Equals(Entity.Type, value))
                    {
                        Entity.Type = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Type);
                }
            }
        }

        public String Text
        {
            get
            {
                return Entity == null ? default(String) : Entity.Text;
            }
            set
            {
                if (Entity != null)
                {
                    // No trimming or length check runs. Example: "abc" then "abc " differ, so the
                    // second assignment is written and calls AddConditionalIsDirty.
                    if (!Object.Equals(Entity.Text, value))
                    {
                        Entity.Text = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Text);
                }
            }
        }

        public decimal? CurrAmount
        {
            get
            {
                // Amounts are nullable. A null amount and a zero amount are different values here:
                // setting 0 over null counts as a change.
                return Entity == null ? default(decimal?) : Entity.CurrAmount;
            }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals on boxed decimals compares numeric value, so 1.0 and 1.00 are
                    // equal. Replacing one with the other does not call AddConditionalIsDirty,
                    // although the stored scale stays unchanged.
                    if (!Object.Equals(Entity.CurrAmount, value))
                    {
                        Entity.CurrAmount = value;
                        AddConditionalIsDirty();
                    }
                    // Only CurrAmount is announced. A view that shows BaseAmount or Curr beside it
                    // is not told to refresh by this setter.
                    RaisePropertyChanged(() => CurrAmount);
                }
            }
        }

        public String Curr
        {
            get
            {
                return Entity == null ? default(String) : Entity.Curr;
            }
            set
            {
                if (Entity != null)
                {
                    // Currency codes compare as exact strings. Example: "usd" assigned over "USD"
                    // is written as a change.
                    if (!Object.Equals(Entity.Curr, value))
                    {
                        Entity.Curr = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Curr);
                }
            }
        }

        public decimal? BaseAmount
        {
            get
            {
                // BaseAmount is kept separately from CurrAmount. Nothing here derives one from the
                // other or from Curr.
                return Entity == null ? default(decimal?) : Entity.BaseAmount;
            }
            set
            {
                if (Entity != null)
                {
                    // A negative or zero amount is stored as given. No sign or range check
                    // applies.
                    if (!Object.Equals(Entity.BaseAmount, value))
                    {
                        Entity.BaseAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BaseAmount);
                }
            }
        }

        public String Dept
        {
            get
            {
                return Entity == null ? default(String) : Entity.Dept;
            }
            set
            {
                if (Entity != null)
                {
                    // An empty or whitespace-only Dept is stored as is. Nothing maps it to null.
                    if (!Object.Equals(Entity.Dept, value))
                    {
                        Entity.Dept = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Dept);
                }
            }
        }

        public String Employee
        {
            get
            {
                return Entity == null ? default(String) : Entity.Employee;
            }
            set
            {
                if (Entity != null)
                {
                    // Assigning null over a non-null Employee is a change: it clears the entity
                    // field and calls AddConditionalIsDirty.
                    if (!Object.Equals(Entity.Employee, value))
                    {
                        Entity.Employee = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Employee);
                }
            }
        }

        public String Project
        {
            get
            {
                return Entity == null ? default(String) : Entity.Project;
            }
            set
            {
                if (Entity != null)
                {
                    // Setting Project while Entity is null does nothing. A later read still
                    // returns null, not the value that was assigned.
                    if (!Object.Equals(Entity.Project, value))
                    {
                        Entity.Project = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Project);
                }
            }
        }

        public String GroupAux
        {
            get
            {
                return Entity == null ? default(String) : Entity.GroupAux;
            }
            set
            {
                if (Entity != null)
                {
                    // The remaining string properties use ordinal, case-sensitive equality.
                    // Changing only the letter case counts as an edit.
                    if (!Object.Equals(Entity.GroupAux, value))
                    {
                        Entity.GroupAux = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GroupAux);
                }
            }
        }

        public String Expense
        {
            get
            {
                return Entity == null ? default(String) : Entity.Expense;
            }
            set
            {
                if (Entity != null)
                {
                    // Example: Expense holds "E1" and "E1" is assigned again. Object.Equals
                    // returns true, so nothing is written and PropertyChanged still fires once.
                    if (!Object.Equals(Entity.Expense, value))
                    {
                        Entity.Expense = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Expense);
                }
            }
        }

        public String Aux7
        {
            get
            {
                return Entity == null ? default(String) : Entity.Aux7;
            }
            set
            {
                if (Entity != null)
                {
                    // Aux7, Aux8 and Aux9 are stored in separate entity fields. A value set on one
                    // is never copied to the others.
                    if (!Object.Equals(Entity.Aux7, value))
                    {
                        Entity.Aux7 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Aux7);
                }
            }
        }

        public String Aux8
        {
            get
            {
                return Entity == null ? default(String) : Entity.Aux8;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Aux8, value))
                    {
                        Entity.Aux8 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Aux8);
                }
            }
        }

        public String Aux9
        {
            get
            {
                return Entity == null ? default(String) : Entity.Aux9;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Aux9, value))
                    {
                        Entity.Aux9 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Aux9);
                }
            }
        }

        public String HfmC1
        {
            get
            {
                return Entity == null ? default(String) : Entity.HfmC1;
            }
            set
            {
                if (Entity != null)
                {
                    // Only HfmC1 is written here. HfmC3 keeps its own value.
                    if (!Object.Equals(Entity.HfmC1, value))
                    {
                        Entity.HfmC1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HfmC1);
                }
            }
        }

        public String HfmC3
        {
            get
            {
                return Entity == null ? default(String) : Entity.HfmC3;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HfmC3, value))
                    {
                        Entity.HfmC3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HfmC3);
                }
            }
        }

        public String VesselAux
        {
            get
            {
                return Entity == null ? default(String) : Entity.VesselAux;
            }
            set
            {
                if (Entity != null)
                {
                    // String equality compares characters, not references. A different string
                    // instance with the same content counts as equal and is not written.
                    if (!Object.Equals(Entity.VesselAux, value))
                    {
                        Entity.VesselAux = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselAux);
                }
            }
        }
		#endregion
    }
}
