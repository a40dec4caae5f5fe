/*
 * Exposes one ManageSiteDetail record to bound views through pass-through properties, and defines
 * validation rules for short name, email address and connectivity profile. While Entity is null, a
 * setter does nothing. Otherwise it compares old and new with Object.Equals, writes and requests
 * dirty marking only on a difference, and then raises change notification.
 * ConnectivityNameAndLimit is computed on every read from ConnectivityName and ConnectivityLimit.
 * The rules read values through the getters, so they check exactly what the entity holds when they
 * run.
 */
using System;
using EvraTo.Framework.Common.Services;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Windows;
using EvraTo.Contracts.Common.GlobalConstants;

using Telerik.Windows.Controls;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Replication;
using Unity;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a ManageSiteDetail entity and adds validation for short name, email address and
    /// connectivity profile. The setters follow the same pattern: change the entity only when the
    /// value differs, mark dirty only then, and always notify.
    /// </summary>
    public class ManageSiteDetailViewModel : BaseEntityWrapper<ManageSiteDetail>
    {
        // Properties
        #region -- Properties --

        public int SiteId
        {
            // Returns 0 while Entity is null. Callers that treat 0 as "new site" cannot tell that
            // case apart from a missing entity.
            get { return Entity != null ? Entity.SiteId : 0; }
            set
            {
                if (Entity != null)
                {
                    // This is a boxed int comparison. Assigning 0 over 0 skips dirty marking, but
                    // notification is still raised.
                    if (!Object.Equals(Entity.SiteId, value))
                    {
                        Entity.SiteId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SiteId);
                }
            }
        }
        /// <summary>
        /// The setter neither trims nor changes the case of the value. The ShortName rule checks
        /// the text exactly as entered.
        /// </summary>
        public string ShortName
        {
            get { return Entity != null ? Entity.ShortName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ShortName, value))
                    {
                        Entity.ShortName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShortName);
                }
            }
        }
        /// <summary>
        /// Ordinal, case-sensitive comparison, so changing only the letter case marks dirty.
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        /// <summary>
        /// Stored as free text. Nothing here looks the office up or checks that it exists.
        /// </summary>
        public string TechnicalOffice
        {
            get { return Entity != null ? Entity.TechnicalOffice : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TechnicalOffice, value))
                    {
                        Entity.TechnicalOffice = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TechnicalOffice);
                }
            }
        }
        /// <summary>
        /// Stored as an identifier string. No lookup or format check runs on assignment.
        /// </summary>
        public string AccountingCompanyId
        {
            get { return Entity != null ? Entity.AccountingCompanyId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }
        /// <summary>
        /// Any string is accepted. No fixed set of management types is enforced here.
        /// </summary>
        public string VesselManagementType
        {
            get { return Entity != null ? Entity.VesselManagementType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselManagementType, value))
                    {
                        Entity.VesselManagementType = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselManagementType);
                }
            }
        }
        /// <summary>
        /// No order between ManagementStartDate and PurchasingStartDate is enforced. Either may be
        /// null or earlier than the other.
        /// </summary>
        public DateTime? ManagementStartDate
        {
            get { return Entity != null ? Entity.ManagementStartDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ManagementStartDate, value))
                    {
                        Entity.ManagementStartDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManagementStartDate);
                }
            }
        }
        public DateTime? PurchasingStartDate
        {
            get { return Entity != null ? Entity.PurchasingStartDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PurchasingStartDate, value))
                    {
                        Entity.PurchasingStartDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PurchasingStartDate);
                }
            }
        }
        public int VesselProfileId
        {
            // 0 means no profile chosen. The VesselProfileId rule treats any value of 0 or less as
            // missing.
            get { return Entity != null ? Entity.VesselProfileId : 0; }
            // Setting the profile leaves ConnectivityName and ConnectivityLimit as they were.
            // Nothing here copies them from the chosen profile.
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselProfileId, value))
                    {
                        Entity.VesselProfileId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselProfileId);
                }
            }
        }
        public int ConnectivityLimit
        {
            // The limit is shown in KB by ConnectivityNameAndLimit.
            get { return Entity != null ? Entity.ConnectivityLimit : 0; }
            // Negative limits are stored as given. With -1 the combined text reads "Name (-1 KB)".
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ConnectivityLimit, value))
                    {
                        Entity.ConnectivityLimit = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ConnectivityLimit);
                }
            }
        }
        public string ConnectivityName
        {
            get { return Entity != null ? Entity.ConnectivityName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ConnectivityName, value))
                    {
                        Entity.ConnectivityName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ConnectivityName);
                }
            }
        }
        /// <summary>
        /// TransportTypeId and TransportType are stored separately. Setting the id neither changes
        /// the type text nor notifies for it.
        /// </summary>
        public int TransportTypeId
        {
            get { return Entity != null ? Entity.TransportTypeId : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TransportTypeId, value))
                    {
                        Entity.TransportTypeId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransportTypeId);
                }
            }
        }
        /// <summary>
        /// Free text that is not derived from TransportTypeId. A mismatch between the two is stored
        /// as given.
        /// </summary>
        public string TransportType
        {
            get { return Entity != null ? Entity.TransportType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TransportType, value))
                    {
                        Entity.TransportType = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransportType);
                }
            }
        }
        /// <summary>
        /// The address is stored untrimmed. The email rule then rejects leading or trailing spaces,
        /// because the match must cover the whole value.
        /// </summary>
        public string SiteEmailAddress
        {
            get { return Entity != null ? Entity.SiteEmailAddress : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SiteEmailAddress, value))
                    {
                        Entity.SiteEmailAddress = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SiteEmailAddress);
                }
            }
        }
        /// <summary>
        /// Has three states. The getter reads null when Entity is null or holds no value, otherwise
        /// true or false. Assigning false over null counts as a change and marks dirty.
        /// </summary>
        public bool? IsSiteActive
        {
            get { return Entity != null ? Entity.IsSiteActive : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsSiteActive, value))
                    {
                        Entity.IsSiteActive = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSiteActive);
                }
            }
        }
        /// <summary>
        /// Only stores the flag. Nothing in this class sets it from a lookup.
        /// </summary>
        public bool IsShortNameAvailableInGlobalSite
        {
            get { return Entity != null ? Entity.IsShortNameAvailableInGlobalSite : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsShortNameAvailableInGlobalSite, value))
                    {
                        Entity.IsShortNameAvailableInGlobalSite = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsShortNameAvailableInGlobalSite);
                }
            }
        }
        /// <summary>
        /// Free text that is not matched against any user list here.
        /// </summary>
        public string UserId
        {
            get { return Entity != null ? Entity.UserId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UserId, value))
                    {
                        Entity.UserId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserId);
                }
            }
        }
        /// <summary>
        /// Setting IsSiteActive fills neither ActivatedBy nor ActivatedOn. Each is assigned on its
        /// own.
        /// </summary>
        public string ActivatedBy
        {
            get { return Entity != null ? Entity.ActivatedBy : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ActivatedBy, value))
                    {
                        Entity.ActivatedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActivatedBy);
                }
            }
        }
        public DateTime? ActivatedOn
        {
            get { return Entity != null ? Entity.ActivatedOn : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ActivatedOn, value))
                    {
                        Entity.ActivatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActivatedOn);
                }
            }
        }
        /// <summary>
        /// Stored as given. Nothing pairs it with IsSiteActive or DeactivatedOn.
        /// </summary>
        public string DeActivatedBy
        {
            get { return Entity != null ? Entity.DeActivatedBy : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DeActivatedBy, value))
                    {
                        Entity.DeActivatedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeActivatedBy);
                }
            }
        }
        /// <summary>
        /// Activation and deactivation dates are not checked against each other, and both may be
        /// set at once.
        /// </summary>
        public DateTime? DeactivatedOn
        {
            get { return Entity != null ? Entity.DeactivatedOn : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DeactivatedOn, value))
                    {
                        Entity.DeactivatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeactivatedOn);
                }
            }
        }

        /// <summary>
        /// This is read-only and derived from two other properties, but their setters raise no
        /// change notification for it. A bound view only refreshes it when it re-reads the whole
        /// record. Example: name "Sat" with limit 512 gives "Sat (512 KB)". With no entity it gives
        /// " (0 KB)".
        /// </summary>
        public string ConnectivityNameAndLimit
        {
            get
            {
                // Recomputed on every read, so the text always matches the entity at the moment it
                // is read.
                return string.Format("{0} ({1} KB)", this.ConnectivityName, this.ConnectivityLimit);
            }
        }
        #endregion



        // Methods
        #region -- Methods --
        private void CreateValidtionRules()
        {
            // The three checks run in order, and each one overwrites errorMsg. The last failing
            // check decides the message, so "mandatory" wins over "Enter valid short name."
            AddPropertyValidation(() => ShortName, () =>
            {
                // An empty result means the short name passed.
                string errorMsg = string.Empty;
                // IgnoreCase adds nothing here, because the class already lists both cases.
                Regex regex = new Regex("^[a-zA-Z]+$", RegexOptions.IgnoreCase);



                // Blank names skip the letters check, so only the mandatory message can apply to
                // them.
                if (!string.IsNullOrWhiteSpace(this.ShortName))
                {
                    // The pattern is anchored at both ends, so a successful match equals the whole
                    // input. Any failed match yields an empty Value, which differs from a
                    // non-blank name and flags the error. Digits, spaces and accented letters are
                    // rejected.
                    var m = regex.Match(this.ShortName ?? string.Empty);
                    if (m.Value != this.ShortName)
                    {
                         // A name such as "Ab1" ends here, because the digit stops the match from
                         // covering the whole name.
                         errorMsg = "Enter valid short name.";
                    }
                }

                if (!string.IsNullOrWhiteSpace(this.ShortName))
                {
                    // The value is trimmed before counting, so four or more letters are required.
                    // Example: "ABC" fails and "ABCD" passes. A padded value has already been
                    // rejected by the letters-only check.
                    if (this.ShortName.Trim().Length < 4)
                    {
                         // Example: "Abc" passes the letters check, then fails here with the same
                         // message.
                         errorMsg = "Enter valid short name.";
                    }
                }

                // Null, empty and whitespace-only values all end here.
                if (string.IsNullOrWhiteSpace(this.ShortName))
                {
                    errorMsg = "Vessel Short Name is mandatory.";
                }

                // A valid name gives an empty string, while the VesselProfileId rule gives null
                // when valid.
                return errorMsg;
            });
            // The email rule sets either the format message or the mandatory message, never both.
            AddPropertyValidation(() => SiteEmailAddress, () =>
            {
                string errorMsg = string.Empty;

                Regex regex = new Regex(@"^([\w\.\-]+)@([\w\-\.]+)([.]+[(\w)]{2,})", RegexOptions.IgnoreCase);

                if (!string.IsNullOrWhiteSpace(this.SiteEmailAddress))
                {
                    var m = regex.Match(SiteEmailAddress ?? string.Empty);
                    if (m.Value != this.SiteEmailAddress)
                    errorMsg = "Enter valid email id.";
                }
                else if (string.IsNullOrWhiteSpace(this.SiteEmailAddress))
                {
                    // Reached only for null, empty or whitespace-only input.
                    errorMsg = "Vessel Email is mandatory.";
                }

                return errorMsg;

            });

            // Returning null means valid. The message refers to connectivity because the profile
            // is what the connectivity choice selects.
            AddPropertyValidation(() => VesselProfileId, () =>
            VesselProfileId <= 0
                ? "Connectivity is mandatory."
                : null);


        }
        #endregion


        #region Constructors

        /// <summary>
        /// Passes through to the three-argument overload with isStartMarkingDirty set to true.
        /// </summary>
        public ManageSiteDetailViewModel(ManageSiteDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, where the new-entity overload passes true. The
        /// last base argument is true in both overloads that reach the base.
        /// </summary>
        public ManageSiteDetailViewModel(ManageSiteDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public ManageSiteDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates a fresh ManageSiteDetail, so Entity is non-null and setters take effect at once.
        /// SiteId and VesselProfileId start at whatever the new entity holds.
        /// </summary>
        public ManageSiteDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ManageSiteDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Passes no entity to the base. While Entity is null, setters do nothing and getters
        /// return defaults, so ConnectivityNameAndLimit reads " (0 KB)".
        /// </summary>
        public ManageSiteDetailViewModel()
        {
        }

        #endregion
    }
}
