/*
 * Wraps a CloudDocumentDetails model entity for binding, exposing each of its seven fields as a
 * property that reads through to the entity and writes back to it. Every setter follows one
 * sequence: a Changing hook that may rewrite the incoming value, an equality check against the
 * entity's current value, then on a real change the write, AddConditionalIsDirty and a Changed
 * hook, and last RaisePropertyChanged. The partial OnCreated and OnInitialised hooks let another
 * part of the class run setup from the constructor.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Commands;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Controls;
using EvraTo.Framework.Common.Model.Marine.CertificateManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselCertificates
{
    /// <summary>
    ///  VIEWMODEL FOR BASE ENTITY [Marine.CertificateManager.CloudDocumentDetails]
    /// </summary>
    public partial class CloudDocumentDetailsViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.CertificateManager.CloudDocumentDetails>
    {

        #region Events
        #endregion

        #region Constructors
        /// <summary>
        /// Each instance starts with a newly constructed, empty CloudDocumentDetails handed to the
        /// base together with the context and isStartMarkingDirty; what the two fixed true flags
        /// control is decided inside BaseEntityWrapper.
        /// </summary>
        public CloudDocumentDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Framework.Common.Model.Marine.CertificateManager.CloudDocumentDetails(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, and both run only after the base constructor
            // has received the entity.
            OnCreated();
            OnInitialised();
        }
        #endregion

        /// <summary>
        /// If no part of the class implements these partial methods, the calls to them do nothing.
        /// </summary>
        partial void OnCreated();
        partial void OnInitialised();

        #region Public Methods

        #endregion


        public string EttId
        {
            // With no wrapped entity the getter returns null rather than throwing.
            get { return this.Entity == null  ? null : (string)this.Entity.EttId;}
            set
            {
                // With no entity the setter silently does nothing: no hooks, no dirty marking and
                // no notification.
                if (this.Entity != null)
                {
                    // The value is passed by ref, so an implementation can replace or normalise it
                    // before it is compared and stored.
                    OnEttIdChanging(ref value);
                    // object.Equals treats two nulls as equal, so setting null over a null EttId
                    // counts as no change.
                    if (!object.Equals(((global::EvraTo.Framework.Common.Model.Marine.CertificateManager.CloudDocumentDetails)Entity).EttId, value))
                    {
                        ((global::EvraTo.Framework.Common.Model.Marine.CertificateManager.CloudDocumentDetails)Entity).EttId = value;
                        // Dirty marking and the Changed hook happen only when the stored value
                        // really changed.
                        AddConditionalIsDirty();
                        OnEttIdChanged();
                    }
                    // Notification is raised even without a change: setting EttId to "A" when it
                    // already holds "A" skips the write, AddConditionalIsDirty and OnEttIdChanged,
                    // yet still raises PropertyChanged for EttId.
                    RaisePropertyChanged(() => EttId);
                }
            }
        }
        partial void OnEttIdChanging(ref string value);
        partial void OnEttIdChanged();
	    public int? CloudStatusNum
	    {
	        // The cast to int? is what lets the getter yield null when no entity is wrapped.
	        get { return this.Entity == null  ? (int?)null : (int?)this.Entity.CloudStatusNum;}
	        set
	        {
	            if (this.Entity != null)
	            {
	                OnCloudStatusNumChanging(ref value);
	                // Both sides are boxed nullables, so 3 against 3 or null against null compare
	                // equal and skip the write.
	                if (!object.Equals(((global::EvraTo.Framework.Common.Model.Marine.CertificateManager.CloudDocumentDetails)Entity).CloudStatusNum, value))
	                {
	                    ((global::EvraTo.Framework.Common.Model.Marine.CertificateManager.CloudDocumentDetails)Entity).CloudStatusNum = value;
	                    AddConditionalIsDirty();
	                    OnCloudStatusNumChanged();
	                }
	                RaisePropertyChanged(() => CloudStatusNum);
	            }
	        }
	    }
	    partial void OnCloudStatusNumChanging(ref int? value);
	    partial void OnCloudStatusNumChanged();
	    public DateTime? EttCreatedOn
	    {
	        // Reads null both when there is no entity and when the entity holds no date.
	        get { return this.Entity == null  ? (DateTime?)null : (DateTime?)this.Entity.EttCreatedOn;}
	        set
	        {
	            if (this.Entity != null)
	            {
	                OnEttCreatedOnChanging(ref value);
	                // DateTime equality compares the full value, so a date that differs only in
	                // its time of day counts as a change.
	                if (!object.Equals(((global::EvraTo.Framework.Common.Model.Marine.CertificateManager.CloudDocumentDetails)Entity).EttCreatedOn, value))
	                {
	                    ((global::EvraTo.Framework.Common.Model.Marine.CertificateManager.CloudDocumentDetails)Entity).EttCreatedOn = value;
	                    AddConditionalIsDirty();
	                    OnEttCreatedOnChanged();
	                }
	                RaisePropertyChanged(() => EttCreatedOn);
	            }
	        }
	    }
	    partial void OnEttCreatedOnChanging(ref DateTime? value);
	    partial void OnEttCreatedOnChanged();
        public string EttDesc
        {
            get { return this.Entity == null  ? null : (string)this.Entity.EttDesc;}
            set
            {
                if (this.Entity != null)
                {
                    OnEttDescChanging(ref value);
                    // String comparison here is ordinal and case-sensitive, so "abc" replacing
                    // "ABC" is treated as a change and marks dirty.
                    if (!object.Equals(((global::EvraTo.Framework.Common.Model.Marine.CertificateManager.CloudDocumentDetails)Entity).EttDesc, value))
                    {
                        ((global::EvraTo.Framework.Common.Model.Marine.CertificateManager.CloudDocumentDetails)Entity).EttDesc = value;
                        AddConditionalIsDirty();
                        OnEttDescChanged();
                    }
                    RaisePropertyChanged(() => EttDesc);
                }
            }
        }
        partial void OnEttDescChanging(ref string value);
        partial void OnEttDescChanged();
        public string EttFileName
        {
            get { return this.Entity == null  ? null : (string)this.Entity.EttFileName;}
            set
            {
                if (this.Entity != null)
                {
                    OnEttFileNameChanging(ref value);
                    if (!object.Equals(((global::EvraTo.Framework.Common.Model.Marine.CertificateManager.CloudDocumentDetails)Entity).EttFileName, value))
                    {
                        ((global::EvraTo.Framework.Common.Model.Marine.CertificateManager.CloudDocumentDetails)Entity).EttFileName = value;
                        AddConditionalIsDirty();
                        OnEttFileNameChanged();
                    }
                    RaisePropertyChanged(() => EttFileName);
                }
            }
        }
        partial void OnEttFileNameChanging(ref string value);
        partial void OnEttFileNameChanged();
        public string FkMatchedId
        {
            get { return this.Entity == null  ? null : (string)this.Entity.FkMatchedId;}
            set
            {
                if (this.Entity != null)
                {
                    // The hook sees the value before the equality check, so if it rewrites the
                    // value to match the current FkMatchedId, nothing is written.
                    OnFkMatchedIdChanging(ref value);
                    if (!object.Equals(((global::EvraTo.Framework.Common.Model.Marine.CertificateManager.CloudDocumentDetails)Entity).FkMatchedId, value))
                    {
                        ((global::EvraTo.Framework.Common.Model.Marine.CertificateManager.CloudDocumentDetails)Entity).FkMatchedId = value;
                        AddConditionalIsDirty();
                        OnFkMatchedIdChanged();
                    }
                    RaisePropertyChanged(() => FkMatchedId);
                }
            }
        }
        partial void OnFkMatchedIdChanging(ref string value);
        partial void OnFkMatchedIdChanged();
	    public bool? IsFileSync
	    {
	        get { return this.Entity == null  ? (bool?)null : (bool?)this.Entity.IsFileSync;}
	        set
	        {
	            if (this.Entity != null)
	            {
	                OnIsFileSyncChanging(ref value);
	                // bool? has three states, so moving from false to null is a change that marks
	                // dirty and fires OnIsFileSyncChanged.
	                if (!object.Equals(((global::EvraTo.Framework.Common.Model.Marine.CertificateManager.CloudDocumentDetails)Entity).IsFileSync, value))
	                {
	                    ((global::EvraTo.Framework.Common.Model.Marine.CertificateManager.CloudDocumentDetails)Entity).IsFileSync = value;
	                    AddConditionalIsDirty();
	                    OnIsFileSyncChanged();
	                }
	                RaisePropertyChanged(() => IsFileSync);
	            }
	        }
	    }
	    partial void OnIsFileSyncChanging(ref bool? value);
	    partial void OnIsFileSyncChanged();
        public string VesId
        {
            get { return this.Entity == null  ? null : (string)this.Entity.VesId;}
            set
            {
                if (this.Entity != null)
                {
                    // Same sequence as the other setters; any VesId validation belongs in this
                    // hook, since nothing else checks the value before it is stored.
                    OnVesIdChanging(ref value);
                    if (!object.Equals(((global::EvraTo.Framework.Common.Model.Marine.CertificateManager.CloudDocumentDetails)Entity).VesId, value))
                    {
                        ((global::EvraTo.Framework.Common.Model.Marine.CertificateManager.CloudDocumentDetails)Entity).VesId = value;
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
    }
}
