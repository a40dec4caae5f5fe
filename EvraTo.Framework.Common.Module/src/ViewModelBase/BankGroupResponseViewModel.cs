using System.ComponentModel;
using System.Linq.Expressions;

using GalaSoft.MvvmLight;

using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// ViewModel class which wraps a BankGroupResponse instance.<br /><br />. 	
	/// ViewModel exposes all the necessary members which will allow the View to perform the following operations:<br />
	/// -Fetching properties and objects which the view can bind to<br />
	/// -Save/Delete the Entity<br />
	/// -Perform validation on individual properties<br />
	/// -Perform IDataErrorInfo validation on the ViewModel<br />
	/// -Attach event handlers for ViewModel property changes
	/// </summary>
	public class BankGroupResponseViewModel : BaseEntityWrapper<BankGroupResponse>
	{
		#region Class Member Declarations

		
		#endregion
				
		#region Custom Properties
		/// <summary>
		/// Represents the BankName property of the BankGroupResponse object<br />		
		/// </summary>
		public string BankName
		{
			get
			{
				// Null here can mean either no response is wrapped or the bank name is unset; the
				// view cannot tell them apart.
				return (Entity == null) ? null : Entity.BankName;				
			}
			set 
			{ 
				// Sets made while nothing is wrapped are ignored and produce no notification.
				if (Entity != null)
				{
					// String comparison is by value and case-sensitive, so changing only the
					// letter case still counts as a change and marks the record dirty.
					if(!object.Equals(Entity.BankName, value))
					{
						Entity.BankName = value;
						AddConditionalIsDirty();
					}
					// Notification is raised on every set that reaches a wrapped response, changed
					// or not.
					RaisePropertyChanged(()=> BankName);
				}
			}
		}
		
		/// <summary>
		/// Represents the PaymentMethod property of the BankGroupResponse object<br />		
		/// </summary>
		public string PaymentMethod
		{
			get
			{
				return (Entity == null) ? null : Entity.PaymentMethod;				
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!object.Equals(Entity.PaymentMethod, value))
					{
						Entity.PaymentMethod = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> PaymentMethod);
				}
			}
		}
		
		/// <summary>
		/// Represents the SwiftIdentifierFirstFour property of the BankGroupResponse object<br />		
		/// </summary>
		public string SwiftIdentifierFirstFour
		{
			get
			{
				return (Entity == null) ? null : Entity.SwiftIdentifierFirstFour;				
			}
			set 
			{ 
				if (Entity != null)
				{
					// Each part of the identifier is stored and compared as its own field; nothing
					// here checks its length or keeps it consistent with BankSwiftCode.
					if(!object.Equals(Entity.SwiftIdentifierFirstFour, value))
					{
						Entity.SwiftIdentifierFirstFour = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> SwiftIdentifierFirstFour);
				}
			}
		}
		
		/// <summary>
		/// Represents the SwiftIdentifierFiveAndSix property of the BankGroupResponse object<br />		
		/// </summary>
		public string SwiftIdentifierFiveAndSix
		{
			get
			{
				return (Entity == null) ? null : Entity.SwiftIdentifierFiveAndSix;				
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!object.Equals(Entity.SwiftIdentifierFiveAndSix, value))
					{
						Entity.SwiftIdentifierFiveAndSix = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> SwiftIdentifierFiveAndSix);
				}
			}
		}
		
		/// <summary>
		/// Represents the PaymentDirectory property of the BankGroupResponse object<br />		
		/// </summary>
		public string PaymentDirectory
		{
			get
			{
				return (Entity == null) ? null : Entity.PaymentDirectory;				
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!object.Equals(Entity.PaymentDirectory, value))
					{
						Entity.PaymentDirectory = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> PaymentDirectory);
				}
			}
		}
		
		/// <summary>
		/// Represents the UploadFileWebsite property of the BankGroupResponse object<br />		
		/// </summary>
		public string UploadFileWebsite
		{
			get
			{
				return (Entity == null) ? null : Entity.UploadFileWebsite;				
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!object.Equals(Entity.UploadFileWebsite, value))
					{
						Entity.UploadFileWebsite = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> UploadFileWebsite);
				}
			}
		}
		
		/// <summary>
		/// Represents the BankSwiftCode property of the BankGroupResponse object<br />		
		/// </summary>
		public string BankSwiftCode
		{
			get
			{
				return (Entity == null) ? null : Entity.BankSwiftCode;				
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!object.Equals(Entity.BankSwiftCode, value))
					{
						Entity.BankSwiftCode = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> BankSwiftCode);
				}
			}
		}
		
		/// <summary>
		/// Represents the PaymentDirectorySubPath property of the BankGroupResponse object<br />		
		/// </summary>
		public string PaymentDirectorySubPath
		{
			get
			{
				return (Entity == null) ? null : Entity.PaymentDirectorySubPath;				
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!object.Equals(Entity.PaymentDirectorySubPath, value))
					{
						// Only a value that differs from the stored one marks the response dirty.
						Entity.PaymentDirectorySubPath = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(()=> PaymentDirectorySubPath);
				}
			}
		}
		#endregion
	}
}
