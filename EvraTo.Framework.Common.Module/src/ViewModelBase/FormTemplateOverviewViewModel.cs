/*
 * Wraps a FormTemplateOverview entity for display and editing, exposing its creation date, id,
 * name, two usage counts and template XAML text. Getters read through Entity and return null, zero
 * or default(DateTime) when nothing is attached. On an attached entity a setter stores the value,
 * calls AddConditionalIsDirty only if the value differed, and raises the change notification in
 * either case. On a detached wrapper it does nothing. Wrappers compare equal by FormTemplateId.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class FormTemplateOverviewViewModel : BaseEntityWrapper<FormTemplateOverview>
    {
        private bool _hasError;
        private string _errorString;

        public DateTime DateCreated
        {
            get { return Entity != null ? Entity.DateCreated : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DateCreated, value))
                    {
                        Entity.DateCreated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateCreated);
                }
            }
        }

        public string FormTemplateId
        {
            get { return Entity?.FormTemplateId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FormTemplateId, value))
                    {
                        Entity.FormTemplateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FormTemplateId);
                }
            }
        }
        

        public string Name
        {
            get { return Entity?.Name; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Name);
                }
            }
        }

        public int FormsUsed
        {
            // A detached wrapper reports 0, the same as an entity whose FormsUsed is 0.
            get { return Entity != null ? Entity.FormsUsed : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FormsUsed, value))
                    {
                        // Writing 5 over 4 stores 5 and calls AddConditionalIsDirty before the
                        // notification is raised.
                        Entity.FormsUsed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FormsUsed);
                }
            }
        }

        public int Associations
        {
            get { return Entity != null ? Entity.Associations : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Associations, value))
                    {
                        Entity.Associations = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Associations);
                }
            }
        }

        public string TemplateXaml
        {
            get { return Entity?.TemplateXaml; }
            set
            {
                if (Entity != null)
                {
                    // String comparison through object.Equals is ordinal and case-sensitive, so
                    // changing only the letter case of the XAML counts as a change.
                    if (!object.Equals(Entity.TemplateXaml, value))
                    {
                        Entity.TemplateXaml = value;
                        AddConditionalIsDirty();
                    }
                    // This line is reached even when the text was unchanged, so the notification
                    // follows every assignment to an attached entity.
                    RaisePropertyChanged(() => TemplateXaml);
                }
            }
        }

        /// <summary>
        /// Other fields such as Name or TemplateXaml play no part. Only FormTemplateId is compared,
        /// and null matches null.
        /// </summary>
        public bool Equals(FormTemplateOverviewViewModel vm)
        {
            return object.Equals(vm.FormTemplateId, FormTemplateId);
        }
    }
}
