/*
 * Wraps one office row of the Sentinel dashboard's office view as a bindable view model. Each
 * scalar property reads and writes through to the wrapped SentinelDashboardOfficeViewDetail
 * entity, marks the wrapper dirty only on a real change, and raises PropertyChanged. The
 * constructor runs OnCreated and then OnInitialised, which maps the lowest, average and highest
 * score color strings to KPI values exposed through read-only properties. Per-color vessel counts
 * live in a child collection that Cleanup cleans up and releases before the base cleanup runs. A
 * lazily created command opens active-override details for this office, identified by name.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.SentinelDashboard;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Common.Model.Shared;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard
{
	public partial class SentinelDashboardOfficeViewDetailViewModel : BaseEntityWrapper<SentinelDashboardOfficeViewDetail>
	{
		#region Members

		/// <summary>
		/// Partial hook that runs first in the constructor; if no other part of the class
		/// implements it, the call does nothing.
		/// </summary>
		partial void OnCreated();
		/// <summary>
		/// Backing field for VesselCountPerSentinelColor; in this class body it is assigned only
		/// through the property setter and cleared in Cleanup.
		/// </summary>
		private SpecialisedObservableCollection<SentinelDashboardOfficeViewColorVesselCountViewModel> _vesselCountPerSentinelColor;

		#endregion

		#region Constructors and destructors

		/// <summary>
		/// Always wraps a newly created entity, so every property starts at the entity's defaults
		/// until it is set, and isStartMarkingDirty is passed on to the base wrapper. OnInitialised
		/// must follow base construction because it reads the color properties through Entity, so
		/// the KPIs reflect whatever colors the fresh entity holds at that moment.
		/// </summary>
		public SentinelDashboardOfficeViewDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new SentinelDashboardOfficeViewDetail(), context, true, isStartMarkingDirty, true)
		{
			OnCreated();
			OnInitialised();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the OfficeId property.
        /// </summary>
		/// <value>The OfficeId.</value>
		public string OfficeId
        {
			// With no entity, reading yields null rather than throwing; the same guard appears on
			// every entity-backed getter below.
			get
            {
                return Entity == null ? null : Entity.OfficeId;
            }
			set
            {				
				// With no entity, the assignment is silently dropped and no change notification is
				// raised.
				if (Entity != null)
                {
					// The Changing hook receives the value by ref, so an implementation elsewhere
					// in the class may replace it before it is compared and stored.
					OnOfficeIdChanging(ref value);
                    // Static Equals handles null on either side, so assigning null over null
                    // counts as no change and leaves the dirty state alone.
                    if (!Equals(Entity.OfficeId, value))
                    {
						Entity.OfficeId = value;
						// Dirty marking and the Changed hook run only on a real change; every
						// entity-backed property below follows the same pattern.
						AddConditionalIsDirty();
						OnOfficeIdChanged();
                    }
                    // The notification is raised even when the value was unchanged, so bindings
                    // refresh on every assignment while an entity exists.
                    RaisePropertyChanged(() => OfficeId);
                }
            }
        }
		
		/// <summary>
		/// Gets or sets the OfficeName property.
        /// </summary>
		/// <value>The OfficeName.</value>
		public string OfficeName
        {
			get
            {
                return Entity == null ? null : Entity.OfficeName;
            }
			set
            {				
				if (Entity != null)
                {
					OnOfficeNameChanging(ref value);
                    if (!Equals(Entity.OfficeName, value))
                    {
						Entity.OfficeName = value;
						AddConditionalIsDirty();
						OnOfficeNameChanged();
                    }
                    RaisePropertyChanged(() => OfficeName);
                }
            }
        }
		
		/// <summary>
		/// Gets or sets the TotalVesselCount property.
        /// </summary>
		/// <value>The TotalVesselCount.</value>
		public int? TotalVesselCount
        {
			get
            {
                return Entity == null ? null : Entity.TotalVesselCount;
            }
			set
            {				
				if (Entity != null)
                {
					OnTotalVesselCountChanging(ref value);
                    // Boxed int? values are compared, so 3 against 3 is equal but 3 against null
                    // is not; moving a count to null marks the wrapper dirty.
                    if (!Equals(Entity.TotalVesselCount, value))
                    {
						Entity.TotalVesselCount = value;
						AddConditionalIsDirty();
						OnTotalVesselCountChanged();
                    }
                    RaisePropertyChanged(() => TotalVesselCount);
                }
            }
        }
		
		/// <summary>
		/// Gets or sets the LowestScore property.
        /// </summary>
		/// <value>The LowestScore.</value>
		public decimal? LowestScore
        {
			get
            {
                return Entity == null ? null : Entity.LowestScore;
            }
			set
            {				
				if (Entity != null)
                {
					OnLowestScoreChanging(ref value);
                    // Decimal equality is numeric, so replacing 1.0 with 1.00 counts as no change
                    // even though the scale differs.
                    if (!Equals(Entity.LowestScore, value))
                    {
						Entity.LowestScore = value;
						AddConditionalIsDirty();
						OnLowestScoreChanged();
                    }
                    RaisePropertyChanged(() => LowestScore);
                }
            }
        }
		
		/// <summary>
		/// Gets or sets the LowestScoreColor property.
        /// </summary>
		/// <value>The LowestScoreColor.</value>
		public string LowestScoreColor
        {
			get
            {
                return Entity == null ? null : Entity.LowestScoreColor;
            }
			set
            {				
				if (Entity != null)
                {
					// Within this class body, changing this color does not recompute
					// LowestValueColorKPI; the KPI is derived only when SetLowestValueColorKPI
					// runs.
					OnLowestScoreColorChanging(ref value);
                    if (!Equals(Entity.LowestScoreColor, value))
                    {
						Entity.LowestScoreColor = value;
						AddConditionalIsDirty();
						OnLowestScoreColorChanged();
                    }
                    RaisePropertyChanged(() => LowestScoreColor);
                }
            }
        }
		
		/// <summary>
		/// Gets or sets the AverageScore property.
        /// </summary>
		/// <value>The AverageScore.</value>
		public decimal? AverageScore
        {
			get
            {
                return Entity == null ? null : Entity.AverageScore;
            }
			set
            {				
				if (Entity != null)
                {
					OnAverageScoreChanging(ref value);
                    if (!Equals(Entity.AverageScore, value))
                    {
						Entity.AverageScore = value;
						AddConditionalIsDirty();
						OnAverageScoreChanged();
                    }
                    RaisePropertyChanged(() => AverageScore);
                }
            }
        }
		
		/// <summary>
		/// Gets or sets the AverageScoreColor property.
        /// </summary>
		/// <value>The AverageScoreColor.</value>
		public string AverageScoreColor
        {
			get
            {
                return Entity == null ? null : Entity.AverageScoreColor;
            }
			set
            {				
				if (Entity != null)
                {
					OnAverageScoreColorChanging(ref value);
                    if (!Equals(Entity.AverageScoreColor, value))
                    {
						Entity.AverageScoreColor = value;
						AddConditionalIsDirty();
						OnAverageScoreColorChanged();
                    }
                    RaisePropertyChanged(() => AverageScoreColor);
                }
            }
        }
		
		/// <summary>
		/// Gets or sets the HighestScore property.
        /// </summary>
		/// <value>The HighestScore.</value>
		public decimal? HighestScore
        {
			get
            {
                return Entity == null ? null : Entity.HighestScore;
            }
			set
            {				
				if (Entity != null)
                {
					OnHighestScoreChanging(ref value);
                    if (!Equals(Entity.HighestScore, value))
                    {
						Entity.HighestScore = value;
						AddConditionalIsDirty();
						OnHighestScoreChanged();
                    }
                    RaisePropertyChanged(() => HighestScore);
                }
            }
        }
		
		/// <summary>
		/// Gets or sets the HighestScoreColor property.
        /// </summary>
		/// <value>The HighestScoreColor.</value>
		public string HighestScoreColor
        {
			get
            {
                return Entity == null ? null : Entity.HighestScoreColor;
            }
			set
            {				
				if (Entity != null)
                {
					OnHighestScoreColorChanging(ref value);
                    if (!Equals(Entity.HighestScoreColor, value))
                    {
						Entity.HighestScoreColor = value;
						AddConditionalIsDirty();
						OnHighestScoreColorChanged();
                    }
                    RaisePropertyChanged(() => HighestScoreColor);
                }
            }
        }
		
		/// <summary>
		/// Gets or sets the NewToManagementVesselCount property.
        /// </summary>
		/// <value>The NewToManagementVesselCount.</value>
		public int? NewToManagementVesselCount
        {
			get
            {
                return Entity == null ? null : Entity.NewToManagementVesselCount;
            }
			set
            {				
				if (Entity != null)
                {
					OnNewToManagementVesselCountChanging(ref value);
                    if (!Equals(Entity.NewToManagementVesselCount, value))
                    {
						Entity.NewToManagementVesselCount = value;
						AddConditionalIsDirty();
						OnNewToManagementVesselCountChanged();
                    }
                    RaisePropertyChanged(() => NewToManagementVesselCount);
                }
            }
        }
		
		/// <summary>
		/// Gets or sets the IsAllOfficeRow property.
        /// </summary>
		/// <value>The IsAllOfficeRow.</value>
		public bool IsAllOfficeRow
        {
			get
            {
                // A bool cannot be null, so a missing entity reads as false, which a view cannot
                // tell apart from a row that is not the all-office row.
                return Entity == null ? false : Entity.IsAllOfficeRow;
            }
			set
            {				
				if (Entity != null)
                {
					OnIsAllOfficeRowChanging(ref value);
                    if (!Equals(Entity.IsAllOfficeRow, value))
                    {
						Entity.IsAllOfficeRow = value;
						AddConditionalIsDirty();
						OnIsAllOfficeRowChanged();
                    }
                    RaisePropertyChanged(() => IsAllOfficeRow);
                }
            }
        }

		/// <summary>
		/// Gets or sets the ActiveOverrideCount property.
		/// </summary>
		/// <value>The ActiveOverrideCount.</value>
		public string ActiveOverrideCount
		{
			get
			{
				return Entity == null ? null : Entity.ActiveOverrideCount;
			}
			set
			{
				if (Entity != null)
				{
					OnActiveOverrideCountChanging(ref value);
					if (!Equals(Entity.ActiveOverrideCount, value))
					{
						Entity.ActiveOverrideCount = value;
						AddConditionalIsDirty();
						OnActiveOverrideCountChanged();
					}
					RaisePropertyChanged(() => ActiveOverrideCount);
				}
			}
		}

		/// <summary>
		/// Gets or sets the VesselCountPerSentinelColor property.
        /// </summary>
		/// <value>The VesselCountPerSentinelColor.</value>
		public SpecialisedObservableCollection<SentinelDashboardOfficeViewColorVesselCountViewModel> VesselCountPerSentinelColor
        {
            get { return _vesselCountPerSentinelColor; }
            // MvvmLight's Set replaces the field and raises PropertyChanged only when the new
            // collection differs from the current one.
            set { Set(() => VesselCountPerSentinelColor, ref _vesselCountPerSentinelColor, value); }
        }

		/// <summary>
		/// Derived KPI for the lowest score color, with no setter; it changes only through
		/// SetLowestValueColorKPI, which also raises the notification.
		/// </summary>
		private KPI _lowestValueColorKPI;

		public KPI LowestValueColorKPI
		{
			get => _lowestValueColorKPI;
		}

		private KPI _averageValueColorKPI;

		public KPI AverageValueColorKPI
		{
			get => _averageValueColorKPI;
		}

		private KPI _highestValueColorKPI;

		public KPI HighestValueColorKPI
		{
			get => _highestValueColorKPI;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Called once from the constructor; the three mappings are independent of one another, so
		/// their order does not matter.
		/// </summary>
		private void OnInitialised()
		{
			SetLowestValueColorKPI();
			SetAverageValueColorKPI();
			SetHighestValueColorKPI();
		}

		private void SetLowestValueColorKPI()
		{
			// Null, empty and whitespace-only colors all map to KPI.None before any comparison is
			// made.
			if (string.IsNullOrWhiteSpace(LowestScoreColor))
            {
				_lowestValueColorKPI = KPI.None;
            }
			else
            {
				// The comparison is exact, ordinal and case-sensitive against each
				// SentinelDashboardColor key string, so a value that differs from the Red key only
				// in letter case falls through to None.
				if (LowestScoreColor == EnumsHelper.GetKeyValue(SentinelDashboardColor.Red))
                {
					_lowestValueColorKPI = KPI.ActiveRed;
				}
				else if (LowestScoreColor == EnumsHelper.GetKeyValue(SentinelDashboardColor.Amber))
                {
					_lowestValueColorKPI = KPI.ActiveAmber;
                }
				else if (LowestScoreColor == EnumsHelper.GetKeyValue(SentinelDashboardColor.Green))
                {
					_lowestValueColorKPI = KPI.ActiveGreen;
				}
				else
                {
					// Any string other than the Red, Amber and Green keys also yields None, so an
					// unknown code is shown the same way as a missing one.
					_lowestValueColorKPI = KPI.None;
				}
			}
			// The field is written directly, so this explicit notification is the only way
			// bindings on LowestValueColorKPI learn of the new value.
			RaisePropertyChanged(() => LowestValueColorKPI);
		}

		/// <summary>
		/// Applies the same mapping as SetLowestValueColorKPI to AverageScoreColor and stores the
		/// result in _averageValueColorKPI.
		/// </summary>
		private void SetAverageValueColorKPI()
		{
			if (string.IsNullOrWhiteSpace(AverageScoreColor))
			{
				_averageValueColorKPI = KPI.None;
			}
			else
			{
				if (AverageScoreColor == EnumsHelper.GetKeyValue(SentinelDashboardColor.Red))
				{
					_averageValueColorKPI = KPI.ActiveRed;
				}
				else if (AverageScoreColor == EnumsHelper.GetKeyValue(SentinelDashboardColor.Amber))
				{
					_averageValueColorKPI = KPI.ActiveAmber;
				}
				else if (AverageScoreColor == EnumsHelper.GetKeyValue(SentinelDashboardColor.Green))
				{
					_averageValueColorKPI = KPI.ActiveGreen;
				}
				else
				{
					_averageValueColorKPI = KPI.None;
				}
			}
			RaisePropertyChanged(() => AverageValueColorKPI);
		}

		/// <summary>
		/// Applies the same mapping again, to HighestScoreColor.
		/// </summary>
		private void SetHighestValueColorKPI()
		{
			if (string.IsNullOrWhiteSpace(HighestScoreColor))
			{
				_highestValueColorKPI = KPI.None;
			}
			else
			{
				if (HighestScoreColor == EnumsHelper.GetKeyValue(SentinelDashboardColor.Red))
				{
					_highestValueColorKPI = KPI.ActiveRed;
				}
				else if (HighestScoreColor == EnumsHelper.GetKeyValue(SentinelDashboardColor.Amber))
				{
					_highestValueColorKPI = KPI.ActiveAmber;
				}
				else if (HighestScoreColor == EnumsHelper.GetKeyValue(SentinelDashboardColor.Green))
				{
					_highestValueColorKPI = KPI.ActiveGreen;
				}
				else
				{
					_highestValueColorKPI = KPI.None;
				}
			}
			RaisePropertyChanged(() => HighestValueColorKPI);
		}

		#endregion

		#region Commands

		private RelayCommand _navigateActiveOverrideDetailsCommand;

		/// <summary>
		/// The command is created on first access and cached, so every read returns the same
		/// instance. It has no CanExecute predicate, so it stays enabled even when OfficeName is
		/// blank.
		/// </summary>
		public RelayCommand NavigateActiveOverrideDetailsCommand => _navigateActiveOverrideDetailsCommand ?? (_navigateActiveOverrideDetailsCommand = new RelayCommand(NavigateActiveOverrideDetails));

		private void NavigateActiveOverrideDetails()
        {
			// Navigation is skipped without feedback when OfficeName is null, empty or whitespace;
			// the target receives the office by name only, not by OfficeId.
			if (!string.IsNullOrWhiteSpace(OfficeName))
            {
				var sentinelDashboardNavigationParameter = new SentinelDashboardNavigationParameter()
				{
                    OfficeName = this.OfficeName
				};

				// The current NavigationContext is passed along with the parameter so the
				// destination opens within the same context.
				VMService.ModuleNavigationService.SentinelDashboard.NavigateActiveOverrideDetails(
                    NavigationContext,
					sentinelDashboardNavigationParameter);
			}
		}

		#endregion

		/// <summary>
		/// The child collection is cleaned up and its reference dropped before base.Cleanup runs.
		/// The null check means a second call skips the collection step.
		/// </summary>
		public override void Cleanup()
        {
            if (_vesselCountPerSentinelColor != null)
            {
                _vesselCountPerSentinelColor.Cleanup();
                _vesselCountPerSentinelColor = null;
            }

            base.Cleanup();
        }
		/// <summary>
		/// Changing and Changed hook declarations for each entity-backed property; any hook without
		/// an implementation turns its setter call into a no-op.
		/// </summary>
		partial void OnOfficeIdChanging(ref string value);
		partial void OnOfficeIdChanged();
		partial void OnOfficeNameChanging(ref string value);
		partial void OnOfficeNameChanged();
		partial void OnTotalVesselCountChanging(ref int? value);
		partial void OnTotalVesselCountChanged();
		partial void OnLowestScoreChanging(ref decimal? value);
		partial void OnLowestScoreChanged();
		partial void OnLowestScoreColorChanging(ref string value);
		partial void OnLowestScoreColorChanged();
		partial void OnAverageScoreChanging(ref decimal? value);
		partial void OnAverageScoreChanged();
		partial void OnAverageScoreColorChanging(ref string value);
		partial void OnAverageScoreColorChanged();
		partial void OnHighestScoreChanging(ref decimal? value);
		partial void OnHighestScoreChanged();
		partial void OnHighestScoreColorChanging(ref string value);
		partial void OnHighestScoreColorChanged();
		partial void OnNewToManagementVesselCountChanging(ref int? value);
		partial void OnNewToManagementVesselCountChanged();
		partial void OnIsAllOfficeRowChanging(ref bool value);
		partial void OnIsAllOfficeRowChanged();
		partial void OnActiveOverrideCountChanging(ref string value);
		partial void OnActiveOverrideCountChanged();
	}
}
