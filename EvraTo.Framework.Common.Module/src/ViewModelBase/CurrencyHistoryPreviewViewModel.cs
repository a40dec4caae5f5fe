/*
 * Exposes one currency history record to data binding, with every property reading from and
 * writing to the Entity held by BaseEntityWrapper. Getters fall back to null, zero or an empty
 * nullable when no entity is wrapped, and setters then do nothing. With an entity present, a
 * setter writes the value and calls the base AddConditionalIsDirty only when Object.Equals finds
 * the new value different. It raises RaisePropertyChanged on every write, so bindings refresh even
 * when nothing changed.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Ship;
using System;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Module.Helper;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
     /// <summary>
     /// Every property below follows the same order of null check, comparison, write, dirty call
     /// and notification, and a new property should keep that order.
     /// </summary>
     public class CurrencyHistoryPreviewViewModel : BaseEntityWrapper<CurrencyHistoryPreview>
    {
        #region Properties
        public string CurrencyId
        {
            // Returns null rather than an empty string when nothing is wrapped.
            get { return Entity != null ? Entity.CurrencyId : null; }
            set
            {
                // With no entity the assignment is dropped silently and no notification is raised,
                // so a bound control is not told to re-read.
                if (Entity != null)
                {
                    // Object.Equals compares string content, so null and an empty string count as
                    // different and mark the record dirty.
                    if (!Object.Equals(Entity.CurrencyId, value))
                    {
                        Entity.CurrencyId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised outside the comparison so the view re-reads even when the value was
                    // unchanged.
                    RaisePropertyChanged(() => CurrencyId);
                }
            }
        }
        public decimal Rate
        {
            // A missing entity reads as decimal.Zero, which the view cannot tell apart from a real
            // zero rate.
            get { return Entity != null ? Entity.Rate : decimal.Zero; }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality is numeric, so writing 1.50 over a stored 1.5 counts as no
                    // change: the entity keeps 1.5 and AddConditionalIsDirty is not called.
                    if (!Object.Equals(Entity.Rate, value))
                    {
                        Entity.Rate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Rate);
                }
            }
        }
        public DateTime? EffectiveDate
        {
            get { return Entity != null ? Entity.EffectiveDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    // An empty nullable boxes to null, so null over null is equal. DateTime
                    // comparison uses ticks only, so a value that differs only in Kind is not
                    // written.
                    if (!Object.Equals(Entity.EffectiveDate, value))
                    {
                        Entity.EffectiveDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EffectiveDate);
                }
            }
        }
        public bool? IsRateAuthorised
        {
            get { return Entity != null ? Entity.IsRateAuthorised : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    // For bool? the states null, true and false are all distinct, so clearing an
                    // authorisation to null is a change.
                    if (!Object.Equals(Entity.IsRateAuthorised, value))
                    {
                        Entity.IsRateAuthorised = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRateAuthorised);
                }
            }
        }
        public string CreatedBy
        {
            get { return Entity != null ? Entity.CreatedBy : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedBy);
                }
            }
        }
        public DateTime? CreatedOn
        {
            get { return Entity != null ? Entity.CreatedOn : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    // Uses the same tick-only comparison as EffectiveDate.
                    if (!Object.Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedOn);
                }
            }
        }
        public string CreatorRole
        {
            get { return Entity != null ? Entity.CreatorRole : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CreatorRole, value))
                    {
                        Entity.CreatorRole = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatorRole);
                }
            }
        }
        public string AuthorisedBy
        {
            get { return Entity != null ? Entity.AuthorisedBy : null; }
            set
            {
                if (Entity != null)
                {
                    // Case matters here: "abc" over "ABC" is a change and marks the record dirty.
                    if (!Object.Equals(Entity.AuthorisedBy, value))
                    {
                        Entity.AuthorisedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuthorisedBy);
                }
            }
        }
        public DateTime? AuthorisedOn
        {
            get { return Entity != null ? Entity.AuthorisedOn : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AuthorisedOn, value))
                    {
                        Entity.AuthorisedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuthorisedOn);
                }
            }
        }
        public string AuthoriserRole
        {
            get { return Entity != null ? Entity.AuthoriserRole : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AuthoriserRole, value))
                    {
                        Entity.AuthoriserRole = value;
                        AddConditionalIsDirty();
                    }
                    // The lambda form names the property through an expression, so renaming the
                    // property keeps the event name in step.
                    RaisePropertyChanged(() => AuthoriserRole);
                }
            }
        }
        #endregion Properties
    }
}
