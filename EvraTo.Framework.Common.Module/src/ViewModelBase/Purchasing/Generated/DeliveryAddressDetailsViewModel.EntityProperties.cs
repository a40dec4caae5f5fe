/*
 * Exposes a company delivery address for editing. Address, contact and identifier strings, plus
 * the linked company and country objects, are read from and written through to the wrapped
 * DeliveryAddressDetails. Latitude, longitude and the selected company type live only in fields of
 * this view model. Entity-backed setters drop the value when no entity is wrapped, and otherwise
 * raise PropertyChanged on every set. The constructor overloads differ in whether they wrap a
 * given or a new entity and in the isStartMarkingDirty flag they pass on. Saves report a fixed
 * success text.
 */
using System;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing.Generated
{
    /// <summary>
    /// Wraps DeliveryAddressDetails for editing a company delivery address. Entity-backed
    /// properties write through to Entity and mark it dirty only when the value changes.
    /// </summary>
    public partial class DeliveryAddressDetailsViewModel : BaseEntityWrapper<DeliveryAddressDetails>
    {

        #region Fields
        #endregion

        #region Properties
        /// <summary>
        /// Kept as text in a wrapper field rather than on Entity, so editing it neither calls
        /// AddConditionalIsDirty nor writes to Entity. Set raises PropertyChanged only when the
        /// string actually differs.
        /// </summary>
        public string Latitude
        {
            get => _latitude;
            set => Set(() => Latitude, ref _latitude, value);
        }

        /// <summary>
        /// Handled like Latitude; this property does no numeric parsing or range check.
        /// </summary>
        public string Longitude
        {
            get => _longitude;
            set => Set(() => Longitude, ref _longitude, value);
        }
        /// <summary>
        /// Held only in this view model. Changing it never calls AddConditionalIsDirty and does not
        /// touch Entity.
        /// </summary>
        public CompanyTypeEnum? SelectedCompanyType
        {
            get
            {
                return _selectedCompanyType;
            }
            set
            {
                // Null is a distinct allowed value, and Set raises no notification when the new
                // value equals the current one.
                Set(() => SelectedCompanyType, ref _selectedCompanyType, value);
            }
        }

        public string CmpId
        {
            get => Entity?.CmpId;
            // With no Entity the value is dropped and nothing is raised. An equal value skips the
            // dirty mark but still raises PropertyChanged. The setters below follow the same
            // pattern.
            set
            {
                if (Entity is not null)
                {
                    // Strings compare ordinally and case-sensitively, so a case-only edit counts
                    // as a change, and null and an empty string are different values.
                    if (!Equals(Entity.CmpId, value))
                    { Entity.CmpId = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => CmpId);
                }
            }
        }


        public string DeaId
        {
            get => Entity?.DeaId;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.DeaId, value))
                    { Entity.DeaId = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => DeaId);
                }
            }
        }


        public string DeaAddr
        {
            get => Entity?.DeaAddr;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.DeaAddr, value))
                    { Entity.DeaAddr = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => DeaAddr);
                }
            }
        }


        public string DeaTown
        {
            get => Entity?.DeaTown;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.DeaTown, value))
                    { Entity.DeaTown = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => DeaTown);
                }
            }
        }


        /// <summary>
        /// Written exactly as typed; this setter applies no format check.
        /// </summary>
        public string DeaPostCode
        {
            get => Entity?.DeaPostCode;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.DeaPostCode, value))
                    { Entity.DeaPostCode = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => DeaPostCode);
                }
            }
        }


        public string DeaTelephone
        {
            get => Entity?.DeaTelephone;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.DeaTelephone, value))
                    { Entity.DeaTelephone = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => DeaTelephone);
                }
            }
        }


        public string DeaFax
        {
            get => Entity?.DeaFax;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.DeaFax, value))
                    { Entity.DeaFax = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => DeaFax);
                }
            }
        }


        /// <summary>
        /// No format validation happens in this setter, so any string, including an empty one, is
        /// written to Entity.
        /// </summary>
        public string DeaEmail
        {
            get => Entity?.DeaEmail;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.DeaEmail, value))
                    { Entity.DeaEmail = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => DeaEmail);
                }
            }
        }


        public string DeaState
        {
            get => Entity?.DeaState;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.DeaState, value))
                    { Entity.DeaState = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => DeaState);
                }
            }
        }


        /// <summary>
        /// Stored separately from the Country object below; setting one here does not update the
        /// other.
        /// </summary>
        public string CntId
        {
            get => Entity?.CntId;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.CntId, value))
                    { Entity.CntId = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => CntId);
                }
            }
        }


        public string DeaTelex
        {
            get => Entity?.DeaTelex;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.DeaTelex, value))
                    { Entity.DeaTelex = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => DeaTelex);
                }
            }
        }


        public CompanyEntityDetails Company
        {
            get => Entity?.Company;
            // Equals compares by reference unless CompanyEntityDetails overrides it. If it does
            // not, assigning a copy with the same content still marks the view model dirty.
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.Company, value))
                    { Entity.Company = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => Company);
                }
            }
        }


        public CountryEntityDetails Country
        {
            get => Entity?.Country;
            // The same reference rule applies to CountryEntityDetails unless it overrides Equals.
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.Country, value))
                    { Entity.Country = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => Country);
                }
            }
        }


        #endregion

        #region Constructors
        /// <summary>
        /// isStartMarkingDirty defaults to true. No validation rules are added in any constructor
        /// of this class.
        /// </summary>
        public DeliveryAddressDetailsViewModel(DeliveryAddressDetails entity,
                  INavigationContext context)
                  : this(entity, context, true)
        { }

        /// <summary>
        /// Wraps the caller's entity as is. Both constructors that take an entity end here, passing
        /// false as the third base argument, where the new-entity overload passes true.
        /// </summary>
        public DeliveryAddressDetailsViewModel(DeliveryAddressDetails entity,
                      INavigationContext context,
                      bool isStartMarkingDirty)
                      : base(entity, context, false, isStartMarkingDirty, true)
        {
            // no view - don't raise notification
        }

        /// <summary>
        /// Delegates with isStartMarkingDirty true and reaches the overload that creates a new
        /// empty DeliveryAddressDetails.
        /// </summary>
        public DeliveryAddressDetailsViewModel(INavigationContext context)
            : this(context, true)
        { }

        /// <summary>
        /// Starts from a new empty DeliveryAddressDetails.
        /// </summary>
        public DeliveryAddressDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new DeliveryAddressDetails(), context, true, isStartMarkingDirty, true)
        {
            // view - raise notification
        }

        /// <summary>
        /// Gives the base no entity, so every Entity-backed getter returns null and every such
        /// setter does nothing until an entity is present. Latitude, Longitude and
        /// SelectedCompanyType still work because they use their own fields.
        /// </summary>
        public DeliveryAddressDetailsViewModel()
        { }
        #endregion

        /// <summary>
        /// The saved entity is not used, so every save shows the same fixed text.
        /// </summary>
        protected override string GetSuccessSaveMessage(DeliveryAddressDetails entity)
            =>
            $"Company delivery address saved successfully.";
    }
}
