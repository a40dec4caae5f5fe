/*
 * Wraps an HDMComponentDetailResponse for display, and writes each bindable property through to
 * the entity, marking it dirty only on a real change. Every constructor ends in OnInitialised,
 * which builds two display-only values: Icon, a WPF PathGeometry parsed from the ComponentImage
 * path markup, and ComponentNameAndPosition, the name with the position appended in parentheses.
 * Both are computed once at construction and kept in private fields, so later changes to
 * ComponentImage, ComponentName or ComponentPosition through the setters do not refresh them.
 */
using System;
using System.Windows.Media;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class HDMComponentDetailResponseViewModel : BaseEntityWrapper<HDMComponentDetailResponse>
	{
        /// <summary>
        /// Wraps a new, empty record.
        /// </summary>
        public HDMComponentDetailResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new HDMComponentDetailResponse(), context, true)
        {
            // OnInitialised runs in each constructor after the base has stored the entity, so it
            // reads the wrapped record's name, position and image.
            OnInitialised();
        }

        /// <summary>
        /// Wraps the given record.
        /// </summary>
        public HDMComponentDetailResponseViewModel(HDMComponentDetailResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps the given record; <paramref name="isStartMarkingDirty"/> says whether changes are tracked from the start.
        /// </summary>
        public HDMComponentDetailResponseViewModel(HDMComponentDetailResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

		#region PrivateFields
		/// <summary>
		/// Gets or sets the IsSelected
		/// </summary>
		private bool _isSelected;

		/// <summary>
		/// The icon
		/// </summary>
		private PathGeometry _icon;

		/// <summary>
		/// The component name and position
		/// </summary>
		private string _componentNameAndPosition;
		#endregion PrivateFields

		#region ComponentId
		/// <summary>
		/// Gets or sets the ComponentId
		/// </summary>
		public string ComponentId
		{
			get { return Entity != null ? Entity.ComponentId : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.ComponentId, value))
					{
						Entity.ComponentId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => ComponentId);
				}
			}
		}

		#endregion ComponentId	
		
		#region ComponentName
		/// <summary>
		/// Gets or sets the ComponentName
		/// </summary>
		public string ComponentName
		{
			get { return Entity != null ? Entity.ComponentName : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.ComponentName, value))
					{
						Entity.ComponentName = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => ComponentName);
				}
			}
		}

		#endregion ComponentName	

		#region ComponentImage
		/// <summary>
		/// Gets or sets the ComponentImage
		/// </summary>
		public string ComponentImage
		{
			get { return Entity != null ? Entity.ComponentImage : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.ComponentImage, value))
					{
						Entity.ComponentImage = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => ComponentImage);
				}
			}
		}

		#endregion ComponentImage
	
		#region ComponentCode
		/// <summary>
		/// Gets or sets the ComponentCode
		/// </summary>
		public string ComponentCode
		{
			get { return Entity != null ? Entity.ComponentCode : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.ComponentCode, value))
					{
						Entity.ComponentCode = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => ComponentCode);
				}
			}
		}
		#endregion ComponentCode

		#region ComponentDefectCount
		/// <summary>
		/// Gets or sets the ComponentDefectCount
		/// </summary>
		public int ComponentDefectCount
		{
			// With no entity the count reads zero.
			get { return Entity != null ? Entity.ComponentDefectCount : 0; }
			set
			{
				if (Entity != null)
				{
					// Object.Equals compares the boxed int values, so assigning the same count
					// does not mark the record dirty.
					if (!Object.Equals(Entity.ComponentDefectCount, value))
					{
						Entity.ComponentDefectCount = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => ComponentDefectCount);
				}
			}
		}

		#endregion ComponentDefectCount	

		#region PgrId

		/// <summary>
		/// Gets or sets the PgrId
		/// </summary>
		public string PgrId
		{
			get { return Entity != null ? Entity.PgrId : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.PgrId, value))
					{
						Entity.PgrId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => PgrId);
				}
			}
		}

		#endregion PgrId	

		#region ComponentPosition
		/// <summary>
		/// Gets or sets the ComponentPosition
		/// </summary>
		public string ComponentPosition
		{
			get { return Entity != null ? Entity.ComponentPosition : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.ComponentPosition, value))
					{
						Entity.ComponentPosition = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => ComponentPosition);
				}
			}
		}

		#endregion ComponentPosition

		#region Private Methods
		/// <summary>
		/// On initialisation
		/// </summary>
		private void OnInitialised()
		{
			// An empty or whitespace image leaves Icon unset; otherwise the string is parsed as
			// path figure markup, and markup that Parse cannot read throws out of the constructor.
			if (!string.IsNullOrWhiteSpace(ComponentImage))
			{
				Icon = new PathGeometry() { Figures = PathFigureCollection.Parse(ComponentImage) };
			}

			// Starts with the bare name, so a missing position leaves just the name; for
			// ComponentName "Pump" and ComponentPosition "Aft" the result is "Pump (Aft)", while a
			// null name with that position gives " (Aft)".
			ComponentNameAndPosition = ComponentName;

			if (!string.IsNullOrWhiteSpace(ComponentPosition))
			{
				ComponentNameAndPosition = ComponentName + " (" + ComponentPosition + ")";
			}
		}
		#endregion Private Methods

        /// <summary>
        /// Set only during initialisation from ComponentImage; the setter raises notification on
        /// every assignment without comparing values.
        /// </summary>
        public PathGeometry Icon
        {
            get { return _icon; }
            set
            {
                _icon = value;
                RaisePropertyChanged(() => Icon);
            }
        }

        /// <summary>
        /// Display text derived once from ComponentName and ComponentPosition; it is not part of
        /// the entity and is not dirty-tracked.
        /// </summary>
        public string ComponentNameAndPosition
        {
            get { return _componentNameAndPosition; }
            set
            {
                _componentNameAndPosition = value;
                RaisePropertyChanged(() => ComponentNameAndPosition);
            }
        }
	}
}
