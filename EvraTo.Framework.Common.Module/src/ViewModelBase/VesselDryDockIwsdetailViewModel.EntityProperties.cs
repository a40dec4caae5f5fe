/*
 * Wraps one VesselDryDockIwsdetail entity for editing. Entity-backed properties read through to
 * the entity and return null when there is none. Their setters write the entity only when the
 * value differs, then mark it dirty and notify the screen. Four string properties also pass the
 * incoming value through a Changing hook, by ref, before the comparison, and call a Changed hook
 * after a real change. Constructors that receive or create an entity then call OnInitialised,
 * which builds the validations. SequenceNo, VmaId and the two lookup controls are held in
 * view-model fields and never reach the entity.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using VesselDryDockIwsdetailTypes = EvraTo.Contracts.DtoClasses.VesselDryDockIwsdetailTypes;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one dry-dock stay of a vessel. Type, port, yard and both dates are required, and From
    /// must not be later than To.
    /// </summary>
    public partial class VesselDryDockIwsdetailViewModel : BaseEntityWrapper<VesselDryDockIwsdetail>
    {

        #region Events
        #endregion

        #region Entity Properties
        /// <summary>
        /// The yard id and the Company object are separate entity members. Setting one here leaves
        /// the other untouched, so a caller that changes the yard must keep both in step itself.
        /// </summary>
        public string CmpIdYard
        {
            get
            {
                return Entity == null ? null : Entity.CmpIdYard;
            }
            set
            {
                if (Entity != null)
                {
                    // The static object.Equals handles null on either side and compares strings
                    // ordinally. Going from null to "" therefore counts as a change, while "Y1"
                    // followed by "Y1" does not.
                    if (!object.Equals(Entity.CmpIdYard, value))
                    {
                        Entity.CmpIdYard = value;
                        AddConditionalIsDirty();
                    }

                    // The change event is raised even when the value is unchanged, so bound views
                    // and validations refresh. IsDirty is only touched on a real change. With no
                    // Entity the setter does nothing, and raises nothing.
                    RaisePropertyChanged(() => CmpIdYard);
                }
            }
        }

        /// <summary>
        /// For this object-typed property, object.Equals uses the type's Equals override if it has
        /// one, and reference identity otherwise. Without an override, a new instance with the same
        /// contents still marks the record dirty.
        /// </summary>
        public VesselDryDockIwsdetailTypes.Company Company
        {
            get
            {
                return Entity == null ? null : Entity.Company;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Company, value))
                    {
                        Entity.Company = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Company);
                }
            }
        }

        /// <summary>
        /// The Port object, PrtId and PortName are stored independently by their setters. Assigning
        /// one does not refresh the others.
        /// </summary>
        public VesselDryDockIwsdetailTypes.Port Port
        {
            get
            {
                return Entity == null ? null : Entity.Port;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Port, value))
                    {
                        Entity.Port = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Port);
                }
            }
        }

        public string PrtId
        {
            get
            {
                return Entity == null ? null : Entity.PrtId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PrtId, value))
                    {
                        Entity.PrtId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PrtId);
                }
            }
        }

        public string VdiId
        {
            get
            {
                return Entity == null ? null : Entity.VdiId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VdiId, value))
                    {
                        Entity.VdiId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VdiId);
                }
            }
        }

        public string VdiRemark
        {
            get
            {
                return Entity == null ? null : Entity.VdiRemark;
            }
            set
            {
                if (Entity != null)
                {
                    // Unlike the other fields, a real remark change also calls the owner's
                    // callback, after the dirty mark.
                    if (!object.Equals(Entity.VdiRemark, value))
                    {
                        Entity.VdiRemark = value;
                        AddConditionalIsDirty();
                        // The callback runs after the new remark is stored and the dirty mark is
                        // set, so it sees the updated value. It also runs before the change event
                        // is raised.
                        OnVdiRemarkChanged();
                    }

                    RaisePropertyChanged(() => VdiRemark);
                }
            }
        }

        public string VesId
        {
            get
            {
                return Entity == null ? null : Entity.VesId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public VesselDryDockIwsdetailTypes.VesselAttributeLookup VesselAttributeLookup
        {
            get
            {
                return Entity == null ? null : Entity.VesselAttributeLookup;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselAttributeLookup, value))
                    {
                        Entity.VesselAttributeLookup = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselAttributeLookup);
                }
            }
        }

        public string VlkIdType
        {
            get
            {
                return Entity == null ? null : Entity.VlkIdType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VlkIdType, value))
                    {
                        Entity.VlkIdType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VlkIdType);
                }
            }
        }

        public string YardCompanyName
        {
            get
            {
                return Entity == null ? null : Entity.YardCompanyName;
            }
            set
            {
                if (Entity != null)
                {
                    // The Changing hook gets the value by ref, so it may rewrite it before the
                    // equality check. The check and the store then use the rewritten value.
                    OnYardCompanyNameChanging(ref value);
                    // A repeated assignment of "Yard A" fails this check. Nothing is stored and no
                    // dirty mark is set, and OnYardCompanyNameChanged is skipped, but the change
                    // event below is still raised.
                    if (!object.Equals(Entity.YardCompanyName, value))
                    {
                        Entity.YardCompanyName = value;
                        AddConditionalIsDirty();
                        // The Changed hook runs only on a real change, after the store and the
                        // dirty mark. The hook therefore always reads the new value from Entity.
                        OnYardCompanyNameChanged();
                    }

                    RaisePropertyChanged(() => YardCompanyName);
                }
            }
        }

        public string CountryId
        {
            get
            {
                return Entity == null ? null : Entity.CountryId;
            }
            set
            {
                if (Entity != null)
                {
                    // The same sequence as YardCompanyName applies: the hook may rewrite the
                    // value, then the comparison runs, then the store, the dirty mark and the
                    // Changed hook.
                    OnCountryIdChanging(ref value);
                    if (!object.Equals(Entity.CountryId, value))
                    {
                        Entity.CountryId = value;
                        AddConditionalIsDirty();
                        OnCountryIdChanged();
                    }

                    RaisePropertyChanged(() => CountryId);
                }
            }
        }

        public string PortName
        {
            get
            {
                return Entity == null ? null : Entity.PortName;
            }
            set
            {
                if (Entity != null)
                {
                    OnPortNameChanging(ref value);
                    if (!object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value;
                        AddConditionalIsDirty();
                        OnPortNameChanged();
                    }

                    RaisePropertyChanged(() => PortName);
                }
            }
        }

        public string CntId
        {
            get
            {
                return Entity == null ? null : Entity.CntId;
            }
            set
            {
                if (Entity != null)
                {
                    // CntId and CountryId are separate entity members with separate hooks. Neither
                    // setter updates the other.
                    OnCntIdChanging(ref value);
                    if (!object.Equals(Entity.CntId, value))
                    {
                        Entity.CntId = value;
                        AddConditionalIsDirty();
                        OnCntIdChanged();
                    }

                    RaisePropertyChanged(() => CntId);
                }
            }
        }

        #endregion

        #region Constructors

        public VesselDryDockIwsdetailViewModel(VesselDryDockIwsdetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// The base constructor runs first, so Entity is already set when OnInitialised builds the
        /// validations. Unlike VesselDocumentViewModel, this class passes a fifth argument of true
        /// to the base.
        /// </summary>
        public VesselDryDockIwsdetailViewModel(VesselDryDockIwsdetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public VesselDryDockIwsdetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Only this path creates its own entity, and it is the only one that passes true as the
        /// third base argument.
        /// </summary>
        public VesselDryDockIwsdetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselDryDockIwsdetail(), context, true, isStartMarkingDirty, true)
        {
            // This has the same ordering as the entity constructor: the new entity is handed to
            // the base before the validations are created.
            OnInitialised();
        }

        /// <summary>
        /// This constructor creates no validations and no lookups, and the entity stays unset, so
        /// every entity-backed setter does nothing.
        /// </summary>
        public VesselDryDockIwsdetailViewModel()
        {
        }


        /// <summary>
        /// The two flag-taking constructors call this, and the shorter constructors reach it by
        /// chaining. Each instance built with a context therefore creates its validations exactly
        /// once.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
        }

        #endregion
        #region Events Handlers

        /// <summary>
        /// Every Changing/Changed pair in this region has an empty body. For now, the four hooked
        /// setters behave like the plain ones, apart from the call order.
        /// </summary>
        private void OnYardCompanyNameChanged()
        {

        }
        /// <summary>
        /// The value is passed by ref, so any assignment made here replaces what the setter
        /// compares and stores.
        /// </summary>
        private void OnYardCompanyNameChanging(ref string value)
        {

        }

        private void OnCountryIdChanged()
        {

        }
        private void OnCountryIdChanging(ref string value)
        {

        }

        private void OnCntIdChanged()
        {

        }
        private void OnCntIdChanging(ref string value)
        {

        }
        private void OnPortNameChanged()
        {

        }
        private void OnPortNameChanging(ref string value)
        {

        }

        #endregion

        #region Methods
        /// <summary>
        /// Identity is VdiId only. Two wrappers with null VdiId compare equal, and a null argument
        /// throws. This overload does not replace Equals(object), so hashing and object comparisons
        /// ignore it.
        /// </summary>
        public bool Equals(VesselDryDockIwsdetailViewModel vm)
        {
            // With two arguments, this call binds to the static object.Equals, so null VdiId
            // values on both sides compare equal. Example: two wrappers with VdiId "V1" are equal
            // even when their remarks and dates differ.
            return Equals(vm.VdiId, VdiId);
        }

        #endregion
        #region Other
        #region Properties
        public string SequenceNo
        {
            get { return _sequenceNo; }
            // SequenceNo, VmaId and the lookups live only on the view model. Set raises a change
            // only when the value differs, and never marks the entity dirty.
            set { Set(() => SequenceNo, ref _sequenceNo, value); }
        }
        /// <summary>
        /// Replacing the port lookup control does not touch PrtId, Port or PortName. Those change
        /// only through their own setters.
        /// </summary>
        public PortLookupControlViewModel PortLookupControl
        {
            get { return _portLookupControl; }
            set { Set(() => PortLookupControl, ref _portLookupControl, value); }
        }
        /// <summary>
        /// The same holds for the yard lookup: assigning it leaves CmpIdYard, Company and
        /// YardCompanyName as they were.
        /// </summary>
        public CompanyLookupControlViewModel YardLookup
        {
            get { return _yardLookup; }
            set { Set(() => YardLookup, ref _yardLookup, value); }
        }
        /// <summary>
        /// VmaId is kept only in this view model. It is never written to Entity and plays no part
        /// in Equals.
        /// </summary>
        public string VmaId
        {
            get { return _vmaId; }
            set { Set(() => VmaId, ref _vmaId, value); }
        }

        #endregion
        #region Constructor
        #endregion
        #region Destructor

        #endregion

        #endregion

    }
}
