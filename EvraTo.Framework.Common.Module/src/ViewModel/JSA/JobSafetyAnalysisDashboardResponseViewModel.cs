namespace EvraTo.Framework.Common.Module.ViewModel.JSA
{
    using EvraTo.Framework.Common.Model;
	using EvraTo.Framework.Common.Model.Marine.JSA;
	using EvraTo.Framework.Common.ViewModel;
	using EvraTo.Framework.Common.Services;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using SD.LLBLGen.Pro.ORMSupportClasses;
	using EvraTo.DataServices.Shared.Contracts.Vessel;
	using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard;
using GalaSoft.MvvmLight.Messaging;
	
	/// <summary>
	/// Entity of type '<see cref="JobSafetyAnalysisDashboardResponse"/>'.<br/><br/>
	/// </summary>
	public partial class JobSafetyAnalysisDashboardResponseViewModel : BaseEntityWrapper<JobSafetyAnalysisDashboardResponse>
	{
		private RelayCommand _showSeniorOfficerDetailCommand;
		private RelayCommand _viewVOIDetailsCommand;
		private RelayCommand _navigateVoyageReportingCommand;
		private List<OnboardSeniorOfficer> _onBoardSeniorOfficer;
		private string _vesselMasterName;
		private string _chiefEnggName;
		private Dictionary<string, object> _paramters;
		private bool _isSelected;
		private int _vesselAge;
		private bool _isChecked;
		private List<int?> _riskDivision;
		private VesselSentinelScoreResponseViewModel _vesselSentinelValue;
		private bool _hasOtherRatings;

		//---------------------------------------------------------------- 
		/// <summary>
		/// Command for showing senior officer detail call to be received at view model. 
		/// </summary>
		public RelayCommand ShowSeniorOfficerDetailCommand
		{
			get
			{
				// The command is created on first read, and the same instance is returned after
				// that. This pattern applies to all three commands.
				return _showSeniorOfficerDetailCommand ?? (_showSeniorOfficerDetailCommand = new RelayCommand(ShowSeniorOfficerDetail));
			}
		}
		//---------------------------------------------------------------- 
		/// <summary>
		/// Command to show vessel operational index details.
		/// </summary>
		public RelayCommand ViewVOIDetailsCommand
		{
			get
			{
				return _viewVOIDetailsCommand ?? (_viewVOIDetailsCommand = new RelayCommand(ViewVOIDetails));
			}
		}

		/// <summary>
		/// Command to show Voyage Reporting.
		/// </summary>
		public RelayCommand NavigateVoyageReportingCommand
		{
			get
			{
				return _navigateVoyageReportingCommand ?? (_navigateVoyageReportingCommand = new RelayCommand(NavigateVoyageReport));
			}
		}

		#region Public Properties

		// navigation action command property
		public Action<LandingPageDetails> ActionCommandMethod;
		//---------------------------------------------------------------- 
		public string VesselMasterName
		{
			get { return _vesselMasterName; }
			set
			{
				Set(() => VesselMasterName, ref _vesselMasterName, value);
			}
		}
		public string ChiefEnggName
		{
			get { return _chiefEnggName; }
			set
			{
				Set(() => ChiefEnggName, ref _chiefEnggName, value);
			}
		}
		public KPI VesselPosition
		{
			// This is worked out on every read from IsNextPositionAvailable: a green flag when a
			// next position is available, otherwise a red flag. The IsNextPositionAvailable setter
			// raises a change only for its own name.
			get
			{
				return (IsNextPositionAvailable) ? KPI.GreenFlag : KPI.RedFlag;
			}
		}
		//---------------------------------------------------------------- 
		public Dictionary<string, object> Paramters
		{
			get { return _paramters; }
			set
			{
				Set(() => Paramters, ref _paramters, value);
			}
		}
		//---------------------------------------------------------------- 
		public bool IsSelected
		{
			get { return _isSelected; }
			set
			{
				Set(() => IsSelected, ref _isSelected, value);
			}
		}
		//---------------------------------------------------------------- 
		public int VesselAge
		{
			get { return _vesselAge; }
			set
			{
				Set(() => VesselAge, ref _vesselAge, value);
			}
		}
		//---------------------------------------------------------------- 
		public bool IsChecked
		{
			get { return _isChecked; }
			set
			{
				// Set returns true only when the value actually changes, so assigning the same
				// value again sends nothing.
				if (Set(() => IsChecked, ref _isChecked, value))
				{
					// The vessel is announced only when it becomes checked. Unchecking sends no
					// message. Receivers must listen for the "ChoosedVessel" token.
					if (value)
					{
						Dictionary<string, object> vessel = new Dictionary<string, object>()
						{
							{"VesselId",VesselId },
							{"VesselName",VesselName }
						};
						Messenger.Default.Send<Dictionary<string, object>>(vessel, "ChoosedVessel");
					}
				}
			}
		}
		//---------------------------------------------------------------- 
		public List<int?> RiskDivision
		{
			get { return _riskDivision; }
			set
			{
				Set(() => RiskDivision, ref _riskDivision, value);
			}
		}
		//---------------------------------------------------------------- 		
		public VesselSentinelScoreResponseViewModel VesselSentinelValue
		{
			get { return _vesselSentinelValue; }
			set
			{
				Set(() => VesselSentinelValue, ref _vesselSentinelValue, value);
			}
		}
		//----------------------------------------------------------------
		public bool HasOtherRatings
        {
            get
            {
				return _hasOtherRatings;
            }
        }

		//---------------------------------------------------------------- 
		public System.String VesselId 
		{
			get
			{
				return (Entity != null) ? Entity.VesselId : default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					// The Changing hook receives the value by ref and may replace it before the
					// comparison. When Entity is null, the whole assignment is ignored. This holds
					// for every entity-backed property below.
					OnVesselIdChanging(ref value);
					
					// The dirty mark and the Changed hook run only on a real change. The property
					// change below is raised even when the value is the same.
					if(!Object.Equals(Entity.VesselId,value))
					{
						Entity.VesselId = value;
						AddConditionalIsDirty();
						OnVesselIdChanged();
					}

					RaisePropertyChanged(() => VesselId);
				}
			}
		}
		/// <summary>Partial Method: OnVesselIdChanging. You can implement this method in the partial class to perform actions before the value of property 'VesselId' is changed.</summary>
		partial void OnVesselIdChanging(ref System.String value);
		/// <summary>Partial Method: OnVesselIdChanged. You can implement this method in the partial class to perform actions after the value of property 'VesselId' is changed.</summary>
		partial void OnVesselIdChanged();

		//---------------------------------------------------------------- 
		public System.String VesselName 
		{
			get
			{
				return (Entity != null) ? Entity.VesselName : default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					OnVesselNameChanging(ref value);
					
					if(!Object.Equals(Entity.VesselName,value))
					{
						Entity.VesselName = value;
						AddConditionalIsDirty();
						OnVesselNameChanged();
					}

					RaisePropertyChanged(() => VesselName);
				}
			}
		}
		/// <summary>Partial Method: OnVesselNameChanging. You can implement this method in the partial class to perform actions before the value of property 'VesselName' is changed.</summary>
		partial void OnVesselNameChanging(ref System.String value);
		/// <summary>Partial Method: OnVesselNameChanged. You can implement this method in the partial class to perform actions after the value of property 'VesselName' is changed.</summary>
		partial void OnVesselNameChanged();

		//---------------------------------------------------------------- 
		public System.String VesselDescription 
		{
			get
			{
				return (Entity != null) ? Entity.VesselDescription : default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					OnVesselDescriptionChanging(ref value);
					
					if(!Object.Equals(Entity.VesselDescription,value))
					{
						Entity.VesselDescription = value;
						AddConditionalIsDirty();
						OnVesselDescriptionChanged();
					}

					RaisePropertyChanged(() => VesselDescription);
				}
			}
		}
		/// <summary>Partial Method: OnVesselDescriptionChanging. You can implement this method in the partial class to perform actions before the value of property 'VesselDescription' is changed.</summary>
		partial void OnVesselDescriptionChanging(ref System.String value);
		/// <summary>Partial Method: OnVesselDescriptionChanged. You can implement this method in the partial class to perform actions after the value of property 'VesselDescription' is changed.</summary>
		partial void OnVesselDescriptionChanged();

		//---------------------------------------------------------------- 
		public System.DateTime? VesselBuiltDate 
		{
			get
			{
				return (Entity != null) ? Entity.VesselBuiltDate : default(System.DateTime?);
			}
			set
			{
				if (Entity != null)
				{
					OnVesselBuiltDateChanging(ref value);
					
					if(!Object.Equals(Entity.VesselBuiltDate,value))
					{
						Entity.VesselBuiltDate = value;
						AddConditionalIsDirty();
						OnVesselBuiltDateChanged();
					}

					RaisePropertyChanged(() => VesselBuiltDate);
				}
			}
		}
		/// <summary>Partial Method: OnVesselBuiltDateChanging. You can implement this method in the partial class to perform actions before the value of property 'VesselBuiltDate' is changed.</summary>
		partial void OnVesselBuiltDateChanging(ref System.DateTime? value);
		/// <summary>Partial Method: OnVesselBuiltDateChanged. You can implement this method in the partial class to perform actions after the value of property 'VesselBuiltDate' is changed.</summary>
		partial void OnVesselBuiltDateChanged();

		//---------------------------------------------------------------- 
		public System.Boolean IsNextPositionAvailable 
		{
			get
			{
				return (Entity != null) ? Entity.IsNextPositionAvailable : default(System.Boolean);
			}
			set
			{
				if (Entity != null)
				{
					OnIsNextPositionAvailableChanging(ref value);
					
					if(!Object.Equals(Entity.IsNextPositionAvailable,value))
					{
						Entity.IsNextPositionAvailable = value;
						AddConditionalIsDirty();
						OnIsNextPositionAvailableChanged();
					}

					RaisePropertyChanged(() => IsNextPositionAvailable);
				}
			}
		}
		/// <summary>Partial Method: OnIsNextPositionAvailableChanging. You can implement this method in the partial class to perform actions before the value of property 'IsNextPositionAvailable' is changed.</summary>
		partial void OnIsNextPositionAvailableChanging(ref System.Boolean value);
		/// <summary>Partial Method: OnIsNextPositionAvailableChanged. You can implement this method in the partial class to perform actions after the value of property 'IsNextPositionAvailable' is changed.</summary>
		partial void OnIsNextPositionAvailableChanged();

		//---------------------------------------------------------------- 
		public System.Int32? VoiRatingValue 
		{
			get
			{
				return (Entity != null) ? Entity.VoiRatingValue : default(System.Int32?);
			}
			set
			{
				if (Entity != null)
				{
					OnVoiRatingValueChanging(ref value);
					
					if(!Object.Equals(Entity.VoiRatingValue,value))
					{
						Entity.VoiRatingValue = value;
						AddConditionalIsDirty();
						OnVoiRatingValueChanged();
					}

					RaisePropertyChanged(() => VoiRatingValue);
				}
			}
		}
		/// <summary>Partial Method: OnVoiRatingValueChanging. You can implement this method in the partial class to perform actions before the value of property 'VoiRatingValue' is changed.</summary>
		partial void OnVoiRatingValueChanging(ref System.Int32? value);
		/// <summary>Partial Method: OnVoiRatingValueChanged. You can implement this method in the partial class to perform actions after the value of property 'VoiRatingValue' is changed.</summary>
		partial void OnVoiRatingValueChanged();

		//---------------------------------------------------------------- 
		public System.String VoiRatingColor 
		{
			get
			{
				return (Entity != null) ? Entity.VoiRatingColor : default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					OnVoiRatingColorChanging(ref value);
					
					if(!Object.Equals(Entity.VoiRatingColor,value))
					{
						Entity.VoiRatingColor = value;
						AddConditionalIsDirty();
						OnVoiRatingColorChanged();
					}

					RaisePropertyChanged(() => VoiRatingColor);
				}
			}
		}
		/// <summary>Partial Method: OnVoiRatingColorChanging. You can implement this method in the partial class to perform actions before the value of property 'VoiRatingColor' is changed.</summary>
		partial void OnVoiRatingColorChanging(ref System.String value);
		/// <summary>Partial Method: OnVoiRatingColorChanged. You can implement this method in the partial class to perform actions after the value of property 'VoiRatingColor' is changed.</summary>
		partial void OnVoiRatingColorChanged();

		//---------------------------------------------------------------- 
		public System.String VoiRatingId 
		{
			get
			{
				return (Entity != null) ? Entity.VoiRatingId : default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					OnVoiRatingIdChanging(ref value);
					
					if(!Object.Equals(Entity.VoiRatingId,value))
					{
						Entity.VoiRatingId = value;
						AddConditionalIsDirty();
						OnVoiRatingIdChanged();
					}

					RaisePropertyChanged(() => VoiRatingId);
				}
			}
		}
		/// <summary>Partial Method: OnVoiRatingIdChanging. You can implement this method in the partial class to perform actions before the value of property 'VoiRatingId' is changed.</summary>
		partial void OnVoiRatingIdChanging(ref System.String value);
		/// <summary>Partial Method: OnVoiRatingIdChanged. You can implement this method in the partial class to perform actions after the value of property 'VoiRatingId' is changed.</summary>
		partial void OnVoiRatingIdChanged();

		//---------------------------------------------------------------- 
		public System.String VoiRatingImpact 
		{
			get
			{
				return (Entity != null) ? Entity.VoiRatingImpact : default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					OnVoiRatingImpactChanging(ref value);
					
					if(!Object.Equals(Entity.VoiRatingImpact,value))
					{
						Entity.VoiRatingImpact = value;
						AddConditionalIsDirty();
						OnVoiRatingImpactChanged();
					}

					RaisePropertyChanged(() => VoiRatingImpact);
				}
			}
		}
		/// <summary>Partial Method: OnVoiRatingImpactChanging. You can implement this method in the partial class to perform actions before the value of property 'VoiRatingImpact' is changed.</summary>
		partial void OnVoiRatingImpactChanging(ref System.String value);
		/// <summary>Partial Method: OnVoiRatingImpactChanged. You can implement this method in the partial class to perform actions after the value of property 'VoiRatingImpact' is changed.</summary>
		partial void OnVoiRatingImpactChanged();

		//---------------------------------------------------------------- 
		public System.Decimal? RightShipValue 
		{
			get
			{
				return (Entity != null) ? Entity.RightShipValue : default(System.Decimal?);
			}
			set
			{
				if (Entity != null)
				{
					OnRightShipValueChanging(ref value);
					
					if(!Object.Equals(Entity.RightShipValue,value))
					{
						Entity.RightShipValue = value;
						AddConditionalIsDirty();
						OnRightShipValueChanged();
					}

					RaisePropertyChanged(() => RightShipValue);
				}
			}
		}
		/// <summary>Partial Method: OnRightShipValueChanging. You can implement this method in the partial class to perform actions before the value of property 'RightShipValue' is changed.</summary>
		partial void OnRightShipValueChanging(ref System.Decimal? value);
		/// <summary>Partial Method: OnRightShipValueChanged. You can implement this method in the partial class to perform actions after the value of property 'RightShipValue' is changed.</summary>
		partial void OnRightShipValueChanged();

		//---------------------------------------------------------------- 
		public System.String GHGRating 
		{
			get
			{
				return (Entity != null) ? Entity.GHGRating : default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					OnGHGRatingChanging(ref value);
					
					if(!Object.Equals(Entity.GHGRating,value))
					{
						Entity.GHGRating = value;
						AddConditionalIsDirty();
						OnGHGRatingChanged();
					}

					RaisePropertyChanged(() => GHGRating);
				}
			}
		}
		/// <summary>Partial Method: OnGHGRatingChanging. You can implement this method in the partial class to perform actions before the value of property 'GHGRating' is changed.</summary>
		partial void OnGHGRatingChanging(ref System.String value);
		/// <summary>Partial Method: OnGHGRatingChanged. You can implement this method in the partial class to perform actions after the value of property 'GHGRating' is changed.</summary>
		partial void OnGHGRatingChanged();

		//---------------------------------------------------------------- 
		public System.String GHGRatingBackgroundColor 
		{
			get
			{
				return (Entity != null) ? Entity.GHGRatingBackgroundColor : default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					OnGHGRatingBackgroundColorChanging(ref value);
					
					if(!Object.Equals(Entity.GHGRatingBackgroundColor,value))
					{
						Entity.GHGRatingBackgroundColor = value;
						AddConditionalIsDirty();
						OnGHGRatingBackgroundColorChanged();
					}

					RaisePropertyChanged(() => GHGRatingBackgroundColor);
				}
			}
		}
		/// <summary>Partial Method: OnGHGRatingBackgroundColorChanging. You can implement this method in the partial class to perform actions before the value of property 'GHGRatingBackgroundColor' is changed.</summary>
		partial void OnGHGRatingBackgroundColorChanging(ref System.String value);
		/// <summary>Partial Method: OnGHGRatingBackgroundColorChanged. You can implement this method in the partial class to perform actions after the value of property 'GHGRatingBackgroundColor' is changed.</summary>
		partial void OnGHGRatingBackgroundColorChanged();

		//---------------------------------------------------------------- 
		public System.String GHGRatingFontColor 
		{
			get
			{
				return (Entity != null) ? Entity.GHGRatingFontColor : default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					OnGHGRatingFontColorChanging(ref value);
					
					if(!Object.Equals(Entity.GHGRatingFontColor,value))
					{
						Entity.GHGRatingFontColor = value;
						AddConditionalIsDirty();
						OnGHGRatingFontColorChanged();
					}

					RaisePropertyChanged(() => GHGRatingFontColor);
				}
			}
		}
		/// <summary>Partial Method: OnGHGRatingFontColorChanging. You can implement this method in the partial class to perform actions before the value of property 'GHGRatingFontColor' is changed.</summary>
		partial void OnGHGRatingFontColorChanging(ref System.String value);
		/// <summary>Partial Method: OnGHGRatingFontColorChanged. You can implement this method in the partial class to perform actions after the value of property 'GHGRatingFontColor' is changed.</summary>
		partial void OnGHGRatingFontColorChanged();

		//---------------------------------------------------------------- 
		public System.Decimal? CIIRatingValue 
		{
			get
			{
				return (Entity != null) ? Entity.CIIRatingValue : default(System.Decimal?);
			}
			set
			{
				if (Entity != null)
				{
					OnCIIRatingValueChanging(ref value);
					
					if(!Object.Equals(Entity.CIIRatingValue,value))
					{
						Entity.CIIRatingValue = value;
						AddConditionalIsDirty();
						OnCIIRatingValueChanged();
					}

					RaisePropertyChanged(() => CIIRatingValue);
				}
			}
		}
		/// <summary>Partial Method: OnCIIRatingValueChanging. You can implement this method in the partial class to perform actions before the value of property 'CIIRatingValue' is changed.</summary>
		partial void OnCIIRatingValueChanging(ref System.Decimal? value);
		/// <summary>Partial Method: OnCIIRatingValueChanged. You can implement this method in the partial class to perform actions after the value of property 'CIIRatingValue' is changed.</summary>
		partial void OnCIIRatingValueChanged();

		//---------------------------------------------------------------- 
		public System.String CIIRatingGrade 
		{
			get
			{
				return (Entity != null) ? Entity.CIIRatingGrade : default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					OnCIIRatingGradeChanging(ref value);
					
					if(!Object.Equals(Entity.CIIRatingGrade,value))
					{
						Entity.CIIRatingGrade = value;
						AddConditionalIsDirty();
						OnCIIRatingGradeChanged();
					}

					RaisePropertyChanged(() => CIIRatingGrade);
				}
			}
		}
		/// <summary>Partial Method: OnCIIRatingGradeChanging. You can implement this method in the partial class to perform actions before the value of property 'CIIRatingGrade' is changed.</summary>
		partial void OnCIIRatingGradeChanging(ref System.String value);
		/// <summary>Partial Method: OnCIIRatingGradeChanged. You can implement this method in the partial class to perform actions after the value of property 'CIIRatingGrade' is changed.</summary>
		partial void OnCIIRatingGradeChanged();

		//---------------------------------------------------------------- 
		public System.String CIIRatingColor 
		{
			get
			{
				return (Entity != null) ? Entity.CIIRatingColor : default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					OnCIIRatingColorChanging(ref value);
					
					if(!Object.Equals(Entity.CIIRatingColor,value))
					{
						Entity.CIIRatingColor = value;
						AddConditionalIsDirty();
						OnCIIRatingColorChanged();
					}

					RaisePropertyChanged(() => CIIRatingColor);
				}
			}
		}
		/// <summary>Partial Method: OnCIIRatingColorChanging. You can implement this method in the partial class to perform actions before the value of property 'CIIRatingColor' is changed.</summary>
		partial void OnCIIRatingColorChanging(ref System.String value);
		/// <summary>Partial Method: OnCIIRatingColorChanged. You can implement this method in the partial class to perform actions after the value of property 'CIIRatingColor' is changed.</summary>
		partial void OnCIIRatingColorChanged();

		//---------------------------------------------------------------- 
		public System.Decimal? CIIAttainedValue 
		{
			get
			{
				return (Entity != null) ? Entity.CIIAttainedValue : default(System.Decimal?);
			}
			set
			{
				if (Entity != null)
				{
					OnCIIAttainedValueChanging(ref value);
					
					if(!Object.Equals(Entity.CIIAttainedValue,value))
					{
						Entity.CIIAttainedValue = value;
						AddConditionalIsDirty();
						OnCIIAttainedValueChanged();
					}

					RaisePropertyChanged(() => CIIAttainedValue);
				}
			}
		}
		/// <summary>Partial Method: OnCIIAttainedValueChanging. You can implement this method in the partial class to perform actions before the value of property 'CIIAttainedValue' is changed.</summary>
		partial void OnCIIAttainedValueChanging(ref System.Decimal? value);
		/// <summary>Partial Method: OnCIIAttainedValueChanged. You can implement this method in the partial class to perform actions after the value of property 'CIIAttainedValue' is changed.</summary>
		partial void OnCIIAttainedValueChanged();

		//---------------------------------------------------------------- 
		public System.String PLKIDRecordType 
		{
			get
			{
				return (Entity != null) ? Entity.PLKIDRecordType : default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					OnPLKIDRecordTypeChanging(ref value);
					
					if(!Object.Equals(Entity.PLKIDRecordType,value))
					{
						Entity.PLKIDRecordType = value;
						AddConditionalIsDirty();
						OnPLKIDRecordTypeChanged();
					}

					RaisePropertyChanged(() => PLKIDRecordType);
				}
			}
		}
		/// <summary>Partial Method: OnPLKIDRecordTypeChanging. You can implement this method in the partial class to perform actions before the value of property 'PLKIDRecordType' is changed.</summary>
		partial void OnPLKIDRecordTypeChanging(ref System.String value);
		/// <summary>Partial Method: OnPLKIDRecordTypeChanged. You can implement this method in the partial class to perform actions after the value of property 'PLKIDRecordType' is changed.</summary>
		partial void OnPLKIDRecordTypeChanged();

		//---------------------------------------------------------------- 
		public System.Int32? OpenCount 
		{
			get
			{
				return (Entity != null) ? Entity.OpenCount : default(System.Int32?);
			}
			set
			{
				if (Entity != null)
				{
					OnOpenCountChanging(ref value);
					
					if(!Object.Equals(Entity.OpenCount,value))
					{
						Entity.OpenCount = value;
						AddConditionalIsDirty();
						OnOpenCountChanged();
					}

					RaisePropertyChanged(() => OpenCount);
				}
			}
		}
		/// <summary>Partial Method: OnOpenCountChanging. You can implement this method in the partial class to perform actions before the value of property 'OpenCount' is changed.</summary>
		partial void OnOpenCountChanging(ref System.Int32? value);
		/// <summary>Partial Method: OnOpenCountChanged. You can implement this method in the partial class to perform actions after the value of property 'OpenCount' is changed.</summary>
		partial void OnOpenCountChanged();

		//---------------------------------------------------------------- 
		public System.Int32? ResidualRiskLowCount 
		{
			get
			{
				return (Entity != null) ? Entity.ResidualRiskLowCount : default(System.Int32?);
			}
			set
			{
				if (Entity != null)
				{
					OnResidualRiskLowCountChanging(ref value);
					
					if(!Object.Equals(Entity.ResidualRiskLowCount,value))
					{
						Entity.ResidualRiskLowCount = value;
						AddConditionalIsDirty();
						OnResidualRiskLowCountChanged();
					}

					RaisePropertyChanged(() => ResidualRiskLowCount);
				}
			}
		}
		/// <summary>Partial Method: OnResidualRiskLowCountChanging. You can implement this method in the partial class to perform actions before the value of property 'ResidualRiskLowCount' is changed.</summary>
		partial void OnResidualRiskLowCountChanging(ref System.Int32? value);
		/// <summary>Partial Method: OnResidualRiskLowCountChanged. You can implement this method in the partial class to perform actions after the value of property 'ResidualRiskLowCount' is changed.</summary>
		partial void OnResidualRiskLowCountChanged();

		//---------------------------------------------------------------- 
		public System.Int32? ResidualRiskMediumAndHighCount 
		{
			get
			{
				return (Entity != null) ? Entity.ResidualRiskMediumAndHighCount : default(System.Int32?);
			}
			set
			{
				if (Entity != null)
				{
					OnResidualRiskMediumAndHighCountChanging(ref value);
					
					if(!Object.Equals(Entity.ResidualRiskMediumAndHighCount,value))
					{
						Entity.ResidualRiskMediumAndHighCount = value;
						AddConditionalIsDirty();
						OnResidualRiskMediumAndHighCountChanged();
					}

					RaisePropertyChanged(() => ResidualRiskMediumAndHighCount);
				}
			}
		}
		/// <summary>Partial Method: OnResidualRiskMediumAndHighCountChanging. You can implement this method in the partial class to perform actions before the value of property 'ResidualRiskMediumAndHighCount' is changed.</summary>
		partial void OnResidualRiskMediumAndHighCountChanging(ref System.Int32? value);
		/// <summary>Partial Method: OnResidualRiskMediumAndHighCountChanged. You can implement this method in the partial class to perform actions after the value of property 'ResidualRiskMediumAndHighCount' is changed.</summary>
		partial void OnResidualRiskMediumAndHighCountChanged();

		//---------------------------------------------------------------- 
		public System.Int32? PendingOfficeApprovalCount 
		{
			get
			{
				return (Entity != null) ? Entity.PendingOfficeApprovalCount : default(System.Int32?);
			}
			set
			{
				if (Entity != null)
				{
					OnPendingOfficeApprovalCountChanging(ref value);
					
					if(!Object.Equals(Entity.PendingOfficeApprovalCount,value))
					{
						Entity.PendingOfficeApprovalCount = value;
						AddConditionalIsDirty();
						OnPendingOfficeApprovalCountChanged();
					}

					RaisePropertyChanged(() => PendingOfficeApprovalCount);
				}
			}
		}
		/// <summary>Partial Method: OnPendingOfficeApprovalCountChanging. You can implement this method in the partial class to perform actions before the value of property 'PendingOfficeApprovalCount' is changed.</summary>
		partial void OnPendingOfficeApprovalCountChanging(ref System.Int32? value);
		/// <summary>Partial Method: OnPendingOfficeApprovalCountChanged. You can implement this method in the partial class to perform actions after the value of property 'PendingOfficeApprovalCount' is changed.</summary>
		partial void OnPendingOfficeApprovalCountChanged();

		//---------------------------------------------------------------- 
		public System.Int32? ReOpenedCount 
		{
			get
			{
				return (Entity != null) ? Entity.ReOpenedCount : default(System.Int32?);
			}
			set
			{
				if (Entity != null)
				{
					OnReOpenedCountChanging(ref value);
					
					if(!Object.Equals(Entity.ReOpenedCount,value))
					{
						Entity.ReOpenedCount = value;
						AddConditionalIsDirty();
						OnReOpenedCountChanged();
					}

					RaisePropertyChanged(() => ReOpenedCount);
				}
			}
		}
		/// <summary>Partial Method: OnReOpenedCountChanging. You can implement this method in the partial class to perform actions before the value of property 'ReOpenedCount' is changed.</summary>
		partial void OnReOpenedCountChanging(ref System.Int32? value);
		/// <summary>Partial Method: OnReOpenedCountChanged. You can implement this method in the partial class to perform actions after the value of property 'ReOpenedCount' is changed.</summary>
		partial void OnReOpenedCountChanged();

		//---------------------------------------------------------------- 
		public System.Int32? ReducedRiskCount 
		{
			get
			{
				return (Entity != null) ? Entity.ReducedRiskCount : default(System.Int32?);
			}
			set
			{
				if (Entity != null)
				{
					OnReducedRiskCountChanging(ref value);
					
					if(!Object.Equals(Entity.ReducedRiskCount,value))
					{
						Entity.ReducedRiskCount = value;
						AddConditionalIsDirty();
						OnReducedRiskCountChanged();
					}

					RaisePropertyChanged(() => ReducedRiskCount);
				}
			}
		}
		/// <summary>Partial Method: OnReducedRiskCountChanging. You can implement this method in the partial class to perform actions before the value of property 'ReducedRiskCount' is changed.</summary>
		partial void OnReducedRiskCountChanging(ref System.Int32? value);
		/// <summary>Partial Method: OnReducedRiskCountChanged. You can implement this method in the partial class to perform actions after the value of property 'ReducedRiskCount' is changed.</summary>
		partial void OnReducedRiskCountChanged();

		//---------------------------------------------------------------- 
		public System.Int32? PendingApprovalCount 
		{
			get
			{
				return (Entity != null) ? Entity.PendingApprovalCount : default(System.Int32?);
			}
			set
			{
				if (Entity != null)
				{
					OnPendingApprovalCountChanging(ref value);
					
					if(!Object.Equals(Entity.PendingApprovalCount,value))
					{
						Entity.PendingApprovalCount = value;
						AddConditionalIsDirty();
						OnPendingApprovalCountChanged();
					}

					RaisePropertyChanged(() => PendingApprovalCount);
				}
			}
		}
		/// <summary>Partial Method: OnPendingApprovalCountChanging. You can implement this method in the partial class to perform actions before the value of property 'PendingApprovalCount' is changed.</summary>
		partial void OnPendingApprovalCountChanging(ref System.Int32? value);
		/// <summary>Partial Method: OnPendingApprovalCountChanged. You can implement this method in the partial class to perform actions after the value of property 'PendingApprovalCount' is changed.</summary>
		partial void OnPendingApprovalCountChanged();

		//---------------------------------------------------------------- 
		public System.Int32? CompletedCount 
		{
			get
			{
				return (Entity != null) ? Entity.CompletedCount : default(System.Int32?);
			}
			set
			{
				if (Entity != null)
				{
					OnCompletedCountChanging(ref value);
					
					if(!Object.Equals(Entity.CompletedCount,value))
					{
						Entity.CompletedCount = value;
						AddConditionalIsDirty();
						OnCompletedCountChanged();
					}

					RaisePropertyChanged(() => CompletedCount);
				}
			}
		}
		/// <summary>Partial Method: OnCompletedCountChanging. You can implement this method in the partial class to perform actions before the value of property 'CompletedCount' is changed.</summary>
		partial void OnCompletedCountChanging(ref System.Int32? value);
		/// <summary>Partial Method: OnCompletedCountChanged. You can implement this method in the partial class to perform actions after the value of property 'CompletedCount' is changed.</summary>
		partial void OnCompletedCountChanged();

		//---------------------------------------------------------------- 
		public System.Int32? OverdueForClosureCount 
		{
			get
			{
				return (Entity != null) ? Entity.OverdueForClosureCount : default(System.Int32?);
			}
			set
			{
				if (Entity != null)
				{
					OnOverdueForClosureCountChanging(ref value);
					
					if(!Object.Equals(Entity.OverdueForClosureCount,value))
					{
						Entity.OverdueForClosureCount = value;
						AddConditionalIsDirty();
						OnOverdueForClosureCountChanged();
					}

					RaisePropertyChanged(() => OverdueForClosureCount);
				}
			}
		}
		/// <summary>Partial Method: OnOverdueForClosureCountChanging. You can implement this method in the partial class to perform actions before the value of property 'OverdueForClosureCount' is changed.</summary>
		partial void OnOverdueForClosureCountChanging(ref System.Int32? value);
		/// <summary>Partial Method: OnOverdueForClosureCountChanged. You can implement this method in the partial class to perform actions after the value of property 'OverdueForClosureCount' is changed.</summary>
		partial void OnOverdueForClosureCountChanged();

		//---------------------------------------------------------------- 
		public System.Int32? PendingWorkOrderWithRequiredJSACount 
		{
			get
			{
				return (Entity != null) ? Entity.PendingWorkOrderWithRequiredJSACount : default(System.Int32?);
			}
			set
			{
				if (Entity != null)
				{
					OnPendingWorkOrderWithRequiredJSACountChanging(ref value);
					
					if(!Object.Equals(Entity.PendingWorkOrderWithRequiredJSACount,value))
					{
						Entity.PendingWorkOrderWithRequiredJSACount = value;
						AddConditionalIsDirty();
						OnPendingWorkOrderWithRequiredJSACountChanged();
					}

					RaisePropertyChanged(() => PendingWorkOrderWithRequiredJSACount);
				}
			}
		}
		/// <summary>Partial Method: OnPendingWorkOrderWithRequiredJSACountChanging. You can implement this method in the partial class to perform actions before the value of property 'PendingWorkOrderWithRequiredJSACount' is changed.</summary>
		partial void OnPendingWorkOrderWithRequiredJSACountChanging(ref System.Int32? value);
		/// <summary>Partial Method: OnPendingWorkOrderWithRequiredJSACountChanged. You can implement this method in the partial class to perform actions after the value of property 'PendingWorkOrderWithRequiredJSACount' is changed.</summary>
		partial void OnPendingWorkOrderWithRequiredJSACountChanged();

		//---------------------------------------------------------------- 
		public System.Int32? WorkOrderWithRequiredJSALinkedCount 
		{
			get
			{
				return (Entity != null) ? Entity.WorkOrderWithRequiredJSALinkedCount : default(System.Int32?);
			}
			set
			{
				if (Entity != null)
				{
					OnWorkOrderWithRequiredJSALinkedCountChanging(ref value);
					
					if(!Object.Equals(Entity.WorkOrderWithRequiredJSALinkedCount,value))
					{
						Entity.WorkOrderWithRequiredJSALinkedCount = value;
						AddConditionalIsDirty();
						OnWorkOrderWithRequiredJSALinkedCountChanged();
					}

					RaisePropertyChanged(() => WorkOrderWithRequiredJSALinkedCount);
				}
			}
		}
		/// <summary>Partial Method: OnWorkOrderWithRequiredJSALinkedCountChanging. You can implement this method in the partial class to perform actions before the value of property 'WorkOrderWithRequiredJSALinkedCount' is changed.</summary>
		partial void OnWorkOrderWithRequiredJSALinkedCountChanging(ref System.Int32? value);
		/// <summary>Partial Method: OnWorkOrderWithRequiredJSALinkedCountChanged. You can implement this method in the partial class to perform actions after the value of property 'WorkOrderWithRequiredJSALinkedCount' is changed.</summary>
		partial void OnWorkOrderWithRequiredJSALinkedCountChanged();
		//---------------------------------------------------------------- 

		#endregion
		
		
		/// <summary> The constructor.</summary>
		public JobSafetyAnalysisDashboardResponseViewModel(INavigationContext context, bool isStartMarkingDirty) 
			: base(new JobSafetyAnalysisDashboardResponse(), context, true, isStartMarkingDirty, true) 
		{
			// OnCreated runs before OnInitialised, so anything it prepares, including Paramters,
			// is in place before the tiles are built.
			OnCreated();
			// Tiles, ratings and age are all worked out from the entity values present at this
			// point.
			OnInitialised();
		}

		#region OnInitialised
		//---------------------------------------------------------------- 
		private void OnInitialised()
		{
			// The age is calculated once, from the built date the entity holds at construction.
			// Setting VesselBuiltDate later does not recalculate it.
			VesselAge = SharedFunctions.CalculateVesselAge(VesselBuiltDate);
			// Paramters is null unless OnCreated has already set it. When OnCreated has set it,
			// the keys are added to that instance.
			if (Paramters == null)
			{
				Paramters = new Dictionary<string, object>();
			}
			// Add throws if the key already exists. This is safe only because OnInitialised runs
			// once, from the constructor, against a dictionary that starts with no keys.
			Paramters.Add("VesselId", VesselId);
			Paramters.Add("VesselName", VesselName);
			Paramters.Add("IsVesselClickedKey", true);

			// Every tile shares the one Paramters instance. A change to that dictionary is seen by
			// all tiles and by whatever receives it on a click.
			Low = new LandingPageDetails()
			{
				ValueData = Convert.ToInt32(ResidualRiskLowCount),
				Description = "Low",
				CommandData = ActionMethod,
				Type = RiskAssessment.Low,
				ParametersData = Paramters
			};

			MediumHigh = new LandingPageDetails()
			{
				ValueData = Convert.ToInt32(ResidualRiskMediumAndHighCount),
				Description = "Medium and High",
				CommandData = ActionMethod,
				Type = RiskAssessment.MediumAndHigh,
				ParametersData = Paramters
			};
			Closed = new LandingPageDetails()
			{
				ValueData = Convert.ToInt32(CompletedCount),
				Description = EnumsHelper.GetDescription(JSAStatus.Closed),
				CommandData = ActionMethod,
				Type = JSAStatus.Closed,
				ParametersData = Paramters
			};
			ClosureOverdue = new LandingPageDetails()
			{
				ValueData = Convert.ToInt32(OverdueForClosureCount),
				Description = "Overdue for Closure",
				CommandData = ActionMethod,
				Type = JSAStatus.ClosureOverDue,
				ParametersData = Paramters
			};
			OfficeApprovalPending = new LandingPageDetails()
			{
				ValueData = Convert.ToInt32(PendingOfficeApprovalCount),
				Description = EnumsHelper.GetDescription(JSAStatus.OfficeApprovalPending),
				CommandData = ActionMethod,
				Type = JSAStatus.OfficeApprovalPending,
				ParametersData = Paramters
			};
			ReOpened = new LandingPageDetails()
			{
				ValueData = Convert.ToInt32(ReOpenedCount),
				Description = EnumsHelper.GetDescription(JSAStatus.ReOpened),
				CommandData = ActionMethod,
				Type = JSAStatus.ReOpened,
				ParametersData = Paramters
			};
			ReducedRisk = new LandingPageDetails()
			{
				ValueData = Convert.ToInt32(ReducedRiskCount),
				Description = EnumsHelper.GetDescription(RiskAssessment.ReducedRisk),
				CommandData = ActionMethod,
				Type = RiskAssessment.ReducedRisk,
				ParametersData = Paramters
			};
			PendingApproval = new LandingPageDetails()
			{
				ValueData = Convert.ToInt32(PendingApprovalCount),
				Description = EnumsHelper.GetDescription(JSAStatus.PendingApproval),
				CommandData = ActionMethod,
				Type = JSAStatus.PendingApproval,
				ParametersData = Paramters
			};
			// Unlike the other tiles, this tile sets no Type, so it keeps the default Type of
			// LandingPageDetails.
			Open = new LandingPageDetails()
			{
				ValueData = Convert.ToInt32(OpenCount),
				Description = "Open",
				CommandData = ActionMethod,
				ParametersData = Paramters
			};
			PendingWO = new LandingPageDetails()
			{
				ValueData = Convert.ToInt32(PendingWorkOrderWithRequiredJSACount),
				Description = "PendingWO",
				CommandData = ActionMethod,
				Type = JSAWorkOrderDetails.PendingWO,
				ParametersData = Paramters
			};
			LinkedWO = new LandingPageDetails()
			{
				ValueData = Convert.ToInt32(WorkOrderWithRequiredJSALinkedCount),
				Description = "LinkedWO",
				CommandData = ActionMethod,
				Type = JSAWorkOrderDetails.LinkedWO,
				ParametersData = Paramters
			};
			// The order is fixed: index 0 is the low count and index 1 is the medium-and-high
			// count. Null counts stay in the list as null and are not turned into 0.
			RiskDivision = new List<int?>();
			RiskDivision.Add(this.ResidualRiskLowCount);
			RiskDivision.Add(this.ResidualRiskMediumAndHighCount);

			// HasOtherRatings is true when there is a GHG rating that is not blank, or when a CII
			// value is present. The property has no setter, so it is worked out only here and its
			// change is raised by hand. Later changes to GHGRating or CIIRatingValue do not update
			// it.
			_hasOtherRatings = !string.IsNullOrWhiteSpace(GHGRating) || CIIRatingValue.HasValue;
			RaisePropertyChanged(() => HasOtherRatings);
		}
		#endregion

		#region ShowSeniorOfficerDetail
		//---------------------------------------------------------------- 
		private async void ShowSeniorOfficerDetail()
		{
			// The officers are fetched only while the cache is null. An empty list is kept, so an
			// empty reply is not fetched again. A null reply, or a cancelled call, leaves the
			// cache null, so the next click tries again.
			if (_onBoardSeniorOfficer == null)
			{
				AddIsBusy();
				// Any earlier request is released before a new token is created, so only the
				// latest request's token is current.
				ReleaseCurrentCancelationToken();
				var token = CreateCurrentCancelationToken();

				try
				{
					// get the Onboard Senoir Officers
					_onBoardSeniorOfficer = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorOfficer(this.VesselId, token);
                    // set the values
                    if (_onBoardSeniorOfficer != null && _onBoardSeniorOfficer.Any())
					{
						// The name is built as surname, a space, then forename, using the first
						// officer of each rank. If no master is in the list, both parts are null
						// and the result is " ", a single space, rather than null.
						this.VesselMasterName = _onBoardSeniorOfficer.Where(x => x.Rank == OnBoardCrewRank.Master.GetKeyValue()).Select(x => x.SurName).FirstOrDefault() + " " + this._onBoardSeniorOfficer.Where(x => x.Rank == OnBoardCrewRank.Master.GetKeyValue()).Select(x => x.ForeName).FirstOrDefault();
					    // This follows the same rule as the master's name, using the EngineOfficer
					    // rank. With no matching officer, the result is " ".
					    this.ChiefEnggName = _onBoardSeniorOfficer.Where(x => x.Rank == OnBoardCrewRank.EngineOfficer.GetKeyValue()).Select(x => x.SurName).FirstOrDefault() + " " + this._onBoardSeniorOfficer.Where(x => x.Rank == OnBoardCrewRank.EngineOfficer.GetKeyValue()).Select(x => x.ForeName).FirstOrDefault();
                    }
					
				}
				catch (OperationCanceledException) { }
				catch (Exception) { }
				finally
				{
					// This pairs with the AddIsBusy call above. It is reached however the try
					// block ends.
					RemoveIsBusy();
				}
			}
		}
		//---------------------------------------------------------------- 
		#endregion

		#region Action method
		public void ActionMethod(LandingPageDetails details)
		{
			if (ActionCommandMethod != null)
			{
				ActionCommandMethod(details);
			}
		}
		#endregion

		#region ViewVOIDetails
		//---------------------------------------------------------------- 
		/// <summary>
		/// Navigates to vessel operation index details.
		/// </summary>
		private void ViewVOIDetails()
		{
			// create parameter
			CommonViewNavigationParameter parameter = new CommonViewNavigationParameter()
			{
				VesselId = this.VesselId
			};

			// navigates the VOI details
			this.VMService.ModuleNavigationService.Common.NavigateVesselOperationalIndexDetailsDialogView(
				this.NavigationContext,
				parameter);
		}
        #endregion

		#region NavigateVoyageReport
		/// <summary>
		/// Navigates to Voyage Reporting page
		/// </summary>
		private void NavigateVoyageReport()
		{
			// The voyage list opens filtered from one month before to one month after the local
			// current time. For example, opened on 15 March, the range runs from 15 February to 15
			// April.
			this.VMService.ModuleNavigationService.VoyageReporting.NavigateStart(new VoyageListParameter()
			{
				VesselId = this.VesselId , 
				FilterStartDate = DateTime.Now.AddMonths( - 1) , 
				FilterEndDate = DateTime.Now.AddMonths(1) , 
				VesselDetail = new VesselPreview()
				{
					Id = this.VesselId,
					Name = this.VesselName,
					VesselBuiltDate = this.VesselBuiltDate
				}
			});
		}
        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            // This drops the references held for the shared parameters and the fetched officer
            // list.
            if (_paramters != null)
            {
                _paramters = null;
            }
            if (_onBoardSeniorOfficer != null)
            {
                _onBoardSeniorOfficer = null;
            }
            // The sentinel view model is cleaned up before the reference is dropped, so its own
            // resources are released.
            if (_vesselSentinelValue != null)
            {
                _vesselSentinelValue.Cleanup();
                _vesselSentinelValue = null;
            }
            _viewVOIDetailsCommand = null;
            _navigateVoyageReportingCommand = null;
            // The base cleanup runs last, after this class has released its own fields.
            base.Cleanup();
        }
        #endregion

        private LandingPageDetails _low;

        public LandingPageDetails Low
        {
            get { return _low; }
            set
            {
                _low = value;
                RaisePropertyChanged(() => Low);
            }
        }

        private LandingPageDetails _mediumHigh;

        public LandingPageDetails MediumHigh
        {
            get { return _mediumHigh; }
            set
            {
                _mediumHigh = value;
                RaisePropertyChanged(() => MediumHigh);
            }
        }

        private LandingPageDetails _closed;

        public LandingPageDetails Closed
        {
            get { return _closed; }
            set
            {
                _closed = value;
                RaisePropertyChanged(() => Closed);
            }
        }

        private LandingPageDetails _closureOverdue;

        public LandingPageDetails ClosureOverdue
        {
            get { return _closureOverdue; }
            set
            {
                _closureOverdue = value;
                RaisePropertyChanged(() => ClosureOverdue);
            }
        }

        private LandingPageDetails _officeApprovalPending;

        public LandingPageDetails OfficeApprovalPending
        {
            get { return _officeApprovalPending; }
            set
            {
                _officeApprovalPending = value;
                RaisePropertyChanged(() => OfficeApprovalPending);
            }
        }

        private LandingPageDetails _reOpened;

        public LandingPageDetails ReOpened
        {
            get { return _reOpened; }
            set
            {
                _reOpened = value;
                RaisePropertyChanged(() => ReOpened);
            }
        }

        private LandingPageDetails _reducedRisk;

        public LandingPageDetails ReducedRisk
        {
            get { return _reducedRisk; }
            set
            {
                _reducedRisk = value;
                RaisePropertyChanged(() => ReducedRisk);
            }
        }

        private LandingPageDetails _pendingApproval;

        public LandingPageDetails PendingApproval
        {
            get { return _pendingApproval; }
            set
            {
                _pendingApproval = value;
                RaisePropertyChanged(() => PendingApproval);
            }
        }

        private LandingPageDetails _open;

        public LandingPageDetails Open
        {
            get { return _open; }
            set
            {
                _open = value;
                RaisePropertyChanged(() => Open);
            }
        }

        private LandingPageDetails _pendingWO;

        public LandingPageDetails PendingWO
        {
            get { return _pendingWO; }
            set
            {
                _pendingWO = value;
                RaisePropertyChanged(() => PendingWO);
            }
        }

        private LandingPageDetails _linkedWO;

        public LandingPageDetails LinkedWO
        {
            get { return _linkedWO; }
            set
            {
                _linkedWO = value;
                RaisePropertyChanged(() => LinkedWO);
            }
        }

        public JobSafetyAnalysisDashboardResponseViewModel(JobSafetyAnalysisDashboardResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
    }
}
