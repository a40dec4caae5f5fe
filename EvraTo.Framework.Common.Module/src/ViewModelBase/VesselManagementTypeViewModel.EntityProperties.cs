/*
 * Exposes a wrapped VesselManagementType for binding. Four properties read from the entity and
 * write straight through to it, calling AddConditionalIsDirty only when the stored value actually
 * changes and raising change notification on every assignment. Constructors either wrap a supplied
 * entity or build a new one, pass their flags to the base wrapper, and then call OnInitialised.
 * IsManagementTypeEnabled is kept in a field on this view model rather than on the entity.
 */
using System.Diagnostics.CodeAnalysis;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselManagementTypeViewModel
        : BaseEntityWrapper<VesselManagementType>
    {

        #region Fields
        #region Private Variables
        #endregion

        #endregion

        #region Properties

        #region Shadow Properties

        public string ManagementTypeId
        {
            // Yields null when no entity is wrapped, so a binding reads an empty value instead of
            // throwing.
            get => Entity?.ManagementTypeId;
            set
            {
                // Without an entity the assignment is dropped, and no notification is raised.
                if (Entity != null)
                {
                    // Equals compares string contents, so assigning an equal value leaves the
                    // dirty state untouched, yet the notification below still fires.
                    if (!Equals(Entity.ManagementTypeId, value))
                    {
                        Entity.ManagementTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManagementTypeId);
                }
            }
        }

        public string ManagementType
        {
            get => Entity?.ManagementType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ManagementType, value))
                    {
                        Entity.ManagementType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManagementType);
                }
            }
        }

        public bool ApplicableForGeneratingCompany
        {
            // Falls back to false when no entity is wrapped.
            get => Entity?.ApplicableForGeneratingCompany ?? default(bool);
            set
            {
                if (Entity != null)
                {
                    // Assigning true over an existing true skips AddConditionalIsDirty but still
                    // raises the notification.
                    if (!Equals(Entity.ApplicableForGeneratingCompany, value))
                    {
                        Entity.ApplicableForGeneratingCompany = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApplicableForGeneratingCompany);
                }
            }
        }

        public bool NeedElevatedAccess
        {
            get => Entity?.NeedElevatedAccess ?? default(bool);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NeedElevatedAccess, value))
                    {
                        Entity.NeedElevatedAccess = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NeedElevatedAccess);
                }
            }
        }
        #endregion
        #endregion
        #region Constructors

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public VesselManagementTypeViewModel(VesselManagementType entity, INavigationContext context)
            : this(entity, context, true)
        { }

        /// <summary>
        /// Passes false as the third base argument, where the new-entity constructor below passes
        /// true.
        /// </summary>
        public VesselManagementTypeViewModel(VesselManagementType entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs only after the base constructor has taken the entity.
            OnInitialised();
        }

        public VesselManagementTypeViewModel(INavigationContext context)
            : this(context, true)
        { }

        public VesselManagementTypeViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselManagementType()
                   , context
                   , true
                   , isStartMarkingDirty
                   , true)
        {
            // Runs only after the base constructor has taken the freshly created entity.
            OnInitialised();
        }

        /// <summary>
        /// No entity reaches the base and OnInitialised is not called, so the entity-backed
        /// properties read null or false until an entity is set.
        /// </summary>
        public VesselManagementTypeViewModel()
        {
        }

        /// <summary>
        /// if management type is to be enabled. To be enabled for any user who is having Elevated security permission and NeedElevatedAccess is true. IsManagementTypeEnabled is always true if NeedElevatedAccess checkbox is false.
        /// </summary>
        public bool IsManagementTypeEnabled
        {
            get
            {
                return _isManagementTypeEnabled;
            }
            set
            {
                // Set updates the backing field; this setter never calls AddConditionalIsDirty.
                Set(() => IsManagementTypeEnabled, ref _isManagementTypeEnabled, value);
            }
        }
        #endregion
    }
}
