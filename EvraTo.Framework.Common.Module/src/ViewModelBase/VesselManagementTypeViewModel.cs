/*
 * Exposes a VesselManagementType entity's sequence and three nullable mandatory flags for binding,
 * and decides whether the management type may be edited. Each setter changes the wrapped entity
 * only while one is attached. It marks the wrapper dirty only on a real change, and raises the
 * change notification on every write. OnInitialised combines the entity's NeedElevatedAccess flag
 * with a Vessel security key permission fetched through VMService.ModuleService.
 */
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselManagementTypeViewModel : BaseEntityWrapper<VesselManagementType>
    {
        #region Init

        private bool _isManagementTypeEnabled;

        #endregion

        #region Public Properties

        /// <summary>
        /// Reads null while no entity is wrapped. Writes made then are dropped and raise no
        /// notification.
        /// </summary>
        public int? Sequence
        {
            get { return Entity?.Sequence; }
            set
            {
                if (Entity != null)
                {
                    // Equals compares boxed values, so writing 3 over 3, or null over null, leaves
                    // the dirty state untouched.
                    if (!Equals(Entity.Sequence, value))
                    {
                        Entity.Sequence = value;
                        AddConditionalIsDirty();
                    }

                    // This sits outside the change check, so bindings refresh even when the value
                    // was equal.
                    RaisePropertyChanged(() => Sequence);
                }
            }
        }

        /// <summary>
        /// Null is a third state separate from false here, so writing false over null counts as a
        /// change and marks the wrapper dirty.
        /// </summary>
        public bool? ClientDetailsMandatory
        {
            get { return Entity?.ClientDetailsMandatory; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientDetailsMandatory, value))
                    {
                        Entity.ClientDetailsMandatory = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ClientDetailsMandatory);
                }
            }
        }

        /// <summary>
        /// Follows the same write-through, compare-then-notify pattern as ClientDetailsMandatory.
        /// </summary>
        public bool? TechOffMandatory
        {
            get { return Entity?.TechOffMandatory; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TechOffMandatory, value))
                    {
                        Entity.TechOffMandatory = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TechOffMandatory);
                }
            }
        }

        /// <summary>
        /// Same pattern again, with null treated as distinct from both true and false.
        /// </summary>
        public bool? TechFleetMandatory
        {
            get { return Entity?.TechFleetMandatory; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TechFleetMandatory, value))
                    {
                        Entity.TechFleetMandatory = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TechFleetMandatory);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The management type is editable when it needs no elevated access, or when it does and
        /// the user holds the elevated security key. Example: NeedElevatedAccess true and no
        /// permission gives false; NeedElevatedAccess false gives true whatever the permission.
        /// </summary>
        private void OnInitialised()
        {
            // Entity is dereferenced without a null check, so this must run only once the wrapper
            // has an entity.
            IsManagementTypeEnabled = (Entity.NeedElevatedAccess && VMService.ModuleService.GetSecurityKey("Vessel", "395FA9B4-197E-4A96-812C-01A375FAADE8").Permission) || !Entity.NeedElevatedAccess;
        }

        #endregion
    }
}
