/*
 * Exposes the fields of one MarineTreeNodeMappingResponse to bindings through a wrapper whose
 * constructor always supplies a fresh entity. Each getter reads straight from that entity and
 * falls back to null or false when there is none. Each setter follows the same sequence: skip
 * entirely without an entity, let the Changing hook adjust the incoming value, write and mark
 * dirty only when the value actually differs, then raise the notification. The partial hooks let
 * other parts of the class react to single fields without touching these accessors.
 */
using EvraTo.Framework.Common.Model.Marine.Shared;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Shared
{
	public partial class MarineTreeNodeMappingResponseViewModel : BaseEntityWrapper<MarineTreeNodeMappingResponse>
	{
		public string MtnId
		{
			get
			{
				return Entity?.MtnId;
			}
			set
			{
				// Writes are ignored when no entity is wrapped, so no hook runs and no
				// notification is raised.
				if (this.Entity != null)
				{
					// The hook receives the value by reference, so anything it changes is what
					// gets compared and stored.
					OnMtnIdChanging(ref value);
					// Assigning the same value again neither marks the wrapper dirty nor runs the
					// Changed hook.
					if (!object.Equals(this.Entity.MtnId, value))
					{
						this.Entity.MtnId = value;
						this.AddConditionalIsDirty();
						OnMtnIdChanged();
					}
					// Raised even when the value was equal, so bound controls re-read a value the
					// Changing hook may have altered.
					this.RaisePropertyChanged(() => MtnId);
				}
			}
		}

		/// <summary>
		/// Sets and gets the Mtn Source Id. 
		/// </summary>
		public string MtnSourceId
		{
			get
			{
				return Entity?.MtnSourceId;
			}
			set
			{
				if (this.Entity != null)
				{
					OnMtnSourceIdChanging(ref value);
					if (!object.Equals(this.Entity.MtnSourceId, value))
					{
						this.Entity.MtnSourceId = value;
						this.AddConditionalIsDirty();
						OnMtnSourceIdChanged();
					}
					this.RaisePropertyChanged(() => MtnSourceId);
				}
			}
		}

		/// <summary>
		/// Sets and gets the Mtn Source Type Value Key List Identifier. 
		/// </summary>
		public string VlkIdSourceType
		{
			get
			{
				return Entity?.VlkIdSourceType;
			}
			set
			{
				if (this.Entity != null)
				{
					OnVlkIdSourceTypeChanging(ref value);
					if (!object.Equals(this.Entity.VlkIdSourceType, value))
					{
						this.Entity.VlkIdSourceType = value;
						this.AddConditionalIsDirty();
						OnVlkIdSourceTypeChanged();
					}
					this.RaisePropertyChanged(() => VlkIdSourceType);
				}
			}
		}

		/// <summary>
		/// Sets and gets the Mtn Category Value Key List Identifier. 
		/// </summary>
		public string VlkIdCategory
		{
			get
			{
				return Entity?.VlkIdCategory;
			}
			set
			{
				if (this.Entity != null)
				{
					OnVlkIdCategoryChanging(ref value);
					if (!object.Equals(this.Entity.VlkIdCategory, value))
					{
						this.Entity.VlkIdCategory = value;
						this.AddConditionalIsDirty();
						OnVlkIdCategoryChanged();
					}
					this.RaisePropertyChanged(() => VlkIdCategory);
				}
			}
		}

		/// <summary>
		/// Sets and gets the Mtn sub category. 
		/// </summary>
		public string MtnSubCategory
		{
			get
			{
				return Entity?.MtnSubCategory;
			}
			set
			{
				if (this.Entity != null)
				{
					OnMtnSubCategoryChanging(ref value);
					if (!object.Equals(this.Entity.MtnSubCategory, value))
					{
						this.Entity.MtnSubCategory = value;
						this.AddConditionalIsDirty();
						OnMtnSubCategoryChanged();
					}
					this.RaisePropertyChanged(() => MtnSubCategory);
				}
			}
		}

		/// <summary>
		/// Sets and gets the Mtn deleted indicator. 
		/// </summary>
		public bool MtnIsDeleted
		{
			get
			{
				// Comparing with true yields false when no entity is wrapped.
				return Entity?.MtnIsDeleted == true;
			}
			set
			{
				if (this.Entity != null)
				{
					OnMtnIsDeletedChanging(ref value);
					if (!object.Equals(this.Entity.MtnIsDeleted, value))
					{
						this.Entity.MtnIsDeleted = value;
						this.AddConditionalIsDirty();
						OnMtnIsDeletedChanged();
					}
					this.RaisePropertyChanged(() => MtnIsDeleted);
				}
			}
		}

		/// <summary>
		/// Runs OnCreated before OnInitialised, after the base has taken the new empty entity.
		/// </summary>
		public MarineTreeNodeMappingResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new MarineTreeNodeMappingResponse(), context, true, isStartMarkingDirty, true)
		{
			OnCreated();

			OnInitialised();
		}
		/// <summary>
		/// A partial method with no implementing part does nothing, so each of these hooks costs
		/// nothing until another part of the class defines it.
		/// </summary>
		partial void OnMtnIdChanging(ref string value);
		partial void OnMtnIdChanged();
		partial void OnMtnSourceIdChanging(ref string value);
		partial void OnMtnSourceIdChanged();
		partial void OnVlkIdSourceTypeChanging(ref string value);
		partial void OnVlkIdSourceTypeChanged();
		partial void OnVlkIdCategoryChanging(ref string value);
		partial void OnVlkIdCategoryChanged();
		partial void OnMtnSubCategoryChanging(ref string value);
		partial void OnMtnSubCategoryChanged();
		partial void OnMtnIsDeletedChanging(ref bool value);
		partial void OnMtnIsDeletedChanged();
	}
}
