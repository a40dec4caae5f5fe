/*
 * Wraps a CharterDetailLookup entity for data binding. Each string property reads straight from
 * Entity and writes straight back to it, so the view model keeps no copy of those values. A setter
 * calls AddConditionalIsDirty only when the new value really differs. It then raises
 * PropertyChanged for that property whether or not anything changed, and it does nothing at all
 * while Entity is null. The two chaining constructors run OnInitialised after the base constructor
 * returns, and AppendedCharterNumber is held on the view model rather than on the entity.
 */
using System;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class CharterDetailLookupViewModel : Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.VoyageReporting.CharterDetailLookup>	{
		
		public string CharterId
		{
			// With no entity wrapped, the bound value is null rather than an exception.
			get { return Entity?.CharterId; }
			set
			{
				// Without an entity the assignment is dropped silently and no notification is
				// raised, so a bound control keeps showing null.
				if (Entity != null)
                {
					// Static Equals compares strings by value, ordinally and case-sensitively, and
					// treats two nulls as equal. For example, setting "A" over "A" skips the dirty
					// call, while "a" over "A" or null over "A" counts as a change.
					if (!Equals(Entity.CharterId, value))
                    {
						Entity.CharterId = value;
						AddConditionalIsDirty();
					}
					// This is raised outside the change check, so even an unchanged assignment
					// notifies listeners; every other entity-backed property in this class follows
					// the same pattern.
					RaisePropertyChanged(() => CharterId);
				}
			}
		}
		
		public string CoyId
		{
			get { return Entity?.CoyId; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.CoyId, value))
                    {
						Entity.CoyId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CoyId);
				}
			}
		}
		
		public string VesId
		{
			get { return Entity?.VesId; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.VesId, value))
                    {
						Entity.VesId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesId);
				}
			}
		}
		
		public string CharterNumber
		{
			get { return Entity?.CharterNumber; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.CharterNumber, value))
                    {
						Entity.CharterNumber = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CharterNumber);
				}
			}
		}
		
		public string CharterName
		{
			get { return Entity?.CharterName; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.CharterName, value))
                    {
						Entity.CharterName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CharterName);
				}
			}
		}
		
		public string CharterType
		{
			get { return Entity?.CharterType; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.CharterType, value))
                    {
						Entity.CharterType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CharterType);
				}
			}
		}
		
		public string StartPort
		{
			get { return Entity?.StartPort; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.StartPort, value))
                    {
						Entity.StartPort = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => StartPort);
				}
			}
		}
		
		public string EndPort
		{
			get { return Entity?.EndPort; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.EndPort, value))
                    {
						Entity.EndPort = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EndPort);
				}
			}
		}
		
		public string CharterVessel
		{
			get { return Entity?.CharterVessel; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.CharterVessel, value))
                    {
						Entity.CharterVessel = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CharterVessel);
				}
			}
		}
		
		public string StartPortName
		{
			get { return Entity?.StartPortName; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.StartPortName, value))
                    {
						Entity.StartPortName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => StartPortName);
				}
			}
		}
		
		public string EndPortName
		{
			get { return Entity?.EndPortName; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.EndPortName, value))
                    {
						Entity.EndPortName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EndPortName);
				}
			}
		}
		
		public string VesselName
		{
			get { return Entity?.VesselName; }
			set
			{
				if (Entity != null)
                {
					if (!Equals(Entity.VesselName, value))
                    {
						Entity.VesselName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselName);
				}
			}
		}

		public string CharterRefNumber
		{
			get { return Entity?.CharterRefNumber; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CharterRefNumber, value))
                    {
						Entity.CharterRefNumber = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CharterRefNumber);
				}
			}
		}

		/// <summary>
		/// Convenience overload for an existing entity that passes true for isStartMarkingDirty.
		/// </summary>
		public CharterDetailLookupViewModel(Contracts.Custom.VoyageReporting.CharterDetailLookup entity, EvraTo.Framework.Common.Services.INavigationContext context)
			: this(entity, context, true) { }

		/// <summary>
		/// Wraps the caller's entity and hands the base false as its third argument, whereas the
		/// context-only constructors pass true together with a newly created entity.
		/// </summary>
		public CharterDetailLookupViewModel(Contracts.Custom.VoyageReporting.CharterDetailLookup entity, EvraTo.Framework.Common.Services.INavigationContext context
			, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty,true)
		{
			// Called last, once the base constructor has finished with entity and context.
			OnInitialised();
		}
		public CharterDetailLookupViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
			: this(context, true) { }
		/// <summary>
		/// Supplies a new CharterDetailLookup instance to the base instead of a caller's entity.
		/// </summary>
		public CharterDetailLookupViewModel(EvraTo.Framework.Common.Services.INavigationContext context
			, bool isStartMarkingDirty)
			: base(new Contracts.Custom.VoyageReporting.CharterDetailLookup(), context, true, isStartMarkingDirty, true)
		{
			OnInitialised();
		}
		/// <summary>
		/// Sets no entity itself and skips OnInitialised, unlike the chained constructors.
		/// </summary>
		public CharterDetailLookupViewModel() { }
		/// <summary>
		/// Backed by a view-model field instead of the entity, so the value is never written into
		/// CharterDetailLookup. It goes through Set rather than AddConditionalIsDirty.
		/// </summary>
		public string AppendedCharterNumber
		{
			get
			{
				return _apppendedCharterNumber;
			}
			set
			{
				
				Set(() => AppendedCharterNumber, ref _apppendedCharterNumber, value);
			}
		}
	}
}
