/*
 * Wraps a BudgetVictualingTemplateHeader entity so a view can bind to it. TemplateID, Description,
 * Name and IsActive read from and write through to that entity. Each setter updates the dirty
 * state only on a real change, but raises the change notification whenever an entity exists.
 * AddValidations registers a single rule, for Description.
 */
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class BudgetVictualingTemplateHeaderViewModel : BaseEntityWrapper<BudgetVictualingTemplateHeader>
    {
        #region Entity Properties

        public string TemplateID
        {
            get { return Entity != null ? Entity.TemplateID : null; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.TemplateID != value)
                    {
                        Entity.TemplateID = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TemplateID);
                }
            }
        }

        public string Description
        {
            get { return Entity != null ? Entity.Description : null; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.Description != value)
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public string Name
        {
            get { return Entity != null ? Entity.Name : null; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.Name != value)
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Name);
                }
            }
        }

        /// <summary>
        /// Nullable, so a null return means either the entity is missing or the flag is unset. The
        /// two cases cannot be told apart here.
        /// </summary>
        public bool? IsActive
        {
            get
            {
                return Entity != null ? Entity.IsActive : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.IsActive != value)
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
        #endregion

        public BudgetVictualingTemplateHeaderViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new BudgetVictualingTemplateHeader(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #region AddValidations

        /// <summary>
        /// Public, so the caller must run it for the Description rule to apply. Unlike the other
        /// rules in this module, a valid value is reported as string.Empty rather than null.
        /// </summary>
        public void AddValidations()
        {
            AddPropertyValidation(() => Description, () =>
            {
                // Only null fails. An empty or whitespace description still returns string.Empty.
                if (Description == null)
                {
                    return "Description cannot be blank.";
                }
                else { return string.Empty; }
            });
        }
        #endregion
    }
}
