/*
 * Wraps a SearchVesselRequest and exposes its nine string fields as bindable properties, among
 * them the vessel name, ImoNumber, and the client, office, menu and user identifiers. Getters read
 * through to the entity and return null when none is wrapped. Setters ignore assignments when
 * there is no entity. Otherwise they compare the new value with the stored one using
 * object.Equals, store it and call AddConditionalIsDirty only on a difference, and then raise a
 * change notification for the property.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class SearchVesselRequestViewModel : BaseEntityWrapper<SearchVesselRequest>
	{
		public string VesselName
		{
			get
			{
				if (Entity != null) return Entity.VesselName; else return null;
			}
			set
			{
				if (Entity != null)
				{
					// The comparison is by string value and is case-sensitive, so changing "ABC"
					// to "abc" counts as a change and marks dirty.
					if (!object.Equals(Entity.VesselName, value))
					{
						Entity.VesselName = value;
						AddConditionalIsDirty();
					}
					// The notification names the property through a lambda rather than a string
					// literal, so renaming the property keeps the two in step.
					RaisePropertyChanged(() => VesselName);
				}
			}
		}
		public string ImoNumber
		{
			get
			{
				if (Entity != null) return Entity.ImoNumber; else return null;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.ImoNumber, value))
					{
						Entity.ImoNumber = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ImoNumber);
				}
			}
		}
		public string ClientId
		{
			get
			{
				if (Entity != null) return Entity.ClientId; else return null;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.ClientId, value))
					{
						Entity.ClientId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ClientId);
				}
			}
		}
		public string EffectiveGroupClientId
		{
			get
			{
				if (Entity != null) return Entity.EffectiveGroupClientId; else return null;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.EffectiveGroupClientId, value))
					{
						Entity.EffectiveGroupClientId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EffectiveGroupClientId);
				}
			}
		}
		public string TechnicalOfficeId
		{
			get
			{
				if (Entity != null) return Entity.TechnicalOfficeId; else return null;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.TechnicalOfficeId, value))
					{
						Entity.TechnicalOfficeId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => TechnicalOfficeId);
				}
			}
		}
		public string MenuType
		{
			get
			{
				if (Entity != null) return Entity.MenuType; else return null;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.MenuType, value))
					{
						Entity.MenuType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => MenuType);
				}
			}
		}
		public string MenuTypeIdentifier
		{
			get
			{
				if (Entity != null) return Entity.MenuTypeIdentifier; else return null;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.MenuTypeIdentifier, value))
					{
						Entity.MenuTypeIdentifier = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => MenuTypeIdentifier);
				}
			}
		}
		public string VesselId
		{
			get
			{
				if (Entity != null) return Entity.VesselId; else return null;
			}
			set
			{
				if (Entity != null)
				{
					// The same rules apply here as for every other field: null over null is no
					// change, and text that differs only by case is a change.
					if (!object.Equals(Entity.VesselId, value))
					{
						Entity.VesselId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselId);
				}
			}
		}
		public string UserId
		{
			get
			{
				if (Entity != null) return Entity.UserId; else return null;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.UserId, value))
					{
						Entity.UserId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => UserId);
				}
			}
		}

		/// <summary>
		/// Constructors that take an entity keep the given instance and pass the base false as its
		/// third argument. Context-only constructors build a new SearchVesselRequest and pass true.
		/// Overloads without isStartMarkingDirty pass true.
		/// </summary>
		public SearchVesselRequestViewModel(SearchVesselRequest entity, INavigationContext context) : this(entity, context, true) { }
		public SearchVesselRequestViewModel(SearchVesselRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { }
		public SearchVesselRequestViewModel(INavigationContext context) : this(context, true) { }
		public SearchVesselRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new SearchVesselRequest(), context, true, isStartMarkingDirty, true) { }
		/// <summary>
		/// Passes no entity or context to the base. The getters' null checks keep reads from
		/// throwing if Entity is left null.
		/// </summary>
		public SearchVesselRequestViewModel() { }
	}
}
