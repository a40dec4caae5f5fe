/*
 * Wraps a ShipyardCompanyDetailResponse so a view can bind to and edit its company, address,
 * contact and code fields, all strings. Each property returns null while no entity is wrapped. On
 * set it lets a partial Changing hook rewrite the value, writes and marks the wrapper dirty only
 * when the value differs, runs the Changed hook, and raises PropertyChanged even for an unchanged
 * value. Only the constructor that builds a new, empty response calls OnCreated and OnInitialised.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Marine
{
    using System;
    using System.Linq.Expressions;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Marine;
    using GalaSoft.MvvmLight.Command;
    using Telerik.Windows.Controls;

public partial class ShipyardCompanyDetailResponseViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.ShipyardCompanyDetailResponse>
 {
        /// <summary>
        /// Wraps an existing response and passes false as the third base argument, where the
        /// context-only constructor passes true; no OnCreated or OnInitialised hook runs here.
        /// </summary>
        public ShipyardCompanyDetailResponseViewModel(EvraTo.Framework.Common.Model.Marine.ShipyardCompanyDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public ShipyardCompanyDetailResponseViewModel(EvraTo.Framework.Common.Model.Marine.ShipyardCompanyDetailResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }


        public System.String CompanyId
        {
           // Null while no entity is wrapped, so bindings can read before one is set.
           get{ return Entity == null ? default(System.String) : Entity.CompanyId; }
           set 
           {
                // A set with no entity is dropped: no hook, no dirty mark and no notification.
                if(Entity != null)
                {
                    // The hook may replace the value by ref; the comparison and write below use
                    // the result.
                    OnCompanyIdChanging(ref value);
                    // object.Equals treats two nulls as equal, so clearing an already null field
                    // changes nothing and marks nothing dirty.
                    if(!object.Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                        OnCompanyIdChanged();
                    }
                    // Raised whether or not the value changed, so a value rewritten by the
                    // Changing hook is pushed back to the view.
                    RaisePropertyChanged(() => CompanyId);
                }
           }
        }

        public System.String CompanyName
        {
           get{ return Entity == null ? default(System.String) : Entity.CompanyName; }
           set 
           {
                if(Entity != null)
                {
                    OnCompanyNameChanging(ref value);
                    if(!object.Equals(Entity.CompanyName, value))
                    {
                        Entity.CompanyName = value;
                        AddConditionalIsDirty();
                        OnCompanyNameChanged();
                    }
                    RaisePropertyChanged(() => CompanyName);
                }
           }
        }

        public System.String Address
        {
           get{ return Entity == null ? default(System.String) : Entity.Address; }
           set 
           {
                if(Entity != null)
                {
                    OnAddressChanging(ref value);
                    if(!object.Equals(Entity.Address, value))
                    {
                        Entity.Address = value;
                        AddConditionalIsDirty();
                        OnAddressChanged();
                    }
                    RaisePropertyChanged(() => Address);
                }
           }
        }

        /// <summary>
        /// Country is kept as plain text here and is independent of CountryId below; setting one
        /// does not update the other.
        /// </summary>
        public System.String Country
        {
           get{ return Entity == null ? default(System.String) : Entity.Country; }
           set 
           {
                if(Entity != null)
                {
                    OnCountryChanging(ref value);
                    // The comparison is ordinal and case-sensitive, so changing only the letter
                    // case, for example "uk" to "UK", counts as a change and marks the wrapper
                    // dirty.
                    if(!object.Equals(Entity.Country, value))
                    {
                        Entity.Country = value;
                        AddConditionalIsDirty();
                        OnCountryChanged();
                    }
                    RaisePropertyChanged(() => Country);
                }
           }
        }

        public System.String State
        {
           get{ return Entity == null ? default(System.String) : Entity.State; }
           set 
           {
                if(Entity != null)
                {
                    OnStateChanging(ref value);
                    if(!object.Equals(Entity.State, value))
                    {
                        Entity.State = value;
                        AddConditionalIsDirty();
                        OnStateChanged();
                    }
                    RaisePropertyChanged(() => State);
                }
           }
        }

        public System.String Town
        {
           get{ return Entity == null ? default(System.String) : Entity.Town; }
           set 
           {
                if(Entity != null)
                {
                    OnTownChanging(ref value);
                    if(!object.Equals(Entity.Town, value))
                    {
                        Entity.Town = value;
                        AddConditionalIsDirty();
                        OnTownChanged();
                    }
                    RaisePropertyChanged(() => Town);
                }
           }
        }

        /// <summary>
        /// Stored separately from Country; a caller that changes the country must set both if both
        /// are to stay in step.
        /// </summary>
        public System.String CountryId
        {
           get{ return Entity == null ? default(System.String) : Entity.CountryId; }
           set 
           {
                if(Entity != null)
                {
                    OnCountryIdChanging(ref value);
                    if(!object.Equals(Entity.CountryId, value))
                    {
                        Entity.CountryId = value;
                        AddConditionalIsDirty();
                        OnCountryIdChanged();
                    }
                    RaisePropertyChanged(() => CountryId);
                }
           }
        }

        public System.String Email
        {
           get{ return Entity == null ? default(System.String) : Entity.Email; }
           set 
           {
                if(Entity != null)
                {
                    OnEmailChanging(ref value);
                    // Example: setting Email to the value it already holds skips the write, the
                    // dirty mark and OnEmailChanged, yet still raises PropertyChanged.
                    if(!object.Equals(Entity.Email, value))
                    {
                        Entity.Email = value;
                        AddConditionalIsDirty();
                        OnEmailChanged();
                    }
                    RaisePropertyChanged(() => Email);
                }
           }
        }

        public System.String Fax
        {
           get{ return Entity == null ? default(System.String) : Entity.Fax; }
           set 
           {
                if(Entity != null)
                {
                    OnFaxChanging(ref value);
                    if(!object.Equals(Entity.Fax, value))
                    {
                        Entity.Fax = value;
                        AddConditionalIsDirty();
                        OnFaxChanged();
                    }
                    RaisePropertyChanged(() => Fax);
                }
           }
        }

        public System.String Telephone
        {
           get{ return Entity == null ? default(System.String) : Entity.Telephone; }
           set 
           {
                if(Entity != null)
                {
                    OnTelephoneChanging(ref value);
                    if(!object.Equals(Entity.Telephone, value))
                    {
                        Entity.Telephone = value;
                        AddConditionalIsDirty();
                        OnTelephoneChanged();
                    }
                    RaisePropertyChanged(() => Telephone);
                }
           }
        }

        /// <summary>
        /// No format is checked here; whatever text the hook leaves is stored as is.
        /// </summary>
        public System.String WebAddress
        {
           get{ return Entity == null ? default(System.String) : Entity.WebAddress; }
           set 
           {
                if(Entity != null)
                {
                    OnWebAddressChanging(ref value);
                    if(!object.Equals(Entity.WebAddress, value))
                    {
                        Entity.WebAddress = value;
                        AddConditionalIsDirty();
                        OnWebAddressChanged();
                    }
                    RaisePropertyChanged(() => WebAddress);
                }
           }
        }

        /// <summary>
        /// An empty string and null are different values to object.Equals, so replacing null with
        /// "" marks the wrapper dirty.
        /// </summary>
        public System.String PostCode
        {
           get{ return Entity == null ? default(System.String) : Entity.PostCode; }
           set 
           {
                if(Entity != null)
                {
                    OnPostCodeChanging(ref value);
                    if(!object.Equals(Entity.PostCode, value))
                    {
                        Entity.PostCode = value;
                        AddConditionalIsDirty();
                        OnPostCodeChanged();
                    }
                    RaisePropertyChanged(() => PostCode);
                }
           }
        }

        public System.String AccountingCompanyId
        {
           get{ return Entity == null ? default(System.String) : Entity.AccountingCompanyId; }
           set 
           {
                if(Entity != null)
                {
                    OnAccountingCompanyIdChanging(ref value);
                    if(!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                        OnAccountingCompanyIdChanged();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
           }
        }

        /// <summary>
        /// Held as a plain string; no mapping or lookup happens in this wrapper.
        /// </summary>
        public System.String CompanyTypeAssigned
        {
           get{ return Entity == null ? default(System.String) : Entity.CompanyTypeAssigned; }
           set 
           {
                if(Entity != null)
                {
                    OnCompanyTypeAssignedChanging(ref value);
                    if(!object.Equals(Entity.CompanyTypeAssigned, value))
                    {
                        Entity.CompanyTypeAssigned = value;
                        AddConditionalIsDirty();
                        OnCompanyTypeAssignedChanged();
                    }
                    RaisePropertyChanged(() => CompanyTypeAssigned);
                }
           }
        }

        /// <summary>
        /// Like every field here, this has no validation rule attached in this class.
        /// </summary>
        public System.String AuxCode
        {
           get{ return Entity == null ? default(System.String) : Entity.AuxCode; }
           set 
           {
                if(Entity != null)
                {
                    OnAuxCodeChanging(ref value);
                    if(!object.Equals(Entity.AuxCode, value))
                    {
                        Entity.AuxCode = value;
                        AddConditionalIsDirty();
                        OnAuxCodeChanged();
                    }
                    RaisePropertyChanged(() => AuxCode);
                }
           }
        }

/// <summary>
/// Starts from a new, empty ShipyardCompanyDetailResponse and runs OnCreated, then OnInitialised,
/// passing true as the third base argument.
/// </summary>
public ShipyardCompanyDetailResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context,bool isStartMarkingDirty) : base(new EvraTo.Framework.Common.Model.Marine.ShipyardCompanyDetailResponse(), context,true,isStartMarkingDirty,true)
{
    this.OnCreated();
    OnInitialised();
}

    /// <summary>
    /// Changing hooks receive the incoming value by ref and may replace it; Changed hooks run only
    /// after a real write. A partial method with no implementation is removed together with every
    /// call to it.
    /// </summary>
    partial void OnCompanyIdChanging(ref System.String value);
    partial void OnCompanyIdChanged();
    partial void OnCompanyNameChanging(ref System.String value);
    partial void OnCompanyNameChanged();
    partial void OnAddressChanging(ref System.String value);
    partial void OnAddressChanged();
    partial void OnCountryChanging(ref System.String value);
    partial void OnCountryChanged();
    partial void OnStateChanging(ref System.String value);
    partial void OnStateChanged();
    partial void OnTownChanging(ref System.String value);
    partial void OnTownChanged();
    partial void OnCountryIdChanging(ref System.String value);
    partial void OnCountryIdChanged();
    partial void OnEmailChanging(ref System.String value);
    partial void OnEmailChanged();
    partial void OnFaxChanging(ref System.String value);
    partial void OnFaxChanged();
    partial void OnTelephoneChanging(ref System.String value);
    partial void OnTelephoneChanged();
    partial void OnWebAddressChanging(ref System.String value);
    partial void OnWebAddressChanged();
    partial void OnPostCodeChanging(ref System.String value);
    partial void OnPostCodeChanged();
    partial void OnAccountingCompanyIdChanging(ref System.String value);
    partial void OnAccountingCompanyIdChanged();
    partial void OnCompanyTypeAssignedChanging(ref System.String value);
    partial void OnCompanyTypeAssignedChanged();
    partial void OnAuxCodeChanging(ref System.String value);
    partial void OnAuxCodeChanged();
}

}
