/*
 * Wraps a scheduled-task HSE risk record for binding. Most properties pass straight through to the
 * wrapped entity: they mark the wrapper dirty only when a value really changes, and they raise
 * change notice whenever an entity is present. Choosing an impact or likelihood id fills in the
 * matching display name and reruns a table that turns the pair of ids into a risk level from 1 to
 * 5, a colour and a description; these three live only in the wrapper's own fields. Every
 * constructor ends in the same initialisation, which builds a rank lookup, rebuilds the selected
 * rank from the entity's rank id and name, works out the risk level and registers the
 * required-field checks. Clone copies another instance's values into a fresh wrapper, and Cleanup
 * releases the rank objects and the lists before the base cleanup.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Module.ViewModel;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
    using EvraTo.Framework.Common.ViewModel;

    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.DataServices.Shared.Contracts.Crew;

    /// <summary>
    /// Class ScheduleTaskHSERiskViewModel.
    /// Wraps the <see cref="EvraTo.Contracts.Custom.PlannedMaintenance.ScheduleTaskHSERisk" />
    /// </summary>
    /// <seealso cref="EvraTo.Contracts.Custom.PlannedMaintenance.ScheduleTaskHSERisk" />
    public partial class ScheduleTaskHSERiskViewModel : BaseEntityWrapper<ScheduleTaskHSERisk>
    {
        /// <summary>
        /// Set only by SetRiskLevel or Clone, not read from or written to the entity, so it is
        /// rebuilt from ImpactId and LikelehoodId each time an instance is created.
        /// </summary>
        private int _riskLevel;

        /// <summary>
        /// Colour that goes with the current risk level; like the level, it is held only in this
        /// wrapper.
        /// </summary>
        private KPI _riskColor;

        /// <summary>
        /// Text that goes with the current risk level, such as the level number followed by its
        /// label.
        /// </summary>
        private string _riskLevelDescription;


        /// <summary>
        /// Rank shown as the responsibility; it is null until OnInitialised or a caller sets it,
        /// and a null value fails the responsibility check.
        /// </summary>
        private BaseScrollItem<SearchCrewRankResponse> _selectedRank;

        /// <summary>
        /// Lookup created in OnInitialised; it is released in Cleanup.
        /// </summary>
        private MarineRankLookupControlViewModel _rankLookup;

        /// <summary>
        /// Choices offered for impact; this class only stores, copies and clears the list, and
        /// never fills it.
        /// </summary>
        private List<HseRiskType> _impactList;

        /// <summary>
        /// Choices offered for likelihood, handled the same way as the impact list.
        /// </summary>
        private List<HseRiskType> _likelihoodList;

        /// <summary>
        /// Gets or sets the vessel task risk number.
        /// </summary>
        /// <value>The vessel task risk number.</value>
        public int? VesselTaskRiskNumber
        {
            get
            {
                // With no entity, the getter returns null rather than throwing, so bindings can
                // read it before an entity is set.
                return this.Entity == null ? null : this.Entity.VesselTaskRiskNumber;
            }

            set
            {
                // With no entity, the value is dropped and no change notice is raised.
                if (this.Entity != null)
                {
                    // object.Equals compares the boxed nullable values, so null against null
                    // counts as equal and leaves the dirty state alone.
                    if (!object.Equals(this.Entity.VesselTaskRiskNumber, value))
                    {
                        this.Entity.VesselTaskRiskNumber = value;
                        // Dirty marking is skipped when the same value is assigned again, so
                        // rebinding an unchanged value does not make the record look edited.
                        this.AddConditionalIsDirty();
                    }

                    // Change notice is raised even when the value did not change, so the view
                    // refreshes on every assignment while an entity exists.
                    RaisePropertyChanged(() => this.VesselTaskRiskNumber);
                }
            }
        }

        /// <summary>
        /// Gets or sets the risk date.
        /// </summary>
        /// <value>The risk date.</value>
        public DateTime? RiskDate
        {
            get
            {
                // Follows the same pattern as VesselTaskRiskNumber: null with no entity, dirty
                // only on a real change, and a notice on every set.
                return this.Entity == null ? null : this.Entity.RiskDate;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RiskDate, value))
                    {
                        this.Entity.RiskDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RiskDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsDeleted
        /// </summary>
        /// <value>The IsDeleted</value>
        public bool? IsDeleted
        {
            get
            {
                // Nullable, so null is a third state apart from true and false; this class never
                // sets it itself.
                return this.Entity == null ? null : this.Entity.IsDeleted;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        /// <summary>
        /// Gets or sets the DeletedDate
        /// </summary>
        /// <value>The DeletedDate</value>
        public DateTime? DeletedDate
        {
            get
            {
                // Same pass-through pattern; nothing here links it to IsDeleted, so the caller
                // sets both.
                return this.Entity == null ? null : this.Entity.DeletedDate;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DeletedDate, value))
                    {
                        this.Entity.DeletedDate = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.DeletedDate);
                }
            }
        }

        /// <summary>
        /// Initialises this instance.
        /// </summary>
        private void OnInitialised()
        {
            // A new rank lookup is created each time, so this runs once per instance.
            this.RankLookup = new MarineRankLookupControlViewModel(this.NavigationContext, null);

            ////Rank Lookup
            if (this.RankLookup != null && !string.IsNullOrWhiteSpace(this.RnkId))
            {
                // The rank item is rebuilt from the entity's RnkId and Rank, so an entity loaded
                // with a rank id starts with a selected rank and passes the responsibility check.
                this.SelectedRank = new BaseScrollItem<SearchCrewRankResponse>(new SearchCrewRankResponse()
                {
                    RankId = this.RnkId,
                    RankDescription = this.Rank
                });
            }

            // The risk level is worked out before validation is added, so loaded values show their
            // level straight away.
            this.SetRiskLevel();
            // Validations are registered last, after the rank and risk fields have their first
            // values.
            this.CreateValidations();
        }

        /// <summary>
        /// Called when [impact identifier changed].
        /// </summary>
        private void OnImpactIdChanged()
        {
            // The display name is refreshed only for a non-blank id; clearing the id keeps the old
            // name, and SetRiskLevel leaves the level, colour and description as they were.
            if (!string.IsNullOrWhiteSpace(ImpactId))
            {
                // The stored display name is replaced by the name the helper gives for this key,
                // so Impact follows ImpactId whenever the id is set to a non-blank value.
                Impact = EnumsHelper.GetEnumNameFromKeyValue(typeof(HSEImpactAndLiklihoodType), this.ImpactId);
            }
            this.SetRiskLevel();
        }

        /// <summary>
        /// Called when [likelehood identifier changed].
        /// </summary>
        private void OnLikelehoodIdChanged()
        {
            // Same rule as the impact handler: a blank id keeps the old likelihood name and the
            // last risk level.
            if (!string.IsNullOrWhiteSpace(this.LikelehoodId))
            {
                // The display name is looked up in the same enumeration as impact, so both use the
                // same set of keys.
                this.Likelihood = EnumsHelper.GetEnumNameFromKeyValue(typeof(HSEImpactAndLiklihoodType), this.LikelehoodId);
            }
            this.SetRiskLevel();
        }

        /// <summary>
        /// Sets the risk level.
        /// </summary>
        private void SetRiskLevel()
        {
            // Until both impact and likelihood are chosen, nothing here is changed, so the level,
            // colour and description set earlier stay in place.
            if(!string.IsNullOrWhiteSpace(this.ImpactId) && !string.IsNullOrWhiteSpace(this.LikelehoodId))
            {
                /// IMPACT - LOW, LIKELIHOOD - LOW -1
                /// IMPACT - LOW, LIKELIHOOD - MEDIUM -2
                /// IMPACT - LOW, LIKELIHOOD - HIGH - 3
                
                /// IMPACT - MEDIUM, LIKELIHOOD - LOW - 2
                /// IMPACT - MEDIUM, LIKELIHOOD - MEDIUM - 3
                /// IMPACT - MEDIUM, LIKELIHOOD - HIGH - 4
                
                /// IMPACT - HIGH, LIKELIHOOD - LOW - 3
                /// IMPACT - HIGH, LIKELIHOOD - MEDIUM - 4
                /// IMPACT - HIGH, LIKELIHOOD - HIGH - 5

                if(this.ImpactId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.Low) && this.LikelehoodId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.Low))
                {
                    // Each branch matches one impact and likelihood pair, so the order of the
                    // checks does not matter. The level grows by one for each step of impact or
                    // likelihood: low and low is 1, medium and medium is 3, high and high is 5.
                    this.RiskLevelDescription = "1. Low Risk : Acceptable";
                    this.RiskLevel = 1;
                    // Colours follow the level: 1 is green, 2 is yellow, and 3, 4 and 5 are red.
                    this.RiskColor = KPI.Green;
                }

                // A pair of ids that matches none of the nine branches changes nothing, so the
                // level from the last matching pair stays.
                if (this.ImpactId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.Low) && this.LikelehoodId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.Medium))
                {
                    // Low impact with medium likelihood gives the same result as medium impact
                    // with low likelihood below, because the table is symmetric.
                    this.RiskLevelDescription = "2. Low to Medium : Acceptable - Action should be considered";
                    this.RiskLevel = 2;
                    this.RiskColor = KPI.Yellow;
                }
                if (this.ImpactId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.Low) && this.LikelehoodId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.High))
                {
                    // Low impact with high likelihood gives level 3 and red, the same as medium
                    // and medium.
                    this.RiskLevelDescription = "3. Medium Risk : Action required";
                    this.RiskLevel = 3;
                    this.RiskColor = KPI.Red;
                }

                // For example, ImpactId set to the Medium key and LikelehoodId to the Low key
                // gives level 2, yellow, and the "Low to Medium" text.
                if (this.ImpactId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.Medium) && this.LikelehoodId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.Low))
                {
                    this.RiskLevelDescription = "2. Low to Medium : Acceptable - Action should be considered";
                    this.RiskLevel = 2;
                    this.RiskColor = KPI.Yellow;
                }

                if (this.ImpactId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.Medium) && this.LikelehoodId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.Medium))
                {
                    this.RiskLevelDescription = "3. Medium Risk : Action required";
                    this.RiskLevel = 3;
                    this.RiskColor = KPI.Red;

                }
                if (this.ImpactId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.Medium) && this.LikelehoodId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.High))
                {
                    this.RiskLevelDescription = "4. Medium to High : Action required";
                    this.RiskLevel = 4;
                    this.RiskColor = KPI.Red;

                }

                // High impact with low likelihood lands on level 3, the same as the reversed pair.
                if (this.ImpactId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.High) && this.LikelehoodId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.Low))
                {
                    this.RiskLevelDescription = "3. Medium Risk : Action required";
                    this.RiskLevel = 3;
                    this.RiskColor = KPI.Red;

                }

                if (this.ImpactId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.High) && this.LikelehoodId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.Medium))
                {
                    this.RiskLevelDescription = "4. Medium to High : Action required";
                    this.RiskLevel = 4;
                    this.RiskColor = KPI.Red;

                }

                // Only high and high reaches level 5, the one level whose text calls the risk
                // unacceptable.
                if (this.ImpactId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.High) && this.LikelehoodId == EnumsHelper.GetKeyValue(HSEImpactAndLiklihoodType.High))
                {
                    this.RiskLevelDescription = "5. High Risk : Unacceptable";
                    this.RiskLevel = 5;
                    this.RiskColor = KPI.Red;
                }
            }
            
        }

        /// <summary>
        /// Creates the validations.
        /// </summary>
        private void CreateValidations()
        {
            // Impact, likelihood, responsibility, hazards and controls must all be filled before
            // the risk is valid; each check returns an empty string when it passes.
            AddPropertyValidation(() => this.ImpactId,
                                    () =>
                                    {
                                        // Whitespace counts as blank, so an id made only of spaces
                                        // fails the check.
                                        if (string.IsNullOrWhiteSpace(ImpactId))
                                        {
                                            return $"Impact cannot be blank.";
                                        }
                                        return string.Empty;
                                    });

            AddPropertyValidation(() => this.LikelehoodId,
                                   () =>
                                   {
                                       // Checks the id, not the Likelihood display name, so a name
                                       // left over from an earlier id does not satisfy it.
                                       if (string.IsNullOrWhiteSpace(LikelehoodId))
                                       {
                                           return $"Likelihood cannot be blank.";
                                       }
                                       return string.Empty;
                                   });

            this.AddPropertyValidation(
                            () => this.SelectedRank,
                            () =>
                            {
                                // Only null fails; a rank item holding an empty rank id still
                                // passes.
                                if (this.SelectedRank == null)
                                {
                                    return $"Responsibility cannot be blank.";
                                }
                                return string.Empty;
                            });

            this.AddPropertyValidation(
                            () => this.VesselTaskRiskHazard,
                            () =>
                            {
                                // A whitespace-only hazard text is treated as blank.
                                if (string.IsNullOrWhiteSpace(VesselTaskRiskHazard))
                                {
                                    return $"Hazards cannot be blank.";
                                }
                                return string.Empty;
                            });

            this.AddPropertyValidation(
                            () => this.VesselTaskRiskControlsRequired,
                            () =>
                            {
                                // A whitespace-only text is treated as blank, as with hazards.
                                if (string.IsNullOrWhiteSpace(VesselTaskRiskControlsRequired))
                                {
                                    return $"Controls required cannot be blank.";
                                }
                                return string.Empty;
                            });
        }

        /// <summary>
        /// Clones the specified entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <returns>ScheduleTaskHSERiskViewModel.</returns>
        public ScheduleTaskHSERiskViewModel Clone(ScheduleTaskHSERiskViewModel entity)
        {
            // The copy is built with the settings of its constructor and takes its values from the
            // argument, not from this instance. Its lists and the selected rank are its own
            // copies, so cleaning up either instance leaves the other's intact.
            return new ScheduleTaskHSERiskViewModel(this.NavigationContext, false)
            {
                DeletedDate = entity.DeletedDate,
                HsvId = entity.HsvId,
                Impact =  entity.Impact,
                ImpactId = entity.ImpactId,
                ImpactList = entity.ImpactList == null ? null : new List<HseRiskType>(entity.ImpactList),
                IsDeleted = entity.IsDeleted,
                LikelehoodId = entity.LikelehoodId,
                Likelihood = entity.Likelihood,
                LikelihoodList = entity.LikelihoodList == null ? null : new List<HseRiskType>(entity.LikelihoodList),
                PstId = entity.PstId,
                Rank = entity.Rank,
                RiskColor = entity.RiskColor,
                RiskDate = entity.RiskDate,
                RiskLevel = entity.RiskLevel,
                RiskLevelDescription = entity.RiskLevelDescription,
                RnkId = entity.RnkId,
                SelectedRank = entity.SelectedRank == null ? null : new BaseScrollItem<SearchCrewRankResponse>(new SearchCrewRankResponse()
                {
                    RankId = entity.RnkId,
                    RankDescription = entity.Rank
                }),
                TaskName = entity.TaskName,
                VesId = entity.VesId,
                VesselTaskRiskControlsRequired = entity.VesselTaskRiskControlsRequired,
                VesselTaskRiskHazard = entity.VesselTaskRiskHazard,
                VesselTaskRiskNumber = entity.VesselTaskRiskNumber

            };
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // The selected rank and rank lookup are cleaned up before their references are
            // dropped, and base cleanup runs last.
            if (this._selectedRank != null)
            {
                // The item is cleaned up before the field is cleared, so nothing it holds stays
                // reachable through this wrapper.
                this._selectedRank.Cleanup();
                this._selectedRank = null;
            }

            if (this._rankLookup != null)
            {
                // The same release order is used for the lookup built in OnInitialised.
                this._rankLookup.Cleanup();
                this._rankLookup = null;
            }

            if(this._impactList != null)
            {
                // Clear empties the list object itself, so any other holder of the same list
                // instance sees it empty as well.
                this._impactList.Clear();
                this._impactList = null;
            }

            if (this._likelihoodList != null)
            {
                this._likelihoodList.Clear();
                this._likelihoodList = null;
            }

            // After this, SelectedRank, RankLookup, ImpactList and LikelihoodList read as null.
            base.Cleanup();
        }

        /// <summary>
        /// Risk level from 1 to 5 set by SetRiskLevel; before a known pair of ids is chosen, it
        /// keeps the int default of 0 unless Clone copies another value in.
        /// </summary>
        public int RiskLevel
        {
            get { return _riskLevel; }
            set
            {
                // The setter does not call AddConditionalIsDirty, so changing the level on its own
                // does not mark the record as edited.
                _riskLevel = value;
                RaisePropertyChanged(() => RiskLevel);
            }
        }

        /// <summary>
        /// Like the level, the colour changes only through SetRiskLevel or Clone, and setting it
        /// does not mark the record dirty.
        /// </summary>
        public KPI RiskColor
        {
            get { return _riskColor; }
            set
            {
                _riskColor = value;
                RaisePropertyChanged(() => RiskColor);
            }
        }

        /// <summary>
        /// Setting the description raises notice on every assignment, even when the text is
        /// unchanged.
        /// </summary>
        public string RiskLevelDescription
        {
            get { return _riskLevelDescription; }
            set
            {
                _riskLevelDescription = value;
                RaisePropertyChanged(() => RiskLevelDescription);
            }
        }

        /// <summary>
        /// The setter writes only the field; it does not change RnkId or Rank on the entity.
        /// </summary>
        public BaseScrollItem<SearchCrewRankResponse> SelectedRank
        {
            get { return _selectedRank; }
            set
            {
                // The previous item is replaced without being cleaned up; only the item held at
                // Cleanup time is released.
                _selectedRank = value;
                RaisePropertyChanged(() => SelectedRank);
            }
        }

        /// <summary>
        /// Replacing the lookup here does not clean up the old one.
        /// </summary>
        public MarineRankLookupControlViewModel RankLookup
        {
            get { return _rankLookup; }
            set
            {
                _rankLookup = value;
                RaisePropertyChanged(() => RankLookup);
            }
        }

        /// <summary>
        /// Assigning a list stores the reference itself, so later changes to the caller's list show
        /// through.
        /// </summary>
        public List<HseRiskType> ImpactList
        {
            get { return _impactList; }
            set
            {
                _impactList = value;
                RaisePropertyChanged(() => ImpactList);
            }
        }

        public List<HseRiskType> LikelihoodList
        {
            get { return _likelihoodList; }
            set
            {
                _likelihoodList = value;
                RaisePropertyChanged(() => LikelihoodList);
            }
        }

        /// <summary>
        /// Unlike the plain pass-through properties, a real change here also updates Impact and the
        /// risk level.
        /// </summary>
        public string ImpactId
        {
            get { return Entity != null ? Entity.ImpactId : default(string); }
            set
            {
                if (Entity != null)
                {
                    // The change handler runs only when the id really changes, so assigning the
                    // same id again leaves Impact and the risk fields alone.
                    if (!object.Equals(Entity.ImpactId, value))
                    {
                        Entity.ImpactId = value;
                        AddConditionalIsDirty();
                        // This runs after the entity holds the new id, because OnImpactIdChanged
                        // and SetRiskLevel read the id back through this property.
                        OnImpactIdChanged();
                    }
                    RaisePropertyChanged(() => this.ImpactId);
                }
            }
        }

        /// <summary>
        /// Follows the same flow as ImpactId: a real change updates the entity, marks it dirty,
        /// then refreshes Likelihood and the risk level.
        /// </summary>
        public string LikelehoodId
        {
            get { return Entity != null ? Entity.LikelehoodId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LikelehoodId, value))
                    {
                        Entity.LikelehoodId = value;
                        AddConditionalIsDirty();
                        // This runs after the id is stored, so SetRiskLevel sees the new pair of
                        // ids.
                        OnLikelehoodIdChanged();
                    }
                    RaisePropertyChanged(() => this.LikelehoodId);
                }
            }
        }

        /// <summary>
        /// Display text for the rank; OnInitialised and Clone put it into the selected rank item as
        /// its description.
        /// </summary>
        public string Rank
        {
            get { return Entity != null ? Entity.Rank : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Rank, value))
                    {
                        Entity.Rank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Rank);
                }
            }
        }

        /// <summary>
        /// Rank id read once by OnInitialised to decide whether a selected rank is built; changing
        /// it later does not rebuild SelectedRank.
        /// </summary>
        public string RnkId
        {
            get { return Entity != null ? Entity.RnkId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RnkId, value))
                    {
                        Entity.RnkId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RnkId);
                }
            }
        }

        /// <summary>
        /// Checked by the "Controls required" validation; whitespace-only text fails it.
        /// </summary>
        public string VesselTaskRiskControlsRequired
        {
            get { return Entity != null ? Entity.VesselTaskRiskControlsRequired : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselTaskRiskControlsRequired, value))
                    {
                        Entity.VesselTaskRiskControlsRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselTaskRiskControlsRequired);
                }
            }
        }

        /// <summary>
        /// Checked by the "Hazards" validation.
        /// </summary>
        public string VesselTaskRiskHazard
        {
            get { return Entity != null ? Entity.VesselTaskRiskHazard : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselTaskRiskHazard, value))
                    {
                        Entity.VesselTaskRiskHazard = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselTaskRiskHazard);
                }
            }
        }

        /// <summary>
        /// Display name for likelihood; OnLikelehoodIdChanged overwrites it whenever LikelehoodId
        /// changes to a non-blank value.
        /// </summary>
        public string Likelihood
        {
            get { return Entity != null ? Entity.Likelihood : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Likelihood, value))
                    {
                        Entity.Likelihood = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Likelihood);
                }
            }
        }

        /// <summary>
        /// Plain pass-through: null with no entity, dirty only on a real change.
        /// </summary>
        public string HsvId
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.HsvId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.HsvId, value)))
                    {
                        Entity.HsvId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HsvId);
                }
            }
        }

        /// <summary>
        /// Display name for impact; OnImpactIdChanged overwrites it whenever ImpactId changes to a
        /// non-blank value.
        /// </summary>
        public string Impact
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.Impact;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.Impact, value)))
                    {
                        Entity.Impact = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Impact);
                }
            }
        }

        /// <summary>
        /// Plain pass-through with the same rules as HsvId.
        /// </summary>
        public string TaskName
        {
            get
            {
                return (Entity == null) ? default(string) : Entity.TaskName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.TaskName, value)))
                    {
                        Entity.TaskName = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TaskName);
                }
            }
        }

        /// <summary>
        /// Wraps an existing entity through the shortest base constructor, then runs the shared
        /// initialisation.
        /// </summary>
        public ScheduleTaskHSERiskViewModel(ScheduleTaskHSERisk entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Builds a fresh, empty entity; its rank id starts with whatever the new entity holds, so
        /// a rank item is built only if that value is non-blank.
        /// </summary>
        public ScheduleTaskHSERiskViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new ScheduleTaskHSERisk(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity, passing false where the fresh-entity constructor passes true.
        /// </summary>
        public ScheduleTaskHSERiskViewModel(ScheduleTaskHSERisk entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Plain pass-through; Equals here is the static object.Equals, as in the other setters.
        /// </summary>
        public string PstId
        {
            get { return Entity == null ? default(string) : Entity.PstId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PstId, value))
                    {
                        Entity.PstId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PstId);
                }
            }
        }

        /// <summary>
        /// Plain pass-through with the same dirty and notice rules.
        /// </summary>
        public string VesId
        {
            get { return Entity == null ? default(string) : Entity.VesId; }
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

        /// <summary>
        /// Shortcut for a fresh entity with isStartMarkingDirty set to true.
        /// </summary>
        public ScheduleTaskHSERiskViewModel(Services.INavigationContext context)
            : this(context, true)
        {
        }
    }
}
