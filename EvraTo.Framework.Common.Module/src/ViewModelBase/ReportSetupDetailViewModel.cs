/*
 * Wraps a ReportSetupDetail entity and surfaces five of its string fields for binding, each
 * forwarding to the entity held in Entity. Reads give null, and writes are ignored, while no
 * entity is attached. A write that changes the stored string updates the entity and calls
 * AddConditionalIsDirty. Every write made with an entity present ends in a change notification for
 * that property. Constructors either take an existing entity or create an empty one, and all but
 * the parameterless one pass isStartMarkingDirty on to the base class.
 */
using System;

using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.TransitionEffects;

using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// This is a view model to enable MVVM pattern and to expose directly the property to the binding framework.
    /// </summary>
    public class ReportSetupDetailViewModel : BaseEntityWrapper<ReportSetupDetail>
    {
        #region Public Properties

		/// <summary>
		/// Changing ReportSetupId only edits this entity's field; nothing here updates any other
		/// object that holds the same value.
		/// </summary>
		public string ReportSetupId
        {
            get
            {
                return ((Entity != null) ? Entity.ReportSetupId : null);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReportSetupId, value))
                    {
                        Entity.ReportSetupId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportSetupId);
                }
            }
        }
        public string OfficeCompanyID
        {
            get
            {
                return ((Entity != null) ? Entity.OfficeCompanyID : null);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OfficeCompanyID, value))
                    {
                        Entity.OfficeCompanyID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficeCompanyID);
                }
            }
        }
        public string ReportType
        {
            get
            {
                return ((Entity != null) ? Entity.ReportType : null);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReportType, value))
                    {
                        Entity.ReportType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportType);
                }
            }
        }
        public string ReportFileName
        {
            get
            {
                return ((Entity != null) ? Entity.ReportFileName : null);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReportFileName, value))
                    {
                        Entity.ReportFileName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportFileName);
                }
            }
        }
        /// <summary>
        /// Any string, including null, is stored as given when it differs from the current value,
        /// and the getter returns it unchanged.
        /// </summary>
        public string UserEmail
        {
            get
            {
                return ((Entity != null) ? Entity.UserEmail : null);
            }
            set
            {
                if (Entity != null)
                {
                    // With "a" stored, assigning "a" again only raises the notification, while
                    // assigning "b" also stores "b" and calls AddConditionalIsDirty.
                    if (!object.Equals(Entity.UserEmail, value))
                    {
                        Entity.UserEmail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserEmail);
                }
            }
        }
        #endregion
		#region Constructors
		
		/// <summary>
		/// Shortcut for the overload below with isStartMarkingDirty set to true.
		/// </summary>
		public ReportSetupDetailViewModel(ReportSetupDetail entity, INavigationContext context) : this(entity, context, true)
		{
		}
		
		public ReportSetupDetailViewModel(ReportSetupDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
		{
		}
		
		public ReportSetupDetailViewModel(INavigationContext context) : this(context, true)
		{
		}
		
		/// <summary>
		/// Creates an empty ReportSetupDetail and passes true as the base constructor's third
		/// argument, where the entity-taking overload passes false.
		/// </summary>
		public ReportSetupDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ReportSetupDetail(), context, true, isStartMarkingDirty, true)
		{
		}
		public ReportSetupDetailViewModel()
		{
		}
		#endregion
    }
}
