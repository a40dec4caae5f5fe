/*
 * Exposes the fields of a RoleDetail entity held by BaseEntityWrapper as bindable properties. Each
 * getter reads from Entity and yields null, or Guid.Empty for RoleId, when no entity is set. Each
 * setter does nothing without an entity. Otherwise it writes through and calls
 * AddConditionalIsDirty only when the value actually differs, then raises PropertyChanged. A
 * validation rule requires the role name to be non-blank.
 */
using System;
using System.ComponentModel.DataAnnotations;

using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class RoleDetailViewModel : BaseEntityWrapper<RoleDetail>
    {
        #region Properties

        public bool? IsApplicableForVessel
        {
            get
            {
                return Entity?.IsApplicableForVessel;
            }

            set
            {
                if (Entity != null)
                {
                    // object.Equals handles null on either side, so assigning null over null, or
                    // the same flag again, leaves the entity untouched and skips
                    // AddConditionalIsDirty.
                    if (!object.Equals(Entity.IsApplicableForVessel, value))
                    {
                        Entity.IsApplicableForVessel = value;
                        AddConditionalIsDirty();
                    }

                    // Notification is raised even when the value was unchanged, so bound controls
                    // are refreshed on every assignment while an entity exists.
                    RaisePropertyChanged(() => this.IsApplicableForVessel);
                }
            }
        }

        public bool? IsDefaultRoleForVessel
        {
            get
            {
                return Entity?.IsDefaultRoleForVessel;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDefaultRoleForVessel, value))
                    {
                        Entity.IsDefaultRoleForVessel = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.IsDefaultRoleForVessel);
                }
            }
        }

        public Guid RoleId
        {
            get
            {
                // Without an entity this returns Guid.Empty rather than null, so callers cannot
                // tell a missing entity from an empty id.
                return Entity?.RoleId ?? default(Guid);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RoleId, value))
                    {
                        Entity.RoleId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RoleId);
                }
            }
        }

        public string RoleIdentifier
        {
            get
            {
                return Entity?.RoleIdentifier;
            }

            set
            {
                if (Entity != null)
                {
                    // String comparison here is ordinal and case-sensitive: changing "admin" to
                    // "Admin" counts as a change and calls AddConditionalIsDirty.
                    if (!object.Equals(Entity.RoleIdentifier, value))
                    {
                        Entity.RoleIdentifier = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RoleIdentifier);
                }
            }
        }

        public string RoleName
        {
            get
            {
                return Entity?.RoleName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RoleName, value))
                    {
                        Entity.RoleName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.RoleName);
                }
            }
        }
        
        public string StartupModuleIdentifier
        {
            get
            {
                return Entity?.StartupModuleIdentifier;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartupModuleIdentifier, value))
                    {
                        Entity.StartupModuleIdentifier = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.StartupModuleIdentifier);
                }
            }
        }

        #endregion
        #region Methods

        private void AddValidationRules()
        {
            // The rule is keyed by the property name "RoleName". The lambda returns an error
            // message when invalid and null when valid.
            ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => RoleName), () => 
            {
                // Whitespace-only names such as "   " fail just like null or empty ones.
                if (string.IsNullOrWhiteSpace(RoleName))
                {
                    return "Role name is mandatory.";
                }

                return null;
            });
        }
        #endregion
    }
}
