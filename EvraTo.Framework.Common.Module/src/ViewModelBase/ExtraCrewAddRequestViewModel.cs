/*
 * Wraps an ExtraCrewAddRequest for editing, mirroring its CrewId, PecId and PayId through
 * properties that write to the entity, mark it dirty only on a real change, and raise a change
 * notification whenever an entity is present. Both constructors run OnInitialised, which registers
 * the single validation rule that CrewId must not be blank.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using EvraTo.Contracts.Custom.GrossPayroll;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public class ExtraCrewAddRequestViewModel : BaseEntityWrapper<ExtraCrewAddRequest>
    {
        #region Properties

        /// <summary>
        /// Gets or sets CrewId
        /// </summary>
        public string CrewId
        {
            get { return this.Entity != null ? this.Entity.CrewId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewId, value))
                    {
                        this.Entity.CrewId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewId);
                }
            }
        }
        /// <summary>
        /// Gets or sets PecId
        /// </summary>
        public string PecId
        {
            get { return this.Entity != null ? this.Entity.PecId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PecId, value))
                    {
                        this.Entity.PecId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PecId);
                }
            }
        }
        /// <summary>
        /// Gets or sets PayId
        /// </summary>
        public string PayId
        {
            get { return this.Entity != null ? this.Entity.PayId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PayId, value))
                    {
                        this.Entity.PayId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PayId);
                }
            }
        }
        #endregion

        #region ConstructorAndDestructor
        /// <summary>
        /// Wraps an existing request; isNew is passed through to the base wrapper unchanged.
        /// </summary>
        public ExtraCrewAddRequestViewModel(ExtraCrewAddRequest entity, INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
            this.OnInitialised();
        }

        /// <summary>
        /// Creates a fresh empty ExtraCrewAddRequest, so CrewId starts null and fails the blank
        /// check until a crew is chosen; isStartMarkingDirty is passed to the base between the two
        /// true flags.
        /// </summary>
        public ExtraCrewAddRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ExtraCrewAddRequest(), context, true, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }
        #endregion
        #region Validation
        private void OnInitialised()
        {
            CreateValidationRules();
        }

        private void CreateValidationRules()
        {
            // string.IsNullOrWhiteSpace rejects null, empty and whitespace-only ids such as "  ";
            // any other text returns null, meaning no error. PecId and PayId carry no rule.
            this.AddPropertyValidation(() => this.CrewId, () =>
            {
                return string.IsNullOrWhiteSpace(this.CrewId) ? "Crew cannot be blank" : null;
            });
        }
        #endregion
    }
}
