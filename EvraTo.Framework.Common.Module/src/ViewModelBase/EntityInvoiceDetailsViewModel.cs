/*
 * Exposes one invoice line entity to bindings as a set of properties that read and write straight
 * through to the Entity held by the base wrapper. Every property follows the same pattern: the
 * getter falls back to the type's default when no entity is set, and the setter does nothing at
 * all in that case. When an entity is present, a setter copies the value into it, marks the
 * wrapper dirty only if the value actually differed, and then raises a change notification either
 * way. No state is kept here beyond the entity, since dirty tracking and notifications live in the
 * base wrapper.
 */
using System;
using System.Linq.Expressions;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Accounts;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Edits go to the object returned by Entity from the base wrapper. This class has no fields of
    /// its own, so its whole state is that entity plus whatever the base wrapper tracks, such as
    /// the dirty flag.
    /// </summary>
    public class EntityInvoiceDetailsViewModel : BaseEntityWrapper<EvraTo.DataServices.Shared.Contracts.Accounts.EntityInvoiceDetails>
	{
        /// <summary>
        /// Returns null both when the entity has no account and when there is no entity at all, so
        /// callers cannot tell these two cases apart from this property alone.
        /// </summary>
        public string AccountId
        {
            get
            {
                // Every getter in this class uses this null check, so reading any property before
                // an entity is attached never throws.
                return this.Entity != null
                            ? this.Entity.AccountId
                            : null;
            }
            set
            {
                // With no entity the setter returns silently: the value is dropped, nothing is
                // marked dirty and no notification is raised, so a binding keeps showing the
                // getter's default.
                if (this.Entity != null)
                {
                    // object.Equals on strings compares by value and is case-sensitive, so setting
                    // "abc" over "ABC" counts as a change, and null and the empty string are also
                    // treated as different values.
                    if (!object.Equals(this.Entity.AccountId, value))
                    {
                        this.Entity.AccountId = value;
                        // Only a real change marks the wrapper dirty, so re-assigning the current
                        // value leaves the dirty state as it was.
                        this.AddConditionalIsDirty();
                    }

                    // The notification is raised even when the value did not change, so a binding
                    // that pushes back an unchanged value still gets a PropertyChanged event. It
                    // sits inside the entity check, which means it is skipped entirely when there
                    // is no entity.
                    this.RaisePropertyChanged(() => this.AccountId);
                }
            }
        }
        /// <summary>
        /// A missing entity reads as decimal.Zero, the same as a real zero amount, so a zero shown
        /// in the UI does not prove that an entity is loaded.
        /// </summary>
        public decimal Amount
        {
            get
            {
                return this.Entity != null
                            ? this.Entity.Amount
                            : decimal.Zero;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Both values are boxed and compared with decimal.Equals, which compares
                    // numeric value and ignores scale. Setting 10.00 over 10.0 is therefore not a
                    // change: the wrapper stays clean and the entity keeps 10.0.
                    if (!object.Equals(this.Entity.Amount, value))
                    {
                        this.Entity.Amount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Amount);
                }
            }
        }
        /// <summary>
        /// Follows the same rules as Amount. The two are stored separately and neither setter
        /// updates or notifies the other, so keeping them consistent is up to the caller.
        /// </summary>
        public decimal AmountBase
        {
            get
            {
                return this.Entity != null
                            ? this.Entity.AmountBase
                            : decimal.Zero;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AmountBase, value))
                    {
                        this.Entity.AmountBase = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AmountBase);
                }
            }
        }
        /// <summary>
        /// Held as a plain string with no check against any list of codes or against the amounts,
        /// so any string, including null, is written through.
        /// </summary>
        public string Currency
        {
            get
            {
                return this.Entity != null
                            ? this.Entity.Currency
                            : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Currency, value))
                    {
                        this.Entity.Currency = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Currency);
                }
            }
        }
        public string Reference
        {
            get
            {
                return this.Entity != null
                            ? this.Entity.Reference
                            : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Reference, value))
                    {
                        this.Entity.Reference = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Reference);
                }
            }
        }
        public string Text
        {
            get
            {
                return this.Entity != null
                            ? this.Entity.Text
                            : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Text, value))
                    {
                        this.Entity.Text = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Text);
                }
            }
        }
        /// <summary>
        /// A missing entity reads as 0. The setter compares boxed ints by value, so only a
        /// different count marks the wrapper dirty.
        /// </summary>
        public int AuxiliaryCount
        {
            get
            {
                return this.Entity != null
                            ? this.Entity.AuxiliaryCount
                            : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AuxiliaryCount, value))
                    {
                        this.Entity.AuxiliaryCount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AuxiliaryCount);
                }
            }
        }
        public string POAccountType
        {
            get
            {
                return this.Entity != null
                            ? this.Entity.POAccountType
                            : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.POAccountType, value))
                    {
                        this.Entity.POAccountType = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.POAccountType);
                }
            }
        }
        /// <summary>
        /// Nullable, unlike Amount and AmountBase, so with no entity it reads null rather than
        /// zero, and a missing value and a missing entity look the same here.
        /// </summary>
        public decimal? AmountUSD
        {
            get
            {
                return this.Entity != null
                    ? this.Entity.AmountUSD
                    : default(decimal?);
            }
            set
            {
                if (this.Entity != null)
                {
                    // Boxing a null decimal? yields null, and object.Equals(null, null) is true,
                    // so setting null over null is no change. Setting null over 0, by contrast, is
                    // a change and marks the wrapper dirty.
                    if (!object.Equals(this.Entity.AmountUSD, value))
                    {
                        this.Entity.AmountUSD = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AmountUSD);
                }
            }
        }
        public string RechargeCode
        {
            get
            {
                return this.Entity != null
                            ? this.Entity.RechargeCode
                            : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RechargeCode, value))
                    {
                        this.Entity.RechargeCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RechargeCode);
                }
            }
        }
        public string RechargeType
        {
            get
            {
                return this.Entity != null
                            ? this.Entity.RechargeType
                            : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RechargeType, value))
                    {
                        this.Entity.RechargeType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RechargeType);
                }
            }
        }
        /// <summary>
        /// A missing entity reads as false, the same as an entity whose flag is false.
        /// </summary>
        public bool HasRecoveryLines
        {
            get
            {
                return this.Entity != null
                            ? this.Entity.HasRecoveryLines
                            : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Boxed bools compare by value, so assigning true over true changes nothing
                    // but still raises the notification below.
                    if (!object.Equals(this.Entity.HasRecoveryLines, value))
                    {
                        this.Entity.HasRecoveryLines = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.HasRecoveryLines);
                }
            }
        }
        public string IndId
        {
            get
            {
                return this.Entity != null
                            ? this.Entity.IndId
                            : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IndId, value))
                    {
                        this.Entity.IndId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IndId);
                }
            }
        }
        public decimal? IndAdvanceAmount
        {
            get
            {
                return this.Entity != null
                    ? this.Entity.IndAdvanceAmount
                    : default( decimal?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IndAdvanceAmount, value))
                    {
                        this.Entity.IndAdvanceAmount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IndAdvanceAmount);
                }
            }
        }
        /// <summary>
        /// Only a stored flag: setting it does not change the sign of Amount or any other value
        /// here.
        /// </summary>
        public bool IsCreditLine
        {
            get
            {
                return this.Entity != null
                            ? this.Entity.IsCreditLine
                            : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsCreditLine, value))
                    {
                        this.Entity.IsCreditLine = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsCreditLine);
                }
            }
        }
        /// <summary>
        /// Kept separately from AccountId. Changing the id does not refresh this description, so
        /// both must be set if both are shown.
        /// </summary>
        public string AccountDescription
        {
            get
            {
                return this.Entity != null
                            ? this.Entity.AccountDescription
                            : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountDescription, value))
                    {
                        this.Entity.AccountDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AccountDescription);
                }
            }
        }
        public string TaxShortCode
        {
            get
            {
                return this.Entity != null
                            ? this.Entity.TaxShortCode
                            : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TaxShortCode, value))
                    {
                        this.Entity.TaxShortCode = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.TaxShortCode);
                }
            }
        }
        public string TaxDescription
        {
            get
            {
                return this.Entity != null
                            ? this.Entity.TaxDescription
                            : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TaxDescription, value))
                    {
                        this.Entity.TaxDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.TaxDescription);
                }
            }
        }
        /// <summary>
        /// Nullable like AmountUSD, and not derived from Amount or TaxShortCode, so the wrapper
        /// stores whatever value it is given.
        /// </summary>
        public decimal? TaxAmount
        {
            get
            {
                return this.Entity != null
                    ? this.Entity.TaxAmount
                    : default( decimal?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TaxAmount, value))
                    {
                        this.Entity.TaxAmount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.TaxAmount);
                }
            }
        }
        public bool IsSeafarerExpenseLine
        {
            get
            {
                return this.Entity != null
                            ? this.Entity.IsSeafarerExpenseLine
                            : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsSeafarerExpenseLine, value))
                    {
                        this.Entity.IsSeafarerExpenseLine = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsSeafarerExpenseLine);
                }
            }
        }
        /// <summary>
        /// Nullable int, so null stays distinct from 0. A missing entity also reads as null.
        /// </summary>
        public int? Attribute
        {
            get
            {
                return this.Entity != null
                    ? this.Entity.Attribute
                    : default( int?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Attribute, value))
                    {
                        this.Entity.Attribute = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.Attribute);
                }
            }
        }
        public string IndLineCoyId
        {
            get
            {
                return this.Entity != null
                            ? this.Entity.IndLineCoyId
                            : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IndLineCoyId, value))
                    {
                        this.Entity.IndLineCoyId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IndLineCoyId);
                }
            }
        }
        /// <summary>
        /// Stored apart from IndLineCoyId. Setting one neither updates nor notifies the other, so a
        /// caller changing the id has to set this name as well if both are bound.
        /// </summary>
        public string IndLineCoyIdName
        {
            get
            {
                return this.Entity != null
                            ? this.Entity.IndLineCoyIdName
                            : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IndLineCoyIdName, value))
                    {
                        this.Entity.IndLineCoyIdName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IndLineCoyIdName);
                }
            }
        }

        /// <summary>Creates a wrapper with no entity yet.</summary>
        public EntityInvoiceDetailsViewModel()
        {
        }

        /// <summary>Creates a wrapper for an existing invoice line.</summary>
        public EntityInvoiceDetailsViewModel(EntityInvoiceDetails entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

    }
}
