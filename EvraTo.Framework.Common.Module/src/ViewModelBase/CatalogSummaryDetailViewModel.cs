/*
 * Wraps a catalogue summary entity for binding, with one property per entity field. Each getter
 * returns the type's default when no entity is wrapped. Each setter is ignored without an entity.
 * Otherwise it writes and calls AddConditionalIsDirty only when object.Equals says the value
 * differs, and it raises PropertyChanged either way. No wrapper-only state or child collections
 * are declared here.
 */
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Framework.Common.ViewModel;
using System.Reflection;
using EvraTo.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModel for CatalogSummaryDetail
    /// </summary>
    public class CatalogSummaryDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.Catalogue.CatalogSummaryDetail>
    {
        #region Properties

        /// <summary>
        /// Gets or sets CatalogName
        /// </summary>
        public string CatalogName
        {
            // Returns null when no entity is wrapped; the setter below follows the shared compare,
            // write, mark dirty and notify rule.
            get { return Entity == null ? default(string) : Entity.CatalogName; }
            set
            {
                if (Entity != null) { if (!object.Equals(Entity.CatalogName, value)) { Entity.CatalogName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CatalogName); }
            }
        }

        /// <summary>
        /// Gets or sets CatId
        /// </summary>
        public string CatId
        {
            get { return Entity == null ? default(string) : Entity.CatId; }
            set
            {
                if (Entity != null) { if (!object.Equals(Entity.CatId, value)) { Entity.CatId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CatId); }
            }
        }

        /// <summary>
        /// Gets or sets UpdatedBy
        /// </summary>
        public string UpdatedBy
        {
            get { return Entity == null ? default(string) : Entity.UpdatedBy; }
            set
            {
                if (Entity != null) { if (!object.Equals(Entity.UpdatedBy, value)) { Entity.UpdatedBy = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => UpdatedBy); }
            }
        }

        /// <summary>
        /// Gets or sets IsActive
        /// </summary>
        public bool IsActive
        {
            // Reads false without an entity, so an unwrapped view model looks inactive.
            get { return Entity == null ? default(bool) : Entity.IsActive; }
            set
            {
                if (Entity != null) { if (!object.Equals(Entity.IsActive, value)) { Entity.IsActive = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsActive); }
            }
        }

        /// <summary>
        /// Gets or sets IsInContract
        /// </summary>
        public bool IsInContract
        {
            // Stored as given, with no link to FromDate or ToDate in this class.
            get { return Entity == null ? default(bool) : Entity.IsInContract; }
            set
            {
                if (Entity != null) { if (!object.Equals(Entity.IsInContract, value)) { Entity.IsInContract = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsInContract); }
            }
        }

        /// <summary>
        /// Gets or sets UpdatedOn
        /// </summary>
        public System.DateTime? UpdatedOn
        {
            // object.Equals on boxed DateTime values compares ticks only, not DateTimeKind. So
            // setting the same tick count with a different Kind counts as no change, and the Kind
            // is not written to the entity.
            get { return Entity == null ? default(System.DateTime?) : Entity.UpdatedOn; }
            set
            {
                if (Entity != null) { if (!object.Equals(Entity.UpdatedOn, value)) { Entity.UpdatedOn = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => UpdatedOn); }
            }
        }

        /// <summary>
        /// Gets or sets FromDate
        /// </summary>
        public System.DateTime? FromDate
        {
            // Set independently of ToDate; the two dates are not checked against each other here.
            get { return Entity == null ? default(System.DateTime?) : Entity.FromDate; }
            set
            {
                if (Entity != null) { if (!object.Equals(Entity.FromDate, value)) { Entity.FromDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => FromDate); }
            }
        }

        /// <summary>
        /// Gets or sets ToDate
        /// </summary>
        public System.DateTime? ToDate
        {
            // Same rule as FromDate. Setting null over null is no change, so no dirty mark is
            // made.
            get { return Entity == null ? default(System.DateTime?) : Entity.ToDate; }
            set
            {
                if (Entity != null) { if (!object.Equals(Entity.ToDate, value)) { Entity.ToDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ToDate); }
            }
        }

        /// <summary>
        /// Gets or sets CatType
        /// </summary>
        public string CatType
        {
            get { return Entity == null ? default(string) : Entity.CatType; }
            set
            {
                if (Entity != null) { if (!object.Equals(Entity.CatType, value)) { Entity.CatType = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CatType); }
            }
        }

        /// <summary>
        /// Gets or sets CatalogUrl
        /// </summary>
        public string CatalogUrl
        {
            // The string is kept exactly as given; nothing here parses or checks it as a URL.
            get { return Entity == null ? default(string) : Entity.CatalogUrl; }
            set
            {
                if (Entity != null) { if (!object.Equals(Entity.CatalogUrl, value)) { Entity.CatalogUrl = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CatalogUrl); }
            }
        }

        /// <summary>
        /// Gets or sets CatalogEquipmentName
        /// </summary>
        public string CatalogEquipmentName
        {
            get { return Entity == null ? default(string) : Entity.CatalogEquipmentName; }
            set
            {
                if (Entity != null) { if (!object.Equals(Entity.CatalogEquipmentName, value)) { Entity.CatalogEquipmentName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CatalogEquipmentName); }
            }
        }

        /// <summary>
        /// Gets or sets GotoMarketPlace
        /// </summary>
        public bool GotoMarketPlace
        {
            // Reads false without an entity. Setting the same value again only raises the
            // notification.
            get { return Entity == null ? default(bool) : Entity.GotoMarketPlace; }
            set
            {
                if (Entity != null) { if (!object.Equals(Entity.GotoMarketPlace, value)) { Entity.GotoMarketPlace = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => GotoMarketPlace); }
            }
        }


        #endregion
    }
}
