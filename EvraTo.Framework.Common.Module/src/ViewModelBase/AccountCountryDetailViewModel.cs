/*
 * Wraps an AccountCountryDetail entity as bindable properties; AccountCompanyDetailViewModel
 * exposes this same country type through its Country property. Each getter reads through to Entity
 * and returns the type's default when no entity is attached. Each setter writes only when an
 * entity is present and the value differs, calls AddConditionalIsDirty on a real change, and
 * raises PropertyChanged either way. Because values are stored on the entity, wrapping the object
 * held by a company's Country would make edits here visible on that company's entity too.
 */
using System;
using EvraTo.Contracts.Custom.Admin;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds no state beyond the base class's Entity; every property is a pass-through to it.
    /// </summary>
    public class AccountCountryDetailViewModel : BaseEntityWrapper<AccountCountryDetail>
    {
       

        public string CntId
        {
            get { return this.Entity == null ? default(string) : this.Entity.CntId; }
            set
            {
                // Without an entity the assignment is discarded silently and no PropertyChanged
                // fires, so bindings receive no notification.
                if (this.Entity != null)
                {
                    // Strings compare by content, so re-entering an identical id, or assigning
                    // null over null, leaves the dirty state untouched.
                    if (!object.Equals(this.Entity.CntId, value))
                    {
                        this.Entity.CntId = value;
                        AddConditionalIsDirty();
                    }
                    // Notification follows the comparison regardless of its outcome, so it fires
                    // on every assignment made while an entity exists.
                    this.RaisePropertyChanged(() => CntId);
                }
            }
        }


        public string CntDesc
        {
            get { return this.Entity == null ? default(string) : this.Entity.CntDesc; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CntDesc, value))
                    {
                        this.Entity.CntDesc = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CntDesc);
                }
            }
        }


        public DateTime CntUpdatedOn
        {
            // Reads as DateTime.MinValue when Entity is null.
            get { return this.Entity == null ? default(DateTime) : this.Entity.CntUpdatedOn; }
            set
            {
                if (this.Entity != null)
                {
                    // Boxed DateTime values compare by ticks, so a value even one tick later
                    // counts as a change and calls AddConditionalIsDirty.
                    if (!object.Equals(this.Entity.CntUpdatedOn, value))
                    {
                        this.Entity.CntUpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CntUpdatedOn);
                }
            }
        }


        public string CntUpdatedBy
        {
            get { return this.Entity == null ? default(string) : this.Entity.CntUpdatedBy; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CntUpdatedBy, value))
                    {
                        this.Entity.CntUpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CntUpdatedBy);
                }
            }
        }


        public string CntFaxPrefix
        {
            get { return this.Entity == null ? default(string) : this.Entity.CntFaxPrefix; }
            set
            {
                if (this.Entity != null)
                {
                    // Prefixes are compared exactly, including whitespace, so "0031" and " 0031"
                    // differ and the second assignment marks the wrapper dirty.
                    if (!object.Equals(this.Entity.CntFaxPrefix, value))
                    {
                        this.Entity.CntFaxPrefix = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CntFaxPrefix);
                }
            }
        }


        public string CntTelexPrefix
        {
            get { return this.Entity == null ? default(string) : this.Entity.CntTelexPrefix; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CntTelexPrefix, value))
                    {
                        this.Entity.CntTelexPrefix = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CntTelexPrefix);
                }
            }
        }


        public string CntTelexCom
        {
            get { return this.Entity == null ? default(string) : this.Entity.CntTelexCom; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CntTelexCom, value))
                    {
                        this.Entity.CntTelexCom = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CntTelexCom);
                }
            }
        }


        public string CntTelexStd
        {
            get { return this.Entity == null ? default(string) : this.Entity.CntTelexStd; }
            set
            {
                if (this.Entity != null)
                {
                    // Under object.Equals, null and an empty string differ, so switching
                    // CntTelexStd between them counts as a change.
                    if (!object.Equals(this.Entity.CntTelexStd, value))
                    {
                        this.Entity.CntTelexStd = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CntTelexStd);
                }
            }
        }


        public bool CntRequiresflagcertification
        {
            // A null Entity reads as false, which cannot be told apart here from an entity whose
            // flag is cleared.
            get { return this.Entity == null ? default(bool) : this.Entity.CntRequiresflagcertification; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CntRequiresflagcertification, value))
                    {
                        this.Entity.CntRequiresflagcertification = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CntRequiresflagcertification);
                }
            }
        }


        public bool CntActive
        {
            get { return this.Entity == null ? default(bool) : this.Entity.CntActive; }
            set
            {
                if (this.Entity != null)
                {
                    // Booleans are boxed and compared by value, so setting true on an already
                    // active country does nothing except raise the notification below.
                    if (!object.Equals(this.Entity.CntActive, value))
                    {
                        this.Entity.CntActive = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CntActive);
                }
            }
        }
    }
}
