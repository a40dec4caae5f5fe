/*
 * Exposes the fields of a wrapped InspectionTypeLookup as bindable properties on a partial view
 * model built on BaseEntityWrapper. Reads come straight from Entity and writes go back to it. The
 * base class is asked to mark the wrapper dirty only when a stored value really changes, and a
 * change notification follows every write. Equals matches two wrappers by InspectiontypeId alone.
 */
using System;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InspectionTypeLookupViewModel : BaseEntityWrapper<InspectionTypeLookup>
    {
		public string InspectionType
		{
			// Returns null instead of throwing while Entity is null, so bindings can read at any
			// time.
			get { return (null != Entity ? Entity.InspectionType : default(string)); }
			set
			{
				// With no entity the assignment is dropped and nothing is raised.
				if (null != Entity)
				{
					// object.Equals treats two nulls as equal and compares strings by value, so
					// assigning "X" over "X", or null over null, leaves the dirty state untouched.
					if (!object.Equals(Entity.InspectionType, value))
					{
						Entity.InspectionType = value;
						AddConditionalIsDirty();
					}

					// Raised even when the value was unchanged, so listeners hear every
					// assignment, not only real edits.
					RaisePropertyChanged(() => InspectionType);
				}
			}
		}
		public string InspectiontypeId
		{
			get { return (null != Entity ? Entity.InspectiontypeId : default(string)); }
			set
			{
				if (null != Entity)
				{
					if (!object.Equals(Entity.InspectiontypeId, value))
					{
						Entity.InspectiontypeId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => InspectiontypeId);
				}
			}
		}
		public string VrpAbbr
		{
			get { return (null != Entity ? Entity.VrpAbbr : default(string)); }
			set
			{
				if (null != Entity)
				{
					if (!object.Equals(Entity.VrpAbbr, value))
					{
						Entity.VrpAbbr = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => VrpAbbr);
				}
			}
		}
		public string VrpApplicableFor
		{
			get { return (null != Entity ? Entity.VrpApplicableFor : default(string)); }
			set
			{
				if (null != Entity)
				{
					if (!object.Equals(Entity.VrpApplicableFor, value))
					{
						Entity.VrpApplicableFor = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => VrpApplicableFor);
				}
			}
		}
		public string VrpOther3
		{
			get { return (null != Entity ? Entity.VrpOther3 : default(string)); }
			set
			{
				if (null != Entity)
				{
					if (!object.Equals(Entity.VrpOther3, value))
					{
						Entity.VrpOther3 = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => VrpOther3);
				}
			}
		}
		public string VrpType3
		{
			get { return (null != Entity ? Entity.VrpType3 : default(string)); }
			set
			{
				if (null != Entity)
				{
					if (!object.Equals(Entity.VrpType3, value))
					{
						Entity.VrpType3 = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => VrpType3);
				}
			}
		}
		public string VRP_Abbr
		{
			get { return (null != Entity ? Entity.VRP_Abbr : default(string)); }
			set
			{
				if (null != Entity)
				{
					if (!object.Equals(Entity.VRP_Abbr, value))
					{
						Entity.VRP_Abbr = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => VRP_Abbr);
				}
			}
		}
        public bool HasMappedQuestions
        {
            // A missing entity reads as false, which cannot be told apart from a flag that is
            // really off.
            get { return (null != Entity ? Entity.HasMappedQuestions : default(bool)); }
            set
            {
                if (null != Entity)
                {
                    if (!object.Equals(Entity.HasMappedQuestions, value))
                    {
                        Entity.HasMappedQuestions = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HasMappedQuestions);
                }
            }
        }




        #region Constructors

        public InspectionTypeLookupViewModel(InspectionTypeLookup entity, INavigationContext context)
            : this(entity, context, true)
		{ }

		/// <summary>
		/// Passes false as the third base argument, where the constructors that build their own
		/// InspectionTypeLookup pass true; the last flag is true in both.
		/// </summary>
		public InspectionTypeLookupViewModel(InspectionTypeLookup entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{ }

		public InspectionTypeLookupViewModel(INavigationContext context)
			: this(context, true)
		{ }

		public InspectionTypeLookupViewModel(INavigationContext context, bool isStartMarkingDirty)
			: base(new InspectionTypeLookup(), context, true, isStartMarkingDirty, true)
		{ }

        public InspectionTypeLookupViewModel() { }

        #endregion

        /// <summary>
        /// Compares only InspectiontypeId with string value equality, which is case-sensitive, so
        /// two wrappers whose ids are both null count as equal. vm must not be null, since its
        /// property is read directly.
        /// </summary>
        public bool Equals(InspectionTypeLookupViewModel vm)
        {
            return object.Equals(vm.InspectiontypeId, this.InspectiontypeId);
        }
    }
}
