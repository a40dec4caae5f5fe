/*
 * Exposes the stored fields of one GenericRiskAssessmentDetail as bindable properties that read
 * from the wrapped Entity and write through to it. Getters fall back to null, 0 or false when no
 * entity is wrapped. A setter adds a dirty mark only when object.Equals reports a difference, yet
 * raises PropertyChanged on every set that reaches an entity. No setter here runs a change hook,
 * so no field drives another. The constructors that take a navigation context call OnInitialised
 * after the base wrapper has the entity; the parameterless constructor does not.
 */
using System;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.DataServices.Shared;
using EvraTo.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.HarzardObservation.Library.Model;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Command;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one generic risk assessment for editing. Each setter writes through to the entity and
    /// marks it dirty only when the value actually changes. RiskColor and GenericSerialNo are
    /// display values and are not stored on the entity.
    /// </summary>
    public partial class GenericRiskAssessmentDetailViewModel : BaseEntityWrapper<GenericRiskAssessmentDetail>
    {

        #region Public Properties

        public string RagId
        {
            // Reads null with no entity; the matching setter discards input in that state.
            get { return Entity != null ? Entity.RagId : null; }
            set
            {
                // With no entity, the value is dropped and no change notification is raised.
                if (Entity != null)
                {
                    // PropertyChanged is raised even when the value is unchanged, but the dirty
                    // mark is added only on a real change.
                    if (!object.Equals(Entity.RagId, value))
                    {
                        Entity.RagId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagId);
                }
            }
        }

        public int RagRef
        {
            get { return Entity != null ? Entity.RagRef : 0; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals boxes both ints and compares them by value, so setting 7 over
                    // a stored 7 adds no dirty mark but still notifies.
                    if (!object.Equals(Entity.RagRef, value))
                    {
                        Entity.RagRef = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagRef);
                }
            }
        }

        public string RagActivity
        {
            get { return Entity != null ? Entity.RagActivity : null; }
            set
            {
                if (Entity != null)
                {
                    // Ordinal string equality means null and "" differ: replacing a null activity
                    // with "" marks the assessment dirty.
                    if (!object.Equals(Entity.RagActivity, value))
                    {
                        Entity.RagActivity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagActivity);
                }
            }
        }

        public int RagInterval
        {
            get { return Entity != null ? Entity.RagInterval : 0; }
            set
            {
                if (Entity != null)
                {
                    // Any int is stored as given; this setter enforces no range, so 0 and negative
                    // intervals pass.
                    if (!object.Equals(Entity.RagInterval, value))
                    {
                        Entity.RagInterval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagInterval);
                }
            }
        }

        public bool RagIsCargoVessel
        {
            get { return Entity != null ? Entity.RagIsCargoVessel : false; }
            set
            {
                if (Entity != null)
                {
                    // The vessel flags are independent in this model: setting one clears or sets
                    // none of the others, and no hook runs before the compare.
                    if (!object.Equals(Entity.RagIsCargoVessel, value))
                    {
                        Entity.RagIsCargoVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagIsCargoVessel);
                }
            }
        }

        public bool RagIsLeisureVessel
        {
            get { return Entity != null ? Entity.RagIsLeisureVessel : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RagIsLeisureVessel, value))
                    {
                        Entity.RagIsLeisureVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagIsLeisureVessel);
                }
            }
        }

        public bool RagIsAllVessel
        {
            get { return Entity != null ? Entity.RagIsAllVessel : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RagIsAllVessel, value))
                    {
                        Entity.RagIsAllVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagIsAllVessel);
                }
            }
        }

        public bool RagIsOffshore
        {
            get { return Entity != null ? Entity.RagIsOffshore : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RagIsOffshore, value))
                    {
                        Entity.RagIsOffshore = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagIsOffshore);
                }
            }
        }

        public bool RagIsOfficeTemplate
        {
            get { return Entity != null ? Entity.RagIsOfficeTemplate : false; }
            set
            {
                if (Entity != null)
                {
                    // Only the flag is stored; no default area or any other field follows from it
                    // here.
                    if (!object.Equals(Entity.RagIsOfficeTemplate, value))
                    {
                        Entity.RagIsOfficeTemplate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagIsOfficeTemplate);
                }
            }
        }

        public string RagUpdatedSite
        {
            get { return Entity != null ? Entity.RagUpdatedSite : null; }
            set
            {
                if (Entity != null)
                {
                    // The update fields are plain strings here and are filled only by whoever
                    // assigns them.
                    if (!object.Equals(Entity.RagUpdatedSite, value))
                    {
                        Entity.RagUpdatedSite = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagUpdatedSite);
                }
            }
        }

        public string RagUpdatedBy
        {
            get { return Entity != null ? Entity.RagUpdatedBy : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RagUpdatedBy, value))
                    {
                        Entity.RagUpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagUpdatedBy);
                }
            }
        }

        public string RagResidualRisk
        {
            get { return Entity != null ? Entity.RagResidualRisk : null; }
            set
            {
                if (Entity != null)
                {
                    // Residual risk is kept as free text, and whatever string arrives, null
                    // included, is stored unchanged.
                    if (!object.Equals(Entity.RagResidualRisk, value))
                    {
                        Entity.RagResidualRisk = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagResidualRisk);
                }
            }
        }

        /// <summary>
        /// Changing RiskCount here does not update RiskColor, which is only worked out in
        /// OnInitialised.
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
                    }
                    RaisePropertyChanged(() => RiskCount);
                }
            }
        }
        public string SystemAreaId
        {
            get { return Entity != null ? Entity.SystemAreaId : null; }
            set
            {
                if (Entity != null)
                {
                    // Setting the area id leaves SystemAreaDescription as it was, so a caller must
                    // update both to keep them consistent.
                    if (!object.Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        public string SystemAreaDescription
        {
            get { return Entity != null ? Entity.SystemAreaDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SystemAreaDescription, value))
                    {
                        Entity.SystemAreaDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaDescription);
                }
            }
        }


        #endregion

        #region Constructor

        /// <summary>
        /// isStartMarkingDirty defaults to true.
        /// </summary>
        public GenericRiskAssessmentDetailViewModel(GenericRiskAssessmentDetail entity, INavigationContext context)
        : this(entity, context, true)
        {

        }

        /// <summary>
        /// Wraps an existing entity, passing false where the new-entity overload passes true.
        /// </summary>
        public GenericRiskAssessmentDetailViewModel(GenericRiskAssessmentDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnInitialised runs after the base wrapper holds the entity, so it reads the loaded
            // RiskCount and RagRef.
            OnInitialised();
        }

        /// <summary>
        /// Chains to the new-entity overload with isStartMarkingDirty true.
        /// </summary>
        public GenericRiskAssessmentDetailViewModel(INavigationContext context)
        : this(context, true)
        {

        }

        /// <summary>
        /// Builds a fresh entity, so RiskCount and RagRef are 0 here. The colour becomes Green and
        /// the prefix "G\0".
        /// </summary>
        public GenericRiskAssessmentDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new GenericRiskAssessmentDetail(), context, true, isStartMarkingDirty, true)
        {
            // OnInitialised reads the fresh entity's default values here rather than a loaded
            // record's.
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so RiskColor keeps its default KPI value and GenericSerialNo stays
        /// null.
        /// </summary>
        public GenericRiskAssessmentDetailViewModel()
        {

        }

        #endregion

        #region Public Properties

        /// <summary>
        /// MVVM Light's Set raises PropertyChanged only. Changing the colour never marks the
        /// assessment dirty.
        /// </summary>
        public KPI RiskColor
        {
            get { return _riskColor; }
            set { Set(() => RiskColor, ref _riskColor, value); }
        }

        public string GenericSerialNo
        {
            get { return _genericSerialNo; }
            // Set compares against the current field, so assigning the same serial text again
            // raises no notification, unlike the entity setters above, which always notify.
            set { Set(() => GenericSerialNo, ref _genericSerialNo, value); }
        }
        #endregion
    }
}
