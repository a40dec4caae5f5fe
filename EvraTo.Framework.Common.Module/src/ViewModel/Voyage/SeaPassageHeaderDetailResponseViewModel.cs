/*
 * Wraps a SeaPassageHeaderDetailResponse for binding: each property reads from the entity, and on
 * set it writes through, marks the wrapper dirty and raises change notification. Each setter runs
 * a Changing hook that may rewrite the incoming value, compares it with the stored one, and only
 * on a real change writes, marks dirty and calls a Changed hook. Two commands, created on demand,
 * open voyage and charter views read-only, using VoyId, VesId, ChtId and this wrapper's ID. The
 * constructors either create a new empty entity or wrap a given one, and only the first path runs
 * OnCreated and OnInitialised.
 */
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using Microsoft.Practices.ObjectBuilder2;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage
{
	public partial class SeaPassageHeaderDetailResponseViewModel : BaseEntityWrapper<SeaPassageHeaderDetailResponse>
	{
		/// <summary>
		/// When Entity is null the set is dropped without notification. Setting the current value
		/// again skips the dirty mark but still raises PropertyChanged.
		/// </summary>
		public string VesId  
		{ 
			get { return Entity == null ? default(string) : Entity.VesId; }
			set 
			{
				if (Entity != null)
				{
				// The hook runs before the comparison, so a value it rewrites to the stored one
				// counts as no change and leaves the dirty state alone.
				OnVesIdChanging(ref value);    
				if (!Equals(Entity.VesId, value))
				{
					Entity.VesId = value;
					// The dirty mark comes before the Changed hook, so the hook already sees the
					// item as edited.
					AddConditionalIsDirty();
					OnVesIdChanged();
				}
				// Notification is raised even when nothing changed, so a binding re-reads the
				// stored value after a Changing hook has altered or rejected its input.
				RaisePropertyChanged(() => VesId);
				}
			}
		}
		public string PosId  
		{ 
			get { return Entity == null ? default(string) : Entity.PosId; }
			set 
			{
				if (Entity != null)
				{
				OnPosIdChanging(ref value);    
				if (!Equals(Entity.PosId, value))
				{
					Entity.PosId = value;
					AddConditionalIsDirty();
					OnPosIdChanged();
				}
				RaisePropertyChanged(() => PosId);
				}
			}
		}
		public string PlaId  
		{ 
			get { return Entity == null ? default(string) : Entity.PlaId; }
			set 
			{
				if (Entity != null)
				{
				OnPlaIdChanging(ref value);    
				if (!Equals(Entity.PlaId, value))
				{
					Entity.PlaId = value;
					AddConditionalIsDirty();
					OnPlaIdChanged();
				}
				RaisePropertyChanged(() => PlaId);
				}
			}
		}
		public string ChtId  
		{ 
			get { return Entity == null ? default(string) : Entity.ChtId; }
			set 
			{
				if (Entity != null)
				{
				OnChtIdChanging(ref value);    
				if (!Equals(Entity.ChtId, value))
				{
					Entity.ChtId = value;
					AddConditionalIsDirty();
					OnChtIdChanged();
				}
				RaisePropertyChanged(() => ChtId);
				}
			}
		}
		public string ActivityName  
		{ 
			get { return Entity == null ? default(string) : Entity.ActivityName; }
			set 
			{
				if (Entity != null)
				{
				OnActivityNameChanging(ref value);    
				if (!Equals(Entity.ActivityName, value))
				{
					Entity.ActivityName = value;
					AddConditionalIsDirty();
					OnActivityNameChanged();
				}
				RaisePropertyChanged(() => ActivityName);
				}
			}
		}
		public string VoyId  
		{ 
			get { return Entity == null ? default(string) : Entity.VoyId; }
			set 
			{
				if (Entity != null)
				{
				OnVoyIdChanging(ref value);    
				if (!Equals(Entity.VoyId, value))
				{
					Entity.VoyId = value;
					AddConditionalIsDirty();
					OnVoyIdChanged();
				}
				RaisePropertyChanged(() => VoyId);
				}
			}
		}
		public string VoyNumber  
		{ 
			get { return Entity == null ? default(string) : Entity.VoyNumber; }
			set 
			{
				if (Entity != null)
				{
				OnVoyNumberChanging(ref value);    
				if (!Equals(Entity.VoyNumber, value))
				{
					Entity.VoyNumber = value;
					AddConditionalIsDirty();
					OnVoyNumberChanged();
				}
				RaisePropertyChanged(() => VoyNumber);
				}
			}
		}
		public string CharterName  
		{ 
			get { return Entity == null ? default(string) : Entity.CharterName; }
			set 
			{
				if (Entity != null)
				{
				OnCharterNameChanging(ref value);    
				if (!Equals(Entity.CharterName, value))
				{
					Entity.CharterName = value;
					AddConditionalIsDirty();
					OnCharterNameChanged();
				}
				RaisePropertyChanged(() => CharterName);
				}
			}
		}
		public string CharterCruiseNo  
		{ 
			get { return Entity == null ? default(string) : Entity.CharterCruiseNo; }
			set 
			{
				if (Entity != null)
				{
				OnCharterCruiseNoChanging(ref value);    
				if (!Equals(Entity.CharterCruiseNo, value))
				{
					Entity.CharterCruiseNo = value;
					AddConditionalIsDirty();
					OnCharterCruiseNoChanged();
				}
				RaisePropertyChanged(() => CharterCruiseNo);
				}
			}
		}
		/// <summary>
		/// Equals on DateTime compares ticks only and ignores Kind, so 10:00 Utc replaced by 10:00
		/// Local is not a change and does not mark the item dirty.
		/// </summary>
		public DateTime? CharterFromDate  
		{ 
			get { return Entity == null ? default(DateTime?) : Entity.CharterFromDate; }
			set 
			{
				if (Entity != null)
				{
				OnCharterFromDateChanging(ref value);    
				if (!Equals(Entity.CharterFromDate, value))
				{
					Entity.CharterFromDate = value;
					AddConditionalIsDirty();
					OnCharterFromDateChanged();
				}
				RaisePropertyChanged(() => CharterFromDate);
				}
			}
		}
		public DateTime? CharterToDate  
		{ 
			get { return Entity == null ? default(DateTime?) : Entity.CharterToDate; }
			set 
			{
				if (Entity != null)
				{
				OnCharterToDateChanging(ref value);    
				if (!Equals(Entity.CharterToDate, value))
				{
					Entity.CharterToDate = value;
					AddConditionalIsDirty();
					OnCharterToDateChanged();
				}
				RaisePropertyChanged(() => CharterToDate);
				}
			}
		}
		/// <summary>
		/// StartDate and EndDate are stored independently, and no ordering between them is checked
		/// here.
		/// </summary>
		public DateTime? StartDate  
		{ 
			get { return Entity == null ? default(DateTime?) : Entity.StartDate; }
			set 
			{
				if (Entity != null)
				{
				OnStartDateChanging(ref value);    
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
		public DateTime? EndDate  
		{ 
			get { return Entity == null ? default(DateTime?) : Entity.EndDate; }
			set 
			{
				if (Entity != null)
				{
				OnEndDateChanging(ref value);    
				if (!Equals(Entity.EndDate, value))
				{
					Entity.EndDate = value;
					AddConditionalIsDirty();
					OnEndDateChanged();
				}
				RaisePropertyChanged(() => EndDate);
				}
			}
		}
		/// <summary>
		/// This is nullable, so a response can leave the loaded state unknown, separately from true
		/// or false.
		/// </summary>
		public bool? IsVesselLoadedFlag  
		{ 
			// Boxed nullable comparison treats null and false as different, so moving from null to
			// false marks the item dirty and runs the Changed hook.
			get { return Entity == null ? default(bool?) : Entity.IsVesselLoadedFlag; }
			set 
			{
				if (Entity != null)
				{
				OnIsVesselLoadedFlagChanging(ref value);    
				if (!Equals(Entity.IsVesselLoadedFlag, value))
				{
					Entity.IsVesselLoadedFlag = value;
					AddConditionalIsDirty();
					OnIsVesselLoadedFlagChanged();
				}
				RaisePropertyChanged(() => IsVesselLoadedFlag);
				}
			}
		}

		/// <summary>
		/// The field holds the command so that bindings get the same instance on every read while
		/// the wrapper is alive.
		/// </summary>
		private RelayCommand _viewVoyageDetailsCommand;
		public RelayCommand ViewVoyageDetailsCommand
		{
			get
			{
				// The command is created on first access and then cached. Cleanup drops it, so a
				// later access creates a new one.
				return _viewVoyageDetailsCommand ?? (_viewVoyageDetailsCommand = new RelayCommand(ViewVoyageDetails));
			}
		}

		private RelayCommand _viewCharterDetailsCommand;
		public RelayCommand ViewCharterDetailsCommand
		{
			get
			{
				// This follows the same lazy pattern as the voyage command, with its own field, so
				// each command is created independently.
				return _viewCharterDetailsCommand ?? (_viewCharterDetailsCommand = new RelayCommand(ViewCharterDetails));
			}
		}
		/// <summary>
		/// The entity starts as an empty SeaPassageHeaderDetailResponse. The bound data is expected
		/// to be supplied after construction.
		/// </summary>
		public SeaPassageHeaderDetailResponseViewModel (INavigationContext context, bool isStartMarkingDirty) : base(new SeaPassageHeaderDetailResponse(), context, true, isStartMarkingDirty, true)
		{
			// Both hooks run after the base constructor has set up the new entity, so they can
			// read and write its properties.
			OnCreated();
			OnInitialised();
		}
		/// <summary>
		/// Opens the voyage for viewing only. CanEditView is false, and this item's ID is passed as
		/// the parent identifier.
		/// </summary>
		private void ViewVoyageDetails()
		{
			// VoyId and VesId are read when the command runs, not when it was created, so edits
			// made after the first access are what gets passed.
			VMService.ModuleNavigationService.VoyageReporting.NavigateToAddEditVoyageCruise(NavigationContext, new VoyageListParameter { VoyageId = VoyId, VesselId = VesId, ParentId = ID, CanEditView = false });
		}

		/// <summary>
		/// Opens the charter for this vessel in a non-editable view. The final false argument is
		/// the counterpart of CanEditView in ViewVoyageDetails, and ID is passed as the parent
		/// identifier.
		/// </summary>
		private void ViewCharterDetails()
		{
			// VesId and ChtId are read at execution time, in the same way as for the voyage view,
			// and are passed on whatever their values are, null included.
			VMService.ModuleNavigationService.VoyageReporting.OpenAddEditCharterCruiseView(NavigationContext, VesId, ChtId, ID, false);
		}
		/// <summary>
		/// The cached commands are released before the base cleanup. Any access after this point
		/// builds fresh commands.
		/// </summary>
		public override void Cleanup()
		{
			// Clearing the fields does not change the commands that existing bindings already
			// hold. Only later reads of the properties get new instances.
			_viewVoyageDetailsCommand = null;
			_viewCharterDetailsCommand = null;
			base.Cleanup();
		}

		/// <summary>
		/// A Changing hook receives the value by ref so it can replace it. Partial methods without
		/// an implementation are removed together with their calls.
		/// </summary>
		partial void OnVesIdChanging(ref string value);
		partial void OnVesIdChanged();
		partial void OnPosIdChanging(ref string value);
		partial void OnPosIdChanged();
		partial void OnPlaIdChanging(ref string value);
		partial void OnPlaIdChanged();
		partial void OnChtIdChanging(ref string value);
		partial void OnChtIdChanged();
		partial void OnActivityNameChanging(ref string value);
		partial void OnActivityNameChanged();
		partial void OnVoyIdChanging(ref string value);
		partial void OnVoyIdChanged();
		partial void OnVoyNumberChanging(ref string value);
		partial void OnVoyNumberChanged();
		partial void OnCharterNameChanging(ref string value);
		partial void OnCharterNameChanged();
		partial void OnCharterCruiseNoChanging(ref string value);
		partial void OnCharterCruiseNoChanged();
		partial void OnCharterFromDateChanging(ref DateTime? value);
		partial void OnCharterFromDateChanged();
		partial void OnCharterToDateChanging(ref DateTime? value);
		partial void OnCharterToDateChanged();
		partial void OnStartDateChanging(ref DateTime? value);
		partial void OnStartDateChanged();
		partial void OnEndDateChanging(ref DateTime? value);
		partial void OnEndDateChanged();
		partial void OnIsVesselLoadedFlagChanging(ref bool? value);
		partial void OnIsVesselLoadedFlagChanged();

        /// <summary>
        /// This passes true for isStartMarkingDirty and goes through the constructor that creates a
        /// new entity, so OnCreated and OnInitialised both run.
        /// </summary>
        public SeaPassageHeaderDetailResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// This wraps the given entity and passes true for isStartMarkingDirty, so tracking starts
        /// as soon as the wrapper exists.
        /// </summary>
        public SeaPassageHeaderDetailResponseViewModel(SeaPassageHeaderDetailResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// The third base argument is false here, unlike the new-entity constructor, and neither
        /// OnCreated nor OnInitialised is called, so setup in those hooks does not run for wrapped
        /// entities.
        /// </summary>
        public SeaPassageHeaderDetailResponseViewModel(SeaPassageHeaderDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
    }
}
