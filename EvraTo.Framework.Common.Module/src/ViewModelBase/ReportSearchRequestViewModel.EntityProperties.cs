/*
 * Binds to a ReportSearchRequest entity through five string properties that each read and write
 * the matching field of Entity. The getters return null if there is no entity, and the setters
 * then ignore the value. Each setter compares the old and new values with object.Equals, and only
 * when they differ does it write the new value and call AddConditionalIsDirty. It raises the
 * change notification for every assignment made with an entity present. The two context-only
 * constructors build a new ReportSearchRequest, while the other two wrap the one passed in.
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
    public partial class ReportSearchRequestViewModel : BaseEntityWrapper<ReportSearchRequest>
    {
        #region Public Properties

		public string ReportName
        {
            get
            {
                return ((Entity != null) ? Entity.ReportName : null);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReportName, value))
                    {
                        Entity.ReportName = value;
                        AddConditionalIsDirty();
                    }
                    // Placed outside the equality check, so this runs for repeated assignments of
                    // the same value as well.
                    RaisePropertyChanged(() => ReportName);
                }
            }
        }
        public string FileName
        {
            get
            {
                return ((Entity != null) ? Entity.FileName : null);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FileName, value))
                    {
                        Entity.FileName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FileName);
                }
            }
        }
        public string SpName
        {
            get
            {
                return ((Entity != null) ? Entity.SpName : null);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SpName, value))
                    {
                        Entity.SpName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SpName);
                }
            }
        }
        /// <summary>
        /// Keyword is stored exactly as given, with no trimming or case change, so " x" and "x" are
        /// different values and switching between them calls AddConditionalIsDirty.
        /// </summary>
        public string Keyword
        {
            get
            {
                return ((Entity != null) ? Entity.Keyword : null);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Keyword, value))
                    {
                        Entity.Keyword = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Keyword);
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
        #endregion
		#region Constructors
		
		/// <summary>
		/// Delegates to the three-argument constructor with isStartMarkingDirty true, so a caller
		/// wanting a different starting flag must use that overload directly.
		/// </summary>
		public ReportSearchRequestViewModel(ReportSearchRequest entity, INavigationContext context) : this(entity, context, true)
		{
		}
		
		public ReportSearchRequestViewModel(ReportSearchRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
		{
		}
		
		public ReportSearchRequestViewModel(INavigationContext context) : this(context, true)
		{
		}
		
		/// <summary>
		/// Hands the base constructor a new ReportSearchRequest and true as the third argument,
		/// versus false when an entity is supplied.
		/// </summary>
		public ReportSearchRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ReportSearchRequest(), context, true, isStartMarkingDirty, true)
		{
		}
		/// <summary>
		/// Leaves Entity as set by the base class's parameterless constructor; every getter above
		/// copes with it being null.
		/// </summary>
		public ReportSearchRequestViewModel()
		{
		}
		#endregion
    }
}
