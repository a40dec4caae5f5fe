/*
 * Wraps a ReportLogDetails entity and exposes its five string fields for binding, each read and
 * written through the Entity held by the base class. Every getter returns null while no entity is
 * attached, and every setter then does nothing. When an entity is present, a setter stores a
 * differing value and calls AddConditionalIsDirty. It then raises the property's change
 * notification whether or not the value changed. Constructors either wrap a given entity or create
 * an empty one, with isStartMarkingDirty true unless passed.
 */
using System;

using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.TransitionEffects;

using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.Reporting;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// This is a view model to enable MVVM pattern and to expose directly the property to the binding framework.
    /// </summary>
    public partial class ReportLogDetailsViewModel : BaseEntityWrapper<ReportLogDetails>
    {
        #region Public Properties

		/// <summary>
		/// A null from this getter can mean either that the entity's LogId is null or that there is
		/// no entity at all.
		/// </summary>
		public string LogId
        {
            get
            {
                return ((Entity != null) ? Entity.LogId : null);
            }
            set
            {
                if (Entity != null)
                {
                    // Assigning null over null compares equal and skips both the store and
                    // AddConditionalIsDirty, while assigning "L2" over null or over "L1" stores
                    // the new value and calls it.
                    if (!object.Equals(Entity.LogId, value))
                    {
                        Entity.LogId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogId);
                }
            }
        }
        public string ReportId
        {
            get
            {
                return ((Entity != null) ? Entity.ReportId : null);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReportId, value))
                    {
                        Entity.ReportId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportId);
                }
            }
        }
        public string Description
        {
            get
            {
                return ((Entity != null) ? Entity.Description : null);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }
        /// <summary>
        /// User and UserRole are independent fields: setting one neither reads nor changes the
        /// other.
        /// </summary>
        public string User
        {
            get
            {
                return ((Entity != null) ? Entity.User : null);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.User, value))
                    {
                        Entity.User = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => User);
                }
            }
        }
        public string UserRole
        {
            get
            {
                return ((Entity != null) ? Entity.UserRole : null);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserRole, value))
                    {
                        Entity.UserRole = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UserRole);
                }
            }
        }
        #endregion
		#region Constructors
		
		/// <summary>
		/// Wraps an existing entity, sets isStartMarkingDirty to true and gives the base
		/// constructor false as its third argument.
		/// </summary>
		public ReportLogDetailsViewModel(ReportLogDetails entity, INavigationContext context) : this(entity, context, true)
		{
		}
		
		public ReportLogDetailsViewModel(ReportLogDetails entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
		{
		}
		
		public ReportLogDetailsViewModel(INavigationContext context) : this(context, true)
		{
		}
		
		/// <summary>
		/// Creates a fresh ReportLogDetails for the base class and passes true as the third
		/// argument, the only difference from the entity-taking overload besides where the entity
		/// comes from.
		/// </summary>
		public ReportLogDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ReportLogDetails(), context, true, isStartMarkingDirty, true)
		{
		}
		public ReportLogDetailsViewModel()
		{
		}
		#endregion
    }
}
