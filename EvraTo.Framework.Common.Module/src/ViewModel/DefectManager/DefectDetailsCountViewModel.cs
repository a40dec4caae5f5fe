using System;
using System.Collections.Generic;
using System.Windows.Media;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.Model.Marine.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.DefectManager
{
	public partial class DefectDetailsCountViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.DefectManager.DefectDetailsCount>
	{
		/// <summary>
		/// ActionCommandMethod
		/// </summary>
		public System.Action<EvraTo.Framework.Common.Module.ViewModel.Data.LandingPageDetails> ActionCommandMethod;

		#region Methods

		partial void OnCreated();
       
		/// <summary>CleanUp Observable Collection, EntityModel etc.</summary>
		public override void Cleanup()
		{
			// The handler is released first so that no tile callback can reach outside code while
			// the tiles below are being torn down.
			ActionCommandMethod = null;

			// Only the reference is dropped; the dictionary itself is left intact because it is
			// shared, unchanged, with every tile that was created.
			if (_parametersData != null)
			_parametersData = null;

			if (LessThanFourVOICount != null)
			{
				LessThanFourVOICount.Cleanup();
				LessThanFourVOICount = null;
			}

			if (ApprovedCoCCount != null)
			{
				ApprovedCoCCount.Cleanup();
				ApprovedCoCCount = null;
			}
			if (TotalCount != null)
			{
				TotalCount.Cleanup();
				TotalCount = null;
			}
			if (AwaitingCoCCount != null)
			{
				AwaitingCoCCount.Cleanup();
				AwaitingCoCCount = null;
			}
			if (CriticalCount != null)
			{
				CriticalCount.Cleanup();
				CriticalCount = null;
			}
			if (AwaitingFlagCount != null)
			{
				AwaitingFlagCount.Cleanup();
				AwaitingFlagCount = null;
			}
			if (ApprovedFlagCount != null)
			{
				ApprovedFlagCount.Cleanup();
				ApprovedFlagCount = null;
			}
			if (ActionFlagCount != null)
			{
				ActionFlagCount.Cleanup();
				ActionFlagCount = null;
			}
			// The base cleanup runs last, after every tile has been cleaned up and released.
			base.Cleanup();

		}

		#endregion

		#region Properties

		/// <summary>
		/// [UI hint]: Text, AlwaysVisible
		/// </summary>
		private Dictionary<string, object> _parametersData;

		/// <summary>
		/// Represents the property called 'Type' that gives information on Handlers.
		/// </summary>
		private System.Enum _type;

		/// <summary>
		/// [UI hint]: Text, AlwaysVisible
		/// </summary>
		private DefectLandingPageDetails _criticalCount;
		/// <summary>
		/// Gets/Sets the value of the property for the VM.
		/// </summary>
		public DefectLandingPageDetails CriticalCount
		{
			get
			{
				return _criticalCount;
			}
			set
			{
				Set(() => CriticalCount, ref _criticalCount, value);
			}
		}

		/// <summary>
		/// [UI hint]: Text, AlwaysVisible
		/// </summary>
		private DefectLandingPageDetails _awaitingCoCCount;
		/// <summary>
		/// Gets/Sets the value of the property for the VM.
		/// </summary>
		public DefectLandingPageDetails AwaitingCoCCount
		{
			get
			{
				return _awaitingCoCCount;
			}
			set
			{
				Set(() => AwaitingCoCCount, ref _awaitingCoCCount, value);
			}
		}

		/// <summary>
		/// [UI hint]: Text, AlwaysVisible
		/// </summary>
		private DefectLandingPageDetails _totalCount;
		/// <summary>
		/// Gets/Sets the value of the property for the VM.
		/// </summary>
		public DefectLandingPageDetails TotalCount
		{
			get
			{
				return _totalCount;
			}
			set
			{
				Set(() => TotalCount, ref _totalCount, value);
			}
		}

		/// <summary>
		/// [UI hint]: Text, AlwaysVisible
		/// </summary>
		private DefectLandingPageDetails _approvedCoCCount;
		/// <summary>
		/// Gets/Sets the value of the property for the VM.
		/// </summary>
		public DefectLandingPageDetails ApprovedCoCCount
		{
			get
			{
				return _approvedCoCCount;
			}
			set
			{
				Set(() => ApprovedCoCCount, ref _approvedCoCCount, value);
			}
		}

		/// <summary>
		/// [UI hint]: Text, AlwaysVisible
		/// </summary>
		private DefectLandingPageDetails _lessThanFourVOICount;
		/// <summary>
		/// Gets/Sets the value of the property for the VM.
		/// </summary>
		public DefectLandingPageDetails LessThanFourVOICount
		{
			get
			{
				return _lessThanFourVOICount;
			}
			set
			{
				Set(() => LessThanFourVOICount, ref _lessThanFourVOICount, value);
			}
		}

		/// <summary>
		/// [UI hint]: Text, AlwaysVisible
		/// </summary>
		private DefectLandingPageDetails _awaitingFlagCount;
		/// <summary>
		/// Gets/Sets the value of the property for the VM.
		/// </summary>
		public DefectLandingPageDetails AwaitingFlagCount
		{
			get
			{
				return _awaitingFlagCount;
			}
			set
			{
				Set(() => AwaitingFlagCount, ref _awaitingFlagCount, value);
			}
		}

		/// <summary>
		/// [UI hint]: Text, AlwaysVisible
		/// </summary>
		private DefectLandingPageDetails _approvedFlagCount;
		/// <summary>
		/// Gets/Sets the value of the property for the VM.
		/// </summary>
		public DefectLandingPageDetails ApprovedFlagCount
		{
			get
			{
				return _approvedFlagCount;
			}
			set
			{
				Set(() => ApprovedFlagCount, ref _approvedFlagCount, value);
			}
		}

		/// <summary>
		/// [UI hint]: Text, AlwaysVisible
		/// </summary>
		private DefectLandingPageDetails _actionFlagCount;
		/// <summary>
		/// Gets/Sets the value of the property for the VM.
		/// </summary>
		public DefectLandingPageDetails ActionFlagCount
		{
			get
			{
				return _actionFlagCount;
			}
			set
			{
				Set(() => ActionFlagCount, ref _actionFlagCount, value);
			}
		}

		/// <summary>
		/// Represents field to control issue of highlighting of landing page UserControl.
		/// </summary>
		private bool _isColumnOneSelected;
		/// <summary>
		/// Gets/Sets the value of the property for the VM.
		/// </summary>
		public bool IsColumnOneSelected
		{
			get
			{
				return _isColumnOneSelected;
			}
			set
			{
				Set(() => IsColumnOneSelected, ref _isColumnOneSelected, value);
			}
		}

		/// <summary>
		/// Represents field to control issue of highlighting of landing page UserControl.
		/// </summary>
		private bool _isColumnTwoSelected;
		/// <summary>
		/// Gets/Sets the value of the property for the VM.
		/// </summary>
		public bool IsColumnTwoSelected
		{
			get
			{
				return _isColumnTwoSelected;
			}
			set
			{
				Set(() => IsColumnTwoSelected, ref _isColumnTwoSelected, value);
			}
		}

		/// <summary>
		/// [UI hint]: Text, AlwaysVisible
		/// </summary>
		public int Critical
		{
			get
			{
				// With no entity, every count reads as zero rather than throwing.
				return this.Entity != null ? this.Entity.Critical : 0;
			}
			set
			{
				// With no entity, the value is discarded and no change notification is raised.
				if (this.Entity != null)
				{
					// The partial hook may adjust the incoming value before it is compared with
					// the entity's current one.
					OnCriticalChanging(ref value);
					if (!object.Equals(this.Entity.Critical, value))
					{
						this.Entity.Critical = value;
						AddConditionalIsDirty();
						OnCriticalChanged();
					}
					// The notification is raised even when the value has not changed, but the
					// dirty mark and the changed hook fire only on a real change.
					RaisePropertyChanged(() => this.Critical);
				}
			}

		}
		partial void OnCriticalChanging(ref int value);
		partial void OnCriticalChanged();

		/// <summary>
		/// [UI hint]: Text, AlwaysVisible
		/// </summary>
		public int AwaitingCoC
		{
			get
			{
				return this.Entity != null ? this.Entity.AwaitingCoC : 0;
			}
			set
			{
				if (this.Entity != null)
				{
					OnAwaitingCoCChanging(ref value);
					if (!object.Equals(this.Entity.AwaitingCoC, value))
					{
						this.Entity.AwaitingCoC = value;
						AddConditionalIsDirty();
						OnAwaitingCoCChanged();
					}
					RaisePropertyChanged(() => this.AwaitingCoC);
				}
			}

		}
		partial void OnAwaitingCoCChanging(ref int value);
		partial void OnAwaitingCoCChanged();

		/// <summary>
		/// [UI hint]: Text, AlwaysVisible
		/// </summary>
		public int Total
		{
			get
			{
				return this.Entity != null ? this.Entity.Total : 0;
			}
			set
			{
				if (this.Entity != null)
				{
					OnTotalChanging(ref value);
					if (!object.Equals(this.Entity.Total, value))
					{
						this.Entity.Total = value;
						AddConditionalIsDirty();
						OnTotalChanged();
					}
					RaisePropertyChanged(() => this.Total);
				}
			}

		}
		partial void OnTotalChanging(ref int value);
		partial void OnTotalChanged();

		/// <summary>
		/// [UI hint]: Text, AlwaysVisible
		/// </summary>
		public int CoCDefects
		{
			get
			{
				return this.Entity != null ? this.Entity.CoCDefects : 0;
			}
			set
			{
				if (this.Entity != null)
				{
					OnCoCDefectsChanging(ref value);
					if (!object.Equals(this.Entity.CoCDefects, value))
					{
						this.Entity.CoCDefects = value;
						AddConditionalIsDirty();
						OnCoCDefectsChanged();
					}
					RaisePropertyChanged(() => this.CoCDefects);
				}
			}

		}
		partial void OnCoCDefectsChanging(ref int value);
		partial void OnCoCDefectsChanged();

		/// <summary>
		/// [UI hint]: Text, AlwaysVisible
		/// </summary>
		public int LessThanFourVOI
		{
			get
			{
				return this.Entity != null ? this.Entity.LessThanFourVOI : 0;
			}
			set
			{
				if (this.Entity != null)
				{
					OnLessThanFourVOIChanging(ref value);
					if (!object.Equals(this.Entity.LessThanFourVOI, value))
					{
						this.Entity.LessThanFourVOI = value;
						AddConditionalIsDirty();
						OnLessThanFourVOIChanged();
					}
					RaisePropertyChanged(() => this.LessThanFourVOI);
				}
			}

		}
		partial void OnLessThanFourVOIChanging(ref int value);
		partial void OnLessThanFourVOIChanged();

		/// <summary>
		/// [UI hint]: Text, AlwaysVisible
		/// </summary>
		public int AwaitingFlag
		{
			get
			{
				return this.Entity != null ? this.Entity.AwaitingFlag : 0;
			}
			set
			{
				if (this.Entity != null)
				{
					OnAwaitingFlagChanging(ref value);
					if (!object.Equals(this.Entity.AwaitingFlag, value))
					{
						this.Entity.AwaitingFlag = value;
						AddConditionalIsDirty();
						OnAwaitingFlagChanged();
					}
					RaisePropertyChanged(() => this.AwaitingFlag);
				}
			}

		}
		partial void OnAwaitingFlagChanging(ref int value);
		partial void OnAwaitingFlagChanged();

		/// <summary>
		/// [UI hint]: Text, AlwaysVisible
		/// </summary>
		public int ApprovedFlag
		{
			get
			{
				return this.Entity != null ? this.Entity.ApprovedFlag : 0;
			}
			set
			{
				if (this.Entity != null)
				{
					OnApprovedFlagChanging(ref value);
					if (!object.Equals(this.Entity.ApprovedFlag, value))
					{
						this.Entity.ApprovedFlag = value;
						AddConditionalIsDirty();
						OnApprovedFlagChanged();
					}
					RaisePropertyChanged(() => this.ApprovedFlag);
				}
			}

		}
		partial void OnApprovedFlagChanging(ref int value);
		partial void OnApprovedFlagChanged();

		/// <summary>
		/// [UI hint]: Text, AlwaysVisible
		/// </summary>
		public int ActionCount
		{
			get
			{
				return this.Entity != null ? this.Entity.ActionCount : 0;
			}
			set
			{
				if (this.Entity != null)
				{
					OnActionCountChanging(ref value);
					if (!object.Equals(this.Entity.ActionCount, value))
					{
						this.Entity.ActionCount = value;
						AddConditionalIsDirty();
						OnActionCountChanged();
					}
					RaisePropertyChanged(() => this.ActionCount);
				}
			}

		}
		partial void OnActionCountChanging(ref int value);
		partial void OnActionCountChanged();

		/// <summary>
		/// Initializes a new instance of the DefectDetailsCountViewModel class with a given entity.
		/// </summary>
		/// <param name="entity">EvraTo.Framework.Common.Model.Marine.DefectManager.DefectDetailsCount</param>
		/// <param name="context">EvraTo.Framework.Common.Services.INavigationContext</param>
		/// <param name="type">DefectManagerType</param>
		/// <param name="_parameters">System.Collections.Generic.Dictionary&lt;string,object&gt;</param>
		public DefectDetailsCountViewModel(EvraTo.Framework.Common.Model.Marine.DefectManager.DefectDetailsCount entity, INavigationContext context, EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.DefectManagerType type, Dictionary<string, object> _parameters)
			: base (entity, context, false, true, true)
		{
			// These must be assigned before OnInitialised, because CreateLandingPageDetails copies
			// _type and _parametersData into every tile it builds.
			_parametersData = _parameters;
			_type = type;
			OnInitialised();
		}

		/// <summary>
		/// Initializes a new instance of the DefectDetailsCountViewModel class with a new DefectDetailsCount entity instance.
		/// </summary>
		/// <param name="context">EvraTo.Framework.Common.Services.INavigationContext</param>
		/// <param name="isStartMarkingDirty">Boolean value to determine the isdirty flag of an entity.</param>
		public DefectDetailsCountViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base (new EvraTo.Framework.Common.Model.Marine.DefectManager.DefectDetailsCount(), context, true, isStartMarkingDirty, true)
		{
			// OnCreated runs before the tiles are built. Tiles made here get a null Type and null
			// ParametersData, since this constructor never sets _type or _parametersData.
			OnCreated();
			OnInitialised();
		}

		/// <summary>Creates the landing page details for each count.</summary>
		protected void OnInitialised()
		{
			// Each tile copies its count once, at creation; later changes to Critical and the
			// other count properties do not update ValueData, so a tile shows a stale number until
			// OnInitialised runs again and replaces it.
			CriticalCount = CreateLandingPageDetails(Critical, DefectManagerCountType.Critical, (Color)ColorConverter.ConvertFromString("#FFFF2905"));
			AwaitingCoCCount = CreateLandingPageDetails(AwaitingCoC, DefectManagerCountType.AwaitingCoC, (Color)ColorConverter.ConvertFromString("#FFFF8D1F"));
			TotalCount = CreateLandingPageDetails(Total, DefectManagerCountType.All, (Color)ColorConverter.ConvertFromString("#FF2499CE"));
			// "GREEN" is a named colour; ColorConverter looks up colour names without regard to
			// case.
			ApprovedCoCCount = CreateLandingPageDetails(CoCDefects, DefectManagerCountType.ClosedByCoC, (Color)ColorConverter.ConvertFromString("GREEN"));
			LessThanFourVOICount = CreateLandingPageDetails(LessThanFourVOI, DefectManagerCountType.LessThanFourVOI, (Color)ColorConverter.ConvertFromString("#FF2499CE"));
			AwaitingFlagCount = CreateLandingPageDetails(AwaitingFlag, DefectManagerCountType.AwaitingFlag, (Color)ColorConverter.ConvertFromString("#FFFF8D1F"));
			ApprovedFlagCount = CreateLandingPageDetails(ApprovedFlag, DefectManagerCountType.ClosedByFlag, (Color)ColorConverter.ConvertFromString("GREEN"));
			ActionFlagCount = CreateLandingPageDetails(ActionCount, DefectManagerCountType.Action, (Color)ColorConverter.ConvertFromString("#FF2499CE"));
		}

		private DefectLandingPageDetails CreateLandingPageDetails(int count, DefectManagerCountType type, Color color)
		{
			DefectLandingPageDetails detail = new DefectLandingPageDetails()
			{
				ValueData = Convert.ToInt32(count),
				CommandData = new Action<LandingPageDetails>(ActionMethod),
				Description = EnumsHelper.GetKeyValue(type),
				Type = _type,
				SecondaryType = type,
				ParametersData = _parametersData,
				ForegroundColor = new SolidColorBrush(color)
			};

			return detail;
		}

		private void ActionMethod(EvraTo.Framework.Common.Module.ViewModel.Data.LandingPageDetails details)
		{
			// Clicks from any other LandingPageDetails type are ignored, because only this
			// subclass carries the SecondaryType that selects a column.
			if (details != null && details is DefectLandingPageDetails)
			{
				if (ActionCommandMethod != null)
				{
					// The external handler runs before the column flag is set, so it sees the
					// selection state as it was before this click.
					ActionCommandMethod(details);
				}
				// The column is highlighted only when the clicked tile already has ArrowFlag set,
				// so the handler above gets the first say and can set or clear the flag before
				// this check reads it.
				if (details.ArrowFlag)
				{
					// The cast holds because only CreateLandingPageDetails builds these tiles, and
					// it always stores a DefectManagerCountType in SecondaryType.
					SetArrowFlagTrue((DefectManagerCountType)(details as DefectLandingPageDetails).SecondaryType);
				}
			}
		}

		private void SetArrowFlagTrue(DefectManagerCountType type)
		{
			// AwaitingFlag, ClosedByFlag, ClosedByCoC and Action belong to the second column;
			// every other count type, including Critical, AwaitingCoC, All and LessThanFourVOI,
			// falls through to column one. A new count type lands in column one unless it is added
			// here.
			if (type.Equals(DefectManagerCountType.AwaitingFlag) || type.Equals(DefectManagerCountType.ClosedByFlag) || type.Equals(DefectManagerCountType.ClosedByCoC) || type.Equals(DefectManagerCountType.Action))
			{
				IsColumnTwoSelected = true;
			}
			else
			{
				IsColumnOneSelected = true;
			}
		}

		/// <summary>
		/// Sets the ArrowFlag of entire viewmodel to false.
		/// </summary>
		public void SetArrowFlagFalse()
		{
			// Both column flags and every tile's ArrowFlag are cleared together, so one call
			// resets the whole landing page before a new selection is made.
			IsColumnOneSelected = false;
			IsColumnTwoSelected = false;
			if (CriticalCount != null)
				CriticalCount.ArrowFlag = false;
			if (ApprovedCoCCount != null)
				ApprovedCoCCount.ArrowFlag = false;
			if (AwaitingCoCCount != null)
				AwaitingCoCCount.ArrowFlag = false;
			if (LessThanFourVOICount != null)
				LessThanFourVOICount.ArrowFlag = false;
			if (TotalCount != null)
				TotalCount.ArrowFlag = false;
			if (AwaitingFlagCount != null)
				AwaitingFlagCount.ArrowFlag = false;
			if (ApprovedFlagCount != null)
				ApprovedFlagCount.ArrowFlag = false;
			if (ActionFlagCount != null)
				ActionFlagCount.ArrowFlag = false;
		}

		#endregion

        public Dictionary<string, object> ParametersData
        {
            get { return _parametersData; }
            set
            {
                _parametersData = value;
                RaisePropertyChanged(() => ParametersData);
            }
        }

        public System.Enum Type
        {
            get { return _type; }
            set
            {
                _type = value;
                RaisePropertyChanged(() => Type);
            }
        }
	}
}
