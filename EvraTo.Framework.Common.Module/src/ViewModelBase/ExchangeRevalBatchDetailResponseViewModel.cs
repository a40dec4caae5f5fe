/*
 * Wraps an exchange-revaluation batch detail for display, passing its four text fields through to
 * the entity, marking dirty only on a real change. Only the constructor that takes the context
 * first also fills ErrorsList, by splitting the description into lines when the batch status is
 * not the posted key.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ExchangeRevalBatchDetailResponseViewModel : BaseEntityWrapper<ExchangeRevalBatchDetailResponse>
    {
		/// <summary>
		/// Gets or sets the CoyId property.
		/// </summary>
		public String CoyId
		{
			get => Entity?.CoyId ?? default(String);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CoyId, value))
					{
						Entity.CoyId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CoyId);
				}
			}
		}
		/// <summary>
		/// Gets or sets the AccCompanyName property.
		/// </summary>
		public String AccCompanyName
		{
			get => Entity?.AccCompanyName ?? default(String);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.AccCompanyName, value))
					{
						Entity.AccCompanyName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AccCompanyName);
				}
			}
		}
		/// <summary>
		/// Gets or sets the StatusId property.
		/// </summary>
		public String StatusId
		{
			get => Entity?.StatusId ?? default(String);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.StatusId, value))
					{
						Entity.StatusId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => StatusId);
				}
			}
		}
		/// <summary>
		/// Gets or sets the Description property.
		/// </summary>
		public String Description
		{
			get => Entity?.Description ?? default(String);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Description, value))
					{
						Entity.Description = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Description);
				}
			}
		}

        /// <summary>
        /// Stays null unless the context-first constructor finds a description on a batch that is
        /// not posted.
        /// </summary>
        private System.Collections.Generic.List<string> _errorsList;

        /// <summary>
        /// The error messages of a batch that did not post, one per line of its description.
        /// </summary>
        public System.Collections.Generic.List<string> ErrorsList
        {
            get { return _errorsList; }
            set { Set(() => ErrorsList, ref _errorsList, value); }
        }

        /// <summary>
        /// Sets up the wrapper only; ErrorsList stays null on this path.
        /// </summary>
        public ExchangeRevalBatchDetailResponseViewModel(ExchangeRevalBatchDetailResponse entity, INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        /// <summary>
        /// The swapped argument order is what tells this overload apart; it runs the plain
        /// constructor first, then builds the error lines.
        /// </summary>
        public ExchangeRevalBatchDetailResponseViewModel(INavigationContext context, ExchangeRevalBatchDetailResponse entity)
            : this(entity, context)
        {
            // A null entity, an empty description or a status equal to the posted key leaves
            // ErrorsList null.
            if (entity != null && !string.IsNullOrEmpty(entity.Description) && entity.StatusId != EnumsHelper.GetKeyValue(IssueBatchStatusMaster.Posted))
            {
                // Splits on '\n' only and drops empty pieces: "Rate missing\n\nAccount closed"
                // gives two entries, while "a\r\nb" keeps the '\r' in "a\r".
                ErrorsList = new System.Collections.Generic.List<string>(entity.Description.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
            }
        }
    }
}
