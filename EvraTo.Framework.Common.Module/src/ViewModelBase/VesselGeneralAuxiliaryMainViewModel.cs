/*
 * Wraps a VesselGeneralAuxiliaryMain entity for binding, exposing its fields as properties that
 * write through to the entity. Each setter marks the entity dirty only on a real change and raises
 * PropertyChanged whenever an entity is attached. IsActive adds a bool view over the nullable byte
 * Active flag. AddValidationRules registers required-field checks for CodeType, ShortCode and
 * Description in the ValidationRules collection. The constructor always starts from a new, empty
 * entity.
 */
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class VesselGeneralAuxiliaryMainViewModel : BaseEntityWrapper<VesselGeneralAuxiliaryMain>
    {
        #region properties

        /// <summary>
        /// Active is a nullable byte, so it can hold null as well as 0 and 1; IsActive below is the
        /// bool view of it.
        /// </summary>
        public byte? Active
        {
            get
            {
                return Entity == null ? null : this.Entity.Active;
            }
            set
            {
                if (Entity != null)
                {
                    // Boxed byte? values compare by value, with null equal only to null, so
                    // writing the current flag again does not mark the view model dirty.
                    if (!object.Equals(this.Entity.Active, value))
                    {
                        this.Entity.Active = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Active);
                }
            }
        }

        public string AuxId
        {
            get
            {
                return Entity == null ? null : this.Entity.AuxId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.AuxId, value))
                    {
                        this.Entity.AuxId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AuxId);
                }
            }
        }

        public string CodeType
        {
            get
            {
                return Entity == null ? null : this.Entity.CodeType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.CodeType, value))
                    {
                        this.Entity.CodeType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CodeType);
                }
            }
        }

        public string Description
        {
            get
            {
                return Entity == null ? null : this.Entity.Description;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.Description, value))
                    {
                        this.Entity.Description = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Description);
                }
            }
        }
		
        public string Notes
        {
            get
            {
                return Entity == null ? null : this.Entity.Notes;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.Notes, value))
                    {
                        this.Entity.Notes = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Notes);
                }
            }
        }

        public string ShortCode
        {
            get
            {
                return Entity == null ? null : this.Entity.ShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.ShortCode, value))
                    {
                        this.Entity.ShortCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ShortCode);
                }
            }
        }
        #endregion

        /// <summary>
        /// Wraps a fresh VesselGeneralAuxiliaryMain, so every property starts at the entity's
        /// defaults; OnInitialised is called after the base constructor has taken that entity, so
        /// it runs with Entity already set.
        /// </summary>
        public VesselGeneralAuxiliaryMainViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselGeneralAuxiliaryMain(), context, true, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        /// <summary>
        /// Method to Compare if Current Auxiliary == Input Auxiliary
        /// </summary>
        /// <param name="vm"></param>
        /// <returns></returns>
        public bool Equals(VesselGeneralAuxiliaryMainViewModel vm)
        {
            // Identity is AuxId alone, so two view models with different descriptions but the same
            // AuxId compare equal, and two with a null AuxId also compare equal.
            return object.Equals(vm.AuxId, this.AuxId);
        }

        public bool IsActive
        {
            get
            {
                // The lifted comparison treats null as not equal to 0, so a null Active reads as
                // active: null gives true, 0 gives false, and 1 or any other byte gives true.
                return Active != 0;
            }
            set
            {
                // true stores 1 and false stores 0, so setting IsActive never writes null back; a
                // null Active that read as true becomes 1 once IsActive is set to true.
                Active = (value == true) ? 1 : (byte?)0;
            }
        }

        /// <summary>
        /// Add validation rules to the view model.
        /// </summary>
        void AddValidationRules()
        {
            // Each rule is keyed by its property name and returns a message while the value is
            // null, empty or only whitespace, and null once it has text; for example, a ShortCode
            // of "  " still fails.
            this.ValidationRules.Add(
                ObservableObject.GetPropertyName(() => this.CodeType),
                () => String.IsNullOrWhiteSpace(this.CodeType) ? "Type is missing." : null);

            this.ValidationRules.Add(
                ObservableObject.GetPropertyName(() => this.ShortCode),
                () => String.IsNullOrWhiteSpace(this.ShortCode) ? "Short Code is missing." : null);

            this.ValidationRules.Add(
                ObservableObject.GetPropertyName(() => this.Description),
                () => String.IsNullOrWhiteSpace(this.Description) ? "Description is missing." : null);
        }
    }
}
