/*
 * Wraps one vessel's lube oil consumption dashboard response as a bindable view model. It exposes
 * the response's fields as change-notifying properties and turns its previous-month grade category
 * statistics into clickable tile data. Each constructor runs OnInitialised once, which derives the
 * vessel age and status colour, fills a shared Parameters dictionary, and builds four per-category
 * tile lists plus a mapped-components tile, all wired to ActionMethod. A tile click flips that
 * tile's arrow and is forwarded to whatever delegate the owner has placed in ActionCommandMethod.
 * Commands load the master and chief engineer names asynchronously or open other views, and
 * Cleanup releases the child view models and commands.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.LubeOilConsumption
{
	public partial class LubeOilConsumptionDashboardResponseViewModel : BaseEntityWrapper<LubeOilConsumptionDashboardResponse>
	{
		/// <summary>
		/// Callback supplied by the owner. RaiseActionCommandMethod reads it at click time, so it
		/// may be set after construction even though the tiles were already wired to ActionMethod.
		/// If it is left null, clicks still flip the arrow but go nowhere else.
		/// </summary>
		public Action<LandingPageDetails> ActionCommandMethod;

		/// <summary>
		/// Entity-backed properties in this class share one pattern. Reads return null (or false)
		/// when no entity is wrapped, and writes are ignored without an entity. A changed value is
		/// stored on the entity and marked through AddConditionalIsDirty. PropertyChanged is raised
		/// on every write while an entity is present, even when the value was equal.
		/// </summary>
		public string VesselId
		{
			get
			{
				return Entity != null ? Entity.VesselId : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.VesselId, value))
					{
						Entity.VesselId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselId);
				}
			}
		}

		public string VesselName
		{
			get
			{
				return Entity != null ? Entity.VesselName : null;
			}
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

		public string VesselTypeDescription
		{
			get
			{
				return Entity != null ? Entity.VesselTypeDescription : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.VesselTypeDescription, value))
					{
						Entity.VesselTypeDescription = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselTypeDescription);
				}
			}
		}

		/// <summary>
		/// Feeds VesselAge only once, in OnInitialised, so assigning a new date later does not
		/// recompute the age. NavigateVoyageReport passes on whatever value is current when it
		/// runs.
		/// </summary>
		public DateTime? VesselBuiltDate
		{
			get
			{
				return Entity == null ? null : Entity.VesselBuiltDate;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.VesselBuiltDate, value))
					{
						Entity.VesselBuiltDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VesselBuiltDate);
				}
			}
		}

		/// <summary>
		/// Held on the view model, not the entity, so setting it never marks the wrapper dirty. It
		/// is computed from VesselBuiltDate when the view model is initialised.
		/// </summary>
		private int _vesselAge;
		public int VesselAge
		{
			get
			{
				return _vesselAge;
			}
			set
			{
				Set(() => VesselAge, ref _vesselAge, value);
			}
		}

		/// <summary>
		/// Filled by GetVesselMasterAsync from the senior officer list. It stays null until
		/// VesselMasterCommand has run, and it is reset to null when the lookup returns nothing.
		/// </summary>
		private String _vesselMasterName;
		public String VesselMasterName
		{
			get
			{
				return _vesselMasterName;
			}
			set
			{
				Set(() => VesselMasterName, ref _vesselMasterName, value);
			}
		}

		private String _chiefEnggName;

		public String ChiefEnggName
		{
			get
			{
				return _chiefEnggName;
			}
			set
			{
				Set(() => ChiefEnggName, ref _chiefEnggName, value);
			}
		}

		/// <summary>
		/// Assigned from outside. This view model calls its Cleanup and drops the reference when it
		/// is cleaned up itself.
		/// </summary>
		private VesselSentinelScoreResponseViewModel _vesselSentinelValue;
		public VesselSentinelScoreResponseViewModel VesselSentinelValue
		{
			get
			{
				return _vesselSentinelValue;
			}
			set
			{
				Set(() => VesselSentinelValue, ref _vesselSentinelValue, value);
			}
		}

		/// <summary>
		/// One dictionary shared by reference with every tile built in OnInitialised, so its
		/// entries serve as the navigation arguments for all of them. Values are copied in once, so
		/// later changes to VesselId or VesselName do not reach it. Replacing the dictionary
		/// through this setter does not update tiles already built.
		/// </summary>
		private Dictionary<string, object> _parameters;
		public Dictionary<string, object> Parameters
		{
			get
			{
				return _parameters;
			}
			set
			{
				Set(() => Parameters, ref _parameters, value);
			}
		}

		public int? VoiRatingValue
		{
			get
			{
				return Entity == null ? null : Entity.VoiRatingValue;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.VoiRatingValue, value))
					{
						Entity.VoiRatingValue = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VoiRatingValue);
				}
			}
		}

		public string VoiRatingColor
		{
			get
			{
				return Entity != null ? Entity.VoiRatingColor : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.VoiRatingColor, value))
					{
						Entity.VoiRatingColor = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VoiRatingColor);
				}
			}
		}

		public string VoiRatingId
		{
			get
			{
				return Entity != null ? Entity.VoiRatingId : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.VoiRatingId, value))
					{
						Entity.VoiRatingId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VoiRatingId);
				}
			}
		}

		public string VoiRatingImpact
		{
			get
			{
				return Entity != null ? Entity.VoiRatingImpact : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.VoiRatingImpact, value))
					{
						Entity.VoiRatingImpact = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => VoiRatingImpact);
				}
			}
		}

		public bool? IsNextPositionAvailable
		{
			get
			{
				return Entity == null ? null : Entity.IsNextPositionAvailable;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.IsNextPositionAvailable, value))
					{
						Entity.IsNextPositionAvailable = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsNextPositionAvailable);
				}
			}
		}

		public decimal? RightShipValue
		{
			get
			{
				return Entity == null ? null : Entity.RightShipValue;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.RightShipValue, value))
					{
						Entity.RightShipValue = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RightShipValue);
				}
			}
		}

		public string GHGRating
		{
			get
			{
				return Entity != null ? Entity.GHGRating : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.GHGRating, value))
					{
						Entity.GHGRating = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => GHGRating);
				}
			}
		}

		public string GHGRatingBackgroundColor
		{
			get
			{
				return Entity != null ? Entity.GHGRatingBackgroundColor : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.GHGRatingBackgroundColor, value))
					{
						Entity.GHGRatingBackgroundColor = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => GHGRatingBackgroundColor);
				}
			}
		}

		public string GHGRatingFontColor
		{
			get
			{
				return Entity != null ? Entity.GHGRatingFontColor : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.GHGRatingFontColor, value))
					{
						Entity.GHGRatingFontColor = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => GHGRatingFontColor);
				}
			}
		}

		public decimal? CiiRatingValue
		{
			get
			{
				return Entity == null ? null : Entity.CiiRatingValue;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CiiRatingValue, value))
					{
						Entity.CiiRatingValue = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CiiRatingValue);
				}
			}
		}

		public string CiiRatingGrade
		{
			get
			{
				return Entity != null ? Entity.CiiRatingGrade : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CiiRatingGrade, value))
					{
						Entity.CiiRatingGrade = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CiiRatingGrade);
				}
			}
		}

		public string CiiRatingColor
		{
			get
			{
				return Entity != null ? Entity.CiiRatingColor : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CiiRatingColor, value))
					{
						Entity.CiiRatingColor = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CiiRatingColor);
				}
			}
		}

		public decimal? CiiAttainedValue
		{
			get
			{
				return Entity == null ? null : Entity.CiiAttainedValue;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CiiAttainedValue, value))
					{
						Entity.CiiAttainedValue = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CiiAttainedValue);
				}
			}
		}

		public string PlkIdRecordType
		{
			get
			{
				return Entity != null ? Entity.PlkIdRecordType : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.PlkIdRecordType, value))
					{
						Entity.PlkIdRecordType = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PlkIdRecordType);
				}
			}
		}

		public string StatusId
		{
			get
			{
				return Entity != null ? Entity.StatusId : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.StatusId, value))
					{
						Entity.StatusId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => StatusId);
				}
			}
		}

		public string StatusName
		{
			get
			{
				return Entity != null ? Entity.StatusName : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.StatusName, value))
					{
						Entity.StatusName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => StatusName);
				}
			}
		}

		/// <summary>
		/// Non-nullable flag that reads false both when the entity says false and when there is no
		/// entity, so the two cases cannot be told apart here.
		/// </summary>
		public bool IsLubeOilSetupDone
		{
			get
			{
				return Entity != null ? Entity.IsLubeOilSetupDone : false;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.IsLubeOilSetupDone, value))
					{
						Entity.IsLubeOilSetupDone = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsLubeOilSetupDone);
				}
			}
		}

		public bool IsCurrentRobAdded
		{
			get
			{
				return Entity != null ? Entity.IsCurrentRobAdded : false;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.IsCurrentRobAdded, value))
					{
						Entity.IsCurrentRobAdded = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsCurrentRobAdded);
				}
			}
		}

		/// <summary>
		/// Set only in OnInitialised from StatusId, so a later StatusId change leaves the colour
		/// unchanged. Notification is raised by hand because there is no setter to do it.
		/// </summary>
		private KPI _statusColor;
		public KPI StatusColor
		{
			get
			{
				return _statusColor;
			}
		}

		public DateTime? CurrentReadingDate
		{
			get
			{
				return Entity == null ? null : Entity.CurrentReadingDate;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CurrentReadingDate, value))
					{
						Entity.CurrentReadingDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CurrentReadingDate);
				}
			}
		}

		public DateTime? PreviousReadingDate
		{
			get
			{
				return Entity == null ? null : Entity.PreviousReadingDate;
			}
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.PreviousReadingDate, value))
					{
						Entity.PreviousReadingDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PreviousReadingDate);
				}
			}
		}

		/// <summary>
		/// A null count becomes 0 in the MappedComponents tile through GetValueOrDefault.
		/// </summary>
		public int? MappedLubeOilComponentCount { get { return Entity == null ? null : Entity.MappedLubeOilComponentCount; } set { if (Entity != null) { if (!Equals(Entity.MappedLubeOilComponentCount, value)) { Entity.MappedLubeOilComponentCount = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => MappedLubeOilComponentCount); } } }
		/// <summary>
		/// The selection flags below are view state kept in fields, not on the entity, so toggling
		/// them never calls AddConditionalIsDirty.
		/// </summary>
		private bool _isPreviousMonthGradesInUseSelected;

		public bool IsPreviousMonthGradesInUseSelected
		{
			get
			{
				return _isPreviousMonthGradesInUseSelected;
			}
			set
			{
				Set(() => IsPreviousMonthGradesInUseSelected, ref _isPreviousMonthGradesInUseSelected, value);
			}
		}

		private bool _isPreviousMonthTotalSupplySelected;

		public bool IsPreviousMonthTotalSupplySelected
		{
			get
			{
				return _isPreviousMonthTotalSupplySelected;
			}
			set
			{
				Set(() => IsPreviousMonthTotalSupplySelected, ref _isPreviousMonthTotalSupplySelected, value);
			}
		}

		private bool _isPreviousMonthTotalAdjustmentSelected;

		public bool IsPreviousMonthTotalAdjustmentSelected
		{
			get
			{
				return _isPreviousMonthTotalAdjustmentSelected;
			}
			set
			{
				Set(() => IsPreviousMonthTotalAdjustmentSelected, ref _isPreviousMonthTotalAdjustmentSelected, value);
			}
		}

		private bool _isPreviousMonthTotalConsumptionSelected;

		public bool IsPreviousMonthTotalConsumptionSelected
		{
			get
			{
				return _isPreviousMonthTotalConsumptionSelected;
			}
			set
			{
				Set(() => IsPreviousMonthTotalConsumptionSelected, ref _isPreviousMonthTotalConsumptionSelected, value);
			}
		}

		private bool _isSelected;
		public bool IsSelected
		{
			get
			{
				return _isSelected;
			}
			set
			{
				Set(() => IsSelected, ref _isSelected, value);
			}
		}

		private bool _isMappedComponentSelected;
		public bool IsMappedComponentSelected
		{
			get
			{
				return _isMappedComponentSelected;
			}
			set
			{
				Set(() => IsMappedComponentSelected, ref _isMappedComponentSelected, value);
			}
		}

		private bool _isPreviousMonthTotalClosingStockSelected;
		public bool IsPreviousMonthTotalClosingStockSelected
		{
			get
			{
				return _isPreviousMonthTotalClosingStockSelected;
			}
			set
			{
				Set(() => IsPreviousMonthTotalClosingStockSelected, ref _isPreviousMonthTotalClosingStockSelected, value);
			}
		}

		/// <summary>
		/// Created only in OnInitialised, and only when the entity carries at least one
		/// previous-month grade category statistic. Otherwise this and the four lists below stay
		/// null, so bindings must cope with a null source.
		/// </summary>
		private SpecialisedObservableCollection<LubeOilPreviousMonthGradeCategoryDataViewModel> _previousMonthGradesInUse;

		public SpecialisedObservableCollection<LubeOilPreviousMonthGradeCategoryDataViewModel> PreviousMonthGradesInUse
		{
			get
			{
				return _previousMonthGradesInUse;
			}
			set
			{
				Set(() => PreviousMonthGradesInUse, ref _previousMonthGradesInUse, value);
			}
		}

		/// <summary>
		/// Holds one entry per grade category, in the order the entity lists them. The adjustment,
		/// consumption and closing stock lists are filled in the same loop, so the entry at a given
		/// index refers to the same category in all four.
		/// </summary>
		private SpecialisedObservableCollection<LubeOilPreviousMonthGradeCategoryDataViewModel> _previousMonthGradeCategoryWiseTotalSupply;
		public SpecialisedObservableCollection<LubeOilPreviousMonthGradeCategoryDataViewModel> PreviousMonthGradeCategoryWiseTotalSupply
		{
			get
			{
				return _previousMonthGradeCategoryWiseTotalSupply;
			}
			set
			{
				Set(() => PreviousMonthGradeCategoryWiseTotalSupply, ref _previousMonthGradeCategoryWiseTotalSupply, value);
			}
		}

		private SpecialisedObservableCollection<LubeOilPreviousMonthGradeCategoryDataViewModel> _previousMonthGradeCategoryWiseTotalAdjustment;
		public SpecialisedObservableCollection<LubeOilPreviousMonthGradeCategoryDataViewModel> PreviousMonthGradeCategoryWiseTotalAjustment
		{
			get
			{
				return _previousMonthGradeCategoryWiseTotalAdjustment;
			}
			set
			{
				Set(() => PreviousMonthGradeCategoryWiseTotalAjustment, ref _previousMonthGradeCategoryWiseTotalAdjustment, value);
			}
		}

		private SpecialisedObservableCollection<LubeOilPreviousMonthGradeCategoryDataViewModel> _previousMonthGradeCategoryWiseTotalConsumption;
		public SpecialisedObservableCollection<LubeOilPreviousMonthGradeCategoryDataViewModel> PreviousMonthGradeCategoryWiseTotalConsumption
		{
			get
			{
				return _previousMonthGradeCategoryWiseTotalConsumption;
			}
			set
			{
				Set(() => PreviousMonthGradeCategoryWiseTotalConsumption, ref _previousMonthGradeCategoryWiseTotalConsumption, value);
			}
		}

		/// <summary>
		/// Built on every initialisation, even when there are no grade category statistics, so the
		/// mapped-components tile always has data.
		/// </summary>
		private LandingPageDetails _mappedComponents;
		public LandingPageDetails MappedComponents
		{
			get
			{
				return _mappedComponents;
			}
			set
			{
				Set(() => MappedComponents, ref _mappedComponents, value);
			}
		}

		private SpecialisedObservableCollection<LubeOilPreviousMonthGradeCategoryDataViewModel> _previousMonthGradeCategoryWiseTotalClosingStock;
		public SpecialisedObservableCollection<LubeOilPreviousMonthGradeCategoryDataViewModel> PreviousMonthGradeCategoryWiseTotalClosingStock
		{
			get
			{
				return _previousMonthGradeCategoryWiseTotalClosingStock;
			}
			set
			{
				Set(() => PreviousMonthGradeCategoryWiseTotalClosingStock, ref _previousMonthGradeCategoryWiseTotalClosingStock, value);
			}
		}

		/// <summary>
		/// Copied into Parameters under the key Identifier when the view model is initialised.
		/// </summary>
		public string PreviousMonthLosId { get { return Entity == null ? null : Entity.PreviousMonthLosId; } set { if (Entity != null) { if (!Equals(Entity.PreviousMonthLosId, value)) { Entity.PreviousMonthLosId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PreviousMonthLosId); } } }
		/// <summary>
		/// Copied into Parameters at initialisation. Reads false when no entity is wrapped.
		/// </summary>
		public bool PreviousMonthHasOpeningStockEntry { get { return Entity == null ? false : Entity.PreviousMonthHasOpeningStockEntry; } set { if (Entity != null) { if (!Equals(Entity.PreviousMonthHasOpeningStockEntry, value)) { Entity.PreviousMonthHasOpeningStockEntry = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PreviousMonthHasOpeningStockEntry); } } }
        /// <summary>
        /// Starts dirty marking straight away by passing true for isStartMarkingDirty.
        /// </summary>
        public LubeOilConsumptionDashboardResponseViewModel(LubeOilConsumptionDashboardResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the given entity. The flags passed to the base constructor differ from the
        /// entity-less constructor only in the first one, which is false here and true there.
        /// </summary>
        public LubeOilConsumptionDashboardResponseViewModel(LubeOilConsumptionDashboardResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnInitialised runs after the base constructor has set Entity, because it reads
            // entity values including GradeCategoryPreviousMonthStatistics.
            OnInitialised();
        }

		/// <summary>
		/// Wraps a freshly created, empty response, so OnInitialised works from that object's
		/// default values.
		/// </summary>
		public LubeOilConsumptionDashboardResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new LubeOilConsumptionDashboardResponse(), context, true, isStartMarkingDirty, true)
		{
			OnInitialised();
		}

		/// <summary>
		/// Derives the values that depend on the entity and builds the tile data. It is private and
		/// called once from each constructor. A second call would fail at the first Parameters.Add,
		/// because Dictionary.Add throws on a key that is already present.
		/// </summary>
		private void OnInitialised()
		{
			// SharedFunctions.CalculateVesselAge receives the nullable built date as it is,
			// including null.
			VesselAge = SharedFunctions.CalculateVesselAge(VesselBuiltDate);

			// On a new instance the field has not been assigned yet, so this branch creates the
			// dictionary.
			if (Parameters == null)
			{
				Parameters = new Dictionary<string, object>();
			}

			Parameters.Add("VesselId", this.VesselId);
			Parameters.Add("VesselName", this.VesselName);
			// IsVesselClickedKey is always true here and does not depend on the entity.
			Parameters.Add("IsVesselClickedKey", true);
			Parameters.Add("Identifier", this.PreviousMonthLosId);
			Parameters.Add("PreviousMonthHasOpeningStockEntry", this.PreviousMonthHasOpeningStockEntry);

			// StatusId is compared as a string with the key value of each LubeOilConsumptionStatus
			// member. An id matching none of the three, or a null id, leaves _statusColor at the
			// default value of KPI.
			if (StatusId == EnumsHelper.GetKeyValue(LubeOilConsumptionStatus.Completed))
			{
				_statusColor = KPI.Green;
			}
			else if (StatusId == EnumsHelper.GetKeyValue(LubeOilConsumptionStatus.InProgress))
			{
				_statusColor = KPI.Amber;
			}
			else if (StatusId == EnumsHelper.GetKeyValue(LubeOilConsumptionStatus.NotStarted))
			{
				_statusColor = KPI.Red;
			}

			// StatusColor has no setter, so bindings learn of the computed colour only through
			// this call.
			RaisePropertyChanged(() => StatusColor);

			// A null or empty statistics list skips all list creation, leaving the five
			// collections null rather than empty.
			if (this.Entity.GradeCategoryPreviousMonthStatistics != null && this.Entity.GradeCategoryPreviousMonthStatistics.Any())
			{
				PreviousMonthGradesInUse = new SpecialisedObservableCollection<LubeOilPreviousMonthGradeCategoryDataViewModel>(NavigationContext);
				PreviousMonthGradeCategoryWiseTotalSupply = new SpecialisedObservableCollection<LubeOilPreviousMonthGradeCategoryDataViewModel>(NavigationContext);
				PreviousMonthGradeCategoryWiseTotalAjustment = new SpecialisedObservableCollection<LubeOilPreviousMonthGradeCategoryDataViewModel>(NavigationContext);
				PreviousMonthGradeCategoryWiseTotalConsumption = new SpecialisedObservableCollection<LubeOilPreviousMonthGradeCategoryDataViewModel>(NavigationContext);
				PreviousMonthGradeCategoryWiseTotalClosingStock = new SpecialisedObservableCollection<LubeOilPreviousMonthGradeCategoryDataViewModel>(NavigationContext);

				// Each category produces one tile in each of four lists. All four tiles share the
				// category id and name, the shared Parameters dictionary, and a delegate bound to
				// this instance's ActionMethod. They differ only in Type and in the total shown,
				// which is converted to double for DecimalValue. For example, two categories yield
				// two entries in each list, eight tiles in all.
				foreach (var gradeCategory in this.Entity.GradeCategoryPreviousMonthStatistics)
				{
					// Each entry wraps a new LubeOilPreviousMonthGradeCategoryData holding copies
					// of the category fields, not the statistics object itself.
					PreviousMonthGradeCategoryWiseTotalSupply.Add(new LubeOilPreviousMonthGradeCategoryDataViewModel(new LubeOilPreviousMonthGradeCategoryData() { GradeCategoryId = gradeCategory.GradeCategoryId, GradeCategory = gradeCategory.GradeCategory, VesselId = gradeCategory.VesselId }, NavigationContext)
					{
						PreviousMonthTotalSupplyByGradeCategory = new LandingPageDetails()
						{
							DecimalValue = Convert.ToDouble(gradeCategory.TotalSupply),
							Id = gradeCategory.GradeCategoryId,
							CommandData = this.ActionMethod,
							Type = LubeOilConsumptionDashboardEnum.PreviousMonthTotalSupplyByGradeCategory,
							Description = gradeCategory.GradeCategory,
							ParametersData = Parameters
						}
					});

					PreviousMonthGradeCategoryWiseTotalAjustment.Add(new LubeOilPreviousMonthGradeCategoryDataViewModel(new LubeOilPreviousMonthGradeCategoryData() { GradeCategoryId = gradeCategory.GradeCategoryId, GradeCategory = gradeCategory.GradeCategory, VesselId = gradeCategory.VesselId }, NavigationContext)
					{
						PreviousMonthTotalAdjustmentByGradeCategory = new LandingPageDetails()
						{
							DecimalValue = Convert.ToDouble(gradeCategory.TotalAdjustment),
							Id = gradeCategory.GradeCategoryId,
							CommandData = this.ActionMethod,
							Type = LubeOilConsumptionDashboardEnum.PreviousMonthTotalAdjustmentByGradeCategory,
							Description = gradeCategory.GradeCategory,
							ParametersData = Parameters
						}
					});

					PreviousMonthGradeCategoryWiseTotalConsumption.Add(new LubeOilPreviousMonthGradeCategoryDataViewModel(new LubeOilPreviousMonthGradeCategoryData() { GradeCategoryId = gradeCategory.GradeCategoryId, GradeCategory = gradeCategory.GradeCategory, VesselId = gradeCategory.VesselId }, NavigationContext)
					{
						PreviousMonthTotalConsumptionByGradeCategory = new LandingPageDetails()
						{
							DecimalValue = Convert.ToDouble(gradeCategory.TotalConsumption),
							Id = gradeCategory.GradeCategoryId,
							CommandData = this.ActionMethod,
							Type = LubeOilConsumptionDashboardEnum.PreviousMonthTotalConsumptionByGradeCategory,
							Description = gradeCategory.GradeCategory,
							ParametersData = Parameters
						}
					});

					PreviousMonthGradeCategoryWiseTotalClosingStock.Add(new LubeOilPreviousMonthGradeCategoryDataViewModel(new LubeOilPreviousMonthGradeCategoryData() { GradeCategoryId = gradeCategory.GradeCategoryId, GradeCategory = gradeCategory.GradeCategory, VesselId = gradeCategory.VesselId }, NavigationContext)
					{
						PreviousMonthTotalClosingStockByGradeCategory = new LandingPageDetails()
						{
							DecimalValue = Convert.ToDouble(gradeCategory.TotalClosingStock),
							Id = gradeCategory.GradeCategoryId,
							CommandData = this.ActionMethod,
							Type = LubeOilConsumptionDashboardEnum.PreviousMonthTotalClosingStockByGradeCategory,
							Description = gradeCategory.GradeCategory,
							ParametersData = Parameters
						}
					});
				}
			}

			// ValueData carries the component count, so a null MappedLubeOilComponentCount shows
			// as 0.
			MappedComponents = new LandingPageDetails()
			{
				ValueData = MappedLubeOilComponentCount.GetValueOrDefault(),
				CommandData = this.ActionMethod,
				Type = LubeOilConsumptionDashboardEnum.MappedComponents,
				ParametersData = Parameters
			};
		}

		/// <summary>
		/// Commands are created on first access and reused until Cleanup nulls the field. After
		/// that, the next access creates a new one.
		/// </summary>
		private RelayCommand _vesselMasterCommand;
		public RelayCommand VesselMasterCommand
		{
			get
			{
				return _vesselMasterCommand ?? (_vesselMasterCommand = new RelayCommand(GetVesselMaster));
			}
		}

		/// <summary>
		/// Loads the vessel's senior officers and picks out the master and chief engineer names.
		/// The busy indicator is raised before the call and removed in finally, so it stays
		/// balanced even when the request is cancelled or throws.
		/// </summary>
		private async Task GetVesselMasterAsync()
		{
			AddIsBusy();
			// The token of any earlier lookup is released before a new one is created, so each run
			// works with its own token.
			ReleaseCurrentCancelationToken();
			CancellationToken cancelToken = CreateCurrentCancelationToken();
			List<OnboardSeniorOfficer> seniorOfficer = null;
			try
			{
				// A blank or missing VesselId skips the service call. seniorOfficer then stays
				// null and both names are cleared below.
				if (!string.IsNullOrWhiteSpace(VesselId))
				{
					seniorOfficer = await VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorOfficer(VesselId, cancelToken);
				}
			}
			catch (OperationCanceledException) { }
			finally
			{
				RemoveIsBusy();
			}

			// Cancellation is caught and leaves seniorOfficer null, so a cancelled lookup also
			// clears both names.
			if (seniorOfficer != null && seniorOfficer.Any())
			{
				// Takes the first officer whose Rank equals the Master key value; with no such
				// officer the name becomes null. The chief engineer lookup works the same way on
				// the same list, so both names always come from one response.
				VesselMasterName = seniorOfficer.Where(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.Master)).Select(x => x.FullName).FirstOrDefault();
				ChiefEnggName = seniorOfficer.Where(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.ChiefEngineer)).Select(x => x.FullName).FirstOrDefault();
			}
			else
			{
				VesselMasterName = null;
				ChiefEnggName = null;
			}
		}

		private RelayCommand _viewVOIDetailsCommand;
		public RelayCommand ViewVOIDetailsCommand
		{
			get
			{
				return _viewVOIDetailsCommand ?? (_viewVOIDetailsCommand = new RelayCommand(ViewVOIDetails));
			}
		}

		private RelayCommand _navigateVoyageReportingCommand;
		public RelayCommand NavigateVoyageReportingCommand
		{
			get
			{
				return _navigateVoyageReportingCommand ?? (_navigateVoyageReportingCommand = new RelayCommand(NavigateVoyageReport));
			}
		}

		/// <summary>
		/// Opens the vessel operational index details dialog, passing only the vessel id.
		/// </summary>
		private void ViewVOIDetails()
		{
			CommonViewNavigationParameter voiNavigationParameter = new CommonViewNavigationParameter() { VesselId = this.VesselId };
			VMService.ModuleNavigationService.Common.NavigateVesselOperationalIndexDetailsDialogView(NavigationContext, voiNavigationParameter);
		}

		/// <summary>
		/// Starts voyage reporting for this vessel with a filter running from one month before to
		/// one month after DateTime.Now on the local clock. AddMonths clamps to the last valid day
		/// of the month, so from the 31st the end date falls on the 30th when the next month has 30
		/// days.
		/// </summary>
		private void NavigateVoyageReport()
		{
			VMService.ModuleNavigationService.VoyageReporting.NavigateStart(new VoyageListParameter()
			{
				VesselId = this.VesselId,
				FilterStartDate = DateTime.Now.AddMonths(-1),
				FilterEndDate = DateTime.Now.AddMonths(1),
				VesselDetail = new VesselPreview()
				{
					Id = this.VesselId,
					Name = this.VesselName,
					VesselBuiltDate = this.VesselBuiltDate
				}
			});
		}

		/// <summary>
		/// Each tile's click flips its arrow and is handed on to the owner.
		/// </summary>
		public void ActionMethod(LandingPageDetails details)
		{
			// The flip runs before the forward, so the owner sees the arrow already toggled.
			ChangeArrowFlag(details);
			RaiseActionCommandMethod(details);
		}

		private void ChangeArrowFlag(LandingPageDetails details)
		{
			// A null details argument is skipped here but is still passed on to
			// ActionCommandMethod.
			if (details != null)
				details.ArrowFlag = !details.ArrowFlag;
		}

		private void RaiseActionCommandMethod(LandingPageDetails details)
		{
			// Checked on each call, so clicks made before the owner sets the callback are dropped
			// without error.
			if (ActionCommandMethod != null)
			{
				ActionCommandMethod(details);
			}
		}

		/// <summary>
		/// Releases the child view models and the cached commands, then lets the base class clean
		/// up last. Fields are assigned directly, so no PropertyChanged is raised during teardown.
		/// </summary>
		public override void Cleanup()
		{
			if (_vesselSentinelValue != null)
			{
				_vesselSentinelValue.Cleanup();
				_vesselSentinelValue = null;
			}

			if (_previousMonthGradesInUse != null)
			{
				_previousMonthGradesInUse.Cleanup();
				_previousMonthGradesInUse = null;
			}

			if(_previousMonthGradeCategoryWiseTotalClosingStock != null)
			{
				_previousMonthGradeCategoryWiseTotalClosingStock.Cleanup();
				_previousMonthGradeCategoryWiseTotalClosingStock = null;
			}

			if (_previousMonthGradeCategoryWiseTotalSupply != null)
			{
				_previousMonthGradeCategoryWiseTotalSupply.Cleanup();
				_previousMonthGradeCategoryWiseTotalSupply = null;
			}

			if (_previousMonthGradeCategoryWiseTotalConsumption != null)
			{
				_previousMonthGradeCategoryWiseTotalConsumption.Cleanup();
				_previousMonthGradeCategoryWiseTotalConsumption = null;
			}

			if (_previousMonthGradeCategoryWiseTotalAdjustment != null)
			{
				_previousMonthGradeCategoryWiseTotalAdjustment.Cleanup();
				_previousMonthGradeCategoryWiseTotalAdjustment = null;
			}

			// Dropping the cached commands means any later read of a command property builds a new
			// RelayCommand.
			_vesselMasterCommand = null;
			_viewVOIDetailsCommand = null;
			_navigateVoyageReportingCommand = null;

			base.Cleanup();
		}

		/// <summary>
		/// Bridges the synchronous RelayCommand to the async lookup. The task is kept in a local
		/// and not awaited, so Execute returns at once while the lookup continues.
		/// </summary>
		private void GetVesselMaster()
		{
			var task = GetVesselMasterAsync();
		}
	}
}
