/*
 * Pairs a plain record of one history entry with a view model that reads and writes it through
 * Entity. The record holds the date, table, identifying field and value, and primary keys. Every
 * setter does nothing when Entity is null. Otherwise it stores a differing value, calls
 * AddConditionalIsDirty, and raises PropertyChanged for the property even when the value was
 * unchanged.
 */
using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DatabaseReplication.Data
{
    public class NewRecordHistoryResponse
    {
        public DateTime Date;
        public string TableName;
        public string UniqueIdentifierField;
        public string UniqueIdentifierValue;
        public string PrimaryKeys;
    }

    public class NewRecordHistoryResponseViewModel : BaseEntityWrapper<NewRecordHistoryResponse>
    {
        public DateTime Date
        {
            // DateTime is a value type, so a missing entity is mapped to default(DateTime), that
            // is DateTime.MinValue, rather than null.
            get { return Entity?.Date ?? default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    // Static Equals boxes both DateTimes and compares them by value, so writing
                    // the same moment back skips the dirty call.
                    if (!Equals(Entity.Date, value))
                    {
                        Entity.Date = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Date);
                }
            }
        }

        public string TableName
        {
            get { return Entity?.TableName; }
            set
            {
                if (Entity != null)
                {
                    // Comparison is ordinal and case-sensitive, so changing "Port" to "PORT"
                    // counts as a change and calls AddConditionalIsDirty. Null against null counts
                    // as equal.
                    if (!Equals(Entity.TableName, value))
                    {
                        Entity.TableName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TableName);
                }
            }
        }

        public string UniqueIdentifierField
        {
            get { return Entity?.UniqueIdentifierField; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UniqueIdentifierField, value))
                    {
                        Entity.UniqueIdentifierField = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UniqueIdentifierField);
                }
            }
        }

        public string UniqueIdentifierValue
        {
            get { return Entity?.UniqueIdentifierValue; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UniqueIdentifierValue, value))
                    {
                        Entity.UniqueIdentifierValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UniqueIdentifierValue);
                }
            }
        }

        /// <summary>
        /// Held as a single string; this class neither splits nor checks its contents.
        /// </summary>
        public string PrimaryKeys
        {
            get { return Entity?.PrimaryKeys; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PrimaryKeys, value))
                    {
                        Entity.PrimaryKeys = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PrimaryKeys);
                }
            }
        }

        public NewRecordHistoryResponseViewModel()
        {

        }

        /// <summary>
        /// Forwards the entity and isStartMarkingDirty to the base with fixed false values for the
        /// other two flags; nothing else is set up here.
        /// </summary>
        public NewRecordHistoryResponseViewModel(NewRecordHistoryResponse entity, INavigationContext context,
                    bool isStartMarkingDirty)
                    : base(entity, context, false, isStartMarkingDirty, false)
        {
        }
    }
}
