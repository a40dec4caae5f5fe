/*
 * Makes a ShipInformationDetail record editable through data binding, with one property per record
 * field, including the nested company and contact-person objects. Every getter reads the wrapped
 * Entity and falls back to the type default when it is null. That means null for strings,
 * nullables and the nested objects, and 0 for GrossTon and Deadweight. Every setter drops the call
 * when Entity is null. Otherwise it writes and calls AddConditionalIsDirty only when object.Equals
 * reports a difference, then calls RaisePropertyChanged regardless. A caller either wraps an
 * existing record or uses the context-only constructor, which builds a fresh
 * ShipInformationDetail.
 */
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ShipInformationDetailViewModel : BaseEntityWrapper<ShipInformationDetail>
    {
        public string ShipName
        {
            get
            {
                return Entity != null ? Entity.ShipName : default;
            }
            set
            {
                if (Entity != null)
                {
                    // The comparison is ordinal, so "Alpha" and "ALPHA" differ and a case-only
                    // edit is written and passed to AddConditionalIsDirty.
                    if (!object.Equals(Entity.ShipName, value))
                    {
                        Entity.ShipName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipName);
                }
            }
        }
        public string ImoNumber
        {
            get
            {
                // Kept as text with no format or length check here, so any string, including null
                // or empty, is stored.
                return Entity != null ? Entity.ImoNumber : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ImoNumber, value))
                    {
                        Entity.ImoNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImoNumber);
                }
            }
        }
        public string PortOfRegistry
        {
            get
            {
                return Entity != null ? Entity.PortOfRegistry : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortOfRegistry, value))
                    {
                        Entity.PortOfRegistry = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortOfRegistry);
                }
            }
        }
        public string Category
        {
            get
            {
                return Entity != null ? Entity.Category : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Category, value))
                    {
                        Entity.Category = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Category);
                }
            }
        }
        public bool? IceClass
        {
            get
            {
                // This returns null, not false, when no entity is wrapped, so callers see a
                // missing entity differently from an unticked value.
                return Entity != null ? Entity.IceClass : default;
            }
            set
            {
                if (Entity != null)
                {
                    // Null and false are distinct under object.Equals, so moving from unset to
                    // false is a change and reaches AddConditionalIsDirty.
                    if (!object.Equals(Entity.IceClass, value))
                    {
                        Entity.IceClass = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IceClass);
                }
            }
        }
        public int? TechEfficiency
        {
            get
            {
                return Entity != null ? Entity.TechEfficiency : default;
            }
            set
            {
                if (Entity != null)
                {
                    // The same holds for int?: null to 0 counts as a change, while 0 to 0 or null
                    // to null does not.
                    if (!object.Equals(Entity.TechEfficiency, value))
                    {
                        Entity.TechEfficiency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TechEfficiency);
                }
            }
        }
        public ShipCompanyInformation CompanyInformation
        {
            get
            {
                // This returns the entity's own nested object. Changing its members through that
                // reference bypasses this setter, so no AddConditionalIsDirty call or notification
                // results.
                return Entity != null ? Entity.CompanyInformation : default;
            }
            set
            {
                if (Entity != null)
                {
                    // For a nested object, object.Equals falls to that class's Equals. Without an
                    // override only reference identity counts, so assigning a copy with equal
                    // contents is treated as a change.
                    if (!object.Equals(Entity.CompanyInformation, value))
                    {
                        Entity.CompanyInformation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyInformation);
                }
            }
        }
        /// <summary>
        /// Handled like CompanyInformation: it is a reference, compared by its own Equals, and can
        /// be edited in place without passing through the setter.
        /// </summary>
        public ShipContactPersonDetail ContactPersonDetail
        {
            get
            {
                return Entity != null ? Entity.ContactPersonDetail : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContactPersonDetail, value))
                    {
                        Entity.ContactPersonDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContactPersonDetail);
                }
            }
        }
        /// <summary>
        /// HomePort and PortOfRegistry are separate fields, and setting one never alters the other.
        /// </summary>
        public string HomePort
        {
            get
            {
                return Entity != null ? Entity.HomePort : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HomePort, value))
                    {
                        Entity.HomePort = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HomePort);
                }
            }
        }
        public string ShipType
        {
            get
            {
                return Entity != null ? Entity.ShipType : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ShipType, value))
                    {
                        Entity.ShipType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipType);
                }
            }
        }
        public int GrossTon
        {
            get
            {
                // This returns 0 without an entity, the same value as a real gross tonnage of 0.
                return Entity != null ? Entity.GrossTon : default;
            }
            set
            {
                if (Entity != null)
                {
                    // There is no range check: a negative value is stored like any other int as
                    // long as it differs from the current one.
                    if (!object.Equals(Entity.GrossTon, value))
                    {
                        Entity.GrossTon = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GrossTon);
                }
            }
        }
        public System.Decimal Deadweight
        {
            get
            {
                return Entity != null ? Entity.Deadweight : default;
            }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores scale. Setting 1.00m when 1.0m is stored counts as
                    // equal, so nothing is written and the stored value keeps its single decimal
                    // digit.
                    if (!object.Equals(Entity.Deadweight, value))
                    {
                        Entity.Deadweight = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Deadweight);
                }
            }
        }
        public string Flag
        {
            get
            {
                return Entity != null ? Entity.Flag : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Flag, value))
                    {
                        Entity.Flag = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Flag);
                }
            }
        }
        public string ClassificationSociety
        {
            get
            {
                return Entity != null ? Entity.ClassificationSociety : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClassificationSociety, value))
                    {
                        Entity.ClassificationSociety = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClassificationSociety);
                }
            }
        }
        /// <summary>
        /// OwnerInfo is a plain string here, and nothing in this class parses or checks its
        /// contents.
        /// </summary>
        public string OwnerInfo
        {
            get
            {
                return Entity != null ? Entity.OwnerInfo : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OwnerInfo, value))
                    {
                        Entity.OwnerInfo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OwnerInfo);
                }
            }
        }

        /// <summary>
        /// Wraps a record supplied by the caller and passes no isNew flag. The context-only
        /// constructor below instead passes true with a freshly built record.
        /// </summary>
        public ShipInformationDetailViewModel(ShipInformationDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Wraps a new, empty record.
        /// </summary>
        public ShipInformationDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new ShipInformationDetail(), context, true)
        {
        }
    }
}
