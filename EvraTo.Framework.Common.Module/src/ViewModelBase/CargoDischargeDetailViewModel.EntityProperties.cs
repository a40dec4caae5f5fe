/*
 * Wraps a CargoDischargeDetail for binding. The Custom Region properties read and write straight
 * through to Entity, while WasteDischarge, OilRecordDetail and InternalWasteDetail hold separate
 * view-model objects in backing fields. Each entity-backed setter does nothing when Entity is
 * null. Otherwise it writes and calls AddConditionalIsDirty only when the value differs, then
 * raises a change notice. Every constructor with arguments reaches OnInitialised, directly or by
 * chaining.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CargoDischargeDetailViewModel : BaseEntityWrapper<CargoDischargeDetail>
    {

        #region Public Properties
        /// <summary>
        /// Stored through Set in a backing field rather than on Entity, so assigning it does not
        /// touch the wrapped CargoDischargeDetail. OilRecordDetail and InternalWasteDetail follow
        /// the same pattern.
        /// </summary>
        public WasteDischargeDetailViewModel WasteDischarge
        {
            get { return _wasteDischarge; }
            set { Set(() => WasteDischarge, ref _wasteDischarge, value); }
        }
        public OilRecordViewModel OilRecordDetail
        {
            get { return _oilRecordDetail; }
            set { Set(() => OilRecordDetail, ref _oilRecordDetail, value); }
        }
        public InternalWasteDischargeViewModel InternalWasteDetail
        {
            get { return _internalWasteDetail; }
            set { Set(() => InternalWasteDetail, ref _internalWasteDetail, value); }
        }

        #endregion

        #region Constructor       
        /// <summary>
        /// This is the only constructor where the caller chooses the base's third argument. The
        /// (entity, context) overloads fix it to false and the context-only ones fix it to true.
        /// isStartMarkingDirty is optional, so (true, entity, ctx) passes true for it.
        /// </summary>
        public CargoDischargeDetailViewModel(bool isEditMode, CargoDischargeDetail entity, INavigationContext context,bool isStartMarkingDirty = true) : base(entity, context, isEditMode, isStartMarkingDirty)
        {
            OnInitialised();
        }

        #endregion
        #region override method
        /// <summary>
        /// Returns "Oil / Oily Mixture Discharge created successfully" whatever entity is passed.
        /// The save override gives the same label with "updated".
        /// </summary>
        protected override string GetSuccessCreateMessage(CargoDischargeDetail entity)
        {
            return string.Format("{0} created successfully", "Oil / Oily Mixture Discharge");
        }
        protected override string GetSuccessSaveMessage(CargoDischargeDetail entity)
        {
            return string.Format("{0} updated successfully", "Oil / Oily Mixture Discharge");
        }
        #endregion

        #region Private Method


        #endregion
        #region override Region

        #endregion  
        #region Custom Region
        /// <summary>
        /// When Entity is null, the getter returns null and the setter drops the value without
        /// raising anything, so bindings made before an entity exists see no updates. Every
        /// property in this region has the same guard.
        /// </summary>
        public WasteDischargeDetail WasteDischargeDetail
        {
            get
            {
                return Entity != null ? Entity.WasteDischargeDetail : default;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares by reference unless the detail type overrides Equals,
                    // so an equal but distinct instance may still count as a change.
                    if (!object.Equals(Entity.WasteDischargeDetail, value))
                    {
                        Entity.WasteDischargeDetail = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so listeners hear every
                    // assignment, while AddConditionalIsDirty runs only on a real change.
                    RaisePropertyChanged(() => WasteDischargeDetail);
                }
            }
        }
        public OilRecord OilRecord
        {
            get
            {
                return Entity != null ? Entity.OilRecord : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OilRecord, value))
                    {
                        Entity.OilRecord = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OilRecord);
                }
            }
        }
        public InternalWasteDischarge InternalWasteDischarge
        {
            get
            {
                return Entity != null ? Entity.InternalWasteDischarge : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InternalWasteDischarge, value))
                    {
                        Entity.InternalWasteDischarge = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InternalWasteDischarge);
                }
            }
        }
        public Boolean IsInternal
        {
            get
            {
                return Entity != null ? Entity.IsInternal : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsInternal, value))
                    {
                        Entity.IsInternal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsInternal);
                }
            }
        }
        public Boolean IsAutoApproved
        {
            get
            {
                return Entity != null ? Entity.IsAutoApproved : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsAutoApproved, value))
                    {
                        Entity.IsAutoApproved = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAutoApproved);
                }
            }
        }
        #endregion
        #region Constructor Region
        /// <summary>
        /// Resolves to the (entity, context, bool) overload with isStartMarkingDirty true, not to
        /// the first constructor, because its leading argument is the entity rather than a bool.
        /// </summary>
        public CargoDischargeDetailViewModel(CargoDischargeDetail entity, INavigationContext context)
            : this(entity, context, true)
        { }

        public CargoDischargeDetailViewModel(CargoDischargeDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        public CargoDischargeDetailViewModel(INavigationContext context)
            : this(context, true)
        { }

        /// <summary>
        /// Hands the base a newly created CargoDischargeDetail instead of a caller's one, passing
        /// true as the third argument.
        /// </summary>
        public CargoDischargeDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CargoDischargeDetail(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }
        /// <summary>
        /// Parameterless constructor is used to create the VideModel instance dynamically. 
        /// A separate constructor with parameter should call more parameterless constructor which acts as bridge and initializes the VMService
        /// </summary>
        /// <remarks>
        /// this will not initialize VMService hence Don't perform any DB operation with this.
        /// </remarks> 
        public CargoDischargeDetailViewModel() { }
        #endregion
        #region OnIntialised
        /// <summary>
        /// Called after the base constructor has run. The parameterless constructor never reaches
        /// it, so InitialisedWasteDischarge does not run for instances made that way.
        /// </summary>
        private void OnInitialised()
        {
            InitialisedWasteDischarge();
        }
        #endregion
    }
}
