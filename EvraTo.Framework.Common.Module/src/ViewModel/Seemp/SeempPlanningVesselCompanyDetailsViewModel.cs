/*
 * Wraps a company-details entity so the UI can edit it. Each string property reads from and writes
 * to the wrapped Entity. A write runs a Changing hook that may rewrite the value, then marks the
 * wrapper dirty and runs a Changed hook only when the value really differs, and raises
 * PropertyChanged either way. Two commands need a non-blank CompanyId and navigate through the
 * module navigation service, handing over a callback. Both callbacks end in OnContactLinked, which
 * copies the returned contact's id, job title and full name into the entity. With no Entity,
 * getters return null and setters do nothing.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Marine.SEEMP;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Seemp
{
    public partial class SeempPlanningVesselCompanyDetailsViewModel : BaseEntityWrapper<SeempPlanningVesselCompanyDetails>
    {
        #region entity mapped properties
        /// <summary>Gets or sets the CompanyName property of the target entity (Entity). </summary>
        public string CompanyName
        {
            // The null-conditional read returns null when no entity is wrapped, so bindings see an
            // empty value instead of an exception.
            get
            {
                return Entity?.CompanyName;
            }
            set
            {
                // Without an entity the assigned value is dropped and no notification is raised.
                if (Entity != null)
                {
                    // The hook takes the value by ref so it can replace it before the comparison.
                    // If no part of the class implements it, C# removes the call, argument
                    // evaluation included.
                    OnCompanyNameChanging(ref value);
                    // Object.Equals on two strings is an ordinal, case-sensitive value comparison,
                    // and null differs from "". For example, replacing "Acme" with "ACME", or null
                    // with "", counts as a change and marks the wrapper dirty.
                    if (!Object.Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        // Dirty marking happens only on a real change, and before the Changed hook
                        // runs, so the hook already sees the wrapper as modified.
                        AddConditionalIsDirty();
                        OnCompanyNameChanged();
                    }
                    // Raised even when nothing changed, so a bound control re-reads the stored
                    // value; this matters when the Changing hook rewrote the input to what was
                    // already there.
                    RaisePropertyChanged(() => CompanyName);
                }
            }
        }

        /// <summary>Gets or sets the ContactPerson property of the target entity (Entity). </summary>
        public string ContactPerson
        {
            get
            {
                return Entity?.ContactPerson;
            }
            set
            {
                if (Entity != null)
                {
                    OnContactPersonChanging(ref value);
                    // OnContactLinked also writes this property, with the contact's first and last
                    // name joined by a space.
                    if (!Object.Equals(Entity.ContactPerson, value))
                    {
                        Entity.ContactPerson = value;
                        AddConditionalIsDirty();
                        OnContactPersonChanged();
                    }
                    RaisePropertyChanged(() => ContactPerson);
                }
            }
        }

        /// <summary>Gets or sets the ContactPersonPosition property of the target entity (Entity). </summary>
        public string ContactPersonPosition
        {
            get
            {
                return Entity?.ContactPersonPosition;
            }
            set
            {
                if (Entity != null)
                {
                    OnContactPersonPositionChanging(ref value);
                    // OnContactLinked fills this from the contact's JobTitle, so picking a contact
                    // replaces any typed position.
                    if (!Object.Equals(Entity.ContactPersonPosition, value))
                    {
                        Entity.ContactPersonPosition = value;
                        AddConditionalIsDirty();
                        OnContactPersonPositionChanged();
                    }
                    RaisePropertyChanged(() => ContactPersonPosition);
                }
            }
        }

        /// <summary>Gets or sets the Email property of the target entity (Entity). </summary>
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
                    OnEmailChanging(ref value);
                    // No format check happens here: any string, null included, is stored as given.
                    if (!Object.Equals(Entity.Email, value))
                    {
                        Entity.Email = value;
                        AddConditionalIsDirty();
                        OnEmailChanged();
                    }
                    RaisePropertyChanged(() => Email);
                }
            }
        }

        /// <summary>Gets or sets the IMONumber property of the target entity (Entity). </summary>
        public string IMONumber
        {
            get
            {
                return Entity?.IMONumber;
            }
            set
            {
                if (Entity != null)
                {
                    OnIMONumberChanging(ref value);
                    if (!Object.Equals(Entity.IMONumber, value))
                    {
                        Entity.IMONumber = value;
                        AddConditionalIsDirty();
                        OnIMONumberChanged();
                    }
                    RaisePropertyChanged(() => IMONumber);
                }
            }
        }

        /// <summary>Gets or sets the FaxNumber property of the target entity (Entity). </summary>
        public string FaxNumber
        {
            get
            {
                return Entity?.FaxNumber;
            }
            set
            {
                if (Entity != null)
                {
                    OnFaxNumberChanging(ref value);
                    if (!Object.Equals(Entity.FaxNumber, value))
                    {
                        Entity.FaxNumber = value;
                        AddConditionalIsDirty();
                        OnFaxNumberChanged();
                    }
                    RaisePropertyChanged(() => FaxNumber);
                }
            }
        }

        /// <summary>Gets or sets the TelephoneNumber property of the target entity (Entity). </summary>
        public string TelephoneNumber
        {
            get
            {
                return Entity?.TelephoneNumber;
            }
            set
            {
                if (Entity != null)
                {
                    OnTelephoneNumberChanging(ref value);
                    if (!Object.Equals(Entity.TelephoneNumber, value))
                    {
                        Entity.TelephoneNumber = value;
                        AddConditionalIsDirty();
                        OnTelephoneNumberChanged();
                    }
                    RaisePropertyChanged(() => TelephoneNumber);
                }
            }
        }

        /// <summary>Gets or sets the Address property of the target entity (Entity). </summary>
        public string Address
        {
            get
            {
                return Entity?.Address;
            }
            set
            {
                if (Entity != null)
                {
                    OnAddressChanging(ref value);
                    if (!Object.Equals(Entity.Address, value))
                    {
                        Entity.Address = value;
                        AddConditionalIsDirty();
                        OnAddressChanged();
                    }
                    RaisePropertyChanged(() => Address);
                }
            }
        }

        /// <summary>Gets or sets the Country property of the target entity (Entity). </summary>
        public string Country
        {
            get
            {
                return Entity?.Country;
            }
            set
            {
                if (Entity != null)
                {
                    OnCountryChanging(ref value);
                    if (!Object.Equals(Entity.Country, value))
                    {
                        Entity.Country = value;
                        AddConditionalIsDirty();
                        OnCountryChanged();
                    }
                    RaisePropertyChanged(() => Country);
                }
            }
        }

        /// <summary>Gets or sets the State property of the target entity (Entity). </summary>
        public string State
        {
            get
            {
                return Entity?.State;
            }
            set
            {
                if (Entity != null)
                {
                    OnStateChanging(ref value);
                    if (!Object.Equals(Entity.State, value))
                    {
                        Entity.State = value;
                        AddConditionalIsDirty();
                        OnStateChanged();
                    }
                    RaisePropertyChanged(() => State);
                }
            }
        }

        /// <summary>Gets or sets the ZipCode property of the target entity (Entity). </summary>
        public string ZipCode
        {
            get
            {
                return Entity?.ZipCode;
            }
            set
            {
                if (Entity != null)
                {
                    OnZipCodeChanging(ref value);
                    if (!Object.Equals(Entity.ZipCode, value))
                    {
                        Entity.ZipCode = value;
                        AddConditionalIsDirty();
                        OnZipCodeChanged();
                    }
                    RaisePropertyChanged(() => ZipCode);
                }
            }
        }

        /// <summary>Gets or sets the City property of the target entity (Entity). </summary>
        public string City
        {
            get
            {
                return Entity?.City;
            }
            set
            {
                if (Entity != null)
                {
                    OnCityChanging(ref value);
                    if (!Object.Equals(Entity.City, value))
                    {
                        Entity.City = value;
                        AddConditionalIsDirty();
                        OnCityChanged();
                    }
                    RaisePropertyChanged(() => City);
                }
            }
        }

        /// <summary>Gets or sets the CompanyId property of the target entity (Entity). </summary>
        public string CompanyId
        {
            get
            {
                return Entity?.CompanyId;
            }
            set
            {
                if (Entity != null)
                {
                    OnCompanyIdChanging(ref value);
                    // Both contact commands read CompanyId for their can-execute check, and the
                    // add route passes it on, so this value decides whether contacts can be linked
                    // or added at all.
                    if (!Object.Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                        OnCompanyIdChanged();
                    }
                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }

        /// <summary>Gets or sets the ContactId property of the target entity (Entity). </summary>
        public string ContactId
        {
            get
            {
                return Entity?.ContactId;
            }
            set
            {
                if (Entity != null)
                {
                    OnContactIdChanging(ref value);
                    // OnContactLinked sets this from the contact's CompanyContactId; it is the
                    // only place in this class that writes it apart from direct assignment.
                    if (!Object.Equals(Entity.ContactId, value))
                    {
                        Entity.ContactId = value;
                        AddConditionalIsDirty();
                        OnContactIdChanged();
                    }
                    RaisePropertyChanged(() => ContactId);
                }
            }
        }
        #endregion entity mapped properties

        #region constructor
        /// <summary>Initializes a new instance of the <see cref="SeempPlanningVesselCompanyDetailsViewModel"/> class.</summary> 
        public SeempPlanningVesselCompanyDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new SeempPlanningVesselCompanyDetails(), context
            , isNew: true, isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // The hooks run after the base constructor has created the empty entity, so they can
            // already read and set properties. The two constructors at the end of the class do not
            // call them.
            OnCreated();
            OnInitialised();
        }
        #endregion

        #region private methods

        /// <summary>
        /// A whitespace-only id counts as missing: "   " gives false, the same as null or "".
        /// </summary>
        private bool CanNavigateLinkContact()
        {
            return !String.IsNullOrWhiteSpace(CompanyId);
        }

        private void NavigateLinkContact()
        {
            // The dictionary built below carries this record's id, its CompanyId and a delegate to
            // OnContactLinked, so the chosen contact comes back through that method.
            VMService.ModuleNavigationService.Common.NavigateLinkCompanyContactDialogView(NavigationContext, GetNavigationParameter());
        }

        /// <summary>
        /// The same rule as the link command: no company, no new contact.
        /// </summary>
        private bool CanNavigateAddContact()
        {
            return !String.IsNullOrWhiteSpace(CompanyId);
        }

        private void NavigateAddContact()
        {
            // Here CompanyId goes over as its own argument and the result returns through
            // OnContactAdded, which fills the same three fields as linking does.
            VMService.ModuleNavigationService.Common.CompanyMaintainerNavigateAddEditContactView(NavigationContext, null, CompanyId, OnContactAdded);
        }

        /// <summary>
        /// A new dictionary is built on each navigation. Its string keys must match what the
        /// receiving side looks up, since nothing checks them at compile time.
        /// </summary>
        private Dictionary<string, object> GetNavigationParameter()
        {
            // CompanyId here is this record's CompanyId property.
            Dictionary<string, object> parameter = new Dictionary<string, object>
            {
                { "ParentId", this.ID},
                { "CompanyId", CompanyId},
                { "SelectedAction", new Action<CompanyContactViewModel>(OnContactLinked) }
            };
            return parameter;
        }

        /// <summary>
        /// Each of the three writes goes through its property setter, so each one marks the wrapper
        /// dirty and notifies only if that field really changed. A null contact leaves all three
        /// untouched.
        /// </summary>
        public void OnContactLinked(CompanyContactViewModel contact)
        {
            if (contact != null)
            {
                this.ContactId = contact.CompanyContactId;
                this.ContactPersonPosition = contact.JobTitle;
                // String concatenation treats null as empty. FirstName "Ana" with LastName null
                // gives "Ana ", and both null give a single space.
                this.ContactPerson = contact.FirstName + " " + contact.LastName;
            }
        }

        /// <summary>
        /// Callback from the add/edit contact view: the new contact becomes this record's contact,
        /// as a linked one does. A null result changes nothing.
        /// </summary>
        public void OnContactAdded(CompanyContactViewModel contact)
        {
            OnContactLinked(contact);
        }
        #endregion

        #region command
        private RelayCommand _navigateLinkContactCommand;
        /// <summary>
        /// Created on first read and cached, so every binding shares one command instance and its
        /// can-execute delegate.
        /// </summary>
        public RelayCommand NavigateLinkContactCommand
        {
            get { return _navigateLinkContactCommand ?? (_navigateLinkContactCommand = new RelayCommand(NavigateLinkContact, CanNavigateLinkContact)); }
        }

        private RelayCommand _navigateAddContactCommand;
        public RelayCommand NavigateAddContactCommand
        {
            // Lazily created and cached like the link command, with CompanyId as its can-execute
            // condition.
            get { return _navigateAddContactCommand ?? (_navigateAddContactCommand = new RelayCommand(NavigateAddContact, CanNavigateAddContact)); }
        }
        #endregion
        /// <summary>
        /// These declarations make the hook calls in the setters compile. Any implementation goes
        /// in another part of this partial class; without one, the calls vanish.
        /// </summary>
        partial void OnCompanyNameChanging(ref string value);
        partial void OnCompanyNameChanged();
        partial void OnContactPersonChanging(ref string value);
        partial void OnContactPersonChanged();
        partial void OnContactPersonPositionChanging(ref string value);
        partial void OnContactPersonPositionChanged();
        partial void OnEmailChanging(ref string value);
        partial void OnEmailChanged();
        partial void OnIMONumberChanging(ref string value);
        partial void OnIMONumberChanged();
        partial void OnFaxNumberChanging(ref string value);
        partial void OnFaxNumberChanged();
        partial void OnTelephoneNumberChanging(ref string value);
        partial void OnTelephoneNumberChanged();
        partial void OnAddressChanging(ref string value);
        partial void OnAddressChanged();
        partial void OnCountryChanging(ref string value);
        partial void OnCountryChanged();
        partial void OnStateChanging(ref string value);
        partial void OnStateChanged();
        partial void OnZipCodeChanging(ref string value);
        partial void OnZipCodeChanged();
        partial void OnCityChanging(ref string value);
        partial void OnCityChanged();
        partial void OnCompanyIdChanging(ref string value);
        partial void OnCompanyIdChanged();
        partial void OnContactIdChanging(ref string value);
        partial void OnContactIdChanged();

        /// <summary>
        /// Wraps an existing entity with the base class defaults. No creation or initialisation
        /// hook runs here.
        /// </summary>
        public SeempPlanningVesselCompanyDetailsViewModel(SeempPlanningVesselCompanyDetails entity, INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Starts from a fresh entity, passing true as the third base argument, and likewise runs
        /// no hooks.
        /// </summary>
        public SeempPlanningVesselCompanyDetailsViewModel(INavigationContext context)
            : base(new SeempPlanningVesselCompanyDetails(), context, true)
        {
        }
    }
}
