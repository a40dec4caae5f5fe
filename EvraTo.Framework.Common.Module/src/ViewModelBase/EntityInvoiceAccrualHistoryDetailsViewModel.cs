/*
 * Wraps an invoice accrual history record for binding, exposing its company id, accrual and
 * processing dates, commit flag, processor and document ids. Every property reads through to
 * Entity and returns null or false while none is wrapped. Every setter does nothing without an
 * entity, calls AddConditionalIsDirty only when the value differs, and raises PropertyChanged
 * whenever an entity exists. The class declares no constructor, so C# supplies a parameterless one
 * that calls the base class's parameterless constructor.
 */
using GalaSoft.MvvmLight;
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// This class defines a ViewModel specific to the EntityInvoiceAccrualHistoryDetails Entity. <br/>
	/// Since inheriting from this class the EntityInvoiceAccrualHistoryDetails type is already available and 
	/// you may implement properties, commands and other logic and data manipulation here. <br/>
	/// The CRUD functionality is already implemented in the base class BaseEntityWrapper. <br/>
	/// This class is resolvable from IUnityContainer and ViewFactory.Resolve methods.
	/// </summary>
	public class EntityInvoiceAccrualHistoryDetailsViewModel : BaseEntityWrapper<EntityInvoiceAccrualHistoryDetails>
    {

        /// <summary>
        /// Null when no entity is wrapped, the same as an unset id.
        /// </summary>
        public string AccountingCompanyId
        {
            get
            {
                return Entity != null ? Entity.AccountingCompanyId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        /// <summary>
        /// Nullable date where null means either no accrual date or no wrapped entity.
        /// object.Equals treats two nulls as equal, so clearing an already empty date marks nothing
        /// dirty.
        /// </summary>
        public System.Nullable<DateTime> AccrualDate
        {
            get
            {
                return Entity != null ? Entity.AccrualDate : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccrualDate, value))
                    {
                        Entity.AccrualDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccrualDate);
                }
            }
        }

        /// <summary>
        /// Returns false when Entity is null, which cannot be told apart from an uncommitted
        /// record.
        /// </summary>
        public bool IsCommit
        {
            get
            {
                return Entity != null ? Entity.IsCommit : false;
            }
            set
            {
                if (Entity != null)
                {
                    // Setting false over false leaves the dirty state untouched, but
                    // PropertyChanged below is still raised.
                    if (!object.Equals(Entity.IsCommit, value))
                    {
                        Entity.IsCommit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCommit);
                }
            }
        }

        /// <summary>
        /// Passed to and from the entity unchanged; no format or casing is enforced here.
        /// </summary>
        public string EADID
        {
            get
            {
                return Entity != null ? Entity.EADID : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EADID, value))
                    {
                        Entity.EADID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EADID);
                }
            }
        }

        public string ProcessedBy
        {
            get
            {
                return Entity != null ? Entity.ProcessedBy : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProcessedBy, value))
                    {
                        Entity.ProcessedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProcessedBy);
                }
            }
        }

        /// <summary>
        /// Same null handling as AccrualDate. DateTime equality compares ticks only, so values that
        /// differ just in Kind count as equal and do not mark the entity dirty.
        /// </summary>
        public System.Nullable<DateTime> ProcessedOn
        {
            get
            {
                return Entity != null ? Entity.ProcessedOn : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProcessedOn, value))
                    {
                        Entity.ProcessedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProcessedOn);
                }
            }
        }

        /// <summary>
        /// Stored as one string; this class does not parse or split it.
        /// </summary>
        public string CloudDocumentIds
        {
            get { return Entity != null ? Entity.CloudDocumentIds : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CloudDocumentIds, value))
                    {
                        Entity.CloudDocumentIds = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CloudDocumentIds);
                }
            }
        }
    }
}
