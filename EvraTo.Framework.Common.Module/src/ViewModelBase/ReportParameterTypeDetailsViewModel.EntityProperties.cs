/*
 * Presents a ReportParameterTypeDetails entity through three string properties and one flag, each
 * delegating to the entity kept in Entity by the base class. With no entity attached, the strings
 * read as null, IsBaseType reads as false, and assignments are discarded. A setter calls
 * AddConditionalIsDirty only on a real change and raises the change notification on every
 * assignment made with an entity present. Four of the five constructors reach the base
 * constructor, with either a supplied entity or a newly created one.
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
    public partial class ReportParameterTypeDetailsViewModel : BaseEntityWrapper<ReportParameterTypeDetails>
    {
        #region Public Properties

		public string Identifier
        {
            get
            {
                return ((Entity != null) ? Entity.Identifier : null);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Identifier, value))
                    {
                        Entity.Identifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Identifier);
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
        public string ParameterType
        {
            get
            {
                return ((Entity != null) ? Entity.ParameterType : null);
            }
            set
            {
                if (Entity != null)
                {
                    // The comparison is ordinal and case-sensitive, so "Int" over "int" counts as
                    // a change and calls AddConditionalIsDirty.
                    if (!object.Equals(Entity.ParameterType, value))
                    {
                        Entity.ParameterType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParameterType);
                }
            }
        }
        /// <summary>
        /// Returns false when there is no entity, the same as a stored false; assigning false over
        /// false skips AddConditionalIsDirty because the boxed values compare equal.
        /// </summary>
        public bool IsBaseType
        {
            get
            {
                return ((Entity != null) ? Entity.IsBaseType : false);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsBaseType, value))
                    {
                        Entity.IsBaseType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsBaseType);
                }
            }
        }
        #endregion
		#region Constructors
		
		public ReportParameterTypeDetailsViewModel(ReportParameterTypeDetails entity, INavigationContext context) : this(entity, context, true)
		{
		}
		
		public ReportParameterTypeDetailsViewModel(ReportParameterTypeDetails entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
		{
		}
		
		public ReportParameterTypeDetailsViewModel(INavigationContext context) : this(context, true)
		{
		}
		
		/// <summary>
		/// Builds a new, empty ReportParameterTypeDetails for the base class and passes true as the
		/// third argument, where the entity-taking constructors pass false.
		/// </summary>
		public ReportParameterTypeDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ReportParameterTypeDetails(), context, true, isStartMarkingDirty, true)
		{
		}
		/// <summary>
		/// Reaches no base constructor that takes an entity, so Entity starts as the base class's
		/// parameterless constructor leaves it.
		/// </summary>
		public ReportParameterTypeDetailsViewModel()
		{
		}
		#endregion
    }
}
