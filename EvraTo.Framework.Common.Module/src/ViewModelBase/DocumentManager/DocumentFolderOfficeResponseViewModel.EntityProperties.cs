/*
 * Exposes the fields of a DocumentFolderOfficeResponse as bindable properties. Each entity-backed
 * property reads through Entity and returns null or false when none is wrapped. Its setter writes
 * the value and calls AddConditionalIsDirty only when the value differs, but raises the
 * notification either way. CompanyType is the exception: it keeps its value in a field of the view
 * model and goes through Set, so it neither touches Entity nor calls AddConditionalIsDirty
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase.DocumentManager
{
    public partial class DocumentFolderOfficeResponseViewModel : BaseEntityWrapper<DocumentFolderOfficeResponse>
	{
		/// <summary>
		/// Stored outside the wrapped entity, so it is not carried in DocumentFolderOfficeResponse
		/// and its accessors do not check Entity.
		/// </summary>
		public string CompanyType
		{
			get { return _companyType; }
			set
			{
				Set(() => CompanyType, ref _companyType, value);
			}
		}

		public string DfoId
		{
			get { return Entity != null ? Entity.DfoId : null; }
			set
			{
				if(Entity != null)
				{
					if(!Object.Equals(Entity.DfoId, value))
					{
						Entity.DfoId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => DfoId);
				}
			}
		}
        
		public string DmId
		{
			get { return Entity != null ? Entity.DmId : null; }
			set
			{
				if(Entity != null)
				{
					if(!Object.Equals(Entity.DmId, value))
					{
						Entity.DmId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => DmId);
				}
			}
		}
        
		public string CompanyId
		{
			get { return Entity != null ? Entity.CompanyId : null; }
			set
			{
				if(Entity != null)
				{
					if(!Object.Equals(Entity.CompanyId, value))
					{
						Entity.CompanyId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CompanyId);
				}
			}
		}
        
		public string CompanyName
		{
			get { return Entity != null ? Entity.CompanyName : null; }
			set
			{
				if(Entity != null)
				{
					if(!Object.Equals(Entity.CompanyName, value))
					{
						Entity.CompanyName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CompanyName);
				}
			}
		}
        
		public string CountryId
		{
			get { return Entity != null ? Entity.CountryId : null; }
			set
			{
				if(Entity != null)
				{
					if(!Object.Equals(Entity.CountryId, value))
					{
						Entity.CountryId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CountryId);
				}
			}
		}
        
		public string Country
		{
			get { return Entity != null ? Entity.Country : null; }
			set
			{
				if(Entity != null)
				{
					if(!Object.Equals(Entity.Country, value))
					{
						Entity.Country = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Country);
				}
			}
		}
        
		public bool IsDeleted
		{
			get { return Entity != null ? Entity.IsDeleted : default(bool); }
			set
			{
				if(Entity != null)
				{
					// Both bools are boxed and Object.Equals compares their values, so assigning
					// false over false changes nothing but still notifies.
					if(!Object.Equals(Entity.IsDeleted, value))
					{
						Entity.IsDeleted = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsDeleted);
				}
			}
		}
        
		public List<string> CompanyTypes
		{
			get { return Entity != null ? Entity.CompanyTypes : null; }
			set
			{
				if(Entity != null)
				{
					// List<string> does not override Equals, so this is a reference comparison: a
					// new list with the same items counts as a change, while adding to the current
					// list in place never reaches this setter.
					if(!Object.Equals(Entity.CompanyTypes, value))
					{
						Entity.CompanyTypes = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CompanyTypes);
				}
			}
		}
		

		#region Constructors
        public DocumentFolderOfficeResponseViewModel(DocumentFolderOfficeResponse entity, INavigationContext context)
			: this(entity,context,true)
		{		
		}
		public DocumentFolderOfficeResponseViewModel(DocumentFolderOfficeResponse entity, INavigationContext context, bool isStartMarkingDirty):
			base(entity,context,false, isStartMarkingDirty, true)
		{
			OnInitialised();
		}
		public DocumentFolderOfficeResponseViewModel(INavigationContext context)
			: this(context,true)
		{			
		}
		/// <summary>
		/// Wraps a freshly constructed entity and runs OnInitialised; the overload taking an entity
		/// passes false instead of true as the third base argument.
		/// </summary>
		public DocumentFolderOfficeResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new DocumentFolderOfficeResponse(),context, true, isStartMarkingDirty, true)
		{
			OnInitialised();
		}
		/// <summary>
		/// Gives the base no entity; the null checks in each entity-backed accessor cover that
		/// case.
		/// </summary>
		public DocumentFolderOfficeResponseViewModel()
		{
		}

		#endregion
		#region Events/Handlers
		#endregion

	}
}
