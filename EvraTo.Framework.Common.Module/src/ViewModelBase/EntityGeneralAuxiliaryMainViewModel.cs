/*
 * Wraps an auxiliary code entity (type, short code, description, notes and an active flag) for
 * editing. Each entity-backed setter does nothing while Entity is null, calls
 * AddConditionalIsDirty only for a changed value, and raises PropertyChanged whenever Entity
 * exists. IsActive exposes the nullable byte Active flag as a bool by routing through Active, and
 * AddValidationRules registers required-field messages keyed by property name.
 */
using GalaSoft.MvvmLight;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using System;
using Telerik.Windows.Controls;
using EvraTo.Contracts.DtoServices;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// This class defines a ViewModel specific to the EntityGeneralAuxiliaryMain Entity. <br/>
	/// Since inheriting from this class the EntityGeneralAuxiliaryMain type is already available and 
	/// you may implement properties, commands and other logic and data manipulation here. <br/>
	/// The CRUD functionality is already implemented in the base class BaseEntityWrapper. <br/>
	/// This class is resolvable from IUnityContainer and ViewFactory.Resolve methods.
	/// </summary>
	public class EntityGeneralAuxiliaryMainViewModel : BaseEntityWrapper<EntityGeneralAuxiliaryMain>
    {
        //This constructor is used when the ViewModel is passed only Context. If you don't need some of the arguments you should use the other constructors. 
        //The ViewModel instance is resolved through the ViewFactory.Resolve(context) method call.
        public EntityGeneralAuxiliaryMainViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EntityGeneralAuxiliaryMain(), context, true, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has taken the fresh entity, so OnInitialised can
            // already read these properties.
            OnInitialised();
        }


        /// <summary>
        /// Compares two view models by AuxId alone, so wrappers with the same AuxId match even if
        /// other fields differ, and two with null AuxId also match. This is an overload, not an
        /// override of object.Equals, so callers using Equals(object) do not reach it; vm must not
        /// be null, because vm.AuxId is read directly.
        /// </summary>
        public bool Equals(EntityGeneralAuxiliaryMainViewModel vm)
        {
            return object.Equals(vm.AuxId, AuxId);
        }
        /// <summary>
        /// Nullable byte flag; it is null both when the entity has no value and when no entity is
        /// wrapped.
        /// </summary>
        public System.Nullable<Byte> Active
        {
            get
            {
                return Entity != null ? Entity.Active : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Active, value))
                    {
                        Entity.Active = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Active);

                }
            }
        }

        public bool IsActive
        {
            get
            {
                // Uses the lifted != operator, so a null Active counts as active: null gives true,
                // 0 gives false, and any non-zero byte gives true.
                return Active != 0;
            }
            set
            {
                // Writes through Active so that its equality check, dirty marking and notification
                // apply. No PropertyChanged is raised for IsActive itself, and while Entity is
                // null the write is dropped.
                Active = value ? (byte)1 : (byte)0;

            }
        }

        /// <summary>
        /// Identity key used by Equals above; changing it changes which view models compare equal.
        /// </summary>
        public string AuxId
        {
            get
            {
                return Entity != null ? Entity.AuxId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AuxId, value))
                    {
                        Entity.AuxId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuxId);


                }
            }
        }

        public string CodeType
        {
            get
            {
                return Entity != null ? Entity.CodeType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CodeType, value))
                    {
                        Entity.CodeType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CodeType);
                }
            }
        }

        public string Description
        {
            get
            {
                return Entity != null ? Entity.Description : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public string Notes
        {
            get
            {
                return Entity != null ? Entity.Notes : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Notes);
                }
            }
        }

        public string ShortCode
        {
            get
            {
                return Entity != null ? Entity.ShortCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ShortCode, value))
                    {
                        Entity.ShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShortCode);
                }
            }
        }

        /// <summary>
        /// Each rule maps a property name to a lambda that returns an error message or null.
        /// Because they are lambdas, they read the property's value when invoked, not at
        /// registration.
        /// </summary>
        private void AddValidationRules()
        {
            // string.IsNullOrWhiteSpace treats null, empty and blank strings alike, so "  " yields
            // "Type is missing." just as null does; Notes has no rule and may stay empty.
            ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => CodeType), () => string.IsNullOrWhiteSpace(CodeType) ? "Type is missing." : null);

            ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => ShortCode), () => string.IsNullOrWhiteSpace(ShortCode) ? "Short Code is missing." : null);

            ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => Description), () => string.IsNullOrWhiteSpace(Description) ? "Description is missing." : null);
        }
    }
}
