/*
 * Wraps a MOCHazardDetail entity for data binding. Most properties pass straight through to the
 * entity, a second group keeps display values in private fields, and a few derived members turn
 * the leading digit of a rating description into a KPI band through GetColorBrush. The setters of
 * RiskFactorDescription, RiskCount, InitialRiskCount and InitialRiskFactorDescription call private
 * hooks only when the stored value really changes. Those hooks write IsInitialRiskVisible and
 * InitialRiskColor, so whichever hook runs last decides each of those values. An instance can hold
 * child view models of its own type in Hazards, ActiveHazards and DeActiveHazards.
 * GetMaxRiskFactorDescription scans the active children in Hazards for the highest rating, and
 * Cleanup releases the three child collections before the base cleanup runs.
 */
using System;
using System.Linq;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MOCHazardDetailViewModel : BaseEntityWrapper<MOCHazardDetail>
    {
        /// <summary>
        /// These three fields back the Hazards, ActiveHazards and DeActiveHazards properties near
        /// the end of the class. Each holds child view models of this same type, and Cleanup sets
        /// all three to null.
        /// </summary>
        private SpecialisedObservableCollection<MOCHazardDetailViewModel> _hazards;
        private SpecialisedObservableCollection<MOCHazardDetailViewModel> _activeHazards;
        private SpecialisedObservableCollection<MOCHazardDetailViewModel> _deActiveHazards;
        #region Fields
        private KPI _likelihoodColor;
        private KPI _severityColor;
        private KPI _riskColor;
        private string _parentId;
        private string riskArea;
        /// <summary>
        /// This starts false and is written only through the IsInitialRiskVisible setter, which
        /// OnRiskFactorDescriptionChanged and OnRiskCountChanged both call.
        /// </summary>
        private bool _isInitialRiskVisible;
        private string _systemAreaDescription;
        private DateTime? _nextAssessment;
        private string _parentRiskFactorDescription;
        private KPI _parentRiskColor;
        /// <summary>
        /// This starts at the default value of KPI until OnInitialRiskCountChanged or
        /// OnInitialRiskFactorDescriptionChanged assigns it.
        /// </summary>
        private KPI _initialRiskColor;
        private string _avgCount;
        #endregion

        #region Sub-ViewModel
        private SpecialisedObservableCollection<MOCHazardDetailViewModel> hazards;
        private SpecialisedObservableCollection<MOCHazardDetailViewModel> activehazards;
        private SpecialisedObservableCollection<MOCHazardDetailViewModel> deactivehazards;
        #endregion

        private string _ragId;
        private string _workActivityId;
        private string _workActivityDescription;
        private int _refNum;
        private string _systemAreaId;
        private string _mrkId;
        private bool _isRiskVisible;

        #region Properties
        /// <summary>
        /// Every entity-backed property here follows one pattern: when Entity is null the getter
        /// returns the type's default and the setter does nothing, raising no change notice. When
        /// Entity is set, the dirty flag is raised only if the value really changed, but
        /// PropertyChanged is raised on every assignment.
        /// </summary>
        public string MohId
        {
            get { return this.Entity != null ? this.Entity.MohId : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MohId, value))
                    {
                        this.Entity.MohId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<String>(() => this.MohId);
                }
            }
        }
        public string ModId
        {
            get { return this.Entity != null ? this.Entity.ModId : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ModId, value))
                    {
                        this.Entity.ModId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<String>(() => this.ModId);
                }
            }
        }
        public string MrkId
        {
            get { return this.Entity != null ? this.Entity.MrkId : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MrkId, value))
                    {
                        this.Entity.MrkId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<String>(() => this.MrkId);
                } 
            }
        }
        public string RahId
        {
            get { return this.Entity != null ? this.Entity.RahId : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RahId, value))
                    {
                        this.Entity.RahId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<String>(() => this.RahId);
                }
            }
        }
        public string RavId
        {
            get { return this.Entity != null ? this.Entity.RavId : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RavId, value))
                    {
                        this.Entity.RavId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<String>(() => this.RavId);
                }
            }
        }
        /// <summary>
        /// Both visibility hooks read RghId and force IsInitialRiskVisible to false when it is
        /// blank. Setting RghId itself recomputes nothing, so the flag catches up only on the next
        /// real change of RiskFactorDescription or RiskCount.
        /// </summary>
        public string RghId
        {
            get { return this.Entity != null ? this.Entity.RghId : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RghId, value))
                    {
                        this.Entity.RghId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<String>(() => this.RghId);
                }
            }
        }
        public string RagId
        {
            get { return this.Entity != null ? this.Entity.RagId : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RagId, value))
                    {
                        this.Entity.RagId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<String>(() => this.RagId);
                }
            }
        }
        /// <summary>
        /// object.Equals boxes both Int32 values and compares them by value, so assigning the same
        /// number again leaves the dirty flag alone.
        /// </summary>
        public Int32 HazardNumber
        {
            get { return this.Entity != null ? this.Entity.HazardNumber : default(Int32); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HazardNumber, value))
                    {
                        this.Entity.HazardNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<Int32>(() => this.HazardNumber);
                }
            }
        }
        public string Description
        {
            get { return this.Entity != null ? this.Entity.Description : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Description, value))
                    {
                        this.Entity.Description = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<String>(() => this.Description);
                }
            }
        }
        public string ControlMeasures
        {
            get { return this.Entity != null ? this.Entity.ControlMeasures : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ControlMeasures, value))
                    {
                        this.Entity.ControlMeasures = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<String>(() => this.ControlMeasures);
                }
            }
        }
        public string Consequences
        {
            get { return this.Entity != null ? this.Entity.Consequences : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Consequences, value))
                    {
                        this.Entity.Consequences = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<String>(() => this.Consequences);
                } 
            }
        }
        /// <summary>
        /// Only children with this flag set take part in a parent's GetMaxRiskFactorDescription
        /// scan. Changing it recomputes nothing on this instance.
        /// </summary>
        public bool HazardActive
        {
            get { return this.Entity != null ? this.Entity.HazardActive : default(Boolean); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HazardActive, value))
                    {
                        this.Entity.HazardActive = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<Boolean>(() => this.HazardActive);
                }
            }
        }
        /// <summary>
        /// LikelihoodColor is read from LikelihoodDescription and not from this id, so changing the
        /// id alone leaves the colour as it was.
        /// </summary>
        public string LikelihoodId
        {
            get { return this.Entity != null ? this.Entity.LikelihoodId : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LikelihoodId, value))
                    {
                        this.Entity.LikelihoodId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<String>(() => this.LikelihoodId);
                }
            }
        }
        /// <summary>
        /// SeverityColor comes from SeverityDescription, so a new SeverityId with the old
        /// description text keeps the old colour.
        /// </summary>
        public string SeverityId
        {
            get { return this.Entity != null ? this.Entity.SeverityId : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SeverityId, value))
                    {
                        this.Entity.SeverityId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<String>(() => this.SeverityId);
                }
            }
        }
        /// <summary>
        /// LikelihoodColor is derived from the first character of this text on each read. This
        /// setter raises a notice for LikelihoodDescription only, not for LikelihoodColor.
        /// </summary>
        public string LikelihoodDescription
        {
            get { return this.Entity != null ? this.Entity.LikelihoodDescription : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LikelihoodDescription, value))
                    {
                        this.Entity.LikelihoodDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<String>(() => this.LikelihoodDescription);
                } 
            }
        }
        /// <summary>
        /// SeverityColor follows this text the same way, and no notice for SeverityColor is raised
        /// here.
        /// </summary>
        public string SeverityDescription
        {
            get { return this.Entity != null ? this.Entity.SeverityDescription : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SeverityDescription, value))
                    {
                        this.Entity.SeverityDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<String>(() => this.SeverityDescription);
                } 
            }
        }
        /// <summary>
        /// RiskColor and the parent's GetMaxRiskFactorDescription both read the first character of
        /// this text. On an active child, a null value or an empty string makes Substring(0, 1)
        /// throw during that scan.
        /// </summary>
        public string RiskFactorDescription
        {
            get { return this.Entity != null ? this.Entity.RiskFactorDescription : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RiskFactorDescription, value))
                    {
                        this.Entity.RiskFactorDescription = value;
                        this.AddConditionalIsDirty();
                        // The visibility of the initial risk is checked again only when the
                        // description really changes. Setting the same text again leaves
                        // IsInitialRiskVisible as it was.
                        OnRiskFactorDescriptionChanged();
                    }
                    // If OnRiskFactorDescriptionChanged throws on a non-digit first character, the
                    // entity already holds the new text and AddConditionalIsDirty has run, but
                    // this notice is never reached.
                    this.RaisePropertyChanged<String>(() => this.RiskFactorDescription);
                }
            }
        }
        /// <summary>
        /// RiskCount and RiskFactorDescription drive IsInitialRiskVisible by different tests, one
        /// on counts and one on leading digits, so the one changed last sets the flag. A digit
        /// mismatch that showed the initial risk is hidden again if RiskCount then changes to equal
        /// InitialRiskCount.
        /// </summary>
        public Int32 RiskCount
        {
            get { return this.Entity != null ? this.Entity.RiskCount : default(Int32); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RiskCount, value))
                    {
                        this.Entity.RiskCount = value;
                        this.AddConditionalIsDirty();
                        // The comparison with InitialRiskCount runs only on a real change.
                        // Changing InitialRiskCount alone does not refresh IsInitialRiskVisible.
                        OnRiskCountChanged();
                    }
                    this.RaisePropertyChanged<Int32>(() => this.RiskCount);
                } 
            }
        }
        public bool IsAdditionalHazard
        {
            get { return this.Entity != null ? this.Entity.IsAdditionalHazard : default(Boolean); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsAdditionalHazard, value))
                    {
                        this.Entity.IsAdditionalHazard = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<Boolean>(() => this.IsAdditionalHazard);
                }
            }
        }
        /// <summary>
        /// Two nulls are equal under object.Equals, so clearing a date that is already empty does
        /// not mark the record dirty.
        /// </summary>
        public DateTime? ReportedDate
        {
            get { return this.Entity != null ? this.Entity.ReportedDate : default(System.DateTime?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReportedDate, value))
                    {
                        this.Entity.ReportedDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<Nullable<System.DateTime>>(() => this.ReportedDate);
                } 
            }
        }
        public string InitialLikelihoodId
        {
            get { return this.Entity != null ? this.Entity.InitialLikelihoodId : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InitialLikelihoodId, value))
                    {
                        this.Entity.InitialLikelihoodId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<String>(() => this.InitialLikelihoodId);
                }
            }
        }
        public string InitialSeverityId
        {
            get { return this.Entity != null ? this.Entity.InitialSeverityId : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InitialSeverityId, value))
                    {
                        this.Entity.InitialSeverityId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<String>(() => this.InitialSeverityId);
                } 
            }
        }
        public string InitialLikelihoodDescription
        {
            get { return this.Entity != null ? this.Entity.InitialLikelihoodDescription : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InitialLikelihoodDescription, value))
                    {
                        this.Entity.InitialLikelihoodDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<String>(() => this.InitialLikelihoodDescription);
                } 
            }
        }
        public string InitialSeverityDescription
        {
            get { return this.Entity != null ? this.Entity.InitialSeverityDescription : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InitialSeverityDescription, value))
                    {
                        this.Entity.InitialSeverityDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<String>(() => this.InitialSeverityDescription);
                } 
            }
        }
        /// <summary>
        /// GetMaxRiskFactorDescription checks HazardActive, not this flag, so a child with
        /// IsDeleted set but HazardActive still true is still counted in the scan.
        /// </summary>
        public bool IsDeleted
        {
            get { return this.Entity != null ? this.Entity.IsDeleted : default(Boolean); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<Boolean>(() => this.IsDeleted);
                }
            }
        }
        /// <summary>
        /// OnRiskCountChanged also reads this value as the baseline it compares RiskCount against.
        /// </summary>
        public Int32 InitialRiskCount
        {
            get { return this.Entity != null ? this.Entity.InitialRiskCount : default(Int32); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InitialRiskCount, value))
                    {
                        this.Entity.InitialRiskCount = value;
                        this.AddConditionalIsDirty();
                        // Only the initial colour is refreshed here. The visibility flag driven by
                        // RiskCount is not recomputed when the initial count moves.
                        OnInitialRiskCountChanged();
                    }
                    this.RaisePropertyChanged<Int32>(() => this.InitialRiskCount);
                } 
            }
        }        
        /// <summary>
        /// This text is the left side of the digit test in OnRiskFactorDescriptionChanged, but
        /// changing it does not run that test.
        /// </summary>
        public string InitialRiskFactorDescription
        {
            get { return this.Entity != null ? this.Entity.InitialRiskFactorDescription : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InitialRiskFactorDescription, value))
                    {
                        this.Entity.InitialRiskFactorDescription = value;
                        this.AddConditionalIsDirty();
                        // This keeps InitialRiskColor in step with the rating digit at the start
                        // of the text. A blank value leaves the previous colour in place.
                        OnInitialRiskFactorDescriptionChanged();
                    }
                    // A non-digit first character makes OnInitialRiskFactorDescriptionChanged
                    // throw after the entity has been updated, so this notice is skipped in that
                    // case.
                    this.RaisePropertyChanged<String>(() => this.InitialRiskFactorDescription);
                } 
            }
        }

        public string SeverityDefinition
        {
            get { return this.Entity != null ? this.Entity.SeverityDefinition : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SeverityDefinition, value))
                    {
                        this.Entity.SeverityDefinition = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<String>(() => this.SeverityDefinition);
                }

            }
        }

        public string LikelihoodDefinition
        {
            get { return this.Entity != null ? this.Entity.LikelihoodDefinition : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LikelihoodDefinition, value))
                    {
                        this.Entity.LikelihoodDefinition = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<String>(() => this.LikelihoodDefinition);
                }

            }
        }

        public string RiskFactorDefinition
        {
            get { return this.Entity != null ? this.Entity.RiskFactorDefinition : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RiskFactorDefinition, value))
                    {
                        this.Entity.RiskFactorDefinition = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<String>(() => this.RiskFactorDefinition);
                }

            }
        }

        public string StatusId
        {
            get { return this.Entity != null ? this.Entity.StatusId : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StatusId, value))
                    {
                        this.Entity.StatusId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<String>(() => this.StatusId);
                }

            }
        }
        #endregion

        #region Custom Logic
        /// <summary>
        /// This compares only the first character of each description, read as an integer. For
        /// example, "4 - High" against "2 - Low" gives 4 != 2, so the initial risk is shown. If
        /// either text starts with something other than a digit, Convert.ToInt32 throws a
        /// FormatException. The flag is forced to false when either description or RghId is blank.
        /// </summary>
        private void OnRiskFactorDescriptionChanged()
        {
            if (!string.IsNullOrWhiteSpace(this.InitialRiskFactorDescription) && !string.IsNullOrWhiteSpace(this.RiskFactorDescription) && !string.IsNullOrWhiteSpace(this.RghId))
            {
                // Only one character is read from each side. A description starting "12" counts as
                // 1, so "12 - x" against "1 - y" compares 1 with 1 and hides the initial risk.
                this.IsInitialRiskVisible = (Convert.ToInt32(this.InitialRiskFactorDescription.Substring(0, 1)) != Convert.ToInt32(this.RiskFactorDescription.Substring(0, 1)));
            }
            else
            {
                // A blank RghId also lands here, so the flag is false even when both leading
                // digits differ.
                this.IsInitialRiskVisible = false;
            }
        }
        /// <summary>
        /// The initial risk is shown only when RghId is set and the count differs from
        /// InitialRiskCount. For example, an initial 5 and a remaining 3 makes it visible; equal
        /// counts hide it.
        /// </summary>
        private void OnRiskCountChanged()
        {
            // Both counts come from the entity. With RghId set, InitialRiskCount still at 0 and
            // RiskCount set to 2, the flag becomes true.
            var initialCount = this.InitialRiskCount;
            var remainingCount = this.RiskCount;

            if (!string.IsNullOrWhiteSpace(this.RghId))
            {
                this.IsInitialRiskVisible = (initialCount != remainingCount);
            }
            else
            {
                this.IsInitialRiskVisible = false;
            }

        }

        /// <summary>
        /// InitialRiskCount goes through GetColorBrush; a count of 4 gives Medium and a count of 9
        /// falls to Low. The result overwrites any colour set earlier from
        /// InitialRiskFactorDescription.
        /// </summary>
        private void OnInitialRiskCountChanged()
        {
            var initialRiskCount= this.InitialRiskCount;
            this.InitialRiskColor = GetColorBrush(initialRiskCount);
        }

        /// <summary>
        /// An empty or whitespace description is skipped, so no conversion error can occur on blank
        /// input.
        /// </summary>
        private void OnInitialRiskFactorDescriptionChanged()
        {
            if (!string.IsNullOrWhiteSpace(this.InitialRiskFactorDescription))
            {
                // For example, a text starting "5" gives 5 and so High. This overwrites any colour
                // set earlier from InitialRiskCount.
                this.InitialRiskColor = GetColorBrush(Convert.ToInt32(this.InitialRiskFactorDescription.Substring(0, 1)));
            }
        }

        /// <summary>
        /// The colour is worked out from the leading digit of the description on every read; there
        /// is no stored value behind it. A blank description gives KPI.Low. A non-digit first
        /// character throws in Convert.ToInt16.
        /// </summary>
        public KPI LikelihoodColor
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(this.LikelihoodDescription))
                {
                    // The Int16 from Convert.ToInt16 widens to int for GetColorBrush, so a text
                    // starting "3" gives Medium.
                    return GetColorBrush(Convert.ToInt16(this.LikelihoodDescription.Substring(0, 1)));
                }
                else
                    return KPI.Low;
            }
        }
        /// <summary>
        /// This uses the same leading-digit rule as LikelihoodColor: blank gives KPI.Low, and a
        /// non-digit first character throws.
        /// </summary>
        public KPI SeverityColor
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(this.SeverityDescription))
                {
                    return GetColorBrush(Convert.ToInt16(this.SeverityDescription.Substring(0, 1)));
                }
                else
                    return KPI.Low;
            }

        }

        /// <summary>
        /// This uses the same leading-digit rule, applied to RiskFactorDescription.
        /// </summary>
        public KPI RiskColor
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(this.RiskFactorDescription))
                {
                    // A RiskFactorDescription starting "6" gives High, from the same leading digit
                    // that GetMaxRiskFactorDescription compares.
                    return GetColorBrush(Convert.ToInt16(this.RiskFactorDescription.Substring(0, 1)));
                }
                else
                    return KPI.Low;
            }

        }

        /// <summary>
        /// The rating bands are 1–2 Low, 3–4 Medium and 5–6 High. Any other value, including 0,
        /// negative numbers and 7 or more, falls back to Low rather than failing.
        /// </summary>
        private KPI GetColorBrush(int count) {

            switch (count)
            {
                case 1:
                case 2:
                    return KPI.Low;

                case 3:
                case 4:
                    return KPI.Medium;
                case 5:
                case 6:
                    return KPI.High;
                default:
                    // A single digit parsed from a description can only be 0 to 9, so from that
                    // path only 0, 7, 8 and 9 reach this branch. A count passed from
                    // InitialRiskCount can be any int.
                    return KPI.Low;
            }

        }

        /// <summary>
        /// maxCount is both the starting floor and the result. Only active hazards whose leading
        /// digit is strictly greater than it are taken, so pass 0 to consider every rating. For
        /// example, with maxCount 0 and active ratings 3 and 5, it returns the "5…" description and
        /// leaves maxCount at 5. If nothing beats the floor, or Hazards is null or empty, the
        /// method returns null and maxCount is unchanged.
        /// </summary>
        public string GetMaxRiskFactorDescription(ref int maxCount)
        {
            // This starts null so that a scan in which no hazard beats the floor returns null.
            string maxRiskFactorDescription= null;
            if (this.Hazards != null && this.Hazards.Any())
            {
                // Only the direct children in this instance's Hazards are scanned. Their own child
                // collections are not visited.
                foreach (var item in this.Hazards)
                {
                    // HazardActive is checked before the digit is parsed, so an inactive hazard
                    // is skipped without reading its description. When ratings are tied, the
                    // first hazard found is kept.
                    if (item.HazardActive && maxCount < Convert.ToInt32(item.RiskFactorDescription.Substring(0, 1)))
                    {
                        // The digit is parsed again here and written through ref into the caller's
                        // variable. A caller that passes the same variable across several parents
                        // therefore carries the highest rating forward as the floor for the next
                        // scan.
                        maxCount = Convert.ToInt32(item.RiskFactorDescription.Substring(0, 1));
                        maxRiskFactorDescription = item.RiskFactorDescription;
                    }
                }
            }
            return maxRiskFactorDescription;
        }
 

        #endregion

        #region cleanup

        /// <summary>
        /// Each child collection is reset and cleaned up and then set to null before base.Cleanup
        /// runs. The null checks make a second call harmless.
        /// </summary>
        public override void Cleanup()
        {
            
            // Each property setter raises PropertyChanged when it is nulled, so listeners get
            // three null notices, one per collection, before base.Cleanup runs.
            if (this.DeActiveHazards != null)
            {
                this.DeActiveHazards.Reset();
                this.DeActiveHazards.Cleanup();
                this.DeActiveHazards = null;
            }
            if (this.ActiveHazards != null)
            {
                this.ActiveHazards.Reset();
                this.ActiveHazards.Cleanup();
                this.ActiveHazards = null;
            }
            if (this.Hazards != null)
            {
                this.Hazards.Reset();
                this.Hazards.Cleanup();
                this.Hazards = null;
            }
            base.Cleanup();
        }

        #endregion


        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the value is unchanged,
        /// and never marks the record dirty.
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
        /// Like IsInitialRiskVisible, this colour is kept in a field rather than on the entity, so
        /// changing it does not make the record dirty.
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

        /// <summary>
        /// Creates a new, empty MOCHazardDetail to wrap and passes true as the third base argument.
        /// The other constructor, at the end of the class, wraps a supplied entity with false there
        /// and adds a fifth argument of true.
        /// </summary>
        public MOCHazardDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new MOCHazardDetail(), context, true, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// RiskArea and the other field-backed properties in this class live only in the view
        /// model. They are never written to Entity and never call AddConditionalIsDirty.
        /// </summary>
        public string RiskArea
        {
            get { return riskArea; }
            set
            {
                riskArea = value;
                RaisePropertyChanged(() => RiskArea);
            }
        }

        public KPI ParentRiskColor
        {
            get { return _parentRiskColor; }
            set
            {
                _parentRiskColor = value;
                RaisePropertyChanged(() => ParentRiskColor);
            }
        }

        public DateTime? NextAssessment
        {
            get { return _nextAssessment; }
            set
            {
                _nextAssessment = value;
                RaisePropertyChanged(() => NextAssessment);
            }
        }

        public string SystemAreaDescription
        {
            get { return _systemAreaDescription; }
            set
            {
                _systemAreaDescription = value;
                RaisePropertyChanged(() => SystemAreaDescription);
            }
        }

        public string AvgCount
        {
            get { return _avgCount; }
            set
            {
                _avgCount = value;
                RaisePropertyChanged(() => AvgCount);
            }
        }

        public int RefNum
        {
            get { return _refNum; }
            set
            {
                _refNum = value;
                RaisePropertyChanged(() => RefNum);
            }
        }

        public string WorkActivityDescription
        {
            get { return _workActivityDescription; }
            set
            {
                _workActivityDescription = value;
                RaisePropertyChanged(() => WorkActivityDescription);
            }
        }

        public string WorkActivityId
        {
            get { return _workActivityId; }
            set
            {
                _workActivityId = value;
                RaisePropertyChanged(() => WorkActivityId);
            }
        }

        public string SystemAreaId
        {
            get { return _systemAreaId; }
            set
            {
                _systemAreaId = value;
                RaisePropertyChanged(() => SystemAreaId);
            }
        }

        /// <summary>
        /// Unlike the field-backed properties around it, this one is stored on Entity and marks the
        /// record dirty, following the same pattern as the properties at the top.
        /// </summary>
        public string ParentriskFactorDescription
        {
            get { return Entity != null ? Entity.ParentriskFactorDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentriskFactorDescription, value))
                    {
                        Entity.ParentriskFactorDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ParentriskFactorDescription);
                }
            }
        }

        /// <summary>
        /// RAGId reads and writes Entity.RAGId, while RagId above uses Entity.RagId. They are
        /// separate members with separate change notices.
        /// </summary>
        public string RAGId
        {
            get { return Entity != null ? Entity.RAGId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RAGId, value))
                    {
                        Entity.RAGId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RAGId);
                }
            }
        }

        /// <summary>
        /// MRkId maps to Entity.MRkId, a separate member from Entity.MrkId behind MrkId.
        /// </summary>
        public string MRkId
        {
            get { return Entity != null ? Entity.MRkId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MRkId, value))
                    {
                        Entity.MRkId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MRkId);
                }
            }
        }

        /// <summary>
        /// Assigning a new collection only swaps the reference and raises PropertyChanged. Cleanup
        /// releases whichever collection is held at the moment it runs.
        /// </summary>
        public SpecialisedObservableCollection<MOCHazardDetailViewModel> Hazards
        {
            get { return _hazards; }
            set
            {
                _hazards = value;
                RaisePropertyChanged(() => Hazards);
            }
        }

        public SpecialisedObservableCollection<MOCHazardDetailViewModel> ActiveHazards
        {
            get { return _activeHazards; }
            set
            {
                _activeHazards = value;
                RaisePropertyChanged(() => ActiveHazards);
            }
        }

        public SpecialisedObservableCollection<MOCHazardDetailViewModel> DeActiveHazards
        {
            get { return _deActiveHazards; }
            set
            {
                _deActiveHazards = value;
                RaisePropertyChanged(() => DeActiveHazards);
            }
        }

        public string ParentId
        {
            get { return _parentId; }
            set
            {
                _parentId = value;
                RaisePropertyChanged(() => ParentId);
            }
        }

        /// <summary>
        /// Wraps an entity supplied by the caller instead of creating one, with different flag
        /// arguments to the base constructor than the first constructor.
        /// </summary>
        public MOCHazardDetailViewModel(MOCHazardDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
    }
}
