/*
 * Wraps a CompanyWithNoActivityResponse entity so that each of its seven string fields is exposed
 * as a bindable property. Every getter reads straight from Entity and returns null when no entity
 * is attached. Every setter writes through to Entity, calls the base AddConditionalIsDirty only
 * when the value actually changes, and then raises a change notification. The constructors either
 * take an existing entity or create an empty one, and pass a different third flag to the base
 * constructor for those two cases.
 */
using GalaSoft.MvvmLight;
using System;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase.ShipsureMaintainer.CompanyMaintainer
{
	public class CompanyWithNoActivityResponseViewModel : BaseEntityWrapper<CompanyWithNoActivityResponse>
	{

		/// <summary>
		/// All properties below follow one pattern: a null Entity yields null on read and turns a
		/// write into a no-op that raises no notification.
		/// </summary>
		public string CmpId
		{
			get
			{
				string result;
				if (this.Entity != null)
				{
					result = this.Entity.CmpId;
				}
				else
				{
					result = null;
				}
				return result;
			}
			set
			{
				if (this.Entity != null)
				{
					// The static object.Equals compares the strings by value and tolerates null on
					// either side, so writing null over null or "A" over "A" skips the dirty call.
					if (!object.Equals(this.Entity.CmpId, value))
					{
						this.Entity.CmpId = value;
                        base.AddConditionalIsDirty();
					}
					// This is raised even when the value was unchanged, so bindings refresh on
					// every write while an entity exists; only the dirty call is guarded by the
					// comparison.
					this.RaisePropertyChanged<string>(() => this.CmpId);
				}
			}
		}

		public string PsuppCmsId
		{
			get
			{
				string result;
				if (this.Entity != null)
				{
					result = this.Entity.PsuppCmsId;
				}
				else
				{
					result = null;
				}
				return result;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.PsuppCmsId, value))
					{
						this.Entity.PsuppCmsId = value;
                        base.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged<string>(() => this.PsuppCmsId);
				}
			}
		}

		public string CmpName
		{
			get
			{
				string result;
				if (this.Entity != null)
				{
					result = this.Entity.CmpName;
				}
				else
				{
					result = null;
				}
				return result;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.CmpName, value))
					{
						this.Entity.CmpName = value;
                        // Only a real change, such as "A" to "B", reaches AddConditionalIsDirty.
                        base.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged<string>(() => this.CmpName);
				}
			}
		}

		public string CmtIds
		{
			get
			{
				string result;
				if (this.Entity != null)
				{
					result = this.Entity.CmtIds;
				}
				else
				{
					result = null;
				}
				return result;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.CmtIds, value))
					{
						this.Entity.CmtIds = value;
                        base.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged<string>(() => this.CmtIds);
				}
			}
		}

		public string CmpEmail
		{
			get
			{
				string result;
				if (this.Entity != null)
				{
					result = this.Entity.CmpEmail;
				}
				else
				{
					result = null;
				}
				return result;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.CmpEmail, value))
					{
						this.Entity.CmpEmail = value;
                        base.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged<string>(() => this.CmpEmail);
				}
			}
		}

		public string CntId
		{
			get
			{
				string result;
				if (this.Entity != null)
				{
					result = this.Entity.CntId;
				}
				else
				{
					result = null;
				}
				return result;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.CntId, value))
					{
						this.Entity.CntId = value;
                        base.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged<string>(() => this.CntId);
				}
			}
		}

		public string CntDesc
		{
			get
			{
				string result;
				if (this.Entity != null)
				{
					result = this.Entity.CntDesc;
				}
				else
				{
					result = null;
				}
				return result;
			}
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.CntDesc, value))
					{
						this.Entity.CntDesc = value;
                        base.AddConditionalIsDirty();
					}
					this.RaisePropertyChanged<string>(() => this.CntDesc);
				}
			}
		}
		/// <summary>
		/// Forwards with isStartMarkingDirty defaulted to true.
		/// </summary>
		public CompanyWithNoActivityResponseViewModel(CompanyWithNoActivityResponse entity, INavigationContext context)
		: this(entity, context, true)
		{
		}

		/// <summary>
		/// Passes false as the third base argument because the caller supplies the entity; the
		/// overload that builds its own entity passes true instead.
		/// </summary>
		public CompanyWithNoActivityResponseViewModel(CompanyWithNoActivityResponse entity, INavigationContext context, bool isStartMarkingDirty)
		: base(entity, context, false, isStartMarkingDirty)
		{
		}

		public CompanyWithNoActivityResponseViewModel(INavigationContext context)
		: this(context, true)
		{
		}

		/// <summary>
		/// Creates a fresh empty CompanyWithNoActivityResponse and passes true as the third base
		/// argument, which is the only difference from the entity-taking overload.
		/// </summary>
		public CompanyWithNoActivityResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
		: base(new CompanyWithNoActivityResponse(), context, true, isStartMarkingDirty)
		{
		}

		/// <summary>
		/// Supplies no entity, so Entity is whatever the base parameterless constructor leaves; if
		/// that is null, every getter returns null and every setter does nothing.
		/// </summary>
		public CompanyWithNoActivityResponseViewModel()
		{
		}
	}
}
