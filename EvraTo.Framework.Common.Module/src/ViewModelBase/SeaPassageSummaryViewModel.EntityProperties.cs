/*
 * Exposes five string fields of a wrapped SeaPassageSummary as bindable properties: the from and
 * to port names, the from and to country codes, and VesselProfileType. Each setter follows the
 * same order. It does nothing if no entity is wrapped, it stores the value and calls
 * AddConditionalIsDirty only on a real change, and it then raises the notification for that
 * property.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class SeaPassageSummaryViewModel : BaseEntityWrapper<SeaPassageSummary>
	{
		public string FromPortName
		{
			get
			{
				// Returns null rather than throwing when no entity is wrapped.
				if (Entity != null) return Entity.FromPortName; else return null;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.FromPortName, value))
					{
						Entity.FromPortName = value;
						AddConditionalIsDirty();
					}
					// This is raised outside the change check, so every set on a wrapped entity
					// notifies listeners even when the value is the same. The dirty mark only
					// follows real changes.
					RaisePropertyChanged(() => FromPortName);
				}
			}
		}
		public string FromCountryCode
		{
			get
			{
				if (Entity != null) return Entity.FromCountryCode; else return null;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.FromCountryCode, value))
					{
						Entity.FromCountryCode = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => FromCountryCode);
				}
			}
		}
		public string ToPortName
		{
			get
			{
				if (Entity != null) return Entity.ToPortName; else return null;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.ToPortName, value))
					{
						Entity.ToPortName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ToPortName);
				}
			}
		}
		public string ToCountryCode
		{
			get
			{
				if (Entity != null) return Entity.ToCountryCode; else return null;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.ToCountryCode, value))
					{
						Entity.ToCountryCode = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ToCountryCode);
				}
			}
		}
		public string VesselProfileType
		{
			get
			{
				if (Entity != null) return Entity.VesselProfileType; else return null;
			}
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.VesselProfileType, value))
					{
						Entity.VesselProfileType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselProfileType);
				}
			}
		}

		/// <summary>
		/// Constructors that take an entity wrap that instance and pass false as the base's third
		/// argument. The context-only constructors wrap a new SeaPassageSummary and pass true
		/// there. The two-argument overloads forward isStartMarkingDirty as true.
		/// </summary>
		public SeaPassageSummaryViewModel(SeaPassageSummary entity, INavigationContext context) : this(entity, context, true) { }
		public SeaPassageSummaryViewModel(SeaPassageSummary entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { }
		public SeaPassageSummaryViewModel(INavigationContext context) : this(context, true) { }
		public SeaPassageSummaryViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new SeaPassageSummary(), context, true, isStartMarkingDirty, true) { }
		public SeaPassageSummaryViewModel() { }
	}
}
