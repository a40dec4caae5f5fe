/*
 * Presents one related-company search result to the UI by wrapping a RelatedCompanySearchResponse
 * in BaseEntityWrapper. Its six string properties read from and write to Entity. Each setter
 * changes the entity and calls AddConditionalIsDirty only when the value really differs, then
 * raises PropertyChanged. The constructors either wrap a response the caller supplies or create an
 * empty one, and pass isStartMarkingDirty through to the base, defaulting it to true.
 */
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.CompanyMaintainer
{
    /// <summary>
    /// Wraps one row of a related-company search result. It has no validation rules and no derived
    /// state; every property passes straight through to Entity.
    /// </summary>
    public class RelatedCompanySearchResponseViewModel : BaseEntityWrapper<RelatedCompanySearchResponse>
    {       
        /// <summary>
        /// As in the other wrappers, a null Entity makes the getter return null and the setter a
        /// no-op. Only a real change marks the model dirty, while PropertyChanged is raised on
        /// every set.
        /// </summary>
        public string CompanyId
        {
            get => Entity != null ? Entity.CompanyId : default;
            set
            {
                if (Entity != null)
                {
                    // Equals accepts null on either side, so clearing a CompanyId that is already
                    // null counts as no change: nothing is marked dirty, but PropertyChanged still
                    // fires.
                    if (!Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }

        public string CompanyName
        {
            get => Entity != null ? Entity.CompanyName : default;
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
        /// <summary>
        /// Address, like Country below, is held as one free string; nothing here splits it or
        /// checks its format.
        /// </summary>
        public string Address
        {
            get => Entity != null ? Entity.Address : default;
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
        public string Country
        {
            get => Entity != null ? Entity.Country : default;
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
        /// <summary>
        /// Kept apart from CompanyId; the wrapper copies each value as given and never ties the two
        /// together.
        /// </summary>
        public string CmpCoyId
        {
            get => Entity != null ? Entity.CmpCoyId : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CmpCoyId, value))
                    {
                        Entity.CmpCoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CmpCoyId);
                }
            }
        }
        /// <summary>
        /// Free text; no list of allowed supplier types is checked here.
        /// </summary>
        public string SupplierType
        {
            get => Entity != null ? Entity.SupplierType : default;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierType, value))
                    {
                        Entity.SupplierType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierType);
                }
            }
        }
        /// <summary>
        /// Wraps an existing search result with isStartMarkingDirty set to true.
        /// </summary>
        public RelatedCompanySearchResponseViewModel(RelatedCompanySearchResponse entity, INavigationContext context)
            : this(entity, context, true)
        { }

        /// <summary>
        /// Passes false as the third base argument, where the constructor that builds a new
        /// RelatedCompanySearchResponse passes true; the last argument is true in both.
        /// </summary>
        public RelatedCompanySearchResponseViewModel(RelatedCompanySearchResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        { }

        /// <summary>
        /// Starts from a new, empty RelatedCompanySearchResponse with isStartMarkingDirty set to
        /// true.
        /// </summary>
        public RelatedCompanySearchResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// The response is created here, so the caller can reach it only through Entity.
        /// </summary>
        public RelatedCompanySearchResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new RelatedCompanySearchResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Sets no entity itself, so whether the getters return data and the setters act depends on
        /// what the parameterless base constructor leaves in Entity.
        /// </summary>
        public RelatedCompanySearchResponseViewModel()
        {

        }
    }
}
