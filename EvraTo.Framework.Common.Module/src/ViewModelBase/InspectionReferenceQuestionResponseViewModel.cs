/*
 * Exposes an inspection reference question response entity to data binding. Each property reads
 * straight through to the wrapped entity, and its setter writes back, flags the wrapper dirty and
 * raises a change notification. The one derived value, PotentialRiskFullDescription, is built once
 * from PotentialRisk and PotensialRiskDescription when the constructor runs, and it is kept in its
 * own field rather than on the entity. The two-argument constructor chains into the three-argument
 * one with isStartMarkingDirty set to true.
 */
using System.ComponentModel;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InspectionReferenceQuestionResponseViewModel : BaseEntityWrapper<InspectionReferenceQuestionResponse>
    {
        /// <summary>
        /// isStartMarkingDirty goes to the base wrapper as its fourth argument, and the other base
        /// flags are fixed here. OnInitialised runs only after the base constructor has received
        /// the entity.
        /// </summary>
        public InspectionReferenceQuestionResponseViewModel(InspectionReferenceQuestionResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Backing store for PotentialRiskFullDescription. It lives on the view model, not on the
        /// entity, so setting it never marks the wrapper dirty.
        /// </summary>
        private string _potentialRiskFullDescription;

        #region Properties

        /// <summary>
        /// Every entity-backed property here follows one setter pattern. The entity is written and
        /// AddConditionalIsDirty is called only when Equals finds the value changed, while
        /// RaisePropertyChanged fires on every set, even with the same value. With no Entity the
        /// setter does nothing and the getter returns null.
        /// </summary>
        public string ViqId
        {
            get => Entity?.ViqId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ViqId, value))
                    {
                        Entity.ViqId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ViqId);
                }
            }
        }

        public string InspectionReferenceNumber
        {
            get => Entity?.InspectionReferenceNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InspectionReferenceNumber, value))
                    {
                        Entity.InspectionReferenceNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InspectionReferenceNumber);
                }
            }
        }

        public int Chapter
        {
            // A missing Entity reads as 0 rather than throwing, so a wrapper without an entity
            // shows chapter 0.
            get => Entity?.Chapter ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Chapter, value))
                    {
                        Entity.Chapter = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Chapter);
                }
            }
        }

        public int QuestionNumber
        {
            get => Entity?.QuestionNumber ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.QuestionNumber, value))
                    {
                        Entity.QuestionNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => QuestionNumber);
                }
            }
        }

        public string Description
        {
            get => Entity?.Description;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public string PotentialRiskId
        {
            get => Entity?.PotentialRiskId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PotentialRiskId, value))
                    {
                        Entity.PotentialRiskId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PotentialRiskId);
                }
            }
        }

        public int PotentialRisk
        {
            get => Entity?.PotentialRisk ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PotentialRisk, value))
                    {
                        Entity.PotentialRisk = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PotentialRisk);
                }
            }
        }

        /// <summary>
        /// Spelled as on the entity. It supplies the text after the dash in
        /// PotentialRiskFullDescription.
        /// </summary>
        public string PotensialRiskDescription
        {
            get => Entity?.PotensialRiskDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PotensialRiskDescription, value))
                    {
                        Entity.PotensialRiskDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PotensialRiskDescription);
                }
            }
        }

        public string NtyId
        {
            get => Entity?.NtyId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NtyId, value))
                    {
                        Entity.NtyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NtyId);
                }
            }
        }

        public string ViqTmsakpi
        {
            get => Entity?.ViqTmsakpi;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ViqTmsakpi, value))
                    {
                        Entity.ViqTmsakpi = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ViqTmsakpi);
                }
            }
        }

        private void OnInitialised()
        {
            // Concatenation turns an int and a possibly null string into text. PotentialRisk 3
            // with description "High" gives "3 - High"; with no Entity the result is "0 - ",
            // because null joins as empty. The value is assigned only here, so later sets of
            // PotentialRisk or PotensialRiskDescription leave it as it was unless it is set
            // directly.
            PotentialRiskFullDescription = PotentialRisk + " - " + PotensialRiskDescription;
        }
        #endregion

        /// <summary>
        /// Unlike the entity-backed properties, this setter always stores and notifies, with no
        /// equality check and no dirty marking.
        /// </summary>
        public string PotentialRiskFullDescription
        {
            get { return _potentialRiskFullDescription; }
            set
            {
                _potentialRiskFullDescription = value;
                RaisePropertyChanged(() => PotentialRiskFullDescription);
            }
        }
    
        /// <summary>
        /// Initializes a new instance of <see cref="InspectionReferenceQuestionResponseViewModel"/> over an existing entity.
        /// </summary>
        public InspectionReferenceQuestionResponseViewModel(InspectionReferenceQuestionResponse entity, Services.INavigationContext context) : this(entity, context, true)
        {
        }
}
}
