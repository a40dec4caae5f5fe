/*
 * Wraps a MakerDetail entity so a view can bind to its company fields and its CntId and CntDesc
 * fields through change-notifying properties. Each property reads straight from Entity. Each
 * setter writes back to Entity and calls AddConditionalIsDirty only when the value differs, then
 * raises a property-changed notification. The wrapper keeps no copy of the values, so edits made
 * here are visible to anything else holding the same MakerDetail instance. When Entity is null,
 * getters return null and setters do nothing.
 */
using System;
using System.Runtime.CompilerServices;
using Telerik.Windows.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// Defines no dirty tracking, Entity storage or notification of its own; AddConditionalIsDirty,
	/// RaisePropertyChanged and Entity are not declared in this class and are reached through this.
	/// </summary>
	public class MakerDetailViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.Common.MakerDetail>
	{
		
		///<summary>
		///The wrapper property representing the field MakerDetail.CmpId
		///</summary>
		public System.String CmpId
		{
			get
			{
				// A null entity yields null rather than throwing, so reading a property before an
				// entity is attached gives null instead of a NullReferenceException.
				return this.Entity != null ? this.Entity.CmpId : null;
			}
			set
			{
				// Without an entity the assignment is dropped and no notification is raised.
				if (this.Entity != null)
				{
					// object.Equals compares strings by value and case-sensitively, and treats
					// null and the empty string as different. Replacing null with "" marks the
					// wrapper dirty, and so does "ABC" over "abc", while assigning "abc" over
					// "abc" does not.
					if(!object.Equals(this.Entity.CmpId, value))
					{
						this.Entity.CmpId = value;
						this.AddConditionalIsDirty();
					}
					// The notification is raised even when the value was unchanged, so listeners
					// see every assignment made while an entity is present, but only real changes
					// reach the dirty flag.
					this.RaisePropertyChanged(() => CmpId);
				}
			}
		}
		
		///<summary>
		///The wrapper property representing the field MakerDetail.CmpName
		///</summary>
		public System.String CmpName
		{
			get
			{
				return this.Entity != null ? this.Entity.CmpName : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if(!object.Equals(this.Entity.CmpName, value))
					{
						this.Entity.CmpName = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => CmpName);
				}
			}
		}
		
		///<summary>
		///The wrapper property representing the field MakerDetail.CmpAddr
		///</summary>
		public System.String CmpAddr
		{
			get
			{
				return this.Entity != null ? this.Entity.CmpAddr : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if(!object.Equals(this.Entity.CmpAddr, value))
					{
						this.Entity.CmpAddr = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => CmpAddr);
				}
			}
		}
		
		///<summary>
		///The wrapper property representing the field MakerDetail.CmpTown
		///</summary>
		public System.String CmpTown
		{
			get
			{
				return this.Entity != null ? this.Entity.CmpTown : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if(!object.Equals(this.Entity.CmpTown, value))
					{
						this.Entity.CmpTown = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => CmpTown);
				}
			}
		}
		
		///<summary>
		///The wrapper property representing the field MakerDetail.CmpState
		///</summary>
		public System.String CmpState
		{
			get
			{
				return this.Entity != null ? this.Entity.CmpState : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if(!object.Equals(this.Entity.CmpState, value))
					{
						this.Entity.CmpState = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => CmpState);
				}
			}
		}
		
		///<summary>
		///The wrapper property representing the field MakerDetail.CmpPostCode
		///</summary>
		public System.String CmpPostCode
		{
			get
			{
				return this.Entity != null ? this.Entity.CmpPostCode : null;
			}
			set
			{
				if (this.Entity != null)
				{
					// No trimming is applied, so "ab1 " over "ab1" counts as a change and marks
					// the wrapper dirty.
					if(!object.Equals(this.Entity.CmpPostCode, value))
					{
						this.Entity.CmpPostCode = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => CmpPostCode);
				}
			}
		}
		
		///<summary>
		///The wrapper property representing the field MakerDetail.CmpFax
		///</summary>
		public System.String CmpFax
		{
			get
			{
				return this.Entity != null ? this.Entity.CmpFax : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if(!object.Equals(this.Entity.CmpFax, value))
					{
						this.Entity.CmpFax = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => CmpFax);
				}
			}
		}
		
		///<summary>
		///The wrapper property representing the field MakerDetail.CmpMobile
		///</summary>
		public System.String CmpMobile
		{
			get
			{
				return this.Entity != null ? this.Entity.CmpMobile : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if(!object.Equals(this.Entity.CmpMobile, value))
					{
						this.Entity.CmpMobile = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => CmpMobile);
				}
			}
		}
		
		///<summary>
		///The wrapper property representing the field MakerDetail.CmpTelephone
		///</summary>
		public System.String CmpTelephone
		{
			get
			{
				return this.Entity != null ? this.Entity.CmpTelephone : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if(!object.Equals(this.Entity.CmpTelephone, value))
					{
						this.Entity.CmpTelephone = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => CmpTelephone);
				}
			}
		}
		
		///<summary>
		///The wrapper property representing the field MakerDetail.CmpTelex
		///</summary>
		public System.String CmpTelex
		{
			get
			{
				return this.Entity != null ? this.Entity.CmpTelex : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if(!object.Equals(this.Entity.CmpTelex, value))
					{
						this.Entity.CmpTelex = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => CmpTelex);
				}
			}
		}
		
		///<summary>
		///The wrapper property representing the field MakerDetail.CmpEmail
		///</summary>
		public System.String CmpEmail
		{
			get
			{
				return this.Entity != null ? this.Entity.CmpEmail : null;
			}
			set
			{
				if (this.Entity != null)
				{
					// No format check is made; any string, null included, is stored exactly as
					// given.
					if(!object.Equals(this.Entity.CmpEmail, value))
					{
						this.Entity.CmpEmail = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => CmpEmail);
				}
			}
		}
		
		///<summary>
		///The wrapper property representing the field MakerDetail.CmpWww
		///</summary>
		public System.String CmpWww
		{
			get
			{
				return this.Entity != null ? this.Entity.CmpWww : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if(!object.Equals(this.Entity.CmpWww, value))
					{
						this.Entity.CmpWww = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => CmpWww);
				}
			}
		}
		
		///<summary>
		///The wrapper property representing the field MakerDetail.CmpNote
		///</summary>
		public System.String CmpNote
		{
			get
			{
				return this.Entity != null ? this.Entity.CmpNote : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if(!object.Equals(this.Entity.CmpNote, value))
					{
						this.Entity.CmpNote = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => CmpNote);
				}
			}
		}
		
		///<summary>
		///The wrapper property representing the field MakerDetail.CntDesc
		///</summary>
		public System.String CntDesc
		{
			get
			{
				return this.Entity != null ? this.Entity.CntDesc : null;
			}
			set
			{
				if (this.Entity != null)
				{
					if(!object.Equals(this.Entity.CntDesc, value))
					{
						this.Entity.CntDesc = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => CntDesc);
				}
			}
		}
		
		///<summary>
		///The wrapper property representing the field MakerDetail.CntId
		///</summary>
		public System.String CntId
		{
			get
			{
				return this.Entity != null ? this.Entity.CntId : null;
			}
			set
			{
				if (this.Entity != null)
				{
					// CntId and CntDesc are set independently; nothing here keeps the description
					// in step with the id.
					if(!object.Equals(this.Entity.CntId, value))
					{
						this.Entity.CntId = value;
						this.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged(() => CntId);
				}
			}
		}

		/// <summary>
		/// Chains with isStartMarkingDirty set to true; the three-argument overload is the one that
		/// lets the caller pass false.
		/// </summary>
		public MakerDetailViewModel(MakerDetail entity, INavigationContext context) : this(entity, context, true) { }
		/// <summary>
		/// Passes the caller's entity with false as the third base argument, where the context-only
		/// overload passes true along with a newly created MakerDetail; both overloads that pass
		/// arguments give true as the last one.
		/// </summary>
		public MakerDetailViewModel(MakerDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { }

		/// <summary>
		/// Chains with isStartMarkingDirty set to true.
		/// </summary>
		public MakerDetailViewModel(INavigationContext context) : this(context, true) { }
		/// <summary>
		/// Creates a fresh MakerDetail, so Entity is non-null from the start and the null guards in
		/// the properties do not come into play for wrappers built this way.
		/// </summary>
		public MakerDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new MakerDetail(), context, true, isStartMarkingDirty, true) { }
		/// <summary>
		/// Passes nothing to the base, so whether Entity is set depends entirely on
		/// BaseEntityWrapper; the properties' null checks cover the case where it is not.
		/// </summary>
		public MakerDetailViewModel() : base() { }
		
	}
}
