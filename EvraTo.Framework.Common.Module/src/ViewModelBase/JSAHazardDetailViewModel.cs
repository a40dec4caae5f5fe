/*
 * Wraps a JSAHazardDetail entity as a bindable view model for one hazard of a job safety analysis.
 * It also carries data that lives only on the view model, such as the parent grouping and the
 * hazard collections of a work activity. Entity-backed properties write straight through to the
 * entity, mark the wrapper dirty through AddConditionalIsDirty when the value changes, and raise
 * change notifications. Several setters then call the On...Changed helpers, which parse the
 * leading digit of the likelihood, severity and risk-factor descriptions or use the risk counts,
 * and map the number through GetColorBrush to a Green, Yellow or Red KPI. The constructors that
 * take a navigation context run OnInitialised once, so the derived colours and the initial-risk
 * flag match the entity's starting values. Cleanup releases the hazard collections before the base
 * class cleans up.
 */
using System;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Description for JSAHazardDetailViewModel.
    /// </summary>
    public partial class JSAHazardDetailViewModel:EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.JobSafetyAnalysis.JSAHazardDetail>
    {	
        /// <summary>
        /// Wraps an existing entity and passes false as the third base argument, where the
        /// constructors that create a fresh entity pass true; isStartMarkingDirty is passed through
        /// unchanged. OnInitialised runs after the base constructor, so the colour and visibility
        /// helpers read the wrapped entity's values.
        /// </summary>
        public JSAHazardDetailViewModel(EvraTo.Contracts.Custom.JobSafetyAnalysis.JSAHazardDetail entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Same as the constructor above with isStartMarkingDirty set to true.
        /// </summary>
        public JSAHazardDetailViewModel(EvraTo.Contracts.Custom.JobSafetyAnalysis.JSAHazardDetail entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps a newly created JSAHazardDetail and passes true as the third base argument, then
        /// runs OnInitialised; if the new entity's descriptions are blank, only the count-based
        /// helpers take effect.
        /// </summary>
        public JSAHazardDetailViewModel(Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Contracts.Custom.JobSafetyAnalysis.JSAHazardDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Same as the constructor above with isStartMarkingDirty set to true.
        /// </summary>
        public JSAHazardDetailViewModel(Services.INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Does not call OnInitialised, so IsInitialRiskVisible and the initial colour properties
        /// keep their field defaults until a setter or helper assigns them.
        /// </summary>
        public JSAHazardDetailViewModel()
        {
        }

        /// <summary>
        /// The risk or group the hazard is listed under (a risk number or a heading).
        /// </summary>
        public string ParentId
        {
            get { return _parentId; }
            // Raises a change notification on every assignment, even when the value is unchanged,
            // and never marks the entity dirty, because the value is held only in this view model.
            set
            {
                _parentId = value;
                RaisePropertyChanged(() => ParentId);
            }
        }

		#region Property Declaration
		/// <summary>
		/// Pattern shared by the entity-backed properties below: reads fall back to null, or the
		/// type's default, when Entity is null, and writes are dropped without any notification in
		/// that case. AddConditionalIsDirty runs only when object.Equals finds a real change, while
		/// RaisePropertyChanged fires on every write to a present Entity, so assigning the same
		/// value refreshes bindings without dirtying.
		/// </summary>
		public string JahId
		{
			get { return Entity == null ? null : Entity.JahId; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.JahId, value))
					{
						Entity.JahId = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.JahId);
				}
			}
		}

        public string RahId
		{
			get { return Entity == null ? null : Entity.RahId; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.RahId, value))
					{
						Entity.RahId = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.RahId);
				}
			}
		}

        public string RghId
		{
			get { return Entity == null ? null : Entity.RghId; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.RghId, value))
					{
						Entity.RghId = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.RghId);
				}
			}
		}

        public string RavId
		{
			get { return Entity == null ? null : Entity.RavId; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.RavId, value))
					{
						Entity.RavId = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.RavId);
				}
			}
		}

        /// <summary>
        /// Stored on the entity and separate from the view-model-only RAGId further down; setting
        /// one does not change the other.
        /// </summary>
        public string RagId
		{
			get { return Entity == null ? null : Entity.RagId; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.RagId, value))
					{
						Entity.RagId = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.RagId);
				}
			}
		}

        public string JobId
		{
			get { return Entity == null ? null : Entity.JobId; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.JobId, value))
					{
						Entity.JobId = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.JobId);
				}
			}
		}

        /// <summary>
        /// object.Equals compares the boxed ints by value, so writing the same number does not
        /// dirty the entity; with no Entity the getter returns 0.
        /// </summary>
        public int HazardNumber
		{
			get { return Entity == null ? default(int) : Entity.HazardNumber; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.HazardNumber, value))
					{
						Entity.HazardNumber = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.HazardNumber);
				}
			}
		}

        public string Description
		{
			get { return Entity == null ? null : Entity.Description; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.Description, value))
					{
						Entity.Description = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.Description);
				}
			}
		}

        public string ControlMeasures
		{
			get { return Entity == null ? null : Entity.ControlMeasures; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.ControlMeasures, value))
					{
						Entity.ControlMeasures = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.ControlMeasures);
				}
			}
		}

        public string Consequences
		{
			get { return Entity == null ? null : Entity.Consequences; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.Consequences, value))
					{
						Entity.Consequences = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.Consequences);
				}
			}
		}

        public bool HazardActive
		{
			get { return Entity == null ? default(bool) : Entity.HazardActive; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.HazardActive, value))
					{
						Entity.HazardActive = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.HazardActive);
				}
			}
		}

        public string LikelihoodId
		{
			get { return Entity == null ? null : Entity.LikelihoodId; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.LikelihoodId, value))
					{
						Entity.LikelihoodId = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.LikelihoodId);
				}
			}
		}

        public string InitialLikelihoodId
		{
			get { return Entity == null ? null : Entity.InitialLikelihoodId; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.InitialLikelihoodId, value))
					{
						Entity.InitialLikelihoodId = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.InitialLikelihoodId);
				}
			}
		}

        public string SeverityId
		{
			get { return Entity == null ? null : Entity.SeverityId; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.SeverityId, value))
					{
						Entity.SeverityId = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.SeverityId);
				}
			}
		}

        public string InitialSeverityId
		{
			get { return Entity == null ? null : Entity.InitialSeverityId; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.InitialSeverityId, value))
					{
						Entity.InitialSeverityId = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.InitialSeverityId);
				}
			}
		}

        /// <summary>
        /// Only this description's setter, not LikelihoodId's, refreshes LikelihoodColor, and only
        /// when the text actually changes.
        /// </summary>
        public string LikelihoodDescription
		{
			get { return Entity == null ? null : Entity.LikelihoodDescription; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.LikelihoodDescription, value))
					{
						Entity.LikelihoodDescription = value;
						
						AddConditionalIsDirty();
// Runs after the entity holds the new text, because OnLikelihoodDescriptionChanged reads it back
// through the LikelihoodDescription getter.
OnLikelihoodDescriptionChanged();
					}
					RaisePropertyChanged(() => this.LikelihoodDescription);
				}
			}
		}

        /// <summary>
        /// Changing this text does not recompute InitialLikelihoodColor; that colour is derived in
        /// UpdateInitialLikelihoodColor, which OnInitialised calls.
        /// </summary>
        public string InitialLikelihoodDescription
		{
			get { return Entity == null ? null : Entity.InitialLikelihoodDescription; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.InitialLikelihoodDescription, value))
					{
						Entity.InitialLikelihoodDescription = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.InitialLikelihoodDescription);
				}
			}
		}

        public string SeverityDescription
		{
			get { return Entity == null ? null : Entity.SeverityDescription; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.SeverityDescription, value))
					{
						Entity.SeverityDescription = value;
						
						AddConditionalIsDirty();
// Recomputes SeverityColor from the leading digit of the new text.
OnSeverityDescriptionChanged();
					}
					RaisePropertyChanged(() => this.SeverityDescription);
				}
			}
		}

        /// <summary>
        /// Changing this text does not recompute InitialSeverityColor; that colour is derived in
        /// UpdateInitialSeverityColor, which OnInitialised calls.
        /// </summary>
        public string InitialSeverityDescription
		{
			get { return Entity == null ? null : Entity.InitialSeverityDescription; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.InitialSeverityDescription, value))
					{
						Entity.InitialSeverityDescription = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.InitialSeverityDescription);
				}
			}
		}

        /// <summary>
        /// A change here re-checks whether the initial and current risk ratings differ. It also
        /// notifies RiskColor, whose getter derives the colour from this text on each read.
        /// </summary>
        public string RiskFactorDescription
		{
			get { return Entity == null ? null : Entity.RiskFactorDescription; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.RiskFactorDescription, value))
					{
						Entity.RiskFactorDescription = value;
						
						AddConditionalIsDirty();
// Compares the leading digits of the initial and current risk-factor descriptions and overwrites
// whatever OnRiskCountChanged last put in IsInitialRiskVisible.
OnRiskFactorDescriptionChanged();
						RaisePropertyChanged(() => this.RiskColor);
					}
					RaisePropertyChanged(() => this.RiskFactorDescription);
				}
			}
		}

        public string InitialRiskFactorDescription
		{
			get { return Entity == null ? null : Entity.InitialRiskFactorDescription; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.InitialRiskFactorDescription, value))
					{
						Entity.InitialRiskFactorDescription = value;
						
						AddConditionalIsDirty();
// Recomputes InitialRiskColor from the new text; IsInitialRiskVisible is not re-evaluated here,
// only when RiskFactorDescription or RiskCount changes.
OnInitialRiskFactorDescriptionChanged();
					}
					RaisePropertyChanged(() => this.InitialRiskFactorDescription);
				}
			}
		}

        public int RiskCount
		{
			get { return Entity == null ? default(int) : Entity.RiskCount; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.RiskCount, value))
					{
						Entity.RiskCount = value;
						
						AddConditionalIsDirty();
// Sets IsInitialRiskVisible from the counts alone and replaces any result of the description
// comparison; for example, InitialRiskCount 4 and RiskCount 2 give true.
OnRiskCountChanged();
					}
					RaisePropertyChanged(() => this.RiskCount);
				}
			}
		}

        public int InitialRiskCount
		{
			get { return Entity == null ? default(int) : Entity.InitialRiskCount; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.InitialRiskCount, value))
					{
						Entity.InitialRiskCount = value;
						
						AddConditionalIsDirty();
// Replaces InitialRiskColor with the colour of the count, even if it was last set from
// InitialRiskFactorDescription; a count of 5 gives Red, and 0 gives Green.
OnInitialRiskCountChanged();
					}
					RaisePropertyChanged(() => this.InitialRiskCount);
				}
			}
		}

        public bool IsAdditionalHazard
		{
			get { return Entity == null ? default(bool) : Entity.IsAdditionalHazard; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.IsAdditionalHazard, value))
					{
						Entity.IsAdditionalHazard = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.IsAdditionalHazard);
				}
			}
		}

        /// <summary>
        /// Two nulls are equal to object.Equals, so clearing a date that is already empty does not
        /// dirty the entity.
        /// </summary>
        public System.Nullable<System.DateTime> ReportedDate
		{
			get { return Entity == null ? default(System.Nullable<System.DateTime>) : Entity.ReportedDate; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.ReportedDate, value))
					{
						Entity.ReportedDate = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.ReportedDate);
				}
			}
		}

        public bool IsDeleted
		{
			get { return Entity == null ? default(bool) : Entity.IsDeleted; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.IsDeleted, value))
					{
						Entity.IsDeleted = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.IsDeleted);
				}
			}
		}

        public string SeverityDefinition
		{
			get { return Entity == null ? null : Entity.SeverityDefinition; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.SeverityDefinition, value))
					{
						Entity.SeverityDefinition = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.SeverityDefinition);
				}
			}
		}

        public string LikelihoodDefinition
		{
			get { return Entity == null ? null : Entity.LikelihoodDefinition; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.LikelihoodDefinition, value))
					{
						Entity.LikelihoodDefinition = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.LikelihoodDefinition);
				}
			}
		}

        public string RiskFactorDefinition
		{
			get { return Entity == null ? null : Entity.RiskFactorDefinition; }
			set
			{
				if(Entity != null)
				{
					if(!object.Equals(Entity.RiskFactorDefinition, value))
					{
						Entity.RiskFactorDefinition = value;
						
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.RiskFactorDefinition);
				}
			}
		}

        private KPI _likelihoodColor;
        private KPI _severityColor;
        private KPI _riskColor;
        private string _parentId;
        private string riskArea;

        private string _systemAreaDescription;
        private DateTime? _nextAssessment;

        private string _parentRiskFactorDescription;
        private string _riskArea;
        /// <summary>
        /// Backing fields of the Hazards, ActiveHazards and DeActiveHazards properties, which
        /// Cleanup resets and sets to null.
        /// </summary>
        private SpecialisedObservableCollection<JSAHazardDetailViewModel> _hazards;
        private SpecialisedObservableCollection<JSAHazardDetailViewModel> _activeHazards;
        private SpecialisedObservableCollection<JSAHazardDetailViewModel> _deActiveHazards;

        /// <summary>
        /// Written by both OnRiskCountChanged and OnRiskFactorDescriptionChanged, so the helper
        /// that ran last decides its value.
        /// </summary>
        private bool _isInitialRiskVisible;

        private KPI _parentRiskColor;
        private KPI _initialRiskColor;
        private KPI _initialLikelihoodColor;
        private KPI _initialSeverityColor;
        private string _avgCount;
        private SpecialisedObservableCollection<JSAHazardDetailViewModel> activehazards;
        private SpecialisedObservableCollection<JSAHazardDetailViewModel> deactivehazards;
        private SpecialisedObservableCollection<JSAHazardDetailViewModel> hazards;

        private string _ragId;
      
        #endregion

        #region UI Methods    
        /// <summary>
        /// Runs the count-based helpers before the description-based ones.
        /// OnRiskFactorDescriptionChanged therefore always overwrites the count-based
        /// IsInitialRiskVisible, setting false when either description is blank. The count-based
        /// InitialRiskColor survives only when InitialRiskFactorDescription is blank. The initial
        /// likelihood and severity colours are set here because their description setters do not
        /// set them.
        /// </summary>
        private void OnInitialised()
        {
            OnRiskCountChanged();
            OnRiskFactorDescriptionChanged();
            OnInitialRiskCountChanged();
            OnInitialRiskFactorDescriptionChanged();
            UpdateInitialLikelihoodColor();
            UpdateInitialSeverityColor();
        }

        private string _workActivityId;
        
        private string _workActivityDescription;
        


        private int _refNum;




        private string _systemAreaId;
        private string _jraId;

        private bool _isRiskVisible;

        #region db update to view model


        /// <summary>
        /// Parses the first character as a number and assigns LikelihoodColor from it. A blank
        /// description leaves the colour untouched, and a description whose first character is not
        /// a digit makes Convert.ToInt16 throw a FormatException.
        /// </summary>
        private void OnLikelihoodDescriptionChanged()
        {
            if (!string.IsNullOrWhiteSpace(LikelihoodDescription))
            {
                LikelihoodColor = GetColorBrush(Convert.ToInt16(LikelihoodDescription.Substring(0, 1)));
            }
        }

        /// <summary>
        /// Severity counterpart of OnLikelihoodDescriptionChanged, with the same blank and parsing
        /// rules.
        /// </summary>
        private void OnSeverityDescriptionChanged()
        {
            if (!string.IsNullOrWhiteSpace(SeverityDescription))
            {
                SeverityColor = GetColorBrush(Convert.ToInt16(SeverityDescription.Substring(0, 1)));
            }
        }

        /// <summary>
        /// The flag becomes true only when both risk-factor descriptions are non-blank and their
        /// first characters parse to different numbers; an initial text starting with 3 and a
        /// current one starting with 5 give true, while two starting with 4 give false.
        /// </summary>
        private void OnRiskFactorDescriptionChanged()
        {
            if (!string.IsNullOrWhiteSpace(InitialRiskFactorDescription) && !string.IsNullOrWhiteSpace(RiskFactorDescription) )
            {
                IsInitialRiskVisible = Convert.ToInt32(InitialRiskFactorDescription.Substring(0, 1)) !=
                                       Convert.ToInt32(RiskFactorDescription.Substring(0, 1));
            }
            else
            {
                IsInitialRiskVisible = false;
            }
        }
        /// <summary>
        /// A blank initial description leaves InitialRiskColor as it was, which keeps any colour
        /// that OnInitialRiskCountChanged produced.
        /// </summary>
        private void OnInitialRiskFactorDescriptionChanged()
        {
            if (!string.IsNullOrWhiteSpace(InitialRiskFactorDescription))
            {
                InitialRiskColor = GetColorBrush(Convert.ToInt32(InitialRiskFactorDescription.Substring(0, 1)));
            }
        }

        private void OnRiskCountChanged()
        {
            IsInitialRiskVisible = InitialRiskCount != RiskCount;
        }
        private void OnInitialRiskCountChanged()
        {
            InitialRiskColor = GetColorBrush(InitialRiskCount);
        }
        #endregion
        #endregion

        #region Public Members


        /// <summary>
        /// The getter derives the colour from LikelihoodDescription on each read and gives Green
        /// when the description is blank; the setter stores the value through the base Set helper.
        /// </summary>
        public KPI LikelihoodColor
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(LikelihoodDescription))
                {
                    return GetColorBrush(Convert.ToInt16(LikelihoodDescription.Substring(0, 1)));
                }
                else
                    return KPI.Green;
            }
            set { Set(() => LikelihoodColor, ref _likelihoodColor, value); }
        }

        /// <summary>
        /// Derived from SeverityDescription on each read in the same way as LikelihoodColor.
        /// </summary>
        public KPI SeverityColor
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(SeverityDescription))
                {
                    return GetColorBrush(Convert.ToInt16(SeverityDescription.Substring(0, 1)));
                }
                else
                    return KPI.Green;
            }
            set
            {
                Set(() => SeverityColor, ref _severityColor, value);
            }
        }

        /// <summary>
        /// Derived from RiskFactorDescription on each read in the same way as LikelihoodColor.
        /// </summary>
        public KPI RiskColor
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(RiskFactorDescription))
                {
                    return GetColorBrush(Convert.ToInt16(RiskFactorDescription.Substring(0, 1)));
                }
                else
                    return KPI.Green;
            }
            set
            {
                Set(() => RiskColor, ref _riskColor, value);
            }
        }

        /// <summary>
        /// Maps a rating to three bands: 1 and 2 give Green, 3 and 4 give Yellow, and 5 and 6 give
        /// Red. Every other value, including 0, negatives and 7 or more, also yields Green, so an
        /// out-of-range rating looks the same as a low one.
        /// </summary>
        private KPI GetColorBrush(int count)
        {
            switch (count)
            {
                case 1:
                case 2:
                    return KPI.Green;
                case 3:
                case 4:
                    return KPI.Yellow;
                case 5:
                case 6:
                    return KPI.Red;
                default:
                    return KPI.Green;
            }
        }

        /// <summary>
        /// A blank InitialLikelihoodDescription leaves InitialLikelihoodColor unchanged, and a
        /// first character that is not a digit makes Convert.ToInt32 throw a FormatException.
        /// </summary>
        private void UpdateInitialLikelihoodColor()
        {
            if (!string.IsNullOrWhiteSpace(InitialLikelihoodDescription))
            {
                InitialLikelihoodColor = GetColorBrush(Convert.ToInt32(InitialLikelihoodDescription.Substring(0, 1)));
            }
        }

        /// <summary>
        /// Severity counterpart of UpdateInitialLikelihoodColor, with the same blank and parsing
        /// rules.
        /// </summary>
        private void UpdateInitialSeverityColor()
        {
            if (!string.IsNullOrWhiteSpace(InitialSeverityDescription))
            {
                InitialSeverityColor = GetColorBrush(Convert.ToInt32(InitialSeverityDescription.Substring(0, 1)));
            }
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// Releases the hazard collections in the order DeActiveHazards, ActiveHazards, then
        /// Hazards. Each non-null collection is reset, cleaned up and then set to null through its
        /// property, and a null one is skipped. The base class cleans up the wrapper itself only
        /// after all three.
        /// </summary>
        public override void Cleanup()
        {
            if (DeActiveHazards is object)
            {
                DeActiveHazards.Reset();
                DeActiveHazards.Cleanup();
                DeActiveHazards = null;
            }

            if (ActiveHazards is object)
            {
                ActiveHazards.Reset();
                ActiveHazards.Cleanup();
                ActiveHazards = null;
            }

            if (Hazards is object)
            {
                Hazards.Reset();
                Hazards.Cleanup();
                Hazards = null;
            }
            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// Raises a notification on every assignment, even with an unchanged value, so each run of
        /// the visibility helpers refreshes bindings.
        /// </summary>
        public bool IsInitialRiskVisible
        {
            get { return _isInitialRiskVisible; }
            set
            {
                _isInitialRiskVisible = value;
                RaisePropertyChanged(() => IsInitialRiskVisible);
            }
        }

        /// <summary>
        /// Like IsInitialRiskVisible, this value lives only on the view model, notifies on every
        /// write and is never written to the entity.
        /// </summary>
        public KPI InitialRiskColor
        {
            get { return _initialRiskColor; }
            set
            {
                _initialRiskColor = value;
                RaisePropertyChanged(() => InitialRiskColor);
            }
        }

        public KPI InitialLikelihoodColor
        {
            get { return _initialLikelihoodColor; }
            set
            {
                _initialLikelihoodColor = value;
                RaisePropertyChanged(() => InitialLikelihoodColor);
            }
        }

        public KPI InitialSeverityColor
        {
            get { return _initialSeverityColor; }
            set
            {
                _initialSeverityColor = value;
                RaisePropertyChanged(() => InitialSeverityColor);
            }
        }

        /// <summary>
        /// From here down, the properties hold view-model-only values through the base Set helper
        /// and never touch Entity or the dirty state.
        /// </summary>
        public string AvgCount
        {
            get { return _avgCount; }
            set { Set(() => AvgCount, ref _avgCount, value); }
        }

        public string JRaId
        {
            get { return _jraId; }
            set { Set(() => JRaId, ref _jraId, value); }
        }

        public DateTime? NextAssessment
        {
            get { return _nextAssessment; }
            set { Set(() => NextAssessment, ref _nextAssessment, value); }
        }

        public KPI ParentRiskColor
        {
            get { return _parentRiskColor; }
            set { Set(() => ParentRiskColor, ref _parentRiskColor, value); }
        }

        public string ParentriskFactorDescription
        {
            get { return _parentRiskFactorDescription; }
            set { Set(() => ParentriskFactorDescription, ref _parentRiskFactorDescription, value); }
        }

        /// <summary>
        /// Gets or sets the risk area of a work activity: its risk number and description.
        /// </summary>
        public string RiskArea
        {
            get { return _riskArea; }
            set { Set(() => RiskArea, ref _riskArea, value); }
        }

        /// <summary>
        /// Gets or sets every hazard of the work activity.
        /// </summary>
        public SpecialisedObservableCollection<JSAHazardDetailViewModel> Hazards
        {
            get { return _hazards; }
            set { Set(() => Hazards, ref _hazards, value); }
        }

        /// <summary>
        /// Gets or sets the active hazards of the work activity.
        /// </summary>
        public SpecialisedObservableCollection<JSAHazardDetailViewModel> ActiveHazards
        {
            get { return _activeHazards; }
            set { Set(() => ActiveHazards, ref _activeHazards, value); }
        }

        /// <summary>
        /// Gets or sets the hazards of the work activity that are no longer active.
        /// </summary>
        public SpecialisedObservableCollection<JSAHazardDetailViewModel> DeActiveHazards
        {
            get { return _deActiveHazards; }
            set { Set(() => DeActiveHazards, ref _deActiveHazards, value); }
        }

        /// <summary>
        /// Held only on the view model, unlike the entity-backed RagId above.
        /// </summary>
        public string RAGId
        {
            get { return _ragId; }
            set { Set(() => RAGId, ref _ragId, value); }
        }

        public int RefNum
        {
            get { return _refNum; }
            set { Set(() => RefNum, ref _refNum, value); }
        }

        public string SystemAreaDescription
        {
            get { return _systemAreaDescription; }
            set { Set(() => SystemAreaDescription, ref _systemAreaDescription, value); }
        }

        public string SystemAreaId
        {
            get { return _systemAreaId; }
            set { Set(() => SystemAreaId, ref _systemAreaId, value); }
        }

        public string WorkActivityDescription
        {
            get { return _workActivityDescription; }
            set { Set(() => WorkActivityDescription, ref _workActivityDescription, value); }
        }

        public string WorkActivityId
        {
            get { return _workActivityId; }
            set { Set(() => WorkActivityId, ref _workActivityId, value); }
        }
    }
}
