/*
 * Wraps a company contact entity for binding by exposing its company id and email as properties
 * that read from and write through to the entity. A setter calls AddConditionalIsDirty only when
 * the value really changes, and always raises change notification. A selection callback field is
 * held here and dropped on cleanup.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Accounts
{
    using System;
    using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Define Company contact view model class.
    /// </summary>
    public class CompanyContactsResponseViewModel : BaseEntityWrapper<CompanyContactsResponse>
    {
        /// <summary>
        /// Apply event for Company contact changed.
        /// </summary>
        public Action<CompanyContactsResponseViewModel> ApplySelectionChanged;

        /// <summary>
        /// Backing field for selected Company contact.
        /// </summary>
        private bool _isSelected;

        /// <summary>
        /// Backing field for CmpId.
        /// </summary>
        public string CmpId
        {
            get
            {
                return Entity?.CmpId;
            }

            set
            {
                // With no entity the assignment is ignored and no notification is raised, while
                // the getter returns null.
                if (Entity != null)
                {
                    // Static Equals compares strings by value and handles null, so assigning the
                    // same text skips the dirty call but still notifies.
                    if (!Equals(Entity.CmpId, value))
                    {
                        Entity.CmpId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CmpId);
                }
            }
        }

        /// <summary>
        /// Backing field for Email.
        /// </summary>
        public string Email
        {
            get
            {
                return Entity?.Email;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Email, value))
                    {
                        Entity.Email = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Email);
                }
            }
        }
        
        /// <summary>
        /// Release resources.
        /// </summary>
        public override void Cleanup()
        {
            // Nulling the delegate releases the subscribers it references before the base cleanup
            // runs.
            if (ApplySelectionChanged != null)
            {
                ApplySelectionChanged = null;
            }

            base.Cleanup();
        }

        public CompanyContactsResponseViewModel(CompanyContactsResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
