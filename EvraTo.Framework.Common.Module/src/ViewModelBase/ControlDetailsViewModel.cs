/*
 * Exposes a ControlDetails entity to bindable UI through properties that read and write straight
 * through to the Entity held by BaseEntityWrapper. Each setter follows the same sequence. It
 * ignores the call if Entity is null. It copies the value and calls AddConditionalIsDirty only
 * when the value differs, then raises PropertyChanged. Two validation rules, keyed by property
 * name, report messages for a blank ControlName or an empty ControlId.
 */
using System;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.DtoClasses;
using ControlDetails = EvraTo.Framework.Common.Model.SharedAPI.ControlDetails;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>  
    /// This class is a wrapper class for ControlDetails entity class. It contains Model object for ControlDetails entity with respect 
    /// to its getter and setter properties portraying the screen layout. 
    /// 
    /// Validation rules are also put here to implement data validations on entities properties if any  
    /// </summary>
    public class ControlDetailsViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<ControlDetails>
    {
        #region VARCHAR PROPERTY

        /// <summary>
        /// Control and module fields come from the entity itself and the view model keeps no copy,
        /// so a read after a write returns whatever Entity now holds.
        /// </summary>
        public string ControlDescription
        {
            get
            {
                return Entity == null ? null : Entity.ControlDescription;
            }

            set
            {
                // With no Entity the assignment is dropped and no change notification is raised,
                // so the getter keeps returning null.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ControlDescription, value))
                    {
                        Entity.ControlDescription = value;
                        AddConditionalIsDirty();
                    }
                    // PropertyChanged is raised even when the value is unchanged. For example,
                    // setting ControlDescription to the text it already has skips
                    // AddConditionalIsDirty but still notifies.
                    RaisePropertyChanged(() => ControlDescription);
                }
            }
        }

        #endregion

        #region UNIQUEIDENTIFIER PROPERTY

        public System.Guid ControlId
        {
            get
            {
                // Returns Guid.Empty when there is no Entity, which is the value the ControlId
                // rule below rejects.
                return Entity == null ? default(System.Guid) : Entity.ControlId;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals boxes both Guids and compares them by value, so reassigning an
                    // equal Guid does not mark the entity dirty.
                    if (!object.Equals(Entity.ControlId, value))
                    {
                        Entity.ControlId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ControlId);
                }
            }
        }

        #endregion

        #region VARCHAR PROPERTY

        public string ControlIdentifier
        {
            get
            {
                return Entity == null ? null : Entity.ControlIdentifier;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ControlIdentifier, value))
                    {
                        Entity.ControlIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ControlIdentifier);
                }
            }
        }

        #endregion

        #region VARCHAR PROPERTY

        public string ControlName
        {
            get
            {
                return Entity == null ? null : Entity.ControlName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ControlName, value))
                    {
                        Entity.ControlName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ControlName);
                }
            }
        }

        #endregion

        #region UNIQUEIDENTIFIER PROPERTY

        public System.Guid? ModuleId
        {
            get
            {
                return Entity == null ? default(System.Guid?) : Entity.ModuleId;
            }
            set
            {
                if (Entity != null)
                {
                    // For the nullable Guid, null against null counts as equal. Null against any
                    // Guid, or one Guid against a different one, counts as a change.
                    if (!object.Equals(Entity.ModuleId, value))
                    {
                        Entity.ModuleId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ModuleId);
                }
            }
        }

        #endregion

        #region VARCHAR PROPERTY

        public string ModuleIdentifier
        {
            get
            {
                return Entity == null ? null : Entity.ModuleIdentifier;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ModuleIdentifier, value))
                    {
                        Entity.ModuleIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ModuleIdentifier);
                }
            }
        }

        #endregion

        #region VARCHAR PROPERTY

        public string ModuleName
        {
            get
            {
                return Entity == null ? null : Entity.ModuleName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ModuleName, value))
                    {
                        Entity.ModuleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ModuleName);
                }
            }
        }

        #endregion



        /// <summary>
        /// Registers each rule in ValidationRules under the name string produced by
        /// GetPropertyName, so each key matches the name used in PropertyChanged for that property.
        /// </summary>
        private void AddValidationRules()
        {
            // The ControlName rule treats null, empty and whitespace-only text alike, so "   "
            // yields "Name is mandatory.". A missing Entity also fails, because the getter then
            // returns null. Each rule returns null to mean the property is valid.
            ValidationRules.Add(ObservableObject.GetPropertyName(() => ControlName), () =>
            {

                if (string.IsNullOrWhiteSpace(this.ControlName))
                {
                    return "Name is mandatory.";
                }


                return null;
            });
            ValidationRules.Add(ObservableObject.GetPropertyName(() => ControlId), () =>
            {

                // Compares against Guid.Empty, so a ControlId read while Entity is null also gives
                // "GUID is mandatory.".
                return this.ControlId == System.Guid.Empty ? "GUID is mandatory." : null;
            });
        }
    }
}
