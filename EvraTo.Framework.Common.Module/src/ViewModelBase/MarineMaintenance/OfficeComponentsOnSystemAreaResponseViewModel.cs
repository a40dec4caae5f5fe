/*
 * Wraps an OfficeComponentsOnSystemAreaResponse entity in a bindable view model whose string
 * properties read from and write through to the matching entity fields. Each setter runs the same
 * sequence: a ref "changing" hook, an equality check, a write with dirty marking and a "changed"
 * hook on real change, then a property-changed notification. Constructors either wrap a supplied
 * entity or build a new one, passing isStartMarkingDirty (default true) to the base. The hook
 * methods are all empty, so setters currently store exactly what the caller passed.
 */
using System;
using Unity;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.PMSBuilder;
using EvraTo.Framework.Common.Services;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModelBase.MarineMaintenance
{
	/// <summary>
	/// The entity is held by the BaseEntityWrapper base class and reached through Entity; every
	/// property here guards against it being null.
	/// </summary>
	public class OfficeComponentsOnSystemAreaResponseViewModel : BaseEntityWrapper<OfficeComponentsOnSystemAreaResponse>
	{
		/// <summary>
		/// Setting ComponentId to "A" when it already holds "A" skips the write, the dirty mark and
		/// OnComponentIdChanged, yet still raises the notification.
		/// </summary>
		public System.String ComponentId
		{
			// With no entity attached, the getter yields null rather than throwing.
			get { return Entity != null ? Entity.ComponentId : default(System.String); }
			set 
			{ 
				// When Entity is null the whole setter is a no-op, including the notification, so
				// the assigned value is simply dropped.
				if(Entity != null)
				{
					// The hook gets the value by ref before the comparison, so anything it changes
					// is what gets compared and stored.
					OnComponentIdChanging(ref value);
					// Object.Equals treats two nulls as equal and compares strings by value, so
					// null to null or "X" to "X" counts as no change.
					if(!Object.Equals(Entity.ComponentId, value))
					{
						Entity.ComponentId = value;
						// The entity is marked dirty only when the stored value actually changes.
						AddConditionalIsDirty();
						OnComponentIdChanged();
					}
					// This runs whether or not the value changed, so bound views are notified even
					// on a repeated assignment.
					RaisePropertyChanged(() => ComponentId);
				}
			}
		}
		public System.String ComponentName
		{
			get { return Entity != null ? Entity.ComponentName : default(System.String); }
			set 
			{ 
				if(Entity != null)
				{
					OnComponentNameChanging(ref value);
					if(!Object.Equals(Entity.ComponentName, value))
					{
						Entity.ComponentName = value;
						AddConditionalIsDirty();
						OnComponentNameChanged();
					}
					RaisePropertyChanged(() => ComponentName);
				}
			}
		}
		public System.String ComponentCode
		{
			get { return Entity != null ? Entity.ComponentCode : default(System.String); }
			set 
			{ 
				if(Entity != null)
				{
					OnComponentCodeChanging(ref value);
					if(!Object.Equals(Entity.ComponentCode, value))
					{
						Entity.ComponentCode = value;
						AddConditionalIsDirty();
						OnComponentCodeChanged();
					}
					RaisePropertyChanged(() => ComponentCode);
				}
			}
		}
		public System.String Maker
		{
			get { return Entity != null ? Entity.Maker : default(System.String); }
			set 
			{ 
				if(Entity != null)
				{
					OnMakerChanging(ref value);
					if(!Object.Equals(Entity.Maker, value))
					{
						Entity.Maker = value;
						AddConditionalIsDirty();
						OnMakerChanged();
					}
					RaisePropertyChanged(() => Maker);
				}
			}
		}
		
		/// <summary>
		/// SystemAreaId follows the same guard, hook, compare, dirty and notify sequence as
		/// ComponentId.
		/// </summary>
		public System.String SystemAreaId
		{
			get { return Entity != null ? Entity.SystemAreaId : default(System.String); }
			set 
			{ 
				if(Entity != null)
				{
					OnSystemAreaIdChanging(ref value);
					if(!Object.Equals(Entity.SystemAreaId, value))
					{
						Entity.SystemAreaId = value;
						AddConditionalIsDirty();
						OnSystemAreaIdChanged();
					}
					RaisePropertyChanged(() => SystemAreaId);
				}
			}
		}
		public System.String ParentComponentId
		{
			get { return Entity != null ? Entity.ParentComponentId : default(System.String); }
			set 
			{ 
				if(Entity != null)
				{
					OnParentComponentIdChanging(ref value);
					if(!Object.Equals(Entity.ParentComponentId, value))
					{
						Entity.ParentComponentId = value;
						AddConditionalIsDirty();
						OnParentComponentIdChanged();
					}
					RaisePropertyChanged(() => ParentComponentId);
				}
			}
		}
		public System.String MakerId
		{
			get { return Entity != null ? Entity.MakerId : default(System.String); }
			set 
			{ 
				if(Entity != null)
				{
					OnMakerIdChanging(ref value);
					if(!Object.Equals(Entity.MakerId, value))
					{
						Entity.MakerId = value;
						AddConditionalIsDirty();
						OnMakerIdChanged();
					}
					RaisePropertyChanged(() => MakerId);
				}
			}
		}
		/// <summary>
		/// VesselId uses the same sequence; a null Entity makes assignments here silently ignored
		/// too.
		/// </summary>
		public System.String VesselId
		{
			get { return Entity != null ? Entity.VesselId : default(System.String); }
			set 
			{ 
				if(Entity != null)
				{
					OnVesselIdChanging(ref value);
					if(!Object.Equals(Entity.VesselId, value))
					{
						Entity.VesselId = value;
						AddConditionalIsDirty();
						OnVesselIdChanged();
					}
					RaisePropertyChanged(() => VesselId);
				}
			}
		}
		public System.String PptId
		{
			get { return Entity != null ? Entity.PptId : default(System.String); }
			set 
			{ 
				if(Entity != null)
				{
					OnPptIdChanging(ref value);
					if(!Object.Equals(Entity.PptId, value))
					{
						Entity.PptId = value;
						AddConditionalIsDirty();
						OnPptIdChanged();
					}
					RaisePropertyChanged(() => PptId);
				}
			}
		}
		public System.String PptType
		{
			get { return Entity != null ? Entity.PptType : default(System.String); }
			set 
			{ 
				if(Entity != null)
				{
					OnPptTypeChanging(ref value);
					if(!Object.Equals(Entity.PptType, value))
					{
						Entity.PptType = value;
						AddConditionalIsDirty();
						OnPptTypeChanged();
					}
					RaisePropertyChanged(() => PptType);
				}
			}
		}

		/// <summary>
		/// Defaults isStartMarkingDirty to true and then runs the three-argument constructor.
		/// </summary>
		public OfficeComponentsOnSystemAreaResponseViewModel(OfficeComponentsOnSystemAreaResponse entity, INavigationContext context) : this(entity, context, true) { }

		/// <summary>
		/// Wraps the supplied entity, passing false as the base's third argument; OnInitialised
		/// runs only after the base constructor has finished.
		/// </summary>
		public OfficeComponentsOnSystemAreaResponseViewModel(OfficeComponentsOnSystemAreaResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
		{
			OnInitialised();
		}

		public OfficeComponentsOnSystemAreaResponseViewModel(INavigationContext context) : this(context, true) { }

		/// <summary>
		/// Creates a fresh entity and passes true as the base's third argument, unlike the
		/// entity-taking constructor; OnCreated runs before OnInitialised.
		/// </summary>
		public OfficeComponentsOnSystemAreaResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new OfficeComponentsOnSystemAreaResponse(), context, true, isStartMarkingDirty, true)
		{
			OnCreated();
			OnInitialised();
		}

		/// <summary>
		/// Uses the base's parameterless constructor and calls neither OnCreated nor OnInitialised,
		/// so no entity is supplied from here.
		/// </summary>
		public OfficeComponentsOnSystemAreaResponseViewModel()
		{
		}

		/// <summary>
		/// Changing hooks run before the equality test and Changed hooks run only after a real
		/// write; both kinds are empty, so they currently alter nothing.
		/// </summary>
		public void OnComponentIdChanging(ref System.String value)
		{
		}
		public void OnComponentIdChanged()
		{
		}
		public void OnComponentNameChanging(ref System.String value)
		{
		}
		public void OnComponentNameChanged()
		{
		}
		public void OnComponentCodeChanging(ref System.String value)
		{
		}
		public void OnComponentCodeChanged()
		{
		}
		public void OnComponentSequenceChanging(ref System.Int32? value)
		{
		}
		public void OnComponentSequenceChanged()
		{
		}
		public void OnPositionChanging(ref System.String value)
		{
		}
		public void OnPositionChanged()
		{
		}
		public void OnComponentClassCodeChanging(ref System.String value)
		{
		}
		public void OnComponentClassCodeChanged()
		{
		}
		public void OnComponentTypeChanging(ref System.String value)
		{
		}
		public void OnComponentTypeChanged()
		{
		}
		public void OnMakerChanging(ref System.String value)
		{
		}
		public void OnMakerChanged()
		{
		}
		public void OnIsCriticalChanging(ref System.Byte? value)
		{
		}
		public void OnIsCriticalChanged()
		{
		}
		public void OnRunningHourCounterChanging(ref System.Boolean? value)
		{
		}
		public void OnRunningHourCounterChanged()
		{
		}
		public void OnRevolutionCounterChanging(ref System.Boolean? value)
		{
		}
		public void OnRevolutionCounterChanged()
		{
		}
		public void OnEventCounterChanging(ref System.Boolean? value)
		{
		}
		public void OnEventCounterChanged()
		{
		}
		public void OnSystemAreaIdChanging(ref System.String value)
		{
		}
		public void OnSystemAreaIdChanged()
		{
		}
		public void OnIsActiveChanging(ref System.Boolean? value)
		{
		}
		public void OnIsActiveChanged()
		{
		}
		public void OnParentComponentIdChanging(ref System.String value)
		{
		}
		public void OnParentComponentIdChanged()
		{
		}
		public void OnDesignerChanging(ref System.String value)
		{
		}
		public void OnDesignerChanged()
		{
		}
		public void OnMakerIdChanging(ref System.String value)
		{
		}
		public void OnMakerIdChanged()
		{
		}
		public void OnVesselIdChanging(ref System.String value)
		{
		}
		public void OnVesselIdChanged()
		{
		}
		public void OnPptIdChanging(ref System.String value)
		{
		}
		public void OnPptIdChanged()
		{
		}
		public void OnPptTypeChanging(ref System.String value)
		{
		}
		public void OnPptTypeChanged()
		{
		}
		/// <summary>
		/// Called last by both constructors that take a context and empty, so construction
		/// currently has no extra side effects.
		/// </summary>
		void OnInitialised()
		{
		}
		/// <summary>
		/// Called only when the view model builds its own new entity, ahead of OnInitialised.
		/// </summary>
		void OnCreated()
		{
		}
	}
}
