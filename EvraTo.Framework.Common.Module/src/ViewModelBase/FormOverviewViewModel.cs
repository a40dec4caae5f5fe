/*
 * Presents a FormOverview entity as a set of properties covering its creation date, identifiers,
 * name, template link, active and deleted flags and three counts. Each getter reads from the
 * wrapper's Entity and falls back to null, false, zero or default(DateTime) when no entity is
 * attached. Each setter works only on an attached entity: it writes the value into the entity,
 * calls AddConditionalIsDirty when the value actually changed, and then raises the change
 * notification either way. Two view models are equal when their FormId values are equal.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class FormOverviewViewModel : BaseEntityWrapper<FormOverview>
    {
        public DateTime DateCreated
        {
            // default(DateTime) equals DateTime.MinValue, the value a detached wrapper reports.
            get { return Entity != null ? Entity.DateCreated : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    // object.Equals boxes both DateTime values and compares them by value, so
                    // setting the same instant again records no change.
                    if (!object.Equals(Entity.DateCreated, value))
                    {
                        Entity.DateCreated = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateCreated);
                }
            }
        }

        public string FormId
        {
            get { return Entity?.FormId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FormId, value))
                    {
                        Entity.FormId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FormId);
                }
            }
        }

        public bool IsActive
        {
            // A detached wrapper reports false, which cannot be told apart from an entity whose
            // flag is false.
            get { return Entity != null ? Entity.IsActive : false; }
            set
            {
                if (Entity != null)
                {
                    // Toggling true to false changes the entity and calls AddConditionalIsDirty,
                    // while writing false again only raises the notification.
                    if (!object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : false; }
            set
            {
                // Setting IsDeleted writes into the entity only, and no other property such as
                // IsActive is adjusted.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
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

        public int TemplatesUsed
        {
            // Zero is returned both for a detached wrapper and for an entity whose TemplatesUsed
            // is 0.
            get { return Entity != null ? Entity.TemplatesUsed : 0; }
            set
            {
                if (Entity != null)
                {
                    // Boxed ints compare by value here, so writing 3 over 3 skips
                    // AddConditionalIsDirty.
                    if (!object.Equals(Entity.TemplatesUsed, value))
                    {
                        Entity.TemplatesUsed = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplatesUsed);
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

        public int Groups
        {
            get { return Entity != null ? Entity.Groups : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Groups, value))
                    {
                        Entity.Groups = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Groups);
                }
            }
        }

        /// <summary>
        /// Stores only the template id. FormTemplateName is held separately and is not updated when
        /// this changes.
        /// </summary>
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

        public string FormTemplateName
        {
            get { return Entity?.FormTemplateName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FormTemplateName, value))
                    {
                        Entity.FormTemplateName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FormTemplateName);
                }
            }
        }

        /// <summary>
        /// Matches on FormId alone, so two wrappers over different entity objects with the same
        /// FormId count as equal.
        /// </summary>
        public bool Equals(FormOverviewViewModel vm)
        {
            return object.Equals(vm.FormId, FormId);
        }
    }
}
