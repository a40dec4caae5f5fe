/*
 * Wraps a SearchCompanyMasterResponse for binding and exposes its company fields as properties
 * that read from and write through to the wrapped entity. Each setter follows the same steps. It
 * does nothing while no entity is wrapped. It writes the value and calls the base class's
 * AddConditionalIsDirty only when the value differs. It raises a property change notification
 * whether or not the value changed. CompanyTypeAssigned is read-only and flattens the entity's
 * company type list into one display string.
 */
using System.Linq.Expressions;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls.ImageEditor.CommandButtons;
using Telerik.Windows.Controls;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The generic wrapper base supplies Entity, AddConditionalIsDirty and RaisePropertyChanged,
    /// which every property below relies on.
    /// </summary>
    public class SearchCompanyMasterResponseViewModel : BaseEntityWrapper<SearchCompanyMasterResponse>
    {
        private bool _isSelected;
        private string _vettingStatus;

       
        /// <summary>
        /// Reads return null while Entity is null, so a view bound before an entity is attached
        /// shows empty values instead of failing.
        /// </summary>
        public string CompanyId
        {
            get => Entity?.CompanyId;
            set
            {
                // With no entity the assignment is dropped silently and no change notification is
                // raised, so a bound control keeps the text it was given.
                if (Entity != null)
                {
                    // The two-argument object.Equals handles null on either side, so setting null
                    // over null, or the same string again, leaves the dirty state alone.
                    if (!Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even for an unchanged value, so the binding refreshes from the entity
                    // after every accepted assignment.
                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }

        public string CompanyName
        {
            get => Entity?.CompanyName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyName);
                }
            }
        }

        public string Address
        {
            get => Entity?.Address;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Address, value))
                    {
                        Entity.Address = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Address);
                }
            }
        }

        public string Town
        {
            get => Entity?.Town;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Town, value))
                    {
                        Entity.Town = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Town);
                }
            }
        }

        public string State
        {
            get => Entity?.State;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.State, value))
                    {
                        Entity.State = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => State);
                }
            }
        }

        public string Country
        {
            get => Entity?.Country;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Country, value))
                    {
                        Entity.Country = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Country);
                }
            }
        }

        public string CompanyEmail
        {
            get => Entity?.CompanyEmail;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyEmail, value))
                    {
                        Entity.CompanyEmail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyEmail);
                }
            }
        }

        public string CompanyTelephone
        {
            get => Entity?.CompanyTelephone;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompanyTelephone, value))
                    {
                        Entity.CompanyTelephone = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyTelephone);
                }
            }
        }

        /// <summary>
        /// Read-only, so it has no setter, no dirty marking and no change notification; a view sees
        /// new company types only when it reads the property again.
        /// </summary>
        public string CompanyTypeAssigned
        {
            get
            {
                // The Select passes each item through unchanged, and Join puts a comma and a space
                // between them: types Supplier and Agent give "Supplier, Agent", and an empty list
                // gives an empty string. Entity and its CompanyTypes are read without a null
                // guard, so both must be set before this is bound.
                return string.Join(", ", Entity.CompanyTypes.Select(p => p));
            }
        }
    }
}
