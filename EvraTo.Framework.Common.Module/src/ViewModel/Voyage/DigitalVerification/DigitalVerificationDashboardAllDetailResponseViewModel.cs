/*
 * Wraps a DigitalVerificationDashboardAllDetailResponse so a view can read and edit its identity
 * fields and four nullable counts through change-notifying properties. Each setter follows the
 * same path: a partial Changing hook may rewrite the incoming value, and only when that value
 * differs is the entity written and AddConditionalIsDirty called. A partial Changed hook then
 * runs, and a property-change notification is raised whether or not anything changed.
 * IsAllIdentityRow is derived from IdentityId rather than stored. The constructor builds an empty
 * entity itself, so callers fill its fields afterward through the setters.
 */
using System;
using System.Linq.Expressions;
using System.Xml.Serialization;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;

namespace EvraTo.Framework.Common.Module.ViewModel.Voyage.DigitalVerification
{
    public partial  class DigitalVerificationDashboardAllDetailResponseViewModel : BaseEntityWrapper<DigitalVerificationDashboardAllDetailResponse>
    {					
		#region Properties

		public System.String IdentityId
        {
            // Returns null rather than throwing while no entity is wrapped.
            get
            {
               return Entity == null ? null : Entity.IdentityId;
            }
               
            set
            {
                // With no entity the assignment is ignored entirely: no hook runs and no
                // notification is raised.
                if (Entity != null)
                {
                    // The hook receives the value by ref, so the comparison below sees whatever
                    // the hook leaves there; if no other part of the partial class implements it,
                    // the compiler removes the call.
                    this.OnOfficeIdChanging(ref value);
                     // Object.Equals treats two nulls as equal, so setting null over null skips
                     // the write and the dirty marking.
                     if (!Object.Equals(Entity.IdentityId, value))
                    {
                        Entity.IdentityId = value;
                        AddConditionalIsDirty();
                        this.OnOfficeIdChanged();
                    }
				    // Raised even when the value was unchanged, so bound controls are told about
				    // every assignment while an entity exists.
				    this.RaisePropertyChanged(() => this.IdentityId);
                }
            }
        }


        public System.String IdentityName
        {
            get
            {
               return Entity == null ? null : Entity.IdentityName;
            }
               
            set
            {
                if (Entity != null)
                {
                    this.OnOfficeNameChanging(ref value);
                     if (!Object.Equals(Entity.IdentityName, value))
                    {
                        Entity.IdentityName = value;
                        AddConditionalIsDirty();
                        this.OnOfficeNameChanged();
                    }
				    this.RaisePropertyChanged(() => this.IdentityName);
                }
            }
        }


        public Nullable<System.Int32> TotalVessels
        {
            get
            {
               return Entity == null ? null : Entity.TotalVessels;
            }
               
            set
            {
                if (Entity != null)
                {
                    this.OnTotalVesselsChanging(ref value);
                     // Nullable ints compare by value: setting TotalVessels from 3 to 3 skips the
                     // write, AddConditionalIsDirty and OnTotalVesselsChanged, yet the
                     // notification below still fires.
                     if (!Object.Equals(Entity.TotalVessels, value))
                    {
                        Entity.TotalVessels = value;
                        AddConditionalIsDirty();
                        this.OnTotalVesselsChanged();
                    }
				    this.RaisePropertyChanged(() => this.TotalVessels);
                }
            }
        }


        public Nullable<System.Int32> AwtVesselApprovalsCount
        {
            get
            {
               return Entity == null ? null : Entity.AwtVesselApprovalsCount;
            }
               
            set
            {
                if (Entity != null)
                {
                    this.OnAwtVesselApprovalsCountChanging(ref value);
                     if (!Object.Equals(Entity.AwtVesselApprovalsCount, value))
                    {
                        Entity.AwtVesselApprovalsCount = value;
                        AddConditionalIsDirty();
                        this.OnAwtVesselApprovalsCountChanged();
                    }
				    this.RaisePropertyChanged(() => this.AwtVesselApprovalsCount);
                }
            }
        }


        public Nullable<System.Int32> AwtOfficeApprovalsCount
        {
            get
            {
               return Entity == null ? null : Entity.AwtOfficeApprovalsCount;
            }
               
            set
            {
                if (Entity != null)
                {
                    this.OnAwtOfficeApprovalsCountChanging(ref value);
                     if (!Object.Equals(Entity.AwtOfficeApprovalsCount, value))
                    {
                        Entity.AwtOfficeApprovalsCount = value;
                        AddConditionalIsDirty();
                        this.OnAwtOfficeApprovalsCountChanged();
                    }
				    this.RaisePropertyChanged(() => this.AwtOfficeApprovalsCount);
                }
            }
        }


        public Nullable<System.Int32> PendingSubmitLloydCount
        {
            get
            {
               return Entity == null ? null : Entity.PendingSubmitLloydCount;
            }
               
            set
            {
                if (Entity != null)
                {
                    this.OnPendingSubmitLloydCountChanging(ref value);
                     if (!Object.Equals(Entity.PendingSubmitLloydCount, value))
                    {
                        Entity.PendingSubmitLloydCount = value;
                        AddConditionalIsDirty();
                        this.OnPendingSubmitLloydCountChanged();
                    }
				    this.RaisePropertyChanged(() => this.PendingSubmitLloydCount);
                }
            }
        }


		/// <summary>
		/// Derived, not stored: it is true exactly when the entity's IdentityId is null, for
		/// example after IdentityId is set to null. No notification is raised for it when
		/// IdentityId changes.
		/// </summary>
		public bool IsAllIdentityRow
        {
            get
            {
                return Entity.IdentityId == null;
            }
        }

		
		
		#endregion

        #region Constructors

        /// <summary>
        /// Wraps a newly created empty response entity and forwards context and isStartMarkingDirty
        /// to the base together with two fixed true flags. It then runs OnCreated and OnInitialised
        /// in that order.
        /// </summary>
        public DigitalVerificationDashboardAllDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty) 
            : base(new DigitalVerificationDashboardAllDetailResponse(), context, true, isStartMarkingDirty, true) 
        {
            OnCreated();
			OnInitialised();
        }

        #endregion
        /// <summary>
        /// Partial hook declarations: each setter calls its Changing hook before the comparison and
        /// its Changed hook only after a real write. IdentityId and IdentityName use the hooks
        /// whose names say Office.
        /// </summary>
        partial void OnOfficeIdChanging(ref System.String value);
        partial void OnOfficeIdChanged();
        partial void OnOfficeNameChanging(ref System.String value);
        partial void OnOfficeNameChanged();
        partial void OnTotalVesselsChanging(ref Nullable<System.Int32> value);
        partial void OnTotalVesselsChanged();
        partial void OnAwtVesselApprovalsCountChanging(ref Nullable<System.Int32> value);
        partial void OnAwtVesselApprovalsCountChanged();
        partial void OnAwtOfficeApprovalsCountChanging(ref Nullable<System.Int32> value);
        partial void OnAwtOfficeApprovalsCountChanged();
        partial void OnPendingSubmitLloydCountChanging(ref Nullable<System.Int32> value);
        partial void OnPendingSubmitLloydCountChanged();
    }
}
