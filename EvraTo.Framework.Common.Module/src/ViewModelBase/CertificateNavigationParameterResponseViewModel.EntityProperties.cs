/*
 * Exposes seven fields of a CertificateNavigationParameterResponse as bindable properties over the
 * Entity held by BaseEntityWrapper. Each getter reads straight through to Entity and falls back to
 * a default (null for the strings, false for IsDeleted) when no entity is attached. Each setter
 * does nothing without an entity. Otherwise it writes and calls AddConditionalIsDirty only when
 * the new value differs by object.Equals, then raises that property's change notification. The
 * constructors either wrap a supplied entity or create a new
 * CertificateNavigationParameterResponse, passing false or true as the base's third argument, and
 * isStartMarkingDirty is true when omitted.
 */
#region Imports

using System;

using EvraTo.Contracts.Custom.Certificates;

using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// View Model class for CertificateNavigationParameterResponse entity
    /// </summary>
    public partial class CertificateNavigationParameterResponseViewModel : BaseEntityWrapper<CertificateNavigationParameterResponse>
    {
        #region Public Properties
        public string ScrId
        {
            // The null check lets bindings read the property before an entity is attached, so they
            // get null instead of an exception.
            get { return Entity == null ? default(string) : Entity.ScrId; }
            set
            {
                // Returning here also skips the change notification, so a value written while
                // Entity is null is dropped and no listener hears about it.
                if (Entity == null) return;
                // object.Equals treats two nulls as equal and compares strings by value, so
                // assigning "A" over "A" neither writes to the entity nor calls
                // AddConditionalIsDirty.
                if (!object.Equals(Entity.ScrId, value))
                {
                    Entity.ScrId = value;
                    // Called after the write, so AddConditionalIsDirty runs when the entity
                    // already holds the new value.
                    AddConditionalIsDirty();
                }
                // This sits outside the comparison, so listeners are notified even when the
                // assigned value matched the stored one.
                RaisePropertyChanged(() => this.ScrId);
            }
        }
        public string CertificateName
        {
            get { return Entity == null ? default(string) : Entity.CertificateName; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.CertificateName, value))
                {
                    Entity.CertificateName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.CertificateName);
            }
        }
        public string VesselId
        {
            get { return Entity == null ? default(string) : Entity.VesselId; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.VesselId, value))
                {
                    Entity.VesselId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.VesselId);
            }
        }
        public string VesselName
        {
            get { return Entity == null ? default(string) : Entity.VesselName; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.VesselName, value))
                {
                    Entity.VesselName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.VesselName);
            }
        }
        public bool IsDeleted
        {
            // Returns false rather than default(string) because this property is a bool, so a view
            // model without an entity reads as not deleted.
            get { return Entity == null ? false : Entity.IsDeleted; }
            set
            {
                if (Entity == null) return;
                // Both bools are boxed for object.Equals, which compares their contents, so
                // setting true over true skips the write and the dirty call.
                if (!object.Equals(Entity.IsDeleted, value))
                {
                    Entity.IsDeleted = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.IsDeleted);
            }
        }
        public string CrtId
        {
            get { return Entity == null ? default(string) : Entity.CrtId; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.CrtId, value))
                {
                    Entity.CrtId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.CrtId);
            }
        }
        public string CertificateCode
        {
            get { return Entity == null ? default(string) : Entity.CertificateCode; }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.CertificateCode, value))
                {
                    Entity.CertificateCode = value;
                    // The CertificateCode setter keeps the same order as the other setters: null
                    // guard, comparison, write, dirty call, and finally the notification.
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.CertificateCode);
            }
        }
        #endregion
        #region Construction
        /// <summary>
        /// .ctor
        /// </summary>
        public CertificateNavigationParameterResponseViewModel(CertificateNavigationParameterResponse entity, INavigationContext context) : this(entity, context, true) { }
        /// <summary>
        /// .ctor
        /// </summary>
        public CertificateNavigationParameterResponseViewModel(CertificateNavigationParameterResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { }
        /// <summary>
        /// .ctor
        /// </summary>
        public CertificateNavigationParameterResponseViewModel(INavigationContext context) : this(context, true) { }
        /// <summary>
        /// .ctor
        /// </summary>
        public CertificateNavigationParameterResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CertificateNavigationParameterResponse(), context, true, isStartMarkingDirty, true) { }
        /// <summary>
        /// .ctor
        /// </summary>
        public CertificateNavigationParameterResponseViewModel() { }
        #endregion
    }
}
