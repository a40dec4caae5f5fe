/*
 * Wraps one row of certificates linked to orders and exposes each of its fields as a bindable
 * property. Every property uses one pattern. While there is no entity, the getter returns null and
 * the setter does nothing. Otherwise the setter writes and marks the wrapper dirty only when the
 * new value differs from the stored one, and raises a property notification in either case. Unlike
 * the summary wrapper, these setters have no per-property hooks, so the assigned value is stored
 * exactly as given.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.CertificateManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CertificatesDashboard
{
	public class CertificateLinkedOrderListDetailViewModel: BaseEntityWrapper<CertificateLinkedOrderListDetail>
	{
		#region Model Properties
		/// <summary>
		/// Strings compare by value through object.Equals, so assigning an equal string causes no
		/// write; null and an empty string still count as different values.
		/// </summary>
		public string VES_ID 
		{
			 get { return (Entity != null) ? Entity.VES_ID : null; }
			 set  
			 {
				 if(Entity != null) 
				 {
						if(!Equals(Entity.VES_ID, value))
						{ 
							Entity.VES_ID = value;	
							AddConditionalIsDirty();
						}
						// The notification fires even for an unchanged value, so bindings refresh
						// without the wrapper being marked dirty.
						RaisePropertyChanged(() => VES_ID); 
				 } 
			 }
		}

		public string SCR_ID 
		{
			 get { return (Entity != null) ? Entity.SCR_ID : null; }
			 set  
			 {
				 if(Entity != null) 
				 {
						if(!Equals(Entity.SCR_ID, value))
						{ 
							Entity.SCR_ID = value;	
							AddConditionalIsDirty();
						}
						RaisePropertyChanged(() => SCR_ID); 
				 } 
			 }
		}

		public string CRT_ID 
		{
			 get { return (Entity != null) ? Entity.CRT_ID : null; }
			 set  
			 {
				 if(Entity != null) 
				 {
						if(!Equals(Entity.CRT_ID, value))
						{ 
							Entity.CRT_ID = value;	
							AddConditionalIsDirty();
						}
						RaisePropertyChanged(() => CRT_ID); 
				 } 
			 }
		}

		public string CertificateNumber 
		{
			 get { return (Entity != null) ? Entity.CertificateNumber : null; }
			 set  
			 {
				 if(Entity != null) 
				 {
						if(!Equals(Entity.CertificateNumber, value))
						{ 
							Entity.CertificateNumber = value;	
							AddConditionalIsDirty();
						}
						RaisePropertyChanged(() => CertificateNumber); 
				 } 
			 }
		}

		public string CertificateName 
		{
			 get { return (Entity != null) ? Entity.CertificateName : null; }
			 set  
			 {
				 if(Entity != null) 
				 {
						if(!Equals(Entity.CertificateName, value))
						{ 
							Entity.CertificateName = value;	
							AddConditionalIsDirty();
						}
						RaisePropertyChanged(() => CertificateName); 
				 } 
			 }
		}

		/// <summary>
		/// Nullable dates compare by ticks, so two values with the same ticks but different Kind
		/// are treated as equal and cause no write.
		/// </summary>
		public DateTime? SCR_ExpiryDate 
		{
			 get { return (Entity != null) ? Entity.SCR_ExpiryDate : null; }
			 set  
			 {
				 if(Entity != null) 
				 {
						if(!Equals(Entity.SCR_ExpiryDate, value))
						{ 
							Entity.SCR_ExpiryDate = value;	
							AddConditionalIsDirty();
						}
						RaisePropertyChanged(() => SCR_ExpiryDate); 
				 } 
			 }
		}

		/// <summary>
		/// Stored independently of SCR_ExpiryDate and Validity; nothing here enforces that the
		/// issue date comes before the expiry date.
		/// </summary>
		public DateTime? SCR_IssuedDate 
		{
			 get { return (Entity != null) ? Entity.SCR_IssuedDate : null; }
			 set  
			 {
				 if(Entity != null) 
				 {
						if(!Equals(Entity.SCR_IssuedDate, value))
						{ 
							Entity.SCR_IssuedDate = value;	
							AddConditionalIsDirty();
						}
						RaisePropertyChanged(() => SCR_IssuedDate); 
				 } 
			 }
		}

		/// <summary>
		/// A plain nullable int; nothing here checks its range or sign, or derives it from the two
		/// dates.
		/// </summary>
		public int? Validity 
		{
			 get { return (Entity != null) ? Entity.Validity : null; }
			 set  
			 {
				 if(Entity != null) 
				 {
						if(!Equals(Entity.Validity, value))
						{ 
							Entity.Validity = value;	
							AddConditionalIsDirty();
						}
						RaisePropertyChanged(() => Validity); 
				 } 
			 }
		}

		/// <summary>
		/// For a nullable bool, null, false and true are three distinct values, so changing false
		/// to null marks the wrapper dirty.
		/// </summary>
		public bool? CRT_Default 
		{
			 get { return (Entity != null) ? Entity.CRT_Default : null; }
			 set  
			 {
				 if(Entity != null) 
				 {
						if(!Equals(Entity.CRT_Default, value))
						{ 
							Entity.CRT_Default = value;	
							AddConditionalIsDirty();
						}
						RaisePropertyChanged(() => CRT_Default); 
				 } 
			 }
		}

		public string SCR_Type 
		{
			 get { return (Entity != null) ? Entity.SCR_Type : null; }
			 set  
			 {
				 if(Entity != null) 
				 {
						if(!Equals(Entity.SCR_Type, value))
						{ 
							Entity.SCR_Type = value;	
							AddConditionalIsDirty();
						}
						RaisePropertyChanged(() => SCR_Type); 
				 } 
			 }
		}

		public string Impact 
		{
			 get { return (Entity != null) ? Entity.Impact : null; }
			 set  
			 {
				 if(Entity != null) 
				 {
						if(!Equals(Entity.Impact, value))
						{ 
							Entity.Impact = value;	
							AddConditionalIsDirty();
						}
						RaisePropertyChanged(() => Impact); 
				 } 
			 }
		}

		public string Coy_Id 
		{
			 get { return (Entity != null) ? Entity.Coy_Id : null; }
			 set  
			 {
				 if(Entity != null) 
				 {
						if(!Equals(Entity.Coy_Id, value))
						{ 
							Entity.Coy_Id = value;	
							AddConditionalIsDirty();
						}
						RaisePropertyChanged(() => Coy_Id); 
				 } 
			 }
		}

		public string OrderNo 
		{
			 get { return (Entity != null) ? Entity.OrderNo : null; }
			 set  
			 {
				 if(Entity != null) 
				 {
						if(!Equals(Entity.OrderNo, value))
						{ 
							Entity.OrderNo = value;	
							AddConditionalIsDirty();
						}
						RaisePropertyChanged(() => OrderNo); 
				 } 
			 }
		}

		public string PortName 
		{
			 get { return (Entity != null) ? Entity.PortName : null; }
			 set  
			 {
				 if(Entity != null) 
				 {
						if(!Equals(Entity.PortName, value))
						{ 
							Entity.PortName = value;	
							AddConditionalIsDirty();
						}
						RaisePropertyChanged(() => PortName); 
				 } 
			 }
		}

		/// <summary>
		/// CntId and CntName are set separately; nothing here keeps the id and the name consistent
		/// with each other.
		/// </summary>
		public string CntId 
		{
			 get { return (Entity != null) ? Entity.CntId : null; }
			 set  
			 {
				 if(Entity != null) 
				 {
						if(!Equals(Entity.CntId, value))
						{ 
							Entity.CntId = value;	
							AddConditionalIsDirty();
						}
						RaisePropertyChanged(() => CntId); 
				 } 
			 }
		}

		public string CntName 
		{
			 get { return (Entity != null) ? Entity.CntName : null; }
			 set  
			 {
				 if(Entity != null) 
				 {
						if(!Equals(Entity.CntName, value))
						{ 
							Entity.CntName = value;	
							AddConditionalIsDirty();
						}
						RaisePropertyChanged(() => CntName); 
				 } 
			 }
		}

		#endregion
	}
}
