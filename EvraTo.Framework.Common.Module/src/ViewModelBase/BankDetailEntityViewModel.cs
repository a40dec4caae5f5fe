using System;
using System.ComponentModel;
using System.Linq.Expressions;

using GalaSoft.MvvmLight;

using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.ShipSure.DAL.FactoryClasses;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// ViewModel class which wraps a BankDetailEntity instance.<br /><br />. 	
	/// ViewModel exposes all the necessary members which will allow the View to perform the following operations:<br />
	/// -Fetching properties and objects which the view can bind to<br />
	/// -Save/Delete the Entity<br />
	/// -Perform validation on individual properties<br />
	/// -Perform IDataErrorInfo validation on the ViewModel<br />
	/// -Attach event handlers for ViewModel property changes
	/// </summary>
	public class BankDetailEntityViewModel : BaseEntityWrapper<BankDetailEntity>
	{
		#region Class Member Declarations

		
		#endregion
				
		#region Custom Properties
		/// <summary>
		/// Represents the Bad_AccountNo property of the BankDetailEntity object<br />		
		/// </summary>
		public string BadAccountNo
		{
			get
			{
				// With no wrapped record the getter returns null instead of throwing, so the view
				// can bind before an entity is attached.
				return (Entity == null) ? null : Entity.BadAccountNo;				
			}
			set 
			{ 
				// A set made while no record is attached is dropped, and no change notification is
				// raised for it.
				if (Entity != null)
				{
					// object.Equals counts two nulls as equal and compares strings by value, so
					// typing the same text again does not mark the record dirty.
					if(!object.Equals(Entity.BadAccountNo, value))
					{
						Entity.BadAccountNo = value;
						// Dirty marking stays inside the inequality branch; moving it out would
						// flag records whose values never changed.
						AddConditionalIsDirty();
					}
					// Notification fires after every set on an attached record, even an unchanged
					// one, so the view always re-reads the field.
					RaisePropertyChanged(()=> BadAccountNo);
				}
			}
		}
		
		/// <summary>
		/// Represents the Bad_Address property of the BankDetailEntity object<br />		
		/// </summary>
		public string BadAddress
		{
			get
			{
				return (Entity == null) ? null : Entity.BadAddress;				
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!object.Equals(Entity.BadAddress, value))
					{
						Entity.BadAddress = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> BadAddress);
				}
			}
		}
		
		/// <summary>
		/// Represents the Bad_Beneficiary property of the BankDetailEntity object<br />		
		/// </summary>
		public string BadBeneficiary
		{
			get
			{
				return (Entity == null) ? null : Entity.BadBeneficiary;				
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!object.Equals(Entity.BadBeneficiary, value))
					{
						Entity.BadBeneficiary = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> BadBeneficiary);
				}
			}
		}
		
		/// <summary>
		/// Represents the Bad_ChequeCount property of the BankDetailEntity object<br />		
		/// </summary>
		public int? BadChequeCount
		{
			get
			{
				// The nullable result means the view sees the same null for "no record attached"
				// as for an unset count.
				return (Entity == null) ? null : Entity.BadChequeCount;				
			}
			set 
			{ 
				if (Entity != null)
				{
					// Both int? values are boxed before object.Equals; null equals null and 3
					// equals 3, so only a real change marks the record dirty.
					if(!object.Equals(Entity.BadChequeCount, value))
					{
						Entity.BadChequeCount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> BadChequeCount);
				}
			}
		}
		
		/// <summary>
		/// Represents the Bad_Desc property of the BankDetailEntity object<br />		
		/// </summary>
		public string BadDesc
		{
			get
			{
				return (Entity == null) ? null : Entity.BadDesc;				
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!object.Equals(Entity.BadDesc, value))
					{
						Entity.BadDesc = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> BadDesc);
				}
			}
		}
		
		/// <summary>
		/// Represents the Bad_Iban property of the BankDetailEntity object<br />		
		/// </summary>
		public string BadIban
		{
			get
			{
				return (Entity == null) ? null : Entity.BadIban;				
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!object.Equals(Entity.BadIban, value))
					{
						Entity.BadIban = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> BadIban);
				}
			}
		}
		
		/// <summary>
		/// Represents the Bad_ID property of the BankDetailEntity object<br />		
		/// </summary>
		public string BadId
		{
			get
			{
				return (Entity == null) ? null : Entity.BadId;				
			}
			set 
			{ 
				if (Entity != null)
				{
					// The identifier is edited like any other field; a changed value marks the
					// record dirty the same way.
					if(!object.Equals(Entity.BadId, value))
					{
						Entity.BadId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> BadId);
				}
			}
		}
		
		/// <summary>
		/// Represents the Bad_Ifsc property of the BankDetailEntity object<br />		
		/// </summary>
		public string BadIfsc
		{
			get
			{
				return (Entity == null) ? null : Entity.BadIfsc;				
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!object.Equals(Entity.BadIfsc, value))
					{
						Entity.BadIfsc = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> BadIfsc);
				}
			}
		}
		
		/// <summary>
		/// Represents the Bad_Name property of the BankDetailEntity object<br />		
		/// </summary>
		public string BadName
		{
			get
			{
				return (Entity == null) ? null : Entity.BadName;				
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!object.Equals(Entity.BadName, value))
					{
						Entity.BadName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> BadName);
				}
			}
		}
		
		/// <summary>
		/// Represents the Bad_Note property of the BankDetailEntity object<br />		
		/// </summary>
		public string BadNote
		{
			get
			{
				return (Entity == null) ? null : Entity.BadNote;				
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!object.Equals(Entity.BadNote, value))
					{
						Entity.BadNote = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> BadNote);
				}
			}
		}
		
		/// <summary>
		/// Represents the Bad_PostCode property of the BankDetailEntity object<br />		
		/// </summary>
		public string BadPostCode
		{
			get
			{
				return (Entity == null) ? null : Entity.BadPostCode;				
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!object.Equals(Entity.BadPostCode, value))
					{
						Entity.BadPostCode = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> BadPostCode);
				}
			}
		}
		
		/// <summary>
		/// Represents the Bad_SortCode property of the BankDetailEntity object<br />		
		/// </summary>
		public string BadSortCode
		{
			get
			{
				return (Entity == null) ? null : Entity.BadSortCode;				
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!object.Equals(Entity.BadSortCode, value))
					{
						Entity.BadSortCode = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> BadSortCode);
				}
			}
		}
		
		/// <summary>
		/// Represents the Bad_State property of the BankDetailEntity object<br />		
		/// </summary>
		public string BadState
		{
			get
			{
				return (Entity == null) ? null : Entity.BadState;				
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!object.Equals(Entity.BadState, value))
					{
						Entity.BadState = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> BadState);
				}
			}
		}
		
		/// <summary>
		/// Represents the Bad_SwiftCode property of the BankDetailEntity object<br />		
		/// </summary>
		public string BadSwiftCode
		{
			get
			{
				return (Entity == null) ? null : Entity.BadSwiftCode;				
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!object.Equals(Entity.BadSwiftCode, value))
					{
						Entity.BadSwiftCode = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> BadSwiftCode);
				}
			}
		}
		
		/// <summary>
		/// Represents the Bad_Town property of the BankDetailEntity object<br />		
		/// </summary>
		public string BadTown
		{
			get
			{
				return (Entity == null) ? null : Entity.BadTown;				
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!object.Equals(Entity.BadTown, value))
					{
						Entity.BadTown = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> BadTown);
				}
			}
		}
		
		/// <summary>
		/// Represents the Bad_Type property of the BankDetailEntity object<br />		
		/// </summary>
		public int? BadType
		{
			get
			{
				return (Entity == null) ? null : Entity.BadType;				
			}
			set 
			{ 
				if (Entity != null)
				{
					// As with the cheque count, a null type and an unattached record both reach
					// the view as null.
					if(!object.Equals(Entity.BadType, value))
					{
						Entity.BadType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> BadType);
				}
			}
		}
		
		/// <summary>
		/// Represents the Bad_UpdatedBy property of the BankDetailEntity object<br />		
		/// </summary>
		public string BadUpdatedBy
		{
			get
			{
				return (Entity == null) ? null : Entity.BadUpdatedBy;				
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!object.Equals(Entity.BadUpdatedBy, value))
					{
						Entity.BadUpdatedBy = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> BadUpdatedBy);
				}
			}
		}
		
		/// <summary>
		/// Represents the Bad_UpdatedOn property of the BankDetailEntity object<br />		
		/// </summary>
		public DateTime? BadUpdatedOn
		{
			get
			{
				return (Entity == null) ? null : Entity.BadUpdatedOn;				
			}
			set 
			{ 
				if (Entity != null)
				{
					// DateTime equality compares ticks only, so two values with the same ticks but
					// different DateTimeKind count as equal and do not mark the record dirty.
					if(!object.Equals(Entity.BadUpdatedOn, value))
					{
						Entity.BadUpdatedOn = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> BadUpdatedOn);
				}
			}
		}
		
		/// <summary>
		/// Represents the C_Bad_CntId property of the BankDetailEntity object<br />		
		/// </summary>
		public string CntId
		{
			get
			{
				return (Entity == null) ? null : Entity.CntId;				
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!object.Equals(Entity.CntId, value))
					{
						Entity.CntId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> CntId);
				}
			}
		}
		
		/// <summary>
		/// Represents the C_Bad_CurId property of the BankDetailEntity object<br />		
		/// </summary>
		public string CurId
		{
			get
			{
				return (Entity == null) ? null : Entity.CurId;				
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!object.Equals(Entity.CurId, value))
					{
						Entity.CurId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> CurId);
				}
			}
		}
		
		/// <summary>
		/// Represents the C_Bad_IbanrequestHistoryId property of the BankDetailEntity object<br />		
		/// </summary>
		public string IbanrequestHistoryId
		{
			get
			{
				return (Entity == null) ? null : Entity.IbanrequestHistoryId;				
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!object.Equals(Entity.IbanrequestHistoryId, value))
					{
						Entity.IbanrequestHistoryId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> IbanrequestHistoryId);
				}
			}
		}
		
		/// <summary>
		/// Represents the C_Bad_IbanvalidationStatusId property of the BankDetailEntity object<br />		
		/// </summary>
		public string IbanvalidationStatusId
		{
			get
			{
				return (Entity == null) ? null : Entity.IbanvalidationStatusId;				
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!object.Equals(Entity.IbanvalidationStatusId, value))
					{
						Entity.IbanvalidationStatusId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> IbanvalidationStatusId);
				}
			}
		}
		
		/// <summary>
		/// Represents the C_Bad_PpcId property of the BankDetailEntity object<br />		
		/// </summary>
		public string PpcId
		{
			get
			{
				return (Entity == null) ? null : Entity.PpcId;				
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!object.Equals(Entity.PpcId, value))
					{
						Entity.PpcId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> PpcId);
				}
			}
		}
		
		/// <summary>
		/// Represents the Rowguid property of the BankDetailEntity object<br />		
		/// </summary>
		public Guid Rowguid
		{
			get
			{
				// Guid cannot be null, so with no record attached the getter falls back to
				// default(Guid).
				return (Entity == null) ? default(Guid) : Entity.Rowguid;				
			}
			set 
			{ 
				if (Entity != null)
				{
					// Guids compare by value, so assigning an equal Guid leaves the dirty state
					// untouched.
					if(!object.Equals(Entity.Rowguid, value))
					{
						Entity.Rowguid = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> Rowguid);
				}
			}
		}
		#endregion

		#region Custom Properties for Relations on which Cascade Delete is active
		/// <summary>
		/// Represents the PurposeCodeEntity instance related to this Entity object<br />
		/// </summary>
		public PurposeCodeEntity PurposeCode
		{
			get
			{
				// Returns whatever related object the record currently holds; null covers both a
				// missing relation and a missing record.
				return (Entity == null) ? null : Entity.PurposeCode;
			}
			set 
			{ 
				if (Entity != null)
				{
					// Related objects are compared with object.Equals, which follows the equality
					// the entity type defines; assigning the same instance again never marks the
					// record dirty.
					if(!object.Equals(Entity.PurposeCode, value))
					{
						Entity.PurposeCode = value;
						AddConditionalIsDirty();
					}
					// Only this property is announced; other wrapper properties that read from the
					// same record are not re-announced here.
					RaisePropertyChanged(()=> PurposeCode);
				}
			}
		}
		/// <summary>
		/// Represents the CountryEntity instance related to this Entity object<br />
		/// </summary>
		public CountryEntity Country
		{
			get
			{
				return (Entity == null) ? null : Entity.Country;
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!object.Equals(Entity.Country, value))
					{
						Entity.Country = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> Country);
				}
			}
		}
		/// <summary>
		/// Represents the CurrencyEntity instance related to this Entity object<br />
		/// </summary>
		public CurrencyEntity Currency
		{
			get
			{
				return (Entity == null) ? null : Entity.Currency;
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!object.Equals(Entity.Currency, value))
					{
						Entity.Currency = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> Currency);
				}
			}
		}
		/// <summary>
		/// Represents the BankPaymentTypeEntity instance related to this Entity object<br />
		/// </summary>
		public BankPaymentTypeEntity BankPaymentType
		{
			get
			{
				return (Entity == null) ? null : Entity.BankPaymentType;
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!object.Equals(Entity.BankPaymentType, value))
					{
						Entity.BankPaymentType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> BankPaymentType);
				}
			}
		}
		#endregion
		
		#region Properties used in Entityconverter helper class and for custom operations performed in the entityconverter
		
		/// <summary>
		/// Represents the ByPassAutoAuditing property of the BankDetailEntity object<br />		
		/// </summary>
		public bool ByPassAutoAuditing
		{
			get
			{
				// With no record attached the flag reads false.
				return (Entity == null) ? false : Entity.ByPassAutoAuditing;
			}
			set 
			{ 
				if (Entity != null)
				{
					// This flag goes through the same dirty check as the data fields, so flipping
					// it alone marks the record as changed.
					if(!object.Equals(Entity.ByPassAutoAuditing, value))
					{
						Entity.ByPassAutoAuditing = value;
						AddConditionalIsDirty();
					}
					// Raised even when the flag already had the requested value.
					RaisePropertyChanged(()=> ByPassAutoAuditing);
				}
			}
		}
		
		#endregion
	}
}
