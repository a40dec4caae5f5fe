/*
 * Exposes the three string fields of a ReportStandardControl entity, reading and writing through
 * the base class's Entity. All three return null without an entity, and assigning to them then has
 * no effect. A changed value is stored and followed by AddConditionalIsDirty. Every assignment
 * made with an entity present then raises the change notification. Constructors wrap a supplied
 * control or a new one, with isStartMarkingDirty defaulting to true.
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
    public partial class ReportStandardControlViewModel : BaseEntityWrapper<ReportStandardControl>
    {
        #region Public Properties

		/// <summary>
		/// ControlId, ControlDescription and ControlTitle are stored separately, so editing one
		/// never touches the other two.
		/// </summary>
		public string ControlId
        {
            get
            {
                return ((Entity != null) ? Entity.ControlId : null);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ControlId, value))
                    {
                        Entity.ControlId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ControlId);
                }
            }
        }
        public string ControlDescription
        {
            get
            {
                return ((Entity != null) ? Entity.ControlDescription : null);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ControlDescription, value))
                    {
                        Entity.ControlDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ControlDescription);
                }
            }
        }
        public string ControlTitle
        {
            get
            {
                return ((Entity != null) ? Entity.ControlTitle : null);
            }
            set
            {
                // When Entity is null this block is bypassed, so the assignment has no effect:
                // nothing is stored, AddConditionalIsDirty is not called and no notification is
                // raised.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ControlTitle, value))
                    {
                        Entity.ControlTitle = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ControlTitle);
                }
            }
        }
        #endregion
		#region Constructors
		
		/// <summary>
		/// Wraps an existing control; the base constructor receives false as its third argument and
		/// true for isStartMarkingDirty.
		/// </summary>
		public ReportStandardControlViewModel(ReportStandardControl entity, INavigationContext context) : this(entity, context, true)
		{
		}
		
		public ReportStandardControlViewModel(ReportStandardControl entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
		{
		}
		
		public ReportStandardControlViewModel(INavigationContext context) : this(context, true)
		{
		}
		
		public ReportStandardControlViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ReportStandardControl(), context, true, isStartMarkingDirty, true)
		{
		}
		/// <summary>
		/// Passes no entity to the base class, so Entity is whatever its parameterless constructor
		/// leaves.
		/// </summary>
		public ReportStandardControlViewModel()
		{
		}
		#endregion
    }
}
