/*
 * Exposes one voucher detail line as bindable properties over the wrapped Entity: transaction
 * date, debit and credit accounts, a set of analysis codes, original and functional amounts,
 * currency, reference, text, an error buffer and a line number. Getters fall back to each type's
 * default when Entity is null. Setters act only on an existing entity: they compare old and new
 * with Object.Equals, write and call AddConditionalIsDirty only when these differ, then raise the
 * property's change notification. The properties are independent, so no call order is required and
 * no value is computed from another.
 */
using System;
using System.Text;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
   public class EntityVoucherDetailLineViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.Accounts.EntityVoucherDetailLine>
   {
        #region Entity properties mapping
        public DateTime? Trans_Date
        {
            get
            {
                // Null for both a missing entity and an unset date.
                return Entity !=null ? Entity.Trans_Date : default(DateTime?);
            }
           set
           {
                if (Entity != null)
                {
                    // Ticks are compared and Kind is ignored, so a UTC and an unspecified date
                    // with the same ticks are equal here and the assignment is skipped.
                    if (!Object.Equals(Entity.Trans_Date, value))
                        {
                        Entity.Trans_Date = value;
                        // Only a real change reaches AddConditionalIsDirty, so re-assigning the
                        // same date makes no dirty call from this setter.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Trans_Date);
                }
            }

        }

        public string DR_Account
        {
            get
            {
                return Entity !=null ? Entity.DR_Account : default(string);
            }
           set
           {
                if (Entity != null)
                {
                    // Exact string comparison: "4000" and "4000 " differ, so trailing spaces from
                    // input count as a change.
                    if (!Object.Equals(Entity.DR_Account, value))
                        {
                        Entity.DR_Account = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DR_Account);
                }
            }

        }

        public string CR_Account
        {
            get
            {
                // Reads null with no entity, the same as an entity whose credit account is unset.
                return Entity !=null ? Entity.CR_Account : default(string);
            }
           set
           {
                if (Entity != null)
                {
                    // Nothing here checks that CR_Account differs from DR_Account; both can hold
                    // the same account.
                    if (!Object.Equals(Entity.CR_Account, value))
                        {
                        Entity.CR_Account = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CR_Account);
                }
            }

        }

        public string Vessel
        {
            get
            {
                // Like the other text codes on the line, a missing entity reads as null rather
                // than an empty string.
                return Entity !=null ? Entity.Vessel : default(string);
            }
           set
           {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Vessel, value))
                        {
                        Entity.Vessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Vessel);
                }
            }

        }

        public string Department
        {
            get
            {
                // Department, Employee, Project and Group are separate fields; setting one never
                // clears or validates the others.
                return Entity !=null ? Entity.Department : default(string);
            }
           set
           {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Department, value))
                        {
                        Entity.Department = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Department);
                }
            }

        }

        public string Employee
        {
            get
            {
                return Entity !=null ? Entity.Employee : default(string);
            }
           set
           {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Employee, value))
                        {
                        Entity.Employee = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Employee);
                }
            }

        }

        public string Project
        {
            get
            {
                return Entity !=null ? Entity.Project : default(string);
            }
           set
           {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Project, value))
                        {
                        Entity.Project = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Project);
                }
            }

        }

        public string Group
        {
            get
            {
                return Entity !=null ? Entity.Group : default(string);
            }
           set
           {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Group, value))
                        {
                        Entity.Group = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Group);
                }
            }

        }

        public string Expense
        {
            get
            {
                return Entity !=null ? Entity.Expense : default(string);
            }
           set
           {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Expense, value))
                        {
                        // An empty string and null are different values here, so blanking a null
                        // Expense writes "" and marks the wrapper dirty.
                        Entity.Expense = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Expense);
                }
            }

        }

        public string Aux7
        {
            get
            {
                return Entity !=null ? Entity.Aux7 : default(string);
            }
           set
           {
                if (Entity != null)
                {
                    // Case and spacing matter here as well: "A1" replaced by "a1" is stored and
                    // flagged.
                    if (!Object.Equals(Entity.Aux7, value))
                        {
                        Entity.Aux7 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Aux7);
                }
            }

        }

        public string Aux8
        {
            get
            {
                return Entity !=null ? Entity.Aux8 : default(string);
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

        public string Aux9
        {
            get
            {
                return Entity !=null ? Entity.Aux9 : default(string);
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

        public string Hfmc1
        {
            get
            {
                return Entity !=null ? Entity.Hfmc1 : default(string);
            }
           set
           {
                if (Entity != null)
                {
                    // Assigning the current Hfmc1 value again stores nothing and adds no dirty
                    // flag, but still notifies.
                    if (!Object.Equals(Entity.Hfmc1, value))
                        {
                        Entity.Hfmc1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Hfmc1);
                }
            }

        }

        public string Hfmc3
        {
            get
            {
                return Entity !=null ? Entity.Hfmc3 : default(string);
            }
           set
           {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Hfmc3, value))
                        {
                        Entity.Hfmc3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Hfmc3);
                }
            }

        }

        public decimal? Orig_Amount
        {
            get
            {
                return Entity !=null ? Entity.Orig_Amount : default(decimal?);
            }
           set
           {
                if (Entity != null)
                {
                    // Numeric equality ignores scale: with 100.0 stored, assigning 100.00 is
                    // treated as unchanged, leaving 100.0 in the entity and no dirty flag.
                    if (!Object.Equals(Entity.Orig_Amount, value))
                        {
                        Entity.Orig_Amount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Orig_Amount);
                }
            }

        }

        public decimal? Func_Amount
        {
            get
            {
                // Orig_Amount and Func_Amount are stored separately; neither is converted from the
                // other using Curr.
                return Entity !=null ? Entity.Func_Amount : default(decimal?);
            }
           set
           {
                if (Entity != null)
                {
                    // Null and zero differ, so clearing an amount of 0 to null is a change and is
                    // written.
                    if (!Object.Equals(Entity.Func_Amount, value))
                        {
                        Entity.Func_Amount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Func_Amount);
                }
            }

        }

        public string Curr
        {
            get
            {
                return Entity !=null ? Entity.Curr : default(string);
            }
           set
           {
                if (Entity != null)
                {
                    // Currency codes compare case-sensitively, so "usd" replacing "USD" is a
                    // change.
                    if (!Object.Equals(Entity.Curr, value))
                        {
                        Entity.Curr = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Curr);
                }
            }

        }

        public string Ref
        {
            get
            {
                return Entity !=null ? Entity.Ref : default(string);
            }
           set
           {
                if (Entity != null)
                {
                    // A reference that differs only in case from the stored one is written and
                    // marks the wrapper dirty.
                    if (!Object.Equals(Entity.Ref, value))
                        {
                        Entity.Ref = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Ref);
                }
            }

        }

        public string Text
        {
            get
            {
                // Text names a property of the wrapped line, not the System.Text namespace
                // imported above; inside this class the bare name Text resolves to the property.
                return Entity !=null ? Entity.Text : default(string);
            }
           set
           {
                if (Entity != null)
                {
                    // Long free-text edits are compared in full; a single changed character makes
                    // the value different.
                    if (!Object.Equals(Entity.Text, value))
                        {
                        Entity.Text = value;
                        AddConditionalIsDirty();
                    }
                    // The notification follows even an unchanged assignment, so bound views
                    // refresh each time a value is pushed through this setter.
                    RaisePropertyChanged(() => Text);
                }
            }

        }

        public StringBuilder Errors
        {
            get
            {
                // A missing entity yields a null builder, so callers must check for null before
                // appending.
                return Entity !=null ? Entity.Errors : default(StringBuilder);
            }
           set
           {
                if (Entity != null)
                {
                    // StringBuilder does not override Equals(object), so this check compares
                    // references. Assigning the same builder back after appending to it is seen as
                    // unchanged, while a new builder with identical text is seen as a change.
                    if (!Object.Equals(Entity.Errors, value))
                        {
                        Entity.Errors = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Errors);
                }
            }

        }

        public int LineNumber
        {
            get
            {
                // Zero stands for both no entity and a line numbered zero.
                return Entity !=null ? Entity.LineNumber : default(int);
            }
           set
           {
                if (Entity != null)
                {
                    // Compared by value after boxing, so renumbering 3 to 3 skips the write while
                    // 3 to 4 marks the wrapper dirty.
                    if (!Object.Equals(Entity.LineNumber, value))
                        {
                        Entity.LineNumber = value;
                        AddConditionalIsDirty();
                    }
                    // Each setter calls AddConditionalIsDirty before RaisePropertyChanged, so
                    // handlers of the notification run after the dirty call for a changed value.
                    RaisePropertyChanged(() => LineNumber);
                }
            }

        }

        #endregion


   }
}
