using System;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// View model for deleting or rejecting a hotel defect. A comment is required for either
	/// action.
	/// </summary>
	public class DeleteRejectHotelDefectViewModel : BaseEntityWrapper<DeleteRejectHotelDefect>
	{
        /// <summary>
        /// Wraps a new, empty record.
        /// </summary>
        public DeleteRejectHotelDefectViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new DeleteRejectHotelDefect(), context, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps a new, empty record; <paramref name="isStartMarkingDirty"/> says whether changes are tracked from the start.
        /// </summary>
        public DeleteRejectHotelDefectViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new DeleteRejectHotelDefect(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

		private void OnInitialised()
		{
			CreateValidation();
		}

		/// <summary>
		///  Create Validation rules
		/// </summary>
		private void CreateValidation()
		{
			// A comment of only whitespace counts as blank and shows the resource message.
			AddPropertyValidation(() => Comment, () => (string.IsNullOrWhiteSpace(Comment) ? Messages.HmmCommentBlankMessage : string.Empty));
		}

		#region HdwId

		/// <summary>
		/// Gets or sets the HdwId
		/// </summary>
		public string HdwId
		{
			get { return Entity != null ? Entity.HdwId : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.HdwId, value))
					{
						Entity.HdwId = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => HdwId);
				}
			}
		}

		#endregion HdwId	
		
		#region Comment
		/// <summary>
		/// Gets or sets the Comment
		/// </summary>
		public string Comment
		{
			get { return Entity != null ? Entity.Comment : null; }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.Comment, value))
					{
						Entity.Comment = value;
						AddConditionalIsDirty();
					}

					RaisePropertyChanged(() => Comment);
				}
			}
		}

		#endregion Comment	
	}
}
