/*
 * Wraps a DaughterCraftDetailsResponse entity for binding. Each property reads from the wrapped
 * entity. On set, each property runs a Changing hook that may rewrite the value, writes it to the
 * entity only when it differs, calls AddConditionalIsDirty and a Changed hook, and then raises
 * PropertyChanged. Two lazily built commands open a vessel item through the module navigation
 * service, one keyed by CraftId and one by AssignedToId. The constructors either wrap a given
 * entity or create an empty one, and each ends with OnInitialised. Cleanup drops the cached
 * commands before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
using EvraTo.Framework.Common.Module;
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft
{
	/// <summary>
	/// <see cref="DaughterCraftDetailsResponse"/> entity wrapper class for View Model
	/// </summary>
	public partial class DaughterCraftDetailsResponseViewModel : BaseEntityWrapper<DaughterCraftDetailsResponse>
	{
      /// <summary>
      /// These fields stay null until the command properties are first read. Cleanup resets them to
      /// null, so a later read builds a fresh command.
      /// </summary>
      RelayCommand _navigateVesselCommand;
      RelayCommand _navigateMotherVesselCommand;
			
  
		/// <summary>
		/// Gets / sets <see cref="CraftName"/> entity property with IsDirty support
		/// </summary>
		public string CraftName
		{
			// Returns null instead of throwing when no entity is wrapped. The setter likewise
			// ignores writes in that case, so a bound edit is discarded rather than stored.
			get { return Entity != null ? Entity.CraftName : null; }
			set
			{
				if (Entity != null)
				{
					// The hook receives value by ref, so an implementation can rewrite the
					// incoming value before it is compared and stored. If no implementation
					// exists, the compiler removes the call.
					OnCraftNameChanging(ref value);
					// Assigning the current value again leaves the entity and the dirty state
					// untouched and skips OnCraftNameChanged.
					if (!Equals(Entity.CraftName, value))
					{
						Entity.CraftName = value;
						AddConditionalIsDirty();
						OnCraftNameChanged();
					}
					// Raised even when nothing changed, so a binding whose input a Changing hook
					// rewrote still receives the stored value. Every setter in this class follows
					// this same sequence.
					RaisePropertyChanged(() => CraftName);
				}
			}
		}
  
		/// <summary>
		/// Gets / sets <see cref="CraftId"/> entity property with IsDirty support
		/// </summary>
		public string CraftId
		{
			get { return Entity != null ? Entity.CraftId : null; }
			set
			{
				if (Entity != null)
				{
					OnCraftIdChanging(ref value);
					if (!Equals(Entity.CraftId, value))
					{
						Entity.CraftId = value;
						AddConditionalIsDirty();
						OnCraftIdChanged();
					}
					RaisePropertyChanged(() => CraftId);
				}
			}
		}
  
		/// <summary>
		/// Gets / sets <see cref="AssignedToName"/> entity property with IsDirty support
		/// </summary>
		public string AssignedToName
		{
			get { return Entity != null ? Entity.AssignedToName : null; }
			set
			{
				if (Entity != null)
				{
					OnAssignedToNameChanging(ref value);
					if (!Equals(Entity.AssignedToName, value))
					{
						Entity.AssignedToName = value;
						AddConditionalIsDirty();
						OnAssignedToNameChanged();
					}
					RaisePropertyChanged(() => AssignedToName);
				}
			}
		}
  
		/// <summary>
		/// Gets / sets <see cref="AssignedToId"/> entity property with IsDirty support
		/// </summary>
		public string AssignedToId
		{
			get { return Entity != null ? Entity.AssignedToId : null; }
			set
			{
				if (Entity != null)
				{
					OnAssignedToIdChanging(ref value);
					if (!Equals(Entity.AssignedToId, value))
					{
						Entity.AssignedToId = value;
						AddConditionalIsDirty();
						OnAssignedToIdChanged();
					}
					RaisePropertyChanged(() => AssignedToId);
				}
			}
		}
  
		/// <summary>
		/// Gets / sets <see cref="StartDate"/> entity property with IsDirty support
		/// </summary>
		public DateTime? StartDate
		{
			get { return Entity != null ? Entity.StartDate : default(DateTime?); }
			set
			{
				if (Entity != null)
				{
					OnStartDateChanging(ref value);
					// Equals on two DateTime? values compares their boxed contents, so null
					// against null counts as equal and adds no dirty mark.
					if (!Equals(Entity.StartDate, value))
					{
						Entity.StartDate = value;
						AddConditionalIsDirty();
						OnStartDateChanged();
					}
					RaisePropertyChanged(() => StartDate);
				}
			}
		}
  
		/// <summary>
		/// Gets / sets <see cref="AssignnemtTypeId"/> entity property with IsDirty support
		/// </summary>
		public string AssignnemtTypeId
		{
			get { return Entity != null ? Entity.AssignnemtTypeId : null; }
			set
			{
				if (Entity != null)
				{
					OnAssignnemtTypeIdChanging(ref value);
					if (!Equals(Entity.AssignnemtTypeId, value))
					{
						Entity.AssignnemtTypeId = value;
						AddConditionalIsDirty();
						OnAssignnemtTypeIdChanged();
					}
					RaisePropertyChanged(() => AssignnemtTypeId);
				}
			}
		}
  
		/// <summary>
		/// Gets / sets <see cref="AssignmentType"/> entity property with IsDirty support
		/// </summary>
		public string AssignmentType
		{
			get { return Entity != null ? Entity.AssignmentType : null; }
			set
			{
				if (Entity != null)
				{
					OnAssignmentTypeChanging(ref value);
					if (!Equals(Entity.AssignmentType, value))
					{
						Entity.AssignmentType = value;
						AddConditionalIsDirty();
						OnAssignmentTypeChanged();
					}
					RaisePropertyChanged(() => AssignmentType);
				}
			}
		}
  
		/// <summary>
		/// Gets / sets <see cref="VesselType"/> entity property with IsDirty support
		/// </summary>
		public string VesselType
		{
			get { return Entity != null ? Entity.VesselType : null; }
			set
			{
				if (Entity != null)
				{
					OnVesselTypeChanging(ref value);
					if (!Equals(Entity.VesselType, value))
					{
						Entity.VesselType = value;
						AddConditionalIsDirty();
						OnVesselTypeChanged();
					}
					RaisePropertyChanged(() => VesselType);
				}
			}
		}		

    /// <summary>
    /// Each command is built on first access and then cached. Without a CanExecute predicate the
    /// commands are always enabled, so the blank-id checks live in the navigate methods.
    /// </summary>
    public RelayCommand NavigateVesselCommand { get { return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel)); } }
    public RelayCommand NavigateMotherVesselCommand { get { return _navigateMotherVesselCommand ?? (_navigateMotherVesselCommand = new RelayCommand(NavigateMotherVessel)); } }

    public DaughterCraftDetailsResponseViewModel(DaughterCraftDetailsResponse entity, INavigationContext context)
        : this(entity, context, true)
    {
    }

    /// <summary>
    /// Wraps a caller-supplied entity and passes false as the third base argument, where the
    /// new-entity constructor passes true. The two-argument overload above forwards here with
    /// isStartMarkingDirty set to true.
    /// </summary>
    public DaughterCraftDetailsResponseViewModel(DaughterCraftDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty)
        : base(entity, context, false, isStartMarkingDirty, true)
    {
        OnInitialised();
    }

    /// <summary>
    /// OnCreated runs before OnInitialised, so an OnCreated implementation sees the freshly created
    /// entity first.
    /// </summary>
    public DaughterCraftDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new DaughterCraftDetailsResponse(), context, true, isStartMarkingDirty, true)
    {
        OnCreated();
        OnInitialised();
    }

    private void NavigateVessel()
    {
      // A blank or whitespace CraftId makes the command a no-op instead of navigating with an
      // empty key.
      if (!string.IsNullOrWhiteSpace(CraftId))
      {
        VMService.ModuleNavigationService.Vessel.VesselNavigateItem(CraftId, false, false);
      }
    }

    private void NavigateMotherVessel()
    {
      // Performs the same vessel navigation as NavigateVessel but is keyed by AssignedToId and
      // uses the same blank-id guard.
      if (!string.IsNullOrWhiteSpace(AssignedToId))
      {
        VMService.ModuleNavigationService.Vessel.VesselNavigateItem(AssignedToId, false, false);
      }
    }

    public override void Cleanup()
    {
      // Clearing the cached commands releases their delegates, which refer to this instance. The
      // base cleanup runs last.
      _navigateVesselCommand = null;
      _navigateMotherVesselCommand = null;

      base.Cleanup();
    }

      /// <summary>
      /// Each property has a pair of hooks. Changing runs on every set that has an entity; Changed
      /// runs only when the stored value actually differed.
      /// </summary>
      partial void OnCraftNameChanging(ref string value);
      partial void OnCraftNameChanged();
      partial void OnCraftIdChanging(ref string value);
      partial void OnCraftIdChanged();
      partial void OnAssignedToNameChanging(ref string value);
      partial void OnAssignedToNameChanged();
      partial void OnAssignedToIdChanging(ref string value);
      partial void OnAssignedToIdChanged();
      partial void OnStartDateChanging(ref DateTime? value);
      partial void OnStartDateChanged();
      partial void OnAssignnemtTypeIdChanging(ref string value);
      partial void OnAssignnemtTypeIdChanged();
      partial void OnAssignmentTypeChanging(ref string value);
      partial void OnAssignmentTypeChanged();
      partial void OnVesselTypeChanging(ref string value);
      partial void OnVesselTypeChanged();
  }
}
