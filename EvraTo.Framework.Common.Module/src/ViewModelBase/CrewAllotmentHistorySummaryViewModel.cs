/*
 * Exposes a crew allotment history summary record to a data-bound view by passing each property
 * through to the wrapped Entity from BaseEntityWrapper. Getters return null while no Entity is
 * attached. Setters do nothing in that case. When an Entity is present, a setter writes and calls
 * AddConditionalIsDirty only if the value really differs. It then raises PropertyChanged for that
 * property even when nothing changed.
 */
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight;
using System.ComponentModel.DataAnnotations;
using System;
using System.Reflection;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// All ten properties follow one pattern, so a new field should copy it: null check on Entity,
    /// then compare, then write and flag dirty, then notify.
    /// </summary>
    public class CrewAllotmentHistorySummaryViewModel : BaseEntityWrapper<CrewAllotmentHistorySummary>
    {


        public string AllotmentId
        { 
            get
            {
                // The null-conditional makes the binding show an empty value rather than throw
                // while the wrapper has no Entity.
                return Entity?.AllotmentId;
            }
            set
            { 
                // With no Entity the assigned value is discarded, and the view gets no
                // PropertyChanged, so a bound control keeps its old text.
                if (Entity != null)
                {
                    // The static Object.Equals handles null on either side, so null to null counts
                    // as unchanged. A string comparison here is ordinal and case-sensitive, so
                    // "abc" replaced by "ABC" is a change.
                    if (Object.Equals(Entity.AllotmentId, value) != true)
                    {
                        Entity.AllotmentId = value;
                        // Calling this only inside the change check means that reassigning the
                        // same value does not mark the record dirty.
                        AddConditionalIsDirty(); 
                    }
                    
                    // This sits outside the change check, so every assignment to an attached
                    // Entity notifies the view, including a no-op one.
                    RaisePropertyChanged(() => AllotmentId);
                }
            }
        }


        /// <summary>
        /// Object.Equals compares two nullable dates by value, so assigning an equal DateTime is
        /// not a change, and going from a date to null is.
        /// </summary>
        public DateTime? PostedDate
        { 
            get
            {
                return Entity?.PostedDate;
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.PostedDate, value) != true)
                    {
                        Entity.PostedDate = value;
                        AddConditionalIsDirty(); 
                    }
                    
                    RaisePropertyChanged(() => PostedDate);
                }
            }
        }


        public string AllotmentType
        { 
            get
            {
                return Entity?.AllotmentType;
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.AllotmentType, value) != true)
                    {
                        Entity.AllotmentType = value;
                        AddConditionalIsDirty(); 
                    }
                    
                    RaisePropertyChanged(() => AllotmentType);
                }
            }
        }


        public string AllotmentStatus
        { 
            get
            {
                return Entity?.AllotmentStatus;
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.AllotmentStatus, value) != true)
                    {
                        Entity.AllotmentStatus = value;
                        AddConditionalIsDirty(); 
                    }
                    
                    RaisePropertyChanged(() => AllotmentStatus);
                }
            }
        }


        public string Allottee
        { 
            get
            {
                return Entity?.Allottee;
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.Allottee, value) != true)
                    {
                        Entity.Allottee = value;
                        AddConditionalIsDirty(); 
                    }
                    
                    RaisePropertyChanged(() => Allottee);
                }
            }
        }


        public string BankName
        { 
            get
            {
                return Entity?.BankName;
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.BankName, value) != true)
                    {
                        Entity.BankName = value;
                        AddConditionalIsDirty(); 
                    }
                    
                    RaisePropertyChanged(() => BankName);
                }
            }
        }


        /// <summary>
        /// Decimal equality ignores trailing zeros, so replacing 10.0 with 10.00 counts as no
        /// change: nothing is written and no dirty flag is added, but PropertyChanged is still
        /// raised.
        /// </summary>
        public decimal? Amount
        { 
            get
            {
                return Entity?.Amount;
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.Amount, value) != true)
                    {
                        Entity.Amount = value;
                        AddConditionalIsDirty(); 
                    }
                    
                    RaisePropertyChanged(() => Amount);
                }
            }
        }


        /// <summary>
        /// The ID is compared exactly as given, so "usd" replacing "USD" is written and marks the
        /// record dirty.
        /// </summary>
        public string CurrencyID
        { 
            get
            {
                return Entity?.CurrencyID;
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.CurrencyID, value) != true)
                    {
                        Entity.CurrencyID = value;
                        AddConditionalIsDirty(); 
                    }
                    
                    RaisePropertyChanged(() => CurrencyID);
                }
            }
        }


        /// <summary>
        /// The date fields are independent of each other. A RemittedDate later than ReceivedDate,
        /// or a missing PostedDate, is stored without any check.
        /// </summary>
        public DateTime? RemittedDate
        { 
            get
            {
                return Entity?.RemittedDate;
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.RemittedDate, value) != true)
                    {
                        Entity.RemittedDate = value;
                        AddConditionalIsDirty(); 
                    }
                    
                    RaisePropertyChanged(() => RemittedDate);
                }
            }
        }


        public DateTime? ReceivedDate
        { 
            get
            {
                return Entity?.ReceivedDate;
            }
            set
            { 
                if (Entity != null)
                {
                    if (Object.Equals(Entity.ReceivedDate, value) != true)
                    {
                        Entity.ReceivedDate = value;
                        AddConditionalIsDirty(); 
                    }
                    
                    // As with every property here, the notification uses a lambda, so renaming the
                    // property keeps the raised name in step with it.
                    RaisePropertyChanged(() => ReceivedDate);
                }
            }
        }
    }
}
