/*
 * Wraps one hazard record of a risk assessment for data binding, and when it stands for a
 * work-activity row it also rolls up that row's child hazards. Entity-backed properties write
 * through to the wrapped entity and mark it dirty on change, while view-only properties hold
 * selections, KPI colours and a likelihood-by-severity matrix. Two lookups, risk type details and
 * answer types, are static and shared by every instance; FetchStaticLookupAsync should load them
 * before construction, because the constructors build the matrix from them and otherwise get empty
 * lists. Lookups of a risk type by id go out through the RiskTypeDetailRequested event, so a
 * subscriber must be attached before InitSelectedValues or an answer pick can resolve selections.
 * Matrix cell clicks, answer picks and likelihood or severity picks all feed the same likelihood,
 * severity and risk fields, and the colours are derived from those fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.OfficeSafetyAnalysis;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.OfficeSafetyAssessment;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// Partial class with UI bindable properties
	/// </summary>
	public partial class TorvalixHazardDetailViewModel : BaseEntityWrapper<TorvalixHazardDetail>
	{
	    /// <summary>
	    /// Unlike the other constructors, this one does not run OnInitialised, so no matrix,
	    /// initial selection or colour is set up.
	    /// </summary>
	    public TorvalixHazardDetailViewModel()
	    {
	    }

	    /// <summary>Creates a wrapper for an existing entity.</summary>
	    public TorvalixHazardDetailViewModel(TorvalixHazardDetail entity, INavigationContext context)
	        : this(entity, context, true)
	    {
	    }

	    /// <summary>Creates a wrapper for a new entity.</summary>
	    public TorvalixHazardDetailViewModel(INavigationContext context)
	        : this(context, true)
	    {
	    }

		#region Fields
		/// <summary>
		/// Action for external raise command
		/// </summary>
		public Action ExternalRaiseCommand;

		/// <summary>
		/// True only while InitSelectedValues runs; the SelectedAnswer, SelectedLikelihood and
		/// SelectedSeverity setters check it so that restoring stored selections neither recomputes
		/// the risk nor reloads answer values.
		/// </summary>
		bool _initialising;
		/// <summary>
		/// Likelihood and severity rows of the matrix, rebuilt by SetMatrixValues;
		/// SetAdditionalHazardData looks definitions up in them by description, and Cleanup
		/// releases them.
		/// </summary>
		private List<RiskTypeDetailViewModel> _likelihoodList;
		private List<RiskTypeDetailViewModel> _severityList;
		/// <summary>
		/// Every risk type detail wrapped for this instance; DataTemplateMouseUpCellSelection finds
		/// likelihood and severity definitions in it by RAT_ID.
		/// </summary>
		private List<RiskTypeDetailViewModel> _matrixValues;
		/// <summary>
		/// Static, so one load is shared by all instances; FetchStaticLookupAsync fills it,
		/// CleanupStaticData empties it, and instances read it only through RiskTypeDetails and
		/// AdditionalHazardsAnswerTypes.
		/// </summary>
		private static List<RiskTypeDetail> _riskTypeDetails;
		private static List<GenericHazardAnswerType> _additionalHazardAnswerTypes;
		#endregion

		#region Constructors

		/// <summary>
		/// Passes false to the base where the new-entity constructor passes true; both run
		/// OnInitialised after the base has stored the entity, so the derived colours and the
		/// matrix reflect its values.
		/// </summary>
		public TorvalixHazardDetailViewModel(TorvalixHazardDetail entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
			OnInitialised();
		}

		/// <summary>
		/// Starts from an empty TorvalixHazardDetail, so the descriptions are blank and
		/// OnInitialised leaves the colours and the matrix selection at their defaults.
		/// </summary>
		public TorvalixHazardDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new TorvalixHazardDetail(), context, true, isStartMarkingDirty, true)
		{
			OnInitialised();
		}

		#endregion

		#region UI bindable properties

		#region Properties

		#region CrewHazardAnswers

		/// <summary>
		/// Every entity-backed property below follows this pattern: with no entity the getter
		/// returns the type default and the setter does nothing; a different value is written to
		/// the entity and marks it dirty; PropertyChanged is raised even when the value is
		/// unchanged.
		/// </summary>
		public string JahId
		{
			get { return Entity != null ? Entity.JahId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.JahId, value))
					{
						Entity.JahId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => JahId);
				}
			}
		}

		public string RahId
		{
			get { return Entity != null ? Entity.RahId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.RahId, value))
					{
						Entity.RahId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RahId);
				}
			}
		}

		/// <summary>
		/// When blank, both OnRiskCountChanged and OnRiskFactorDescriptionChanged set
		/// IsInitialRiskVisible to false whatever the counts or descriptions are.
		/// </summary>
		public string RghId
		{
			get { return Entity != null ? Entity.RghId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.RghId, value))
					{
						Entity.RghId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RghId);
				}
			}
		}

		public string RavId
		{
			get { return Entity != null ? Entity.RavId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.RavId, value))
					{
						Entity.RavId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RavId);
				}
			}
		}

		public string RagId
		{
			get { return Entity != null ? Entity.RagId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.RagId, value))
					{
						Entity.RagId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RagId);
				}
			}
		}

		public string JobId
		{
			get { return Entity != null ? Entity.JobId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.JobId, value))
					{
						Entity.JobId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => JobId);
				}
			}
		}

		/// <summary>
		/// Rewritten by the parent row's UpdateAvgCountAndMaxRiskByActiveHazards, which numbers
		/// active hazards 1, 2, 3 in collection order.
		/// </summary>
		public int HazardNumber
		{
			get { return Entity != null ? Entity.HazardNumber : 0; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.HazardNumber, value))
					{
						Entity.HazardNumber = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => HazardNumber);
				}
			}
		}

		public string Description
		{
			get { return Entity != null ? Entity.Description : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Description, value))
					{
						Entity.Description = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Description);
				}
			}
		}

		public string ControlMeasures
		{
			get { return Entity != null ? Entity.ControlMeasures : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.ControlMeasures, value))
					{
						Entity.ControlMeasures = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ControlMeasures);
				}
			}
		}

		public string Consequences
		{
			get { return Entity != null ? Entity.Consequences : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.Consequences, value))
					{
						Entity.Consequences = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Consequences);
				}
			}
		}

		/// <summary>
		/// Decides whether EditAnswerDetails raises the edit request (active) or the view request
		/// (inactive).
		/// </summary>
		public bool HazardActive
		{
			get { return Entity != null ? Entity.HazardActive : false; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.HazardActive, value))
					{
						Entity.HazardActive = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => HazardActive);
				}
			}
		}

		/// <summary>
		/// Written by the SelectedLikelihood setter and by matrix clicks; InitSelectedValues reads
		/// it back to restore SelectedLikelihood.
		/// </summary>
		public string LikelihoodId
		{
			get { return Entity != null ? Entity.LikelihoodId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.LikelihoodId, value))
					{
						Entity.LikelihoodId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => LikelihoodId);
				}
			}
		}

		public string InitialLikelihoodId
		{
			get { return Entity != null ? Entity.InitialLikelihoodId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.InitialLikelihoodId, value))
					{
						Entity.InitialLikelihoodId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => InitialLikelihoodId);
				}
			}
		}

		public string SeverityId
		{
			get { return Entity != null ? Entity.SeverityId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.SeverityId, value))
					{
						Entity.SeverityId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SeverityId);
				}
			}
		}

		public string InitialSeverityId
		{
			get { return Entity != null ? Entity.InitialSeverityId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.InitialSeverityId, value))
					{
						Entity.InitialSeverityId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => InitialSeverityId);
				}
			}
		}

		/// <summary>
		/// A changed value also refreshes LikelihoodColor from the leading digit of the new text.
		/// </summary>
		public string LikelihoodDescription
		{
			get { return Entity != null ? Entity.LikelihoodDescription : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.LikelihoodDescription, value))
					{
						Entity.LikelihoodDescription = value;
						AddConditionalIsDirty();

						OnLikelihoodDescriptionChanged();
					}
					RaisePropertyChanged(() => LikelihoodDescription);
				}
			}
		}

		KPI _likelihoodColor;
		/// <summary>
		/// KPI color for <see cref="LikelihoodDescription" />
		/// </summary>
		public KPI LikelihoodColor
		{
			// Derived on each read from the first character of LikelihoodDescription, so a
			// description starting with "3" gives Amber; blank text gives Green, and a first
			// character that is not a digit makes Convert.ToInt16 throw a FormatException.
			get
			{
				if(!string.IsNullOrWhiteSpace(LikelihoodDescription))
				{
					return GetColorBrush(Convert.ToInt16(LikelihoodDescription.Substring(0, 1)));
				}

				return KPI.Green;
			}

			set
			{
				Set(() => LikelihoodColor, ref _likelihoodColor, value);
			}
		}

		public string InitialLikelihoodDescription
		{
			get { return Entity != null ? Entity.InitialLikelihoodDescription : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.InitialLikelihoodDescription, value))
					{
						Entity.InitialLikelihoodDescription = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => InitialLikelihoodDescription);
				}
			}
		}

		/// <summary>
		/// A changed value also refreshes SeverityColor from the leading digit of the new text, in
		/// the same way as the likelihood.
		/// </summary>
		public string SeverityDescription
		{
			get { return Entity != null ? Entity.SeverityDescription : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.SeverityDescription, value))
					{
						Entity.SeverityDescription = value;
						AddConditionalIsDirty();

						OnSeverityDescriptionChanged();
					}
					RaisePropertyChanged(() => SeverityDescription);
				}
			}
		}

		KPI _severityColor;
		/// <summary>
		/// KPI color for <see cref="SeverityDescription"/>
		/// </summary>
		public KPI SeverityColor
		{
			get
			{
				if (!string.IsNullOrWhiteSpace(SeverityDescription))
				{
					return GetColorBrush(Convert.ToInt16(SeverityDescription.Substring(0, 1)));
				}

				return KPI.Green;
			}

			set
			{
				Set(() => SeverityColor, ref _severityColor, value);
			}
		}

		public string InitialSeverityDescription
		{
			get { return Entity != null ? Entity.InitialSeverityDescription : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.InitialSeverityDescription, value))
					{
						Entity.InitialSeverityDescription = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => InitialSeverityDescription);
				}
			}
		}

		/// <summary>
		/// A changed value re-evaluates IsInitialRiskVisible by comparing the leading digits of the
		/// initial and current risk descriptions.
		/// </summary>
		public string RiskFactorDescription
		{
			get { return Entity != null ? Entity.RiskFactorDescription : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.RiskFactorDescription, value))
					{
						Entity.RiskFactorDescription = value;
						AddConditionalIsDirty();

						OnRiskFactorDescriptionChanged();
					}
					RaisePropertyChanged(() => RiskFactorDescription);
				}
			}
		}

		KPI _riskColor;
		/// <summary>
		/// KPI color for <see cref="RiskFactorDescription"/>
		/// </summary>
		public KPI RiskColor
		{
			get
			{
				if(!string.IsNullOrWhiteSpace(RiskFactorDescription))
				{
					return GetColorBrush(Convert.ToInt16(RiskFactorDescription.Substring(0, 1)));
				}

				return KPI.Green;
			}

			set
			{
				Set(() => RiskColor, ref _riskColor, value);
			}
		}

		/// <summary>
		/// A changed value recomputes InitialRiskColor from the leading digit of the new text.
		/// </summary>
		public string InitialRiskFactorDescription
		{
			get { return Entity != null ? Entity.InitialRiskFactorDescription : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.InitialRiskFactorDescription, value))
					{
						Entity.InitialRiskFactorDescription = value;
						AddConditionalIsDirty();

						OnInitialRiskFactorDescriptionChanged();
					}
					RaisePropertyChanged(() => InitialRiskFactorDescription);
				}
			}
		}

		/// <summary>
		/// A changed value re-evaluates IsInitialRiskVisible by comparing it with InitialRiskCount.
		/// </summary>
		public int RiskCount
		{
			get { return Entity != null ? Entity.RiskCount : 0; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.RiskCount, value))
					{
						Entity.RiskCount = value;
						AddConditionalIsDirty();

						OnRiskCountChanged();
					}
					RaisePropertyChanged(() => RiskCount);
				}
			}
		}

		/// <summary>
		/// A changed value calls the partial hook OnInitialRiskCountChanged.
		/// </summary>
		public int InitialRiskCount
		{
			get { return Entity != null ? Entity.InitialRiskCount : 0; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.InitialRiskCount, value))
					{
						Entity.InitialRiskCount = value;
						AddConditionalIsDirty();

						OnInitialRiskCountChanged();
					}
					RaisePropertyChanged(() => InitialRiskCount);
				}
			}
		}

		/// <summary>
		/// Chooses which answer list LoadGenericValues reads and whether Validate checks
		/// HazardAnswers.
		/// </summary>
		public bool IsAdditionalHazard
		{
			get { return Entity != null ? Entity.IsAdditionalHazard : false; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.IsAdditionalHazard, value))
					{
						Entity.IsAdditionalHazard = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsAdditionalHazard);
				}
			}
		}

		public DateTime? ReportedDate
		{
			get { return Entity == null ? default(DateTime?) : Entity.ReportedDate; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.ReportedDate, value))
					{
						Entity.ReportedDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ReportedDate);
				}
			}
		}

		public bool IsDeleted
		{
			get { return Entity != null ? Entity.IsDeleted : false; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.IsDeleted, value))
					{
						Entity.IsDeleted = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsDeleted);
				}
			}
		}
		#endregion

		#region RiskTypeDetail

		public string SeverityDefinition
		{
			get { return Entity != null ? Entity.SeverityDefinition : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.SeverityDefinition, value))
					{
						Entity.SeverityDefinition = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SeverityDefinition);
				}
			}
		}

		public string LikelihoodDefinition
		{
			get { return Entity != null ? Entity.LikelihoodDefinition : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.LikelihoodDefinition, value))
					{
						Entity.LikelihoodDefinition = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => LikelihoodDefinition);
				}
			}
		}

		public string RiskFactorDefinition
		{
			get { return Entity != null ? Entity.RiskFactorDefinition : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.RiskFactorDefinition, value))
					{
						Entity.RiskFactorDefinition = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RiskFactorDefinition);
				}
			}
		}
		#endregion
		#region CrewHazardAnswerType

		/// <summary>
		/// Written by the SelectedAnswer setter; InitSelectedValues uses it to find the stored
		/// answer in AnswerTypes.
		/// </summary>
		public string RhtId
		{
			get { return Entity != null ? Entity.RhtId : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.RhtId, value))
					{
						Entity.RhtId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RhtId);
				}
			}
		}
		#endregion
		#region CrewHazardAnswerType

		public string RhtDescription
		{
			get { return Entity != null ? Entity.RhtDescription : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.RhtDescription, value))
					{
						Entity.RhtDescription = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RhtDescription);
				}
			}
		}
		#endregion
		#region AdditionalHazardAnswerDetails

		public string JahAnswerComment
		{
			get { return Entity != null ? Entity.JahAnswerComment : null; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.JahAnswerComment, value))
					{
						Entity.JahAnswerComment = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => JahAnswerComment);
				}
			}
		}

		/// <summary>
		/// A change refreshes ShowCrewHazardsDetails and the commands' CanExecute state, since
		/// CanEditAnswerDetails and CanViewAnswerDetails both read this flag.
		/// </summary>
		public bool IsApplicableForCrew
		{
			get { return Entity != null ? Entity.IsApplicableForCrew : false; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.IsApplicableForCrew, value))
					{
						Entity.IsApplicableForCrew = value;
						AddConditionalIsDirty();

						OnIsApplicableForCrewChanged();
					}

					RaisePropertyChanged(() => IsApplicableForCrew);
				}
			}
		}

		/// <summary>
		/// A level of 1 also turns on ShowCrewHazardsDetails, so a change raises it and refreshes
		/// the command states.
		/// </summary>
		public int? JahLevel
		{
			get { return Entity == null ? default(int?) : Entity.JahLevel; }
			set
			{
				if (Entity != null)
				{
					if (!object.Equals(Entity.JahLevel, value))
					{
						Entity.JahLevel = value;
						AddConditionalIsDirty();

						OnJahLevelChanged();
					}
					RaisePropertyChanged(() => JahLevel);
				}
			}
		}


		#endregion

		#region Hazard selections

		/// <summary>
		/// The properties in this region live on the view model only: they are not written to the
		/// entity, do not mark it dirty, and Set raises PropertyChanged only when the value
		/// actually changes.
		/// </summary>
		string _riskArea;
		/// <summary>
		/// Risk number and work activity shown for a work-activity row
		/// </summary>
		public string RiskArea
		{
			get { return _riskArea; }
			set { Set(() => RiskArea, ref _riskArea, value); }
		}

		DateTime? _nextAssessment;
		public DateTime? NextAssessment
		{
			get { return _nextAssessment; }
			set { Set(() => NextAssessment, ref _nextAssessment, value); }
		}

		string _systemAreaId;
		public string SystemAreaId
		{
			get { return _systemAreaId; }
			set { Set(() => SystemAreaId, ref _systemAreaId, value); }
		}

		string _systemAreaDescription;
		public string SystemAreaDescription
		{
			get { return _systemAreaDescription; }
			set { Set(() => SystemAreaDescription, ref _systemAreaDescription, value); }
		}

		string _workActivityId;
		public string WorkActivityId
		{
			get { return _workActivityId; }
			set { Set(() => WorkActivityId, ref _workActivityId, value); }
		}

		string _workActivityDescription;
		public string WorkActivityDescription
		{
			get { return _workActivityDescription; }
			set { Set(() => WorkActivityDescription, ref _workActivityDescription, value); }
		}

		string _ragIdOfWorkActivity;
		public string RAGId
		{
			get { return _ragIdOfWorkActivity; }
			set { Set(() => RAGId, ref _ragIdOfWorkActivity, value); }
		}

		string _jraIdOfWorkActivity;
		public string JRaId
		{
			get { return _jraIdOfWorkActivity; }
			set { Set(() => JRaId, ref _jraIdOfWorkActivity, value); }
		}

		int _refNum;
		public int RefNum
		{
			get { return _refNum; }
			set { Set(() => RefNum, ref _refNum, value); }
		}

		string _parentId;
		/// <summary>
		/// Risk number of the risk assessment this hazard is listed under
		/// </summary>
		public string ParentId
		{
			get { return _parentId; }
			set { Set(() => ParentId, ref _parentId, value); }
		}

		/// <summary>
		/// Set by both OnRiskCountChanged and OnRiskFactorDescriptionChanged; whichever of them ran
		/// last decides the value.
		/// </summary>
		bool _isInitialRiskVisible;
		/// <summary>
		/// True when the initial risk differs from the current risk
		/// </summary>
		public bool IsInitialRiskVisible
		{
			get { return _isInitialRiskVisible; }
			set
			{
				Set(() => IsInitialRiskVisible, ref _isInitialRiskVisible, value);
			}
		}

		/// <summary>
		/// Unlike LikelihoodColor, this returns its backing field, which
		/// OnInitialRiskFactorDescriptionChanged sets.
		/// </summary>
		KPI _initialRiskColor;
		/// <summary>
		/// KPI color for <see cref="InitialRiskFactorDescription" />
		/// </summary>
		public KPI InitialRiskColor
		{
			get { return _initialRiskColor; }
			set
			{
				Set(() => InitialRiskColor, ref _initialRiskColor, value);
			}
		}

		KPI _additionalHazardRiskColor;
		/// <summary>
		/// KPI color of the risk picked in the additional hazard matrix
		/// </summary>
		public KPI AdditionalHazardRiskColor
		{
			get { return _additionalHazardRiskColor; }
			set
			{
				Set(() => AdditionalHazardRiskColor, ref _additionalHazardRiskColor, value);
			}
		}

		KPI _parentRiskColor;
		/// <summary>
		/// KPI color of the highest risk of the active hazards
		/// </summary>
		public KPI ParentRiskColor
		{
			get { return _parentRiskColor; }
			set
			{
				Set(() => ParentRiskColor, ref _parentRiskColor, value);
			}
		}

		string _parentriskFactorDescription;
		/// <summary>
		/// Description of the highest risk of the active hazards
		/// </summary>
		public string ParentriskFactorDescription
		{
			get { return _parentriskFactorDescription; }
			set
			{
				Set(() => ParentriskFactorDescription, ref _parentriskFactorDescription, value);
			}
		}

		/// <summary>
		/// Kept as text; UpdateAvgCountAndMaxRiskByActiveHazards formats and shortens it.
		/// </summary>
		string _avgCount;
		/// <summary>
		/// Average risk count of the active hazards
		/// </summary>
		public string AvgCount
		{
			get { return _avgCount; }
			set
			{
				Set(() => AvgCount, ref _avgCount, value);
			}
		}

		/// <summary>
		/// Recomputed by UpdateIsAnswerTypeValid; starts true so a hazard shows as valid until it
		/// is checked.
		/// </summary>
		bool _isAnswerTypeValid = true;
		/// <summary>
		/// False when an answer of a crew hazard has no answer type
		/// </summary>
		public bool IsAnswerTypeValid
		{
			get { return _isAnswerTypeValid; }
			set
			{
				Set(() => IsAnswerTypeValid, ref _isAnswerTypeValid, value);
			}
		}

		/// <summary>
		/// Assigned to each active hazard by the parent row's
		/// UpdateAvgCountAndMaxRiskByActiveHazards.
		/// </summary>
		TorvalixHazardDetailViewModel _parent;
		/// <summary>
		/// The work activity this hazard belongs to
		/// </summary>
		public TorvalixHazardDetailViewModel Parent
		{
			get { return _parent; }
			set
			{
				Set(() => Parent, ref _parent, value);
			}
		}

		/// <summary>
		/// Must be set before UpdateAvgCountAndMaxRiskByActiveHazards, which does nothing while it
		/// is null; Cleanup calls Cleanup on it before dropping it.
		/// </summary>
		SpecialisedObservableCollection<TorvalixHazardDetailViewModel> _activeHazards;
		/// <summary>
		/// Hazards of this work activity that are active
		/// </summary>
		public SpecialisedObservableCollection<TorvalixHazardDetailViewModel> ActiveHazards
		{
			get { return _activeHazards; }
			set
			{
				Set(() => ActiveHazards, ref _activeHazards, value);
			}
		}

		SpecialisedObservableCollection<TorvalixHazardDetailViewModel> _hazards;
		/// <summary>
		/// All hazards of this work activity
		/// </summary>
		public SpecialisedObservableCollection<TorvalixHazardDetailViewModel> Hazards
		{
			get { return _hazards; }
			set
			{
				Set(() => Hazards, ref _hazards, value);
			}
		}

		AdditionalHazardAnswerDetailCollectionViewModel _hazardAnswers;
		/// <summary>
		/// Answer details of an additional hazard
		/// </summary>
		public AdditionalHazardAnswerDetailCollectionViewModel HazardAnswers
		{
			get { return _hazardAnswers; }
			set
			{
				Set(() => HazardAnswers, ref _hazardAnswers, value);
			}
		}

		/// <summary>
		/// Rebuilt from scratch by SetMatrixValues; the IsSelected flag on its cells marks the
		/// current pick.
		/// </summary>
		SpecialisedObservableCollection<RiskTypeDetailMatrixViewModel> _riskMatrix;
		/// <summary>
		/// Likelihood rows by severity columns of the additional hazard matrix
		/// </summary>
		public SpecialisedObservableCollection<RiskTypeDetailMatrixViewModel> RiskMatrix
		{
			get { return _riskMatrix; }
			set
			{
				Set(() => RiskMatrix, ref _riskMatrix, value);
			}
		}

		/// <summary>
		/// Set from a matrix click or from the stored initial values in SetAdditionalHazardData; it
		/// carries the likelihood id, description and definition only.
		/// </summary>
		RiskTypeViewModel _selectedAdditionalHazardLikelihood;
		public RiskTypeViewModel SelectedAdditionalHazardLikelihood
		{
			get { return _selectedAdditionalHazardLikelihood; }
			set
			{
				Set(() => SelectedAdditionalHazardLikelihood, ref _selectedAdditionalHazardLikelihood, value);
			}
		}

		RiskTypeViewModel _selectedAdditionalHazardSeverity;
		public RiskTypeViewModel SelectedAdditionalHazardSeverity
		{
			get { return _selectedAdditionalHazardSeverity; }
			set
			{
				Set(() => SelectedAdditionalHazardSeverity, ref _selectedAdditionalHazardSeverity, value);
			}
		}

		RiskTypeViewModel _selectedAdditionalHazardRiskFactor;
		public RiskTypeViewModel SelectedAdditionalHazardRiskFactor
		{
			get { return _selectedAdditionalHazardRiskFactor; }
			set
			{
				Set(() => SelectedAdditionalHazardRiskFactor, ref _selectedAdditionalHazardRiskFactor, value);
			}
		}

		/// <summary>
		/// Must be set before InitSelectedValues, which restores SelectedAnswer from it by RhtId.
		/// </summary>
		List<GenericHazardAnswerType> _answerTypes;
		/// <summary>
		/// Answer types the hazard can be answered with
		/// </summary>
		public List<GenericHazardAnswerType> AnswerTypes
		{
			get { return _answerTypes; }
			set
			{
				Set(() => AnswerTypes, ref _answerTypes, value);
			}
		}

		GenericHazardAnswerType _selectedAnswer;
		/// <summary>
		/// Selected answer type; a user pick loads its stored likelihood and severity
		/// </summary>
		public GenericHazardAnswerType SelectedAnswer
		{
			get { return _selectedAnswer; }
			set
			{
				// Set returns true only on a real change, so picking the same answer again does
				// nothing. The answer's RhtId is copied to the entity first; outside
				// initialisation LoadGenericValues then loads the likelihood and severity stored
				// for that answer, or recomputes the risk if none is stored.
				if (Set(() => SelectedAnswer, ref _selectedAnswer, value))
				{
					RhtId = value != null ? value.RhtId : null;
					
					if (!_initialising)
					{
						LoadGenericValues();
					}
				}
			}
		}

		RiskTypeDetailViewModel _selectedLikelihood;
		public RiskTypeDetailViewModel SelectedLikelihood
		{
			get { return _selectedLikelihood; }
			set
			{
				// On a change the id and description are copied to the entity, which also
				// refreshes LikelihoodColor; outside initialisation the risk is then recomputed
				// from the new likelihood and the current severity. When the new value equals the
				// old one, such as a null lookup while nothing is selected, nothing is written.
				if (Set(() => SelectedLikelihood, ref _selectedLikelihood, value))
				{
					LikelihoodId = value != null ? value.RAT_ID : null;
					LikelihoodDescription = value != null ? value.RAT_Description : null;
					
					if (!_initialising)
					{
						UpdateSelectedRisk();
					}
				}
			}
		}

		RiskTypeDetailViewModel _selectedSeverity;
		public RiskTypeDetailViewModel SelectedSeverity
		{
			get { return _selectedSeverity; }
			set
			{
				// Works like SelectedLikelihood: on a change it copies the severity id and
				// description, refreshes SeverityColor, and outside initialisation recomputes the
				// risk.
				if (Set(() => SelectedSeverity, ref _selectedSeverity, value))
				{
					SeverityId = value != null ? value.RAT_ID : null;
					SeverityDescription = value != null ? value.RAT_Description : null;
					
					if (!_initialising)
					{
						UpdateSelectedRisk();
					}
				}
			}
		}

		RiskTypeDetailViewModel _selectedRisk;
		public RiskTypeDetailViewModel SelectedRisk
		{
			get { return _selectedRisk; }
			set
			{
				// No recomputation happens here; RiskCount takes the item's RAT_Risk, and null
				// sets it to 0 and the description to null, which re-evaluates
				// IsInitialRiskVisible through both risk hooks.
				if (Set(() => SelectedRisk, ref _selectedRisk, value))
				{
					RiskCount = value != null ? value.RAT_Risk : 0;
					RiskFactorDescription = value != null ? value.RAT_Description : null;
				}
			}
		}

		RiskTypeDetailViewModel _selectedInitialLikelihood;
		public RiskTypeDetailViewModel SelectedInitialLikelihood
		{
			get { return _selectedInitialLikelihood; }
			set
			{
				// The initial selections only copy the id and description into the initial entity
				// fields; they never start a risk calculation.
				if (Set(() => SelectedInitialLikelihood, ref _selectedInitialLikelihood, value))
				{
					InitialLikelihoodId = value != null ? value.RAT_ID : null;
					InitialLikelihoodDescription = value != null ? value.RAT_Description : null;
				}
			}
		}

		RiskTypeDetailViewModel _selectedInitialSeverity;
		public RiskTypeDetailViewModel SelectedInitialSeverity
		{
			get { return _selectedInitialSeverity; }
			set
			{
				if (Set(() => SelectedInitialSeverity, ref _selectedInitialSeverity, value))
				{
					InitialSeverityId = value != null ? value.RAT_ID : null;
					InitialSeverityDescription = value != null ? value.RAT_Description : null;
				}
			}
		}

		RiskTypeDetailViewModel _selectedInitialRiskFactor;
		public RiskTypeDetailViewModel SelectedInitialRiskFactor
		{
			get { return _selectedInitialRiskFactor; }
			set
			{
				// Copies RAT_Risk into InitialRiskCount and the description into
				// InitialRiskFactorDescription, whose hook recolours InitialRiskColor.
				if (Set(() => SelectedInitialRiskFactor, ref _selectedInitialRiskFactor, value))
				{
					InitialRiskCount = value != null ? value.RAT_Risk : 0;
					InitialRiskFactorDescription = value != null ? value.RAT_Description : null;
				}
			}
		}

		#endregion

		#region ReadOnly Properties

		/// <summary>
		/// Each read calls GetClone on the shared list again; before the lookup has loaded it
		/// yields a new empty list, so SetMatrixValues builds nothing.
		/// </summary>
		private List<RiskTypeDetail> RiskTypeDetails => _riskTypeDetails != null
			? _riskTypeDetails.GetClone()
			: new List<RiskTypeDetail>();

		private List<GenericHazardAnswerType> AdditionalHazardsAnswerTypes => _additionalHazardAnswerTypes != null
			? _additionalHazardAnswerTypes.GetClone()
			: new List<GenericHazardAnswerType>();

		
		/// <summary>
		/// bool that returns true only if IsApplicableForCrew is true or JahLevel ==1 which is where answer level is entered by office
		/// </summary>
		public bool ShowCrewHazardsDetails => IsApplicableForCrew || JahLevel.GetValueOrDefault() == 1;

		#endregion

		#endregion

		#endregion

		#region Event Handling

		/// <summary>
		/// Event requests to get risk type details using id
		/// </summary>
		public event Func<string, RiskTypeDetailViewModel> RiskTypeDetailRequested;

		/// <summary>
		/// Event to request edit of answer details
		/// </summary>
		public event Action<TorvalixHazardDetailViewModel> EditAnswerDetailsRequested;
		/// <summary>
		/// Event to request view of answer details
		/// </summary>
		public event Action<TorvalixHazardDetailViewModel> ViewAnswerDetailsRequested;

		/// <summary>
		/// Runs at the end of both entity constructors. OnRiskCountChanged and
		/// OnRiskFactorDescriptionChanged both set IsInitialRiskVisible, and the second result
		/// stands. The initial risk colour is then set, the matrix is built with the stored initial
		/// pick marked in it, and bindings are told to re-read ShowCrewHazardsDetails.
		/// </summary>
		private void OnInitialised()
		{
			OnRiskCountChanged();
			OnRiskFactorDescriptionChanged();

			OnInitialRiskCountChanged();
			OnInitialRiskFactorDescriptionChanged();

			SetAdditionalHazardData();

			RaisePropertyChanged(() => ShowCrewHazardsDetails);

		}

		/// <summary>
		/// Sets the colour only when text exists; clearing the description leaves the last colour
		/// in the backing field.
		/// </summary>
		private void OnLikelihoodDescriptionChanged()
		{
			if (!string.IsNullOrWhiteSpace(LikelihoodDescription))
			{
				LikelihoodColor = GetColorBrush(Convert.ToInt16(LikelihoodDescription.Substring(0, 1)));
			}
		}

		private void OnSeverityDescriptionChanged()
		{
			if(!string.IsNullOrWhiteSpace(SeverityDescription))
			{
				SeverityColor = GetColorBrush(Convert.ToInt16(SeverityDescription.Substring(0, 1)));
			}
		}

		/// <summary>
		/// Example: an initial description starting with "4" and a current one starting with "2"
		/// have leading digits 4 and 2, so IsInitialRiskVisible becomes true; with no RghId or
		/// either description blank it is false.
		/// </summary>
		private void OnRiskFactorDescriptionChanged()
		{
			if (!string.IsNullOrWhiteSpace(InitialRiskFactorDescription) && !string.IsNullOrWhiteSpace(RiskFactorDescription) && !string.IsNullOrWhiteSpace(RghId))
			{
				IsInitialRiskVisible = !Convert.ToInt32(InitialRiskFactorDescription.Substring(0, 1)).Equals(Convert.ToInt32(RiskFactorDescription.Substring(0, 1)));
			}
			else
			{
				IsInitialRiskVisible = false;
			}
		}

		/// <summary>
		/// Uses Convert.ToInt32 where the other colour hooks use ToInt16, which gives the same
		/// number for a single digit.
		/// </summary>
		private void OnInitialRiskFactorDescriptionChanged()
		{
			if (!string.IsNullOrWhiteSpace(InitialRiskFactorDescription))
			{
				InitialRiskColor = GetColorBrush(Convert.ToInt32(InitialRiskFactorDescription.Substring(0, 1)));
			}
		}

		/// <summary>
		/// Example: InitialRiskCount 5 and RiskCount 2 with RghId set give true, and equal counts
		/// give false.
		/// </summary>
		private void OnRiskCountChanged()
		{
			IsInitialRiskVisible = !string.IsNullOrWhiteSpace(RghId) ? InitialRiskCount != RiskCount : false;
		}

		private void OnIsApplicableForCrewChanged()
		{
			RaisePropertyChanged(() => ShowCrewHazardsDetails);

			RaiseCommandChanges();
		}

		private void OnJahLevelChanged()
		{
			RaisePropertyChanged(() => ShowCrewHazardsDetails);

			RaiseCommandChanges();
		}


		#endregion

		#region Commands

		/// <summary>
		/// Im abstract handling, request a RaiseCommand on all commands
		/// </summary>
		protected override void RaiseCommandChanges()
		{
			// The external callback runs before the local command and the base refresh, so a
			// container can refresh its own commands whenever this hazard refreshes its commands.
			ExternalRaiseCommand?.Invoke();

			if (_editAnswerDetailsCommand != null)
			{
				_editAnswerDetailsCommand.RaiseCanExecuteChanged();
			}

			base.RaiseCommandChanges();
		}

		/// <summary>
		/// For an additional hazard, HazardAnswers must exist and report all details valid, so
		/// InitialiseHazardAnswers must have run first or this returns false. In the return,
		/// base.Validate is evaluated first, so its checks run even when the answers are invalid.
		/// </summary>
		public override bool Validate()
		{
			if (IsAdditionalHazard)
			{
				bool answerTypeValid = true;

				answerTypeValid = HazardAnswers != null && HazardAnswers.IsAllDetailsValid();

				if (!answerTypeValid)
				{
					VMService.DialogService.AlertOnUI(MessageType.error, "Answer details missing.");
				}

				// On success the edited answers are copied onto the entity and JahLevel is written
				// straight to the entity field, so the JahLevel setter, its dirty mark and its
				// change notification do not run.
				if (answerTypeValid && Entity != null)
				{
					Entity.AdditionalHazardAnswerDetails = HazardAnswers.GetEditedListForFinalSave();
					Entity.JahLevel = HazardAnswers.IsApplicableForCrew ? 1 : 0;
				}

				return base.Validate() && answerTypeValid;

			}
			else
			{
				return base.Validate();
			}

		}


		private RelayCommand _editAnswerDetailsCommand;
		/// <summary>
		/// Command for relaying <see cref="EditAnswerDetailsRequested" /> event on <see cref="EditAnswerDetails" /> command is executed
		/// </summary>
		public RelayCommand EditAnswerDetailsCommand
		{
			get
			{
				// Commands are created on first read and then reused; Cleanup drops the cached
				// instances.
				return _editAnswerDetailsCommand ?? (_editAnswerDetailsCommand = new RelayCommand(EditAnswerDetails, CanEditAnswerDetails));
			}
		}

		private RelayCommand _viewAnswerDetailsCommand;
		/// <summary>
		/// Command for relaying <see cref="ViewAnswerDetailsRequested" /> event on <see cref="ViewAnswerDetailsCommand" /> command is executed
		/// </summary>
		public RelayCommand ViewAnswerDetailsCommand
		{
			get
			{
				return _viewAnswerDetailsCommand ?? (_viewAnswerDetailsCommand = new RelayCommand(ViewAnswerDetails, CanViewAnswerDetails));
			}
		}

		private RelayCommand<TorvalixHazardDetailViewModel> _showCrewAnswerDetailsCommand;
		/// <summary>
		/// Command to show the crew answer details of a hazard
		/// </summary>
		public RelayCommand<TorvalixHazardDetailViewModel> ShowCrewAnswerDetailsCommand
		{
			get
			{
				return _showCrewAnswerDetailsCommand ?? (_showCrewAnswerDetailsCommand = new RelayCommand<TorvalixHazardDetailViewModel>(ShowCrewAnswerDetails));
			}
		}

		private RelayCommand<IEnumerable<GridViewCellInfo>> _dataTemplateMouseUpCommand;
		/// <summary>
		/// Gets the DataTemplateMouseUp command.
		/// </summary>
		public RelayCommand<IEnumerable<GridViewCellInfo>> DataTemplateMouseUpCommand
		{
			get
			{
				// Passes the grid's selected cells to DataTemplateMouseUpCellSelection.
				return _dataTemplateMouseUpCommand ?? (_dataTemplateMouseUpCommand = new RelayCommand<IEnumerable<GridViewCellInfo>>(DataTemplateMouseUpCellSelection));
			}
		}

		#endregion

		#region Validation

		/// <summary>
		/// Async task to load the answer type and risk type detail lookups
		/// </summary>
		/// <returns></returns>
		public static Task FetchStaticLookupAsync(IViewModelService service, CancellationToken token)
		{
			// Both lookups load at the same time, and the returned task completes when both have
			// finished; an exception other than cancellation from either load surfaces through the
			// combined task.
			return Task.WhenAll(
				FetchAnswerTypesAsync(service, token), 
				FetchRiskTypeDetailAsync(service, token)
			);
		}

		private static async Task FetchRiskTypeDetailAsync(IViewModelService service, CancellationToken token)
		{
			// Skips the service call once the list is loaded. A cancelled load leaves the field
			// null, so the next call tries again.
			if (_riskTypeDetails == null)
			{
				try
				{
					_riskTypeDetails = await service.DataService.CrewingDataserviceAPI.GetTORVALIXRiskTypeDetails(token);
				}
				catch (OperationCanceledException)
				{
					_riskTypeDetails = null;
				}

			}
		}

		private static async Task FetchAnswerTypesAsync(IViewModelService service, CancellationToken token)
		{
			// Follows the same load-once pattern as FetchRiskTypeDetailAsync, passing false as the
			// service call's first argument.
			if (_additionalHazardAnswerTypes == null)
			{
				try
				{
					_additionalHazardAnswerTypes = await service.DataService.VesselServiceCoreAPI.GetGenericHazardAnswerTypes(false, token);
				}
				catch (OperationCanceledException)
				{
					_additionalHazardAnswerTypes = null;
				}

			}
		}
		#endregion

		#region Additional risk change logic

		/// <summary>
		/// Handles a click on a matrix cell by taking the clicked cell as the new choice for both
		/// the current and the initial risk. Only the first cell info is used, and an empty
		/// sequence does nothing.
		/// </summary>
		private void DataTemplateMouseUpCellSelection(IEnumerable<GridViewCellInfo> selectedCellRiskFactor)
		{
			GridViewCellInfo dataCellTap = selectedCellRiskFactor.FirstOrDefault();

			if (dataCellTap != null)
			{
				if(RiskMatrix != null && RiskMatrix.Any())
				{
					// Clears the highlight on all six cells of every row so that only the clicked
					// cell stays selected.
					foreach (var severety in RiskMatrix)
					{
						severety.Minor.IsSelected = false;
						severety.Moderate.IsSelected = false;
						severety.Severe.IsSelected = false;
						severety.Major.IsSelected = false;
						severety.Critical.IsSelected = false;
						severety.Disaster.IsSelected = false;
					}
				}

				// The current cell's value must be a RiskTypeViewModel; any other type makes the
				// cast throw InvalidCastException.
				var cellRisk = (RiskTypeViewModel)dataCellTap.Column.DataControl.CurrentCell.Value;
				if (cellRisk != null)
				{
					cellRisk.IsSelected = true;

					// Each selection is first set to null and then replaced by a fresh object, so
					// bindings get two change notifications. Definitions are looked up in
					// _matrixValues by RAT_ID and are null when no row matches.
					if (SelectedAdditionalHazardSeverity != null)
					{
						SelectedAdditionalHazardSeverity = null;
					}

					SelectedAdditionalHazardSeverity = new RiskTypeViewModel();
					SelectedAdditionalHazardSeverity.SeverityId = cellRisk.SeverityId;
					SelectedAdditionalHazardSeverity.SeverityDescription = cellRisk.SeverityDescription;
					SelectedAdditionalHazardSeverity.SeverityDefinition = _matrixValues.Where(x => x.Entity.RAT_ID == SelectedAdditionalHazardSeverity.SeverityId).Select(x => x.Entity.RAT_Definition).FirstOrDefault();

					if (SelectedAdditionalHazardLikelihood != null)
					{
						SelectedAdditionalHazardLikelihood = null;
					}

					SelectedAdditionalHazardLikelihood = new RiskTypeViewModel();
					SelectedAdditionalHazardLikelihood.LikelihoodId = cellRisk.LikelihoodId;
					SelectedAdditionalHazardLikelihood.LikelihoodDescription = cellRisk.LikelihoodDescription;
					SelectedAdditionalHazardLikelihood.LikelihoodDefinition = _matrixValues.Where(x => x.Entity.RAT_ID == SelectedAdditionalHazardLikelihood.LikelihoodId).Select(x => x.Entity.RAT_Definition).FirstOrDefault();

					if (SelectedAdditionalHazardRiskFactor != null)
					{
						SelectedAdditionalHazardRiskFactor = null;
					}

					SelectedAdditionalHazardRiskFactor = new RiskTypeViewModel();
					SelectedAdditionalHazardRiskFactor.RiskFactorDescription = cellRisk.RiskFactorDescription;
					SelectedAdditionalHazardRiskFactor.RiskFactor = cellRisk.RiskFactor;
				}

				if (!string.IsNullOrWhiteSpace(SelectedAdditionalHazardLikelihood.LikelihoodDescription))
				{
					LikelihoodColor = GetColorBrush(Convert.ToInt16(SelectedAdditionalHazardLikelihood.LikelihoodDescription.Substring(0, 1)));
				}

				if (!string.IsNullOrWhiteSpace(SelectedAdditionalHazardSeverity.SeverityDescription))
				{
					SeverityColor = GetColorBrush(Convert.ToInt16(SelectedAdditionalHazardSeverity.SeverityDescription.Substring(0, 1)));
				}

				if (SelectedAdditionalHazardLikelihood != null && SelectedAdditionalHazardSeverity != null)
				{
					// Chained assignment runs right to left, so each initial field is written
					// before its current one, except the risk factor description, whose current
					// value is written first. OnRiskFactorDescriptionChanged therefore compares
					// the new current description with the previous initial one, and
					// InitialRiskColor follows the new pick once the initial description is
					// written.
					LikelihoodId = InitialLikelihoodId = SelectedAdditionalHazardLikelihood.LikelihoodId;
					LikelihoodDescription = InitialLikelihoodDescription = SelectedAdditionalHazardLikelihood.LikelihoodDescription;

					SeverityId = InitialSeverityId = SelectedAdditionalHazardSeverity.SeverityId;
					SeverityDescription = InitialSeverityDescription = SelectedAdditionalHazardSeverity.SeverityDescription;

					RiskCount = InitialRiskCount = SelectedAdditionalHazardRiskFactor.RiskFactor.GetValueOrDefault();
					InitialRiskFactorDescription = RiskFactorDescription = SelectedAdditionalHazardRiskFactor.RiskFactorDescription;

					// The colour comes from the numeric risk factor read back from the entity: a
					// factor of 3 or 4 gives Amber, and values outside 1 to 6 give n_a.
					AdditionalHazardRiskColor = GetColorBrush(Entity.RiskCount);

				}
			}
		}

		/// <summary>
		/// Called from OnInitialised: it rebuilds the matrix, restores the stored initial pick as
		/// the matrix selection, and highlights that cell.
		/// </summary>
		private void SetAdditionalHazardData()
		{
			SetMatrixValues();

			// All three initial descriptions must be present. RiskColor and
			// AdditionalHazardRiskColor both take the leading digit of the initial risk
			// description, so a description starting with "5" gives Red.
			if (!(string.IsNullOrWhiteSpace(InitialLikelihoodDescription)) &&
				!(string.IsNullOrWhiteSpace(InitialSeverityDescription)) &&
				!(string.IsNullOrWhiteSpace(InitialRiskFactorDescription)))
			{
				SelectedAdditionalHazardLikelihood = new RiskTypeViewModel { LikelihoodId = InitialLikelihoodId, LikelihoodDescription = InitialLikelihoodDescription };
				SelectedAdditionalHazardSeverity = new RiskTypeViewModel { SeverityId = InitialSeverityId, SeverityDescription = InitialSeverityDescription };
				SelectedAdditionalHazardRiskFactor = new RiskTypeViewModel { RiskFactorDescription = InitialRiskFactorDescription };

				RiskColor = AdditionalHazardRiskColor = GetColorBrush(Convert.ToInt16(InitialRiskFactorDescription.Substring(0, 1)));
			}

			if ((_likelihoodList != null && _likelihoodList.Any()) &&
				(_severityList != null && _severityList.Any()) &&
				SelectedAdditionalHazardLikelihood != null && SelectedAdditionalHazardSeverity != null &&
				!(string.IsNullOrEmpty(InitialLikelihoodDescription)) &&
				!(string.IsNullOrEmpty(InitialSeverityDescription)))
			{
				// Definitions are matched by Contains on the description rather than by id, taking
				// the first list entry whose description contains the stored text.
				SelectedAdditionalHazardLikelihood.LikelihoodDefinition = _likelihoodList.Where(x => x.RAT_Description.Contains(InitialLikelihoodDescription)).Select(y => y.RAT_Definition).FirstOrDefault();
				SelectedAdditionalHazardSeverity.SeverityDefinition = _severityList.Where(x => x.RAT_Description.Contains(InitialSeverityDescription)).Select(y => y.RAT_Definition).FirstOrDefault();
			}
			if (RiskMatrix != null && RiskMatrix.Any())
			{
				foreach (var severety in RiskMatrix)
				{
					// The else-if chain marks at most one cell per row: the first of the six
					// columns whose likelihood id and severity id both equal the selection.
					if ((SelectedAdditionalHazardLikelihood != null && SelectedAdditionalHazardSeverity != null &&
							SelectedAdditionalHazardLikelihood.LikelihoodId == severety.Minor.LikelihoodId && SelectedAdditionalHazardSeverity.SeverityId == severety.Minor.SeverityId))
					{
						severety.Minor.IsSelected = true;
					}
					else if ((SelectedAdditionalHazardLikelihood != null && SelectedAdditionalHazardSeverity != null &&
							SelectedAdditionalHazardLikelihood.LikelihoodId == severety.Moderate.LikelihoodId && SelectedAdditionalHazardSeverity.SeverityId == severety.Moderate.SeverityId))
					{
						severety.Moderate.IsSelected = true;
					}
					else if ((SelectedAdditionalHazardLikelihood != null && SelectedAdditionalHazardSeverity != null &&
							SelectedAdditionalHazardLikelihood.LikelihoodId == severety.Severe.LikelihoodId && SelectedAdditionalHazardSeverity.SeverityId == severety.Severe.SeverityId))
					{
						severety.Severe.IsSelected = true;
					}
					else if ((SelectedAdditionalHazardLikelihood != null && SelectedAdditionalHazardSeverity != null &&
							SelectedAdditionalHazardLikelihood.LikelihoodId == severety.Major.LikelihoodId && SelectedAdditionalHazardSeverity.SeverityId == severety.Major.SeverityId))
					{
						severety.Major.IsSelected = true;
					}
					else if ((SelectedAdditionalHazardLikelihood != null && SelectedAdditionalHazardSeverity != null &&
							SelectedAdditionalHazardLikelihood.LikelihoodId == severety.Critical.LikelihoodId && SelectedAdditionalHazardSeverity.SeverityId == severety.Critical.SeverityId))
					{
						severety.Critical.IsSelected = true;
					}
					else if ((SelectedAdditionalHazardLikelihood != null && SelectedAdditionalHazardSeverity != null &&
							SelectedAdditionalHazardLikelihood.LikelihoodId == severety.Disaster.LikelihoodId && SelectedAdditionalHazardSeverity.SeverityId == severety.Disaster.SeverityId))
					{
						severety.Disaster.IsSelected = true;
					}
				}
			}
		}

		/// <summary>
		/// Builds RiskMatrix with one row per likelihood and one column slot per severity from the
		/// shared risk type details. When no details are loaded, the lists and RiskMatrix keep
		/// their previous values.
		/// </summary>
		public void SetMatrixValues()
		{
			if (RiskTypeDetails is List<RiskTypeDetail> matrixValuesList && matrixValuesList != null && matrixValuesList.Any())
			{
				_matrixValues = new List<RiskTypeDetailViewModel>();
				_likelihoodList = new List<RiskTypeDetailViewModel>();
				_severityList = new List<RiskTypeDetailViewModel>();

				_matrixValues = matrixValuesList.Select(x => new RiskTypeDetailViewModel(x, NavigationContext)).ToList();

				if (_matrixValues != null && _matrixValues.Any())
				{
					// Likelihood rows are those with RAT_Type 3, sorted by RAT_Risk ascending,
					// which sets the row order of the matrix. Severity rows have RAT_Type 4 and
					// keep their source order, because each one is placed in its slot by RAT_Risk.
					_likelihoodList = _matrixValues
						.Where(x => x.RAT_Type == Convert.ToInt16("3"))
						.OrderBy(x => x.RAT_Risk)
						.ToList();
					_severityList = _matrixValues
						.Where(x => x.RAT_Type == Convert.ToInt16("4"))
						.ToList();

					RiskMatrix = new SpecialisedObservableCollection<RiskTypeDetailMatrixViewModel>();

					RiskTypeDetailMatrixViewModel riskTypeDetailMatrixViewModelObj = new RiskTypeDetailMatrixViewModel();

					foreach (var like in _likelihoodList)
					{
						riskTypeDetailMatrixViewModelObj = new RiskTypeDetailMatrixViewModel();

						riskTypeDetailMatrixViewModelObj.LikelihoodDescription = like.Entity.RAT_Description;

						foreach (var sev in _severityList)
						{
							// Each cell pairs one likelihood with one severity; its RiskFactor
							// comes from StaticMethods.CalculateRiskFactor on the two RAT_Risk
							// values.
							RiskTypeViewModel severeData = new RiskTypeViewModel()
							{
								SeverityId = sev.Entity.RAT_ID,
								SeverityDescription = sev.Entity.RAT_Description,
								LikelihoodId = like.Entity.RAT_ID,
								LikelihoodDescription = like.Entity.RAT_Description,
								RiskFactor = StaticMethods.CalculateRiskFactor(like.Entity.RAT_Risk, sev.Entity.RAT_Risk)
							};

							// The cell's short code and risk description come from the first
							// RAT_Type 5 row whose RAT_Risk equals that risk factor; both are null
							// when no such row exists.
							severeData.ShortCode = _matrixValues.Where(x => x.RAT_Type == Convert.ToInt16("5") && x.RAT_Risk == severeData.RiskFactor).Select(x => x.RAT_ShortCode).FirstOrDefault();
							severeData.RiskFactorDescription = _matrixValues.Where(x => x.RAT_Type == Convert.ToInt16("5") && x.RAT_Risk == severeData.RiskFactor).Select(x => x.RAT_Description).FirstOrDefault();

							// The column is chosen by matching the severity's RAT_Risk against the
							// key value of each LikelihoodData member; a severity that matches
							// none is left out of the row, and its slot stays unset.
							if (sev.Entity.RAT_Risk == Convert.ToInt16(EnumsHelper.GetKeyValue(LikelihoodData.Minor)))
							{
								riskTypeDetailMatrixViewModelObj.Minor = severeData;
							}
							else if (sev.Entity.RAT_Risk == Convert.ToInt16(EnumsHelper.GetKeyValue(LikelihoodData.Moderate)))
							{
								riskTypeDetailMatrixViewModelObj.Moderate = severeData;
							}
							else if (sev.Entity.RAT_Risk == Convert.ToInt16(EnumsHelper.GetKeyValue(LikelihoodData.Severe)))
							{
								riskTypeDetailMatrixViewModelObj.Severe = severeData;
							}
							else if (sev.Entity.RAT_Risk == Convert.ToInt16(EnumsHelper.GetKeyValue(LikelihoodData.Major)))
							{
								riskTypeDetailMatrixViewModelObj.Major = severeData;
							}
							else if (sev.Entity.RAT_Risk == Convert.ToInt16(EnumsHelper.GetKeyValue(LikelihoodData.Critical)))
							{
								riskTypeDetailMatrixViewModelObj.Critical = severeData;
							}
							else if (sev.Entity.RAT_Risk == Convert.ToInt16(EnumsHelper.GetKeyValue(LikelihoodData.Disaster)))
							{
								riskTypeDetailMatrixViewModelObj.Disaster = severeData;
							}
						}

						// Example: 5 likelihood rows and 6 severity rows that each match a slot
						// give 5 matrix rows of 6 filled cells.
						RiskMatrix.Add(riskTypeDetailMatrixViewModelObj);
					}
				}
			}
		}
		#endregion

		#region helper methods

		/// <summary>
		/// Navigation happens only for a non-null hazard that applies to crew; the hazard itself is
		/// passed as the dialog's shared object.
		/// </summary>
		private void ShowCrewAnswerDetails(TorvalixHazardDetailViewModel hazardDetails)
		{
			if(hazardDetails != null && hazardDetails.IsApplicableForCrew)
			{
				var parameter = new TorvalixNavigationParameter();

				parameter.SharedObject = hazardDetails;

				VMService.ModuleNavigationService.CrewRiskAssessment.NavigateToViewCrewHazardAnswerDetailsDialogView(NavigationContext, parameter);
			}
		}

		/// <summary>
		/// Returns null when nothing subscribes; with several subscribers, the multicast Func
		/// returns only the last subscriber's result.
		/// </summary>
		private RiskTypeDetailViewModel GetRiskTypeDetail(string ratId)
		{
			return RiskTypeDetailRequested?.Invoke(ratId);
		}

		/// <summary>
		/// Looks in the entity's answer details for one whose RhtId equals the selected answer.
		/// Additional hazards read JarLikelihood and JarSeverity, and others read RhaLikelihood and
		/// RhaSeverity. Each of the two assignments below recomputes the risk through its setter.
		/// With no matching answer, the risk is recomputed from the current likelihood and
		/// severity.
		/// </summary>
		private void LoadGenericValues()
		{
			if (IsAdditionalHazard && SelectedAnswer != null && Entity != null && Entity.AdditionalHazardAnswerDetails != null &&
				Entity.AdditionalHazardAnswerDetails.Any(x => x.RhtId == SelectedAnswer.RhtId))
			{
				var answer  = Entity.AdditionalHazardAnswerDetails.First(x => x.RhtId == SelectedAnswer.RhtId);

				SelectedLikelihood = GetRiskTypeDetail(answer.JarLikelihood);
				SelectedSeverity = GetRiskTypeDetail(answer.JarSeverity);
			}
			else if (!IsAdditionalHazard && SelectedAnswer != null && Entity != null && Entity.GenericHazardAnswerDetails != null &&
				Entity.GenericHazardAnswerDetails.Any(x => x.RhtId == SelectedAnswer.RhtId))
			{
				var answer = Entity.GenericHazardAnswerDetails.First(x => x.RhtId == SelectedAnswer.RhtId);

				SelectedLikelihood = GetRiskTypeDetail(answer.RhaLikelihood);
				SelectedSeverity = GetRiskTypeDetail(answer.RhaSeverity);
			}
			else
			{
				UpdateSelectedRisk();
			}
		}

		/// <summary>
		/// A risk is computed only when both likelihood and severity are chosen and the answer is
		/// absent or marks risk as applicable. The numeric factor is cast to RiskFactorKeyValue,
		/// and its key value is the id passed to RiskTypeDetailRequested. An answer that is not
		/// risk applicable clears SelectedRisk, which sets RiskCount to 0 and the description to
		/// null.
		/// </summary>
		private void UpdateSelectedRisk()
		{
			// calculator risk level
			if ((SelectedAnswer == null || SelectedAnswer.RhtRiskApplicable) && SelectedLikelihood != null && SelectedSeverity != null)
			{
				SelectedRisk = GetRiskTypeDetail(EnumsHelper.GetKeyValue((RiskFactorKeyValue)StaticMethods.CalculateRiskFactor(SelectedLikelihood.RAT_Risk, SelectedSeverity.RAT_Risk)));
			}

			// null the risk if answer type does not calc
			if (SelectedAnswer != null && !SelectedAnswer.RhtRiskApplicable && SelectedRisk != null)
			{
				SelectedRisk = null;
			}
		}

		/// <summary>
		/// called when hazard added from master hazards so that UI selected item is set
		/// </summary>
		public void InitSelectedValues()
		{
			// With the flag set, the setters below copy values but do not recompute the risk or
			// reload answer values. SelectedRisk is not restored, so RiskCount and
			// RiskFactorDescription keep their stored values. RiskTypeDetailRequested needs a
			// subscriber and AnswerTypes must be set before this runs.
			_initialising = true;

			if (!string.IsNullOrWhiteSpace(LikelihoodId))
			{
				SelectedLikelihood = GetRiskTypeDetail(LikelihoodId);
			}

			if (!string.IsNullOrWhiteSpace(SeverityId))
			{
				SelectedSeverity = GetRiskTypeDetail(SeverityId);
			}

			if (!string.IsNullOrWhiteSpace(InitialLikelihoodId))
			{
				SelectedInitialLikelihood = GetRiskTypeDetail(InitialLikelihoodId);
			}

			if (!string.IsNullOrWhiteSpace(InitialSeverityId))
			{
				SelectedInitialSeverity = GetRiskTypeDetail(InitialSeverityId);
			}

			// InitialRiskCount is cast to RiskFactorKeyValue to get the lookup id; a blank key
			// value skips the initial risk factor.
			var id = EnumsHelper.GetKeyValue((RiskFactorKeyValue)InitialRiskCount);

			if (!string.IsNullOrWhiteSpace(id))
			{
				SelectedInitialRiskFactor = GetRiskTypeDetail(id);
			}

			// set selected GenericHazardAnswerType
			if (!string.IsNullOrWhiteSpace(RhtId) &&
				AnswerTypes != null && AnswerTypes.Any(x => x.RhtId == RhtId))
			{
				// Picked last, while the flag is still set, so choosing the stored answer does not
				// overwrite the likelihood and severity just restored.
				SelectedAnswer = AnswerTypes.First(x => x.RhtId == RhtId);
			}

			_initialising = false;
		}

		/// <summary>
		/// Helper method to get corresponding <see cref="KPI"/> value for numeric value.
		/// Values: 1 or 2 => <see cref="KPI.Green"/>,
		/// 3 or 4 => <see cref="KPI.Amber"/>,
		/// 5 or 6 => <see cref="KPI.Red"/>
		/// Default => <see cref="KPI.n_a"/>
		/// </summary>
		/// <param name="count">Numeric value</param>
		/// <returns><see cref="KPI"/> value as per qualification</returns>
		/// 
		private KPI GetColorBrush(int count)
		{
			// A count of 0, as for a row with no risk, falls to the default and gives n_a.
			switch (count)
			{
				case 1:
				case 2:
					return KPI.Green;
				case 3:
				case 4:
					return KPI.Amber;

				case 5:
				case 6:
					return KPI.Red;
				default:
				{
					return KPI.n_a;
				}
			}
		}

		/// <summary>
		/// HazardAnswerDetails is null-checked here, as in
		/// UpdateIsAnswerTypeValid.
		/// </summary>
		private bool CanViewAnswerDetails()
		{
			// True only for crew hazards that already have at least one answer detail; an empty
			// list disables viewing.
			return IsApplicableForCrew &&
					Entity != null &&
					Entity.HazardAnswerDetails != null &&
					Entity.HazardAnswerDetails.Any();
		}

		private void EditAnswerDetails()
		{
			// With no edit subscriber nothing happens, even for an inactive hazard. Otherwise an
			// active hazard raises the edit request and an inactive one raises the view request.
			if (EditAnswerDetailsRequested != null)
			{
				if (HazardActive)
				{                   
					EditAnswerDetailsRequested(this);
				}
				else
				{
					ViewAnswerDetailsRequested(this);
				}
			}
		}

		/// <summary>
		/// Answers can be edited only for a hazard that applies to crew.
		/// </summary>
		private bool CanEditAnswerDetails()
		{
			return IsApplicableForCrew;
		}

		private void ViewAnswerDetails()
		{
			ViewAnswerDetailsRequested?.Invoke(this);
		}

		private void OnHazardAnswersExternalRaiseCommand()
		{
			RaiseCommandChanges();
		}

		public void UpdateIsAnswerTypeValid()
		{
			// True unless the hazard applies to crew, has answers, and at least one answer that is
			// not deleted has a blank RhtId. Example: a deleted answer with no RhtId and a live
			// answer with one give true, and undeleting the first gives false. The right side runs
			// only when the left is false, so Entity and its answers are non-null there.
			IsAnswerTypeValid = !(IsApplicableForCrew && Entity != null && Entity.HazardAnswerDetails != null && Entity.HazardAnswerDetails.Any()) ||
				!Entity.HazardAnswerDetails.Any(answer => !answer.JchIsDeleted && string.IsNullOrWhiteSpace(answer.RhtId));
		}

		public void InitialiseHazardAnswers()
		{
			// The answer collection gets the current lookups and gets JahLevel 1 as its crew flag.
			// Its ExternalRaiseCommand points back here, so edits inside it refresh this hazard's
			// commands. This must run before Validate for an additional hazard.
			HazardAnswers = new AdditionalHazardAnswerDetailCollectionViewModel(NavigationContext, Entity, RiskTypeDetails, AdditionalHazardsAnswerTypes, JahLevel.GetValueOrDefault()==1);

			HazardAnswers.ExternalRaiseCommand = OnHazardAnswersExternalRaiseCommand;
		}

		/// <summary>
		/// Rolls up a work-activity row. RiskCount serves as scratch while the sum runs, and each
		/// write goes through its setter, so it marks the entity dirty and re-evaluates
		/// IsInitialRiskVisible; it ends as the maximum.
		/// </summary>
		public void UpdateAvgCountAndMaxRiskByActiveHazards()
		{
			int hazardNum = 0;
			int maxCount = 0;
			RiskCount = 0;
			if (ActiveHazards != null)
			{
				double riskcount = ActiveHazards.Sum(hazard =>
				{
					// Each active hazard is linked to this row and renumbered from 1 in collection
					// order; a changed number marks that hazard dirty.
					hazard.Parent = this;
					hazard.HazardNumber = ++hazardNum;


					// A hazard showing crew details contributes the highest JchRiskCount of its
					// answers when any is above 0, and 0 otherwise; any other hazard contributes
					// its own RiskCount.
					RiskCount = hazard.ShowCrewHazardsDetails && hazard.Entity != null && hazard.Entity.HazardAnswerDetails != null && hazard.Entity.HazardAnswerDetails.Any(x => x.JchRiskCount > 0)
						? hazard.Entity.HazardAnswerDetails.Max(x => x.JchRiskCount)
						: hazard.ShowCrewHazardsDetails ? 0 : hazard.RiskCount;


					if (maxCount < RiskCount)
						maxCount = RiskCount;

					return RiskCount;
				});


				// Example: counts 2, 4 and 3 sum to 9 over 3 items and give "3". A result such as
				// 2.6666666666666665 is longer than 4 characters and is cut to its first 3, "2.6".
				AvgCount = (riskcount / ActiveHazards.ItemsCount).ToString();
				if (AvgCount.Length > 4)
					AvgCount = AvgCount.Substring(0, 3);

				// With counts 2, 4 and 3, the row's RiskCount becomes 4, its colour Amber, and its
				// description the enum description of factor 4. A maximum of 0 leaves the
				// description null and the colour n_a.
				RiskCount = maxCount;

				ParentriskFactorDescription = RiskCount > 0
					? EnumsHelper.GetDescription((RiskFactorKeyValue)maxCount)
					: null;

				ParentRiskColor = GetColorBrush(RiskCount);
			}
		}


		#endregion

		#region singleton cleanup

		/// <summary>
		/// Empties the shared lookups for all instances. The next FetchStaticLookupAsync loads them
		/// again, and instances built before then get empty lists and no matrix.
		/// </summary>
		public static void CleanupStaticData()
		{
			if(_riskTypeDetails != null)
			{
				_riskTypeDetails.Clear();
				_riskTypeDetails = null;
			}

			if (_additionalHazardAnswerTypes != null)
			{
				_additionalHazardAnswerTypes.Clear();
				_additionalHazardAnswerTypes = null;
			}
		}
		#endregion

		#region Cleanup

		/// <summary>
		/// Cleans up this instance. Removes any events or references which might prevent this instance from garbage collection.
		/// Used when using Views and ViewModel enabling additional cleanup when UI is unloaded. 
		/// </summary>
		public override void Cleanup()
		{
			// The callback and the lists are released first, then the child collections are
			// cleaned up before their references are dropped.
			ExternalRaiseCommand = null;
			if (_likelihoodList != null)
			{
				_likelihoodList.Clear();
				_likelihoodList = null;
			}

			if (_severityList != null)
			{
				_severityList.Clear();
				_severityList = null;
			}

			if (_matrixValues != null)
			{
				_matrixValues.Clear();
				_matrixValues = null;
			}

			if (ActiveHazards != null)
			{
				ActiveHazards.Cleanup();
				ActiveHazards = null;
			}

			if (Hazards != null)
			{
				Hazards.Cleanup();
				Hazards = null;
			}

			// Each event's handlers are removed one by one before the field is nulled, so this
			// instance keeps no references to its subscribers and makes no calls to them
			// afterwards.
			if (RiskTypeDetailRequested != null)
			{
				foreach (var del in RiskTypeDetailRequested.GetInvocationList())
				{
					RiskTypeDetailRequested -= (Func<string, RiskTypeDetailViewModel>)del;
				}
				RiskTypeDetailRequested = null;
			}

			if (EditAnswerDetailsRequested != null)
			{
				foreach (var del in EditAnswerDetailsRequested.GetInvocationList())
				{
					EditAnswerDetailsRequested -= (Action<TorvalixHazardDetailViewModel>)del;
				}
				EditAnswerDetailsRequested = null;
			}

			if (ViewAnswerDetailsRequested != null)
			{
				foreach (var del in ViewAnswerDetailsRequested.GetInvocationList())
				{
					ViewAnswerDetailsRequested -= (Action<TorvalixHazardDetailViewModel>)del;
				}
				ViewAnswerDetailsRequested = null;
			}

			if (RiskMatrix != null)
			{
				RiskMatrix.Cleanup();
				RiskMatrix = null;
			}

			// Going through the setter also writes null to RhtId on the entity and, outside
			// initialisation, runs LoadGenericValues.
			SelectedAnswer = null;
			_editAnswerDetailsCommand = null;
			_viewAnswerDetailsCommand = null;
			_showCrewAnswerDetailsCommand = null;

			base.Cleanup();
		}
		#endregion
		/// <summary>
		/// Declared as a partial void method, so it can be called whether or not a body is
		/// supplied; the InitialRiskCount setter and OnInitialised both call it.
		/// </summary>
		partial void OnInitialRiskCountChanged();

	    private bool _isRiskVisible;

	    /// <summary>
	    /// Unlike the other view-only properties, this setter assigns the value and raises
	    /// PropertyChanged on every write, even when the value is unchanged.
	    /// </summary>
	    public bool IsRiskVisible
	    {
	        get { return _isRiskVisible; }
	        set
	        {
	            _isRiskVisible = value;
	            RaisePropertyChanged(() => IsRiskVisible);
	        }
	    }
	}
}
