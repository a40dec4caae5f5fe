/*
 * Wraps a CrewAppraisalFormMaappedClient entity for binding, pairing its stored fields with a
 * selection flag that lives only in the view model. The entity properties use the same guarded
 * pass-through setters as the detail view model. IsChecked keeps its own field and invokes an
 * optional callback when it changes, so an owner can react to ticking without touching the entity
 * or its dirty state.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Linq.Expressions;
    using EvraTo.Contracts.Custom.AppraisalManagement;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public class CrewAppraisalFormMaappedClientViewModel : BaseEntityWrapper<CrewAppraisalFormMaappedClient>
    {
        /// <summary>
        /// Like every entity-backed setter here, this ignores the assignment when no entity is
        /// wrapped and raises the notification even when the value is unchanged.
        /// </summary>
        public string CfcId
        {
            get
            {
                return this.Entity?.CfcId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CfcId, value))
                    {
                        this.Entity.CfcId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CfcId);
                }
            }
        }

        public string AfmId
        {
            get
            {
                return this.Entity?.AfmId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AfmId, value))
                    {
                        this.Entity.AfmId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.AfmId);
                }
            }
        }

        public string CmpId
        {
            get
            {
                return this.Entity?.CmpId;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CmpId, value))
                    {
                        this.Entity.CmpId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CmpId);
                }
            }
        }

        public string ClientName
        {
            get
            {
                return this.Entity?.ClientName;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ClientName, value))
                    {
                        this.Entity.ClientName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ClientName);
                }
            }
        }

        /// <summary>
        /// The getter falls back to false when there is no entity, so an unwrapped instance reads
        /// as not deleted rather than null.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return this.Entity?.IsDeleted ?? false;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        /// <summary>
        /// Selection state kept only in the view model. It is never written to the entity and never
        /// passed to AddConditionalIsDirty.
        /// </summary>
        private bool _isChecked;

        /// <summary>
        /// A public delegate field rather than an event, so it holds a single callback that any
        /// code can replace with plain assignment. Combining handlers needs +=.
        /// </summary>
        public Action IsCheckedChanged;

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // The callback runs only when Set returns true and a callback is assigned. It
                // receives no arguments, so the handler must read IsChecked itself to learn the
                // new state.
                if (Set(() => IsChecked, ref _isChecked, value) && IsCheckedChanged != null)
                {
                    IsCheckedChanged();
                }
            }
        }

        /// <summary>
        /// Unlike the detail view model, this constructor wraps an entity supplied by the caller,
        /// and it passes false rather than true as the third base argument.
        /// </summary>
        public CrewAppraisalFormMaappedClientViewModel(CrewAppraisalFormMaappedClient entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Relies on the base parameterless constructor. If it leaves Entity unset, the getters
        /// return null or false and every entity setter does nothing, while IsChecked still works.
        /// </summary>
        public CrewAppraisalFormMaappedClientViewModel()
        {
        }
    }
}
