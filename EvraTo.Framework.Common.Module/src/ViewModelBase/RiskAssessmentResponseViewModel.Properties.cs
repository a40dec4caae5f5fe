/*
 * Wraps a risk-assessment response entity so the UI can bind to it. The entity-backed properties
 * read through to the wrapped entity and write back to it only when an entity is present; a real
 * change marks the wrapper dirty, and every write to a present entity raises a change
 * notification. A second group of properties keeps its state in this view model's own backing
 * fields, set through MvvmLight's Set. Turning IsChecked on broadcasts the vessel's id and name
 * over the default messenger, and VesselPosition is derived from IsNextPositionAvailable each time
 * it is read.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

using GalaSoft.MvvmLight.Command;

using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.LanguageManager.Services;

#endregion Using Directives

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModel class for the Entity.
    /// </summary>
    public partial class RiskAssessmentResponseViewModel : BaseEntityWrapper<RiskAssessmentResponse>
    {
        #region Constructors

        /// <summary>
        /// Every entity-backed string property follows this pattern. The getter yields null when
        /// there is no entity, and the setter does nothing at all in that case, not even notify.
        /// </summary>
        public string VesselId
        {
            get { return Entity?.VesselId; }

            set
            {
                if (Entity != null)
                {
                    // Object.Equals copes with null on either side. Writing null over null counts
                    // as equal, so no dirty mark is added.
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        // Dirty marking happens only on a real change. Setting "A" to "A" leaves
                        // the dirty state as it was.
                        AddConditionalIsDirty();
                    }
                    // This is raised even when the value did not change, so any bound control
                    // re-reads the property after every assignment to a present entity.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string VesselName
        {
            get { return Entity?.VesselName; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string VesselDescription
        {
            get { return Entity?.VesselDescription; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselDescription, value))
                    {
                        Entity.VesselDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselDescription);
                }
            }
        }

        public string RiskAssessmentVesselId
        {
            get { return Entity?.RiskAssessmentVesselId; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RiskAssessmentVesselId, value))
                    {
                        Entity.RiskAssessmentVesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RiskAssessmentVesselId);
                }
            }
        }

        /// <summary>
        /// The null-conditional read lifts RiskCount to int?, and ?? turns a missing entity into 0.
        /// A caller cannot tell "no entity" apart from a real count of zero.
        /// </summary>
        public int RiskCount
        {
            get { return Entity?.RiskCount ?? 0; }

            set
            {
                if (Entity != null)
                {
                    // Both ints are boxed and compared by value. For example, writing 5 over 5 is
                    // equal and adds no dirty mark, while writing 6 over 5 updates the entity and
                    // marks it dirty.
                    if (!Object.Equals(Entity.RiskCount, value))
                    {
                        Entity.RiskCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RiskCount);
                }
            }
        }

        public int OverDue
        {
            get { return Entity?.OverDue ?? 0; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OverDue, value))
                    {
                        Entity.OverDue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OverDue);
                }
            }
        }

        /// <summary>
        /// The getter returns 0 when there is no entity, like the other counters.
        /// </summary>
        public int Void
        {
            get { return Entity?.Void ?? 0; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Void, value))
                    {
                        Entity.Void = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Void);
                }
            }
        }

        public int Total
        {
            get { return Entity?.Total ?? 0; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Total, value))
                    {
                        Entity.Total = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Total);
                }
            }
        }

        public int Average
        {
            get { return Entity?.Average ?? 0; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Average, value))
                    {
                        Entity.Average = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Average);
                }
            }
        }

        public int MediumAndAbove
        {
            get { return Entity?.MediumAndAbove ?? 0; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MediumAndAbove, value))
                    {
                        Entity.MediumAndAbove = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MediumAndAbove);
                }
            }
        }

        public int MediumAndAboveNoControl
        {
            get { return Entity?.MediumAndAboveNoControl ?? 0; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MediumAndAboveNoControl, value))
                    {
                        Entity.MediumAndAboveNoControl = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MediumAndAboveNoControl);
                }
            }
        }

        public int UpdatedInLast30Days
        {
            get { return Entity?.UpdatedInLast30Days ?? 0; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UpdatedInLast30Days, value))
                    {
                        Entity.UpdatedInLast30Days = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedInLast30Days);
                }
            }
        }

        public string RiskAssessmentHazardId
        {
            get { return Entity?.RiskAssessmentHazardId; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RiskAssessmentHazardId, value))
                    {
                        Entity.RiskAssessmentHazardId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RiskAssessmentHazardId);
                }
            }
        }

        /// <summary>
        /// VesselPosition reads this value each time to choose between Green and Grey.
        /// </summary>
        public bool IsNextPositionAvailable
        {
            get { return Entity?.IsNextPositionAvailable ?? false; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsNextPositionAvailable, value))
                    {
                        Entity.IsNextPositionAvailable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsNextPositionAvailable);
                }
            }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="RiskAssessmentResponseViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="context">The navigation context.</param>
        public RiskAssessmentResponseViewModel(RiskAssessmentResponse entity, INavigationContext context) 
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RiskAssessmentResponseViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="context">The navigation context.</param>
        /// <param name="isStartMarkingDirty">Indicate wheter the object should be marked as modified when properties are changed.</param>
        public RiskAssessmentResponseViewModel(RiskAssessmentResponse entity, INavigationContext context, bool isStartMarkingDirty) 
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // This runs after the base constructor has wrapped the supplied entity, so
            // OnInitialised already sees Entity set. This path passes false as the base's third
            // argument, while the context-only path passes true.
            OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RiskAssessmentResponseViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context.</param>
        public RiskAssessmentResponseViewModel(INavigationContext context) 
            : this(context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RiskAssessmentResponseViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context.</param>
        /// <param name="isStartMarkingDirty">Indicate wheter the object should be marked as modified when properties are changed.</param>
        public RiskAssessmentResponseViewModel(INavigationContext context, bool isStartMarkingDirty) 
            : base(new global::EvraTo.Contracts.Custom.Risk_Assessment.RiskAssessmentResponse(), context, true, isStartMarkingDirty, true)
        {
            // A new empty RiskAssessmentResponse is created and wrapped here, with true as the
            // base's third argument, before OnInitialised runs.
            OnInitialised();
        }



        /// <summary>
        /// Initializes a new instance of the <see cref="RiskAssessmentResponseViewModel"/> class.
        /// </summary>
        public RiskAssessmentResponseViewModel() { }

        #endregion Constructors
        #region Properties
        #region ShowOfficerDetailCommand
        #endregion ShowOfficerDetailCommand
        #region SeniorOfficerNames

        /// <summary>
        /// Gets or sets the VesselMasterName.
        /// </summary>
        public string VesselMasterName
        {
            // The officer names are held only in this view model and never copied to the entity,
            // so changing them adds no dirty mark.
            get
            {
                return _vesselMasterName;
            }

            set
            {
                // Set assigns the field and raises PropertyChanged only when the new value differs
                // from the old one.
                Set(() => VesselMasterName, ref _vesselMasterName, value);
            }
        }

        /// <summary>
        /// Gets or sets the ChiefEnggName.
        /// </summary>
        public string ChiefEnggName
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
        /// Gets the VesselPosition.    
        /// </summary>
        public KPI VesselPosition => IsNextPositionAvailable ? KPI.Green : KPI.Grey;

        #endregion SeniorOfficerNames
        /// <summary>
        /// Set compares with the default equality comparer, which for a Dictionary means comparing
        /// references. Adding entries to the same dictionary instance raises no notification; only
        /// assigning a different instance does.
        /// </summary>
        public Dictionary<string, object> Paramters
        {
            get
            {
                return _paramters;
            }

            set
            {
                Set(() => Paramters, ref _paramters, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        public bool IsSelected
        {
            // Selection state is held only in this view model and does not touch the entity.
            get
            {
                return _isSelected;
            }

            set
            {
                Set(() => IsSelected, ref _isSelected, value);
            }
        }
        /// <summary>
        /// This flag and IsRisky are plain view-model state with no link to the OverDue or
        /// RiskCount values on the entity.
        /// </summary>
        public bool IsOverdue
        {
            get { return _isOverdue; }
            set { Set(() => IsOverdue, ref _isOverdue, value); }
        }
        public bool IsRisky
        {
            get { return _isRisky; }
            set { Set(() => IsRisky, ref _isRisky, value); }
        }
        /// <summary>
        /// VesselAge is stored locally and notifies only when the value changes.
        /// </summary>
        public int VesselAge
        {
            get { return _vesselAge; }

            set
            {
                Set(() => VesselAge, ref _vesselAge, value);
            }
        }
        /// <summary>
        /// Ticks the checkbox and notifies the event.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }

            set
            {
                // Set returns true only on an actual change, so the message goes out only on a
                // false-to-true transition. Assigning true again sends nothing, and unchecking
                // sends no message.
                if (Set(() => IsChecked, ref _isChecked, value))
                {
                    if (value)
                    {
                        //Call Event function
                        Dictionary<string, object> uvpResult = new Dictionary<string, object>() {
                            { "VesselId", VesselId },
                            { "VesselName", VesselName}
                        };
                        // Only recipients registered for Dictionary<string, object> with the token
                        // "ChoosedVessel" receive this. The id and name are captured at the moment
                        // of sending, and both are null when there is no entity.
                        GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(uvpResult, "ChoosedVessel");
                    }
                }
            }
        }
        /// <summary>
        /// These landing-page objects are read-only views of backing fields. Because they have no
        /// setters, replacing the fields raises no change notification through these properties.
        /// </summary>
        public LandingPageDetails TotalObj => _totalObj;
        public LandingPageDetails OverdueObj => _overdueObj;
        public LandingPageDetails AverageObj => _averageObj;
        public LandingPageDetails MediumAndAboveObj => _mediumAndAboveObj;
        public LandingPageDetails MediumAndAboveNoControlObj => _mediumAndAboveNoControlObj;
        public LandingPageDetails VoidObj => _voidObj;
        public LandingPageDetails UpdatedInLast30DaysObj => _updatedInLast30DaysObj;

        #endregion Properties
    }
}
