/*
 * Wraps a FormTemplateLight DTO so its fields can be bound and edited with change notification.
 * Every property forwards to the entity. Reads return null or the type's default when no entity is
 * attached, and writes are ignored then. A changed value is stored and reported through
 * AddConditionalIsDirty, while PropertyChanged is raised on each set made with an entity present.
 * Equals compares two wrappers by FormTemplateId alone.
 */
using System;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using Telerik.Windows.Controls;

using Telerik.Windows.Controls.GridView;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class FormTemplateLightViewModel : BaseEntityWrapper<EvraTo.Contracts.DtoClasses.FormTemplateLight>
    {
        /// <summary>
        /// Passes no entity; the properties handle a null Entity by reading defaults and ignoring
        /// sets.
        /// </summary>
        public FormTemplateLightViewModel()
        {
        }

        /// <summary>
        /// Wraps the given template, passing only the entity and the navigation context to the
        /// base.
        /// </summary>
        public FormTemplateLightViewModel(EvraTo.Contracts.DtoClasses.FormTemplateLight entity, INavigationContext context)
            : base(entity, context)
        {
        }

        #region Properties
        /// <summary>
        /// The template's identity; Equals relies on this value alone.
        /// </summary>
        public System.String FormTemplateId
        {
            get
            {
                return (Entity != null) ? Entity.FormTemplateId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FormTemplateId, value))
                    {
                        Entity.FormTemplateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FormTemplateId);
                }
            }
        }

        /// <summary>
        /// Non-nullable flag that reads false with no entity. object.Equals boxes both bools, so
        /// setting the same value skips the dirty mark but still raises PropertyChanged.
        /// </summary>
        public System.Boolean Isdeleted
        {
            get
            {
                return (Entity != null) ? Entity.Isdeleted : default(bool);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Isdeleted, value))
                    {
                        Entity.Isdeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Isdeleted);
                }
            }
        }

        /// <summary>
        /// Nullable flags read null with no entity, so null means either unset or not attached.
        /// </summary>
        public System.Nullable<System.Boolean> IsSplitVertically
        {
            get
            {
                return (Entity != null) ? Entity.IsSplitVertically : default(System.Nullable<System.Boolean>);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsSplitVertically, value))
                    {
                        Entity.IsSplitVertically = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsSplitVertically);
                }
            }
        }

        public System.Nullable<System.Boolean> IsTopLabel
        {
            get
            {
                return (Entity != null) ? Entity.IsTopLabel : default(System.Nullable<System.Boolean>);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsTopLabel, value))
                    {
                        Entity.IsTopLabel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsTopLabel);
                }
            }
        }

        public System.String Name
        {
            get
            {
                return (Entity != null) ? Entity.Name : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Name);
                }
            }
        }

        /// <summary>
        /// Layout sizes are stored as given, with no range check here, so zero, negative or null
        /// values pass through.
        /// </summary>
        public System.Nullable<System.Int32> NumberOfColumns
        {
            get
            {
                return (Entity != null) ? Entity.NumberOfColumns : default(System.Nullable<System.Int32>);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NumberOfColumns, value))
                    {
                        Entity.NumberOfColumns = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NumberOfColumns);
                }
            }
        }

        public System.Nullable<System.Int32> NumberOfRows
        {
            get
            {
                return (Entity != null) ? Entity.NumberOfRows : default(System.Nullable<System.Int32>);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NumberOfRows, value))
                    {
                        Entity.NumberOfRows = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NumberOfRows);
                }
            }
        }

        /// <summary>
        /// Template markup kept as a string; the setter stores it verbatim and compares it by
        /// string equality.
        /// </summary>
        public System.String TemplateXaml
        {
            get
            {
                return (Entity != null) ? Entity.TemplateXaml : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TemplateXaml, value))
                    {
                        Entity.TemplateXaml = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TemplateXaml);
                }
            }
        }

        #endregion //End of Properties


        /// <summary>
        /// An overload taking a FormTemplateLightViewModel, not an override of object.Equals, so
        /// calls through object.Equals or default collection comparers do not reach it. vm must not
        /// be null, because its FormTemplateId is read directly. Two wrappers with null ids compare
        /// equal, since object.Equals(null, null) is true.
        /// </summary>
        public bool Equals(FormTemplateLightViewModel vm)
        {
            return object.Equals(vm.FormTemplateId, this.FormTemplateId);

        }
    }

}
