/*
 * Exposes each field of a wrapped TechnicalDocumentEntityDetail as a bindable property that reads
 * from and writes through to the Entity held by the BaseEntityWrapper base. Every getter returns
 * its type's default while Entity is null, and every setter is ignored in that case. When Entity
 * exists, a setter stores the value and calls AddConditionalIsDirty only if object.Equals reports
 * a difference, then raises the change notification either way. The constructors forward to the
 * base constructor with either a caller's entity or a freshly created one, passing
 * isStartMarkingDirty and a flag that differs between those two paths.
 */
#region TechnicalDocumentEntityDetail View Model Base

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
	using System;
	using System.Linq.Expressions;
	using EvraTo.Framework.Common.ViewModel;
	using EvraTo.Framework.Common.Model.Purchasing;
	using EvraTo.Framework.Common.Services;

	public partial class TechnicalDocumentEntityDetailViewModel : BaseEntityWrapper<TechnicalDocumentEntityDetail>
	{
		#region Properties 
		/// <summary>
		/// object.Equals boxes both ints and compares their values, so writing the same number, for
		/// example 3 over 3, skips AddConditionalIsDirty but still raises the notification below.
		/// </summary>
		public int CloudStatus
		{
			get { return this.Entity != null ? this.Entity.CloudStatus : default(int); }
			set
			{
				if (this.Entity != null)
				{
					// Only a real difference reaches AddConditionalIsDirty, so reassigning an
					// unchanged value leaves the dirty tracking alone.
					if (!object.Equals(this.Entity.CloudStatus, value))
					{
						this.Entity.CloudStatus = value;
						this.AddConditionalIsDirty();
					}

					// Raised even when the value was unchanged, so bound views refresh after any
					// assignment; skipped entirely when Entity is null.
					this.RaisePropertyChanged(() => CloudStatus);
				}
			}
		}
		
		/// <summary>
		/// Strings compare by content through object.Equals, so null over null counts as equal, but
		/// an empty string over null counts as a change and reaches AddConditionalIsDirty.
		/// </summary>
		public string Comment
		{
			get { return this.Entity != null ? this.Entity.Comment : default(string); }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.Comment, value))
					{
						this.Entity.Comment = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => Comment);
				}
			}
		}
		
		public string CoyId
		{
			get { return this.Entity != null ? this.Entity.CoyId : default(string); }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.CoyId, value))
					{
						this.Entity.CoyId = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => CoyId);
				}
			}
		}
		
		public string CreatedBy
		{
			get { return this.Entity != null ? this.Entity.CreatedBy : default(string); }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.CreatedBy, value))
					{
						this.Entity.CreatedBy = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => CreatedBy);
				}
			}
		}
		
		public string DctId
		{
			get { return this.Entity != null ? this.Entity.DctId : default(string); }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.DctId, value))
					{
						this.Entity.DctId = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => DctId);
				}
			}
		}
		
		public string DocId
		{
			get { return this.Entity != null ? this.Entity.DocId : default(string); }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.DocId, value))
					{
						this.Entity.DocId = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => DocId);
				}
			}
		}
		
		public string Source
		{
			get { return this.Entity != null ? this.Entity.Source : default(string); }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.Source, value))
					{
						this.Entity.Source = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => Source);
				}
			}
		}
		
		public string SourceId
		{
			get { return this.Entity != null ? this.Entity.SourceId : default(string); }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.SourceId, value))
					{
						this.Entity.SourceId = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => SourceId);
				}
			}
		}
		
		public string TdcId
		{
			get { return this.Entity != null ? this.Entity.TdcId : default(string); }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.TdcId, value))
					{
						this.Entity.TdcId = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => TdcId);
				}
			}
		}
		
		public string Title
		{
			get { return this.Entity != null ? this.Entity.Title : default(string); }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.Title, value))
					{
						this.Entity.Title = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => Title);
				}
			}
		}
		
		/// <summary>
		/// byte[] has no value equality, so object.Equals compares references: assigning a new
		/// array with identical bytes counts as a change, while editing the existing array in place
		/// goes through no setter at all.
		/// </summary>
		public byte[] FileData
		{
			get { return this.Entity != null ? this.Entity.FileData : default(byte[]); }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.FileData, value))
					{
						this.Entity.FileData = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => FileData);
				}
			}
		}
		
		public string FileType
		{
			get { return this.Entity != null ? this.Entity.FileType : default(string); }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.FileType, value))
					{
						this.Entity.FileType = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => FileType);
				}
			}
		}
		
		public string OrderNo
		{
			get { return this.Entity != null ? this.Entity.OrderNo : default(string); }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.OrderNo, value))
					{
						this.Entity.OrderNo = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => OrderNo);
				}
			}
		}
		
		public string DatOriginator
		{
			get { return this.Entity != null ? this.Entity.DatOriginator : default(string); }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.DatOriginator, value))
					{
						this.Entity.DatOriginator = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => DatOriginator);
				}
			}
		}
		
		public string UpdatedBy
		{
			get { return this.Entity != null ? this.Entity.UpdatedBy : default(string); }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.UpdatedBy, value))
					{
						this.Entity.UpdatedBy = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => UpdatedBy);
				}
			}
		}
		
		public string CategoryName
		{
			get { return this.Entity != null ? this.Entity.CategoryName : default(string); }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.CategoryName, value))
					{
						this.Entity.CategoryName = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => CategoryName);
				}
			}
		}
		
		/// <summary>
		/// Stored on the entity itself and handled like any edited field, so toggling it also goes
		/// through AddConditionalIsDirty.
		/// </summary>
		public bool RefetchAfterSave
		{
			get { return this.Entity != null ? this.Entity.RefetchAfterSave : default(bool); }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.RefetchAfterSave, value))
					{
						this.Entity.RefetchAfterSave = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => RefetchAfterSave);
				}
			}
		}
		
		/// <summary>
		/// The comparison uses the category object's own Equals, which for a type without an
		/// override means reference identity, so a different instance holding the same data would
		/// count as a change.
		/// </summary>
		public DocCategoryEntityDetail DocCategory
		{
			get { return this.Entity != null ? this.Entity.DocCategory : default(DocCategoryEntityDetail); }
			set
			{
				if (this.Entity != null)
				{
					if (!object.Equals(this.Entity.DocCategory, value))
					{
						this.Entity.DocCategory = value;
						this.AddConditionalIsDirty();
					}

					this.RaisePropertyChanged(() => DocCategory);
				}
			}
		}
		
		#endregion
		#region Constructor
		/// <summary>
		/// Wraps an existing entity with isStartMarkingDirty defaulted to true by delegating to the
		/// three-argument overload.
		/// </summary>
		public TechnicalDocumentEntityDetailViewModel(TechnicalDocumentEntityDetail entity, INavigationContext context) : this(entity, context, true)
		{
		}

		/// <summary>
		/// Passes false as the third base argument for a supplied entity, where the new-entity
		/// constructor passes true; the fifth argument is true on both paths.
		/// </summary>
		public TechnicalDocumentEntityDetailViewModel(TechnicalDocumentEntityDetail entity, INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
		}

		/// <summary>
		/// Creates the view model around a new, empty entity with isStartMarkingDirty defaulted to
		/// true.
		/// </summary>
		public TechnicalDocumentEntityDetailViewModel(INavigationContext context) : this(context, true)
		{
		}

		/// <summary>
		/// Builds a fresh TechnicalDocumentEntityDetail for this wrapper, so the properties can be
		/// read and written immediately instead of falling back to defaults.
		/// </summary>
		public TechnicalDocumentEntityDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new TechnicalDocumentEntityDetail(), context, true, isStartMarkingDirty, true)
		{
		}

		/// <summary>
		/// Runs the base class's parameterless constructor and supplies no entity of its own; while
		/// Entity stays null the getters return defaults and the setters do nothing.
		/// </summary>
		public TechnicalDocumentEntityDetailViewModel()
		{

		}
		#endregion
	}
}
#endregion
