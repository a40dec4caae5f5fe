/*
 * Wraps a FormTemplateArrangementLight as a bindable view model. The entity carries form and
 * template identifiers, names, flags, an order byte and template XAML text. Every property reads
 * through to the wrapped entity and falls back to null, false or zero when none is wrapped.
 * Setters write and mark dirty only on a real change, yet raise property-changed on any assignment
 * while an entity exists. Equals identifies two wrappers by TemplateArrangementId alone, ignoring
 * the other fields.
 */
using System;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model.VesselPMS;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region ViewModel Wrapper
    public class FormTemplateArrangementLightViewModel : BaseEntityWrapper<FormTemplateArrangementLight>
    {
        /// <summary>
        /// Leaves the wrapped entity to whatever the parameterless base constructor sets up; the
        /// null-guarded properties keep reads and writes from throwing if none is set.
        /// </summary>
        public FormTemplateArrangementLightViewModel()
        {
        }

        public FormTemplateArrangementLightViewModel(FormTemplateArrangementLight entity, INavigationContext context)
            : base(entity, context)
        {
        }

        #region Properties

        public string FormId 
        {
            get => Entity != null ? Entity.FormId : null;
            set
            {
                if (Entity != null)
                {
                    // Only a differing value is written and reported to AddConditionalIsDirty, so
                    // re-assigning the same id leaves the dirty state as it was.
                    if (!Object.Equals(Entity.FormId, value))
                    {
                        Entity.FormId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the value did not change, as long as an entity is wrapped.
                    RaisePropertyChanged(() => FormId);
                }
                
            }
        }
        public bool FormIsActive 
        {
            // Falls back to false with no entity; in the setter, Object.Equals boxes both bools
            // and compares their values, so assigning the current value only raises
            // property-changed.
            get => Entity != null ? Entity.FormIsActive : false;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FormIsActive, value))
                    {
                        Entity.FormIsActive = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FormIsActive);
                }

            }
        }
        public string FormName 
        {
            get => Entity != null ? Entity.FormName : null;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FormName, value))
                    {
                        Entity.FormName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FormName);
                }

            }
        }
        public bool IsTemplateDeleted 
        {
            get => Entity != null ? Entity.IsTemplateDeleted : false;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsTemplateDeleted, value))
                    {
                        Entity.IsTemplateDeleted = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsTemplateDeleted);
                }

            }
        }
        public string TemplateArrangementId 
        {
            get => Entity != null ? Entity.TemplateArrangementId : null;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TemplateArrangementId, value))
                    {
                        Entity.TemplateArrangementId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateArrangementId);
                }

            }
        }
        public string TemplateId 
        {
            get => Entity != null ? Entity.TemplateId : null;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TemplateId, value))
                    {
                        Entity.TemplateId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateId);
                }

            }
        }

        public string TemplateName
        {
            get => Entity != null ? Entity.TemplateName : null;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TemplateName, value))
                    {
                        Entity.TemplateName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateName);
                }

            }
        }
        public byte TemplateOrder 
        {
            // new byte() is 0, so the order reads as 0 when no entity is wrapped; as a byte it can
            // only hold 0 to 255.
            get => Entity != null ? Entity.TemplateOrder : new byte();
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TemplateOrder, value))
                    {
                        Entity.TemplateOrder = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateOrder);
                }

            }
        }
        public string TemplateTemplateXaml 
        {
            get => Entity != null ? Entity.TemplateTemplateXaml : null;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TemplateTemplateXaml, value))
                    {
                        Entity.TemplateTemplateXaml = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateTemplateXaml);
                }

            }
        }
        #endregion


        #region Methods

        #region compares equality

        /// <summary>
        /// Compares only TemplateArrangementId using case-sensitive string equality. Two wrappers
        /// with different names or orders but the same id are equal, and two with null ids are
        /// equal too. vm must not be null because its property is read directly. This overload
        /// takes the view model type, so a call with an object argument resolves to Equals(object)
        /// instead.
        /// </summary>
        public bool Equals(FormTemplateArrangementLightViewModel vm) 
        {
            // For example, ids "A1" and "A1" give true, while "A1" and "a1" give false.
            return Object.Equals(vm.TemplateArrangementId, TemplateArrangementId);
        }

        #endregion
        #endregion
    }    
    #endregion
}
