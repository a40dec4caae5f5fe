/*
 * Exposes the fields of an AccountingCompanyMemoResponse held in the inherited Entity as bindable
 * properties. Every getter reads straight from Entity and falls back to null, false or
 * default(DateTime) when no entity is attached. Every setter does nothing while Entity is null.
 * Otherwise it writes the value and calls AddConditionalIsDirty only when object.Equals finds a
 * difference, then raises the change notification either way. The wrapper keeps no copy of its
 * own, so values assigned before an entity is attached are lost.
 */
using System;
using EvraTo.DataServices.Shared;
using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.Contracts.Custom;
using System.Linq.Expressions;
using System.Reflection;
using SD.LLBLGen.Pro.LinqSupportClasses;
using EvraTo.DataServices.Shared.Utilities;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Account viewmodel based on AccountingCompanyMemoResponse
    /// </summary>
    public class AccountingCompanyMemoResponseViewModel : BaseEntityWrapper<AccountingCompanyMemoResponse>
    {
        #region " Properties "

        public string MemoId
        {
            get
            {
                // Null is returned both for a missing entity and for an entity whose MemoId is
                // null, so callers cannot tell the two apart from this value.
                return this.Entity != null ? this.Entity.MemoId : null;
            }
            set
            {
                // With no entity the assignment is silently dropped and no notification is raised.
                if (this.Entity != null)
                {
                    // object.Equals compares strings by ordinal, case-sensitive value, so "A" to
                    // "a" counts as a change, and so does "" to null.
                    if (object.Equals(this.Entity.MemoId, value) == false)
                    {
                        this.Entity.MemoId = value;
                        // AddConditionalIsDirty is reached only on a real change, so assigning the
                        // current value again leaves the dirty handling untouched.
                        this.AddConditionalIsDirty();
                    }
                    // The notification fires even when the value was unchanged, as long as an
                    // entity exists. The property is passed as a lambda rather than a string, so
                    // the compiler checks the argument against the property.
                    this.RaisePropertyChanged(() => this.MemoId);
                }
            }
        }

        public string SentFrom
        {
            get
            {
                return this.Entity != null ? this.Entity.SentFrom : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.SentFrom, value) == false)
                    {
                        this.Entity.SentFrom = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SentFrom);
                }
            }
        }

        public string SentTo
        {
            get
            {
                return this.Entity != null ? this.Entity.SentTo : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.SentTo, value) == false)
                    {
                        this.Entity.SentTo = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SentTo);
                }
            }
        }

        public Boolean ReplyRequired
        {
            get
            {
                // With no entity the property reads as false, the same as an entity whose flag is
                // false.
                return this.Entity != null ? this.Entity.ReplyRequired : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The bool values are boxed for object.Equals, which still compares them by
                    // value, so true over true is not a change.
                    if (object.Equals(this.Entity.ReplyRequired, value) == false)
                    {
                        this.Entity.ReplyRequired = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ReplyRequired);
                }
            }
        }

        public string MemoType
        {
            get
            {
                return this.Entity != null ? this.Entity.MemoType : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.MemoType, value) == false)
                    {
                        this.Entity.MemoType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.MemoType);
                }
            }
        }

        public string Title
        {
            get
            {
                return this.Entity != null ? this.Entity.Title : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.Title, value) == false)
                    {
                        this.Entity.Title = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Title);
                }
            }
        }

        public DateTime MemoDate
        {
            get
            {
                // Without an entity this yields DateTime.MinValue rather than a null-like marker.
                return this.Entity != null ? this.Entity.MemoDate : default(DateTime);
            }
            set
            {
                if (this.Entity != null)
                {
                    // DateTime equality compares only ticks and ignores Kind. A value that differs
                    // from the stored one only in Kind is therefore not written and does not
                    // trigger AddConditionalIsDirty.
                    if (object.Equals(this.Entity.MemoDate, value) == false)
                    {
                        this.Entity.MemoDate = value;
                        this.AddConditionalIsDirty();
                    }
                    // As with the other properties, this notification is raised even when the date
                    // was left as it was.
                    this.RaisePropertyChanged(() => this.MemoDate);
                }
            }
        }

        #endregion
    }
}
