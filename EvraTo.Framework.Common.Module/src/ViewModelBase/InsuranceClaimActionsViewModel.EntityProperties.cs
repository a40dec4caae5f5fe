/*
 * Wraps an InsuranceClaimActions entity so its fields can be bound as properties that raise change
 * notifications and feed the base wrapper's dirty tracking. Each entity-backed getter reads
 * through Entity with a null guard. Each setter writes to the entity and calls
 * AddConditionalIsDirty only when the value really differs, then raises PropertyChanged. ClaimId
 * is held on the view model itself, so it never touches the entity or the dirty state. The
 * constructors either take a supplied entity or create a new one, and all but the parameterless
 * one then run validation setup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InsuranceClaimActionsViewModel : BaseEntityWrapper<InsuranceClaimActions>
    {

        #region Command Methods

        private InsuranceClaim Claim = null;

        #region ClaimId
        /// <summary>
        /// Stored in a view-model backing field through Set rather than on Entity, so changing it
        /// never calls AddConditionalIsDirty.
        /// </summary>
        public string ClaimId
        {
            get
            {
                return _claimId;
            }
            set
            {
                Set(() => ClaimId, ref _claimId, value);
            }
        }

        #endregion


        #region Save Methods


        /// <summary>
        /// Overrides the base success text; the entity argument is ignored, so every save shows the
        /// same message.
        /// </summary>
        protected override string GetSuccessSaveMessage(InsuranceClaimActions entity)
        {
            return "Action updated successfully.";
        }

        protected override string GetSuccessCreateMessage(InsuranceClaimActions entity)
        {
            return "Action save successfully.";
        }

        #endregion
        #region CreateValidations
        #endregion
        #region Get save Info
        #endregion

        #endregion



        #region Entity Wrapper

        #region Action

        /// <summary>
        /// Sets and gets the Action
        /// </summary>
        public string Action
        {
            // Returns null whenever no entity is wrapped, so a bound view reads an empty value
            // instead of throwing.
            get
            {
                return this.Entity?.Action;
            }
            set
            {
                // With no entity the assignment is dropped entirely and no PropertyChanged is
                // raised.
                if (this.Entity != null)
                {
                    // object.Equals treats two nulls as equal, so assigning null over null, or
                    // "Open" over "Open", writes nothing and leaves the dirty state alone.
                    if (!object.Equals(this.Entity.Action, value))
                    {
                        this.Entity.Action = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so the view re-reads the property
                    // after every assignment that reaches an entity.
                    RaisePropertyChanged(() => this.Action);
                }
            }
        }

        #endregion
        #region CreatedBy

        /// <summary>
        /// Sets and gets the CreatedBy
        /// </summary>
        public string CreatedBy
        {
            get
            {
                return this.Entity?.CreatedBy;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CreatedBy, value))
                    {
                        this.Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CreatedBy);
                }
            }
        }

        #endregion
        #region CreatedOn
        #endregion
        #region Date

        #endregion
        #region Id

        /// <summary>
        /// Sets and gets the Id
        /// </summary>
        public string Id
        {
            get
            {
                return this.Entity?.Id;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Id is also what Equals compares, so changing it changes which view models
                    // count as equal.
                    if (!object.Equals(this.Entity.Id, value))
                    {
                        this.Entity.Id = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Id);
                }
            }
        }

        #endregion
        #region InsuranceClaimId

        /// <summary>
        /// Sets and gets the InsuranceClaimId
        /// </summary>
        public string InsuranceClaimId
        {
            get
            {
                return this.Entity?.InsuranceClaimId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InsuranceClaimId, value))
                    {
                        this.Entity.InsuranceClaimId = value;
                        AddConditionalIsDirty();
                        // Runs only on a real change, after the value is stored on Entity and the
                        // dirty mark is made, and before the notification goes out.
                        OnInsuranceClaimIdChanged();
                    }
                    RaisePropertyChanged(() => this.InsuranceClaimId);
                }
            }
        }

        #endregion
        #region IsDeleted

        #endregion
        #region Name

        /// <summary>
        /// Sets and gets the Name
        /// </summary>
        public string Name
        {
            get
            {
                return this.Entity?.Name;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Name, value))
                    {
                        this.Entity.Name = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Name);
                }
            }
        }

        #endregion
        #region UpdatedBy

        /// <summary>
        /// Sets and gets the UpdatedBy
        /// </summary>
        public string UpdatedBy
        {
            get
            {
                return this.Entity?.UpdatedBy;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UpdatedBy, value))
                    {
                        this.Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UpdatedBy);
                }
            }
        }

        #endregion
        #region UpdatedOn

        #endregion


        #endregion


        #region Constructors

        /// <summary>
        /// Wraps an existing entity with dirty tracking started, by forwarding true for
        /// isStartMarkingDirty.
        /// </summary>
        public InsuranceClaimActionsViewModel(InsuranceClaimActions entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// A supplied entity goes to the base with false as the third argument, while the
        /// context-only constructors pass true together with a new entity.
        /// </summary>
        public InsuranceClaimActionsViewModel(InsuranceClaimActions entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
            this.OnInitialised();
        }

        public InsuranceClaimActionsViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Creates a fresh InsuranceClaimActions, so Entity is set on this path and the property
        /// setters take effect.
        /// </summary>
        public InsuranceClaimActionsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new InsuranceClaimActions(), context, true, isStartMarkingDirty)
        {
            this.OnInitialised();
        }

        /// <summary>
        /// Does not call OnInitialised, so CreateValidations is not run for instances built this
        /// way.
        /// </summary>
        public InsuranceClaimActionsViewModel()
        {
        }

        /// <summary>
        /// Shared by the entity and context constructors, so validation setup runs after the base
        /// constructor has stored the entity.
        /// </summary>
        private void OnInitialised()
        {
            this.CreateValidations();
        }

        #endregion

        #region On property Change Methods
        private void OnInsuranceClaimIdChanged()
        {

        }


        #endregion

        /// <summary>
        /// Compares Id strings only, through the static object.Equals. Two view models with Id "7"
        /// are equal even if other fields differ, and two with null Ids are also equal. vm must not
        /// be null, because vm.Id is read directly.
        /// </summary>
        public bool Equals(InsuranceClaimActionsViewModel vm)
        {
            return Equals(vm.Id, this.Id);
        }

    }
}
