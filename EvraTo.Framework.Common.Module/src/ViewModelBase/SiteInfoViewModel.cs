/*
 * Wraps a SiteInfo entity so a view can bind to it. Each property reads straight from the wrapped
 * entity and writes back to it, marking the wrapper dirty and raising a change notification. The
 * two constructors hand the entity and navigation context to the base. The three-argument one lets
 * the caller choose isStartMarkingDirty, while the two-argument one passes true.
 */
using System;
using System.Reflection;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Common;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SiteInfoViewModel:BaseEntityWrapper<SiteInfo>
    {
        /// <summary>
        /// Always passes false and true as the third and fifth base arguments; only
        /// isStartMarkingDirty varies.
        /// </summary>
        public SiteInfoViewModel(SiteInfo entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public SiteInfoViewModel(SiteInfo entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Runs only the base parameterless constructor, so no entity or context is handed over
        /// here.
        /// </summary>
        public SiteInfoViewModel()
        {
        }

				/// <summary>
				/// Each setter is a no-op when Entity is null. Dirty is marked only when the value
				/// changes, but the change event is raised on every assignment.
				/// </summary>
				public String SITID
		{
			get 
			{ 
				return Entity?.SITID; 
			}
			set 
			{ 
				if (Entity != null)
				{
					// Equals on two strings compares them ordinally, so a change of case alone,
					// such as "abc" to "ABC", counts as a change and marks dirty.
					if(!Equals(Entity.SITID, value))
					{
						Entity.SITID = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SITID);
				}
			}
		}

		public String SITName
		{
			get 
			{ 
				return Entity?.SITName; 
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!Equals(Entity.SITName, value))
					{
						Entity.SITName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SITName);
				}
			}
		}

		public String SITType
		{
			get 
			{ 
				return Entity?.SITType; 
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!Equals(Entity.SITType, value))
					{
						Entity.SITType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SITType);
				}
			}
		}

		public String SITLocCode
		{
			get 
			{ 
				return Entity?.SITLocCode; 
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!Equals(Entity.SITLocCode, value))
					{
						Entity.SITLocCode = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SITLocCode);
				}
			}
		}

		/// <summary>
		/// With no entity this reads as DateTime.MinValue, not null.
		/// </summary>
		public DateTime SITExpire
		{
			get 
			{ 
				return Entity?.SITExpire ?? default(DateTime); 
			}
			set 
			{ 
				if (Entity != null)
				{
					// The DateTime values are boxed, so Equals compares their ticks: two times
					// with equal ticks but a different Kind count as equal and do not mark dirty.
					if(!Equals(Entity.SITExpire, value))
					{
						Entity.SITExpire = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SITExpire);
				}
			}
		}

		public String SITRepLocation
		{
			get 
			{ 
				return Entity?.SITRepLocation; 
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!Equals(Entity.SITRepLocation, value))
					{
						Entity.SITRepLocation = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SITRepLocation);
				}
			}
		}

		public String SITShipsure2RepLocation
		{
			get 
			{ 
				return Entity?.SITShipsure2RepLocation; 
			}
			set 
			{ 
				if (Entity != null)
				{
					if(!Equals(Entity.SITShipsure2RepLocation, value))
					{
						Entity.SITShipsure2RepLocation = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SITShipsure2RepLocation);
				}
			}
		}
	}
}
