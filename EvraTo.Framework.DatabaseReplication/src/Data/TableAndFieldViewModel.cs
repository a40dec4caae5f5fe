/*
 * Pairs a plain table and field selection record with a view model that also carries two lookup
 * lists for choosing among them. The four selection properties read and write through Entity with
 * dirty tracking. TableList and FieldList live in the view model's own fields and notify through
 * Set without touching the entity. Only the entity-taking constructor fills the lists, by calling
 * GetData after the base constructor has run.
 */
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DatabaseReplication.Data
{
    public class TableFieldDetails
    {
        public string TableId;
        public string TableName;
        public string FieldId;
        public string FieldName;
    }

    public class TableFieldDetailsViewModel : BaseEntityWrapper<TableFieldDetails>
    {
        /// <summary>
        /// Not part of the entity, so replacing this list never calls AddConditionalIsDirty.
        /// </summary>
        private List<Lookup> _tableList;
        public List<Lookup> TableList
        {
            get { return _tableList; }
            set { Set(() => TableList, ref _tableList, value); }
        }

        /// <summary>
        /// Holds the same full field set whatever TableId is; nothing here narrows it when the
        /// selected table changes.
        /// </summary>
        private List<Lookup> _fieldList;
        public List<Lookup> FieldList
        {
            get { return _fieldList; }
            set { Set(() => FieldList, ref _fieldList, value); }
        }

        /// <summary>
        /// TableId and TableName are written independently, so keeping them consistent with an
        /// entry of TableList is left to the caller.
        /// </summary>
        public string TableId
        {
            get { return Entity?.TableId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TableId, value))
                    {
                        Entity.TableId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TableId);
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
                    if (!Equals(Entity.TableName, value))
                    {
                        Entity.TableName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TableName);
                }
            }
        }

        public string FieldId
        {
            get { return Entity?.FieldId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FieldId, value))
                    {
                        Entity.FieldId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FieldId);
                }
            }
        }

        public string FieldName
        {
            get { return Entity?.FieldName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FieldName, value))
                    {
                        Entity.FieldName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FieldName);
                }
            }
        }

        /// <summary>
        /// GetData is not called here, so TableList and FieldList stay null on an object built this
        /// way.
        /// </summary>
        public TableFieldDetailsViewModel()
        {

        }
        public TableFieldDetailsViewModel(TableFieldDetails entity, INavigationContext context,
                    bool isStartMarkingDirty)
                    : base(entity, context, false, isStartMarkingDirty, false)
        {
            // Runs only after the base constructor completes, so the lists are in place before the
            // new object is returned.
            GetData();
        }
        /// <summary>
        /// Builds fresh, hard-coded lists on every call: seven tables and thirteen fields, each a
        /// Lookup with an Identifier and a Description. Assigning through the properties lets Set
        /// raise change notifications. Each call replaces the previous list instances rather than
        /// adding to them.
        /// </summary>
        private void GetData()
        {
            TableList = new List<Lookup>()
            {
                new Lookup(){Identifier = "Table1", Description = "ACCCOMPANY"},
                new Lookup(){Identifier = "Table2", Description = "CMPCURR"},
                new Lookup(){Identifier = "Table3", Description = "PURCHORDER"},
                new Lookup(){Identifier = "Table4", Description = "SupOrder"},
                new Lookup(){Identifier = "Table5", Description = "SupOrderLine"},
                new Lookup(){Identifier = "Table6", Description = "OrderLine"},
                new Lookup(){Identifier = "Table7", Description = "Port"}
                
            };

            // Field identifiers run from Fiel1 to Fiel13 in the order listed, and the list has no
            // link to the table entries above.
            FieldList = new List<Lookup>()
            {
                new Lookup(){Identifier = "Fiel1", Description = "CMC_ID"},
                new Lookup(){Identifier = "Fiel2", Description = "CMP_ID"},
                new Lookup(){Identifier = "Fiel3", Description = "COY_ID"},
                new Lookup(){Identifier = "Fiel4", Description = "CUR_ID"},
                new Lookup(){Identifier = "Fiel5", Description = "ETT_ID"},
                new Lookup(){Identifier = "Fiel6", Description = "ORD_ID"},
                new Lookup(){Identifier = "Fiel7", Description = "ORD_OrderNo"},
                new Lookup(){Identifier = "Fiel8", Description = "PPP_ID"},
                new Lookup(){Identifier = "Fiel9", Description = "PRT_ID"},
                new Lookup(){Identifier = "Fiel10", Description = "ROD_ID"},
                new Lookup(){Identifier = "Fiel11", Description = "RSP_ID"},
                new Lookup(){Identifier = "Fiel12", Description = "SOL_ID"},
                new Lookup(){Identifier = "Fiel13", Description = "VES_ID"}
                
            };

        }
    }
}
