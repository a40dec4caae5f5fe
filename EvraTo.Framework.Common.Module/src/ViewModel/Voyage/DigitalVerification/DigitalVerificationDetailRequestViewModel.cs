/*
 * Wraps a DigitalVerificationDetailRequest so a view can fill its three string identifiers, VesId,
 * SpaId and EnhancedNoonReportId, through change-notifying properties. The three setters share one
 * sequence: a partial Changing hook may rewrite the value, and the entity is written and
 * AddConditionalIsDirty called only when the value differs by Object.Equals. A partial Changed
 * hook follows, and a notification is raised in every case where an entity exists. The constructor
 * supplies a fresh empty request, so every field starts at its entity default until set here.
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
    public partial  class DigitalVerificationDetailRequestViewModel : BaseEntityWrapper<DigitalVerificationDetailRequest>
    {					
		#region Properties

		public System.String VesId
        {
            get
            {
               return Entity == null ? null : Entity.VesId;
            }
               
            set
            {
                // Without an entity the assignment is dropped silently and no notification is
                // raised.
                if (Entity != null)
                {
                    this.OnVesIdChanging(ref value);
                     // Strings compare by content, ordinal and case-sensitive, so "A" over "a"
                     // counts as a change and goes through the write, AddConditionalIsDirty and
                     // OnVesIdChanged.
                     if (!Object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                        this.OnVesIdChanged();
                    }
				    this.RaisePropertyChanged(() => this.VesId);
                }
            }
        }


        public System.String SpaId
        {
            get
            {
               return Entity == null ? null : Entity.SpaId;
            }
               
            set
            {
                if (Entity != null)
                {
                    this.OnSpaIdChanging(ref value);
                     if (!Object.Equals(Entity.SpaId, value))
                    {
                        Entity.SpaId = value;
                        AddConditionalIsDirty();
                        this.OnSpaIdChanged();
                    }
				    this.RaisePropertyChanged(() => this.SpaId);
                }
            }
        }


        public System.String EnhancedNoonReportId
        {
            get
            {
               return Entity == null ? null : Entity.EnhancedNoonReportId;
            }
               
            set
            {
                if (Entity != null)
                {
                    this.OnEnhancedNoonReportIdChanging(ref value);
                     if (!Object.Equals(Entity.EnhancedNoonReportId, value))
                    {
                        Entity.EnhancedNoonReportId = value;
                        AddConditionalIsDirty();
                        this.OnEnhancedNoonReportIdChanged();
                    }
				    this.RaisePropertyChanged(() => this.EnhancedNoonReportId);
                }
            }
        }

		
		
		#endregion

        #region Constructors

        /// <summary>
        /// Passes context and isStartMarkingDirty through to the base along with two fixed true
        /// flags, then calls OnCreated before OnInitialised.
        /// </summary>
        public DigitalVerificationDetailRequestViewModel(INavigationContext context, bool isStartMarkingDirty) 
            : base(new DigitalVerificationDetailRequest(), context, true, isStartMarkingDirty, true) 
        {
            OnCreated();
			OnInitialised();
        }

        #endregion
        /// <summary>
        /// Hook declarations for the three setters; without an implementation elsewhere in the
        /// partial class, their calls compile away.
        /// </summary>
        partial void OnVesIdChanging(ref System.String value);
        partial void OnVesIdChanged();
        partial void OnSpaIdChanging(ref System.String value);
        partial void OnSpaIdChanged();
        partial void OnEnhancedNoonReportIdChanging(ref System.String value);
        partial void OnEnhancedNoonReportIdChanged();
    }
}
