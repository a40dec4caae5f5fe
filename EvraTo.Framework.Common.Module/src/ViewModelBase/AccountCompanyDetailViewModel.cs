/*
 * Exposes the fields of an AccountCompanyDetail entity as bindable properties, each reading from
 * and writing to the Entity held by BaseEntityWrapper. Every property follows one pattern. With no
 * Entity, the getter returns the type's default and the setter is ignored. Otherwise a differing
 * value is written into the entity, AddConditionalIsDirty is called, and PropertyChanged is raised
 * for that property. The values live on the entity itself, so anything else holding the same
 * AccountCompanyDetail sees the edits.
 */
using System;
using EvraTo.Contracts.Custom.Admin;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Adds no fields of its own; the wrapped entity, change tracking and notification all come
    /// from the base class.
    /// </summary>
    public class AccountCompanyDetailViewModel : BaseEntityWrapper<AccountCompanyDetail>
    {
       

        public string CmpId
        {
            // When Entity is null, a binding gets null here rather than an exception.
            get { return this.Entity == null ? default(string) : this.Entity.CmpId; }
            set
            {
                // A null Entity makes the whole setter a no-op, so a value set before an entity is
                // attached is dropped and no notification is raised.
                if (this.Entity != null)
                {
                    // object.Equals compares strings by content, and null equals null, so writing
                    // the same text again skips both the write and the dirty call.
                    if (!object.Equals(this.Entity.CmpId, value))
                    {
                        this.Entity.CmpId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so listeners hear about every
                    // assignment while an entity exists. The lambda form lets MvvmLight take the
                    // property name from the expression, which keeps it in step with a rename.
                    this.RaisePropertyChanged(() => CmpId);
                }
            }
        }


        public string CntId
        {
            get { return this.Entity == null ? default(string) : this.Entity.CntId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CntId, value))
                    {
                        this.Entity.CntId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CntId);
                }
            }
        }


        public string CmpName
        {
            get { return this.Entity == null ? default(string) : this.Entity.CmpName; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CmpName, value))
                    {
                        this.Entity.CmpName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CmpName);
                }
            }
        }


        public string CmpSuptype
        {
            get { return this.Entity == null ? default(string) : this.Entity.CmpSuptype; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CmpSuptype, value))
                    {
                        this.Entity.CmpSuptype = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CmpSuptype);
                }
            }
        }


        public DateTime CmpUpdatedOn
        {
            // With no Entity this yields DateTime.MinValue, the default for DateTime.
            get { return this.Entity == null ? default(DateTime) : this.Entity.CmpUpdatedOn; }
            set
            {
                if (this.Entity != null)
                {
                    // Both DateTime values are boxed and compared by their ticks, so a timestamp
                    // that differs by a single millisecond counts as a change and calls
                    // AddConditionalIsDirty.
                    if (!object.Equals(this.Entity.CmpUpdatedOn, value))
                    {
                        this.Entity.CmpUpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CmpUpdatedOn);
                }
            }
        }


        public string CmpUpdatedBy
        {
            get { return this.Entity == null ? default(string) : this.Entity.CmpUpdatedBy; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CmpUpdatedBy, value))
                    {
                        this.Entity.CmpUpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CmpUpdatedBy);
                }
            }
        }


        public byte CmpIso9000
        {
            get { return this.Entity == null ? default(byte) : this.Entity.CmpIso9000; }
            set
            {
                if (this.Entity != null)
                {
                    // Boxed bytes compare by value, so setting 3 when the entity already holds 3
                    // is treated as no change.
                    if (!object.Equals(this.Entity.CmpIso9000, value))
                    {
                        this.Entity.CmpIso9000 = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CmpIso9000);
                }
            }
        }


        public bool CmpDeleted
        {
            // A null Entity reads as false, the same as an entity that is not deleted, so this
            // property alone cannot tell the two apart.
            get { return this.Entity == null ? default(bool) : this.Entity.CmpDeleted; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CmpDeleted, value))
                    {
                        this.Entity.CmpDeleted = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CmpDeleted);
                }
            }
        }


        public bool CmpBelvito
        {
            get { return this.Entity == null ? default(bool) : this.Entity.CmpBelvito; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CmpBelvito, value))
                    {
                        this.Entity.CmpBelvito = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CmpBelvito);
                }
            }
        }


        public string CmpAlternateCode
        {
            get { return this.Entity == null ? default(string) : this.Entity.CmpAlternateCode; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CmpAlternateCode, value))
                    {
                        this.Entity.CmpAlternateCode = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CmpAlternateCode);
                }
            }
        }


        /// <summary>
        /// Returns the nested AccountCountryDetail object itself rather than a view model. Edits
        /// made to that object's fields never pass through this setter or its dirty call.
        /// </summary>
        public AccountCountryDetail Country
        {
            get { return this.Entity == null ? default(AccountCountryDetail) : this.Entity.Country; }
            set
            {
                if (this.Entity != null)
                {
                    // The comparison uses AccountCountryDetail's Equals; unless that type
                    // overrides it, only assigning a different instance counts as a change.
                    if (!object.Equals(this.Entity.Country, value))
                    {
                        this.Entity.Country = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Country);
                }
            }
        }


        public string CmpRatingId
        {
            get { return this.Entity == null ? default(string) : this.Entity.CmpRatingId; }
            set
            {
                if (this.Entity != null)
                {
                    // Same exact-content rule as the other strings: only a rating id that differs,
                    // including in case, marks the wrapper dirty.
                    if (!object.Equals(this.Entity.CmpRatingId, value))
                    {
                        this.Entity.CmpRatingId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CmpRatingId);
                }
            }
        }
    }
}
