/*
 * Wraps an EntCatalogueHeaderDetail entity as bindable properties and adds validation for the
 * catalogue name, type and date range. Properties pass straight through to Entity and call
 * AddConditionalIsDirty on a real change. The Name and TypeId setters also call partial hooks that
 * other parts of the class may implement. CheckIfCatalogueExistAsync asks the purchasing data
 * service whether the trimmed name is taken and stores the answer in IsCatNameExist. The Name rule
 * then reads that flag, so it reflects the last completed check rather than the text as currently
 * typed.
 */
using System;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.EntityCatalogue;
using EvraTo.Framework.Common.ViewModel;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Purchasing;
using System.Threading;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EntCatalogueHeaderDetailViewModel : BaseEntityWrapper<EntCatalogueHeaderDetail>
	{
		#region IDrag
		#endregion

		private bool _isSparePart;
        /// <summary>
        /// This is the backing field for IsCatNameExist. It starts false, so the duplicate-name
        /// error cannot appear until a check has returned true.
        /// </summary>
        private bool _isCatNameExist;


        #region Refreshing Properties
        #endregion

        #region Properties

        /// <summary>
        /// Like every property here, reads give null when Entity is unset, and writes are ignored
        /// in that case.
        /// </summary>
        public string EchId
		{
		    get { return Entity == null ? null : Entity.EchId; } 
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.EchId, value))
					{
						Entity.EchId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EchId);
				}
			}
		}

		public string Name
		{
		    get { return Entity == null ? null : Entity.Name; } 
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Name, value))
					{
						Entity.Name = value;
						AddConditionalIsDirty();
					    // The hook runs after the entity already holds the new name and before
					    // PropertyChanged, so it sees the updated value. A partial method with no
					    // implementing declaration is removed together with its calls.
					    OnNameChanged();
                    }
					RaisePropertyChanged(() => Name);
				}
			}
		}

		public bool IsActive
		{
		    get { return Entity != null && Entity.IsActive; } 
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.IsActive, value))
					{
						Entity.IsActive = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsActive);
				}
			}
		}

		public string TypeId
		{
		    get { return Entity == null ? null : Entity.TypeId; } 
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.TypeId, value))
					{
						Entity.TypeId = value;
						AddConditionalIsDirty();
					    // The hook runs only on a real change, after the new TypeId is stored in
					    // the entity.
					    OnTypeIdChanged();
					}
					RaisePropertyChanged(() => TypeId);
				}
			}
		}

		public string Type
		{
		    get { return Entity == null ? null : Entity.Type; } 
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Type, value))
					{
						Entity.Type = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Type);
				}
			}
		}

		/// <summary>
		/// Reads false when Entity is unset, the same as an explicit false.
		/// </summary>
		public bool ReplicateToAllCoy
		{
		    get { return Entity != null && Entity.ReplicateToAllCoy; } 
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ReplicateToAllCoy, value))
					{
						Entity.ReplicateToAllCoy = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ReplicateToAllCoy);
				}
			}
		}

		public string EchMaker
		{
		    get { return Entity == null ? null : Entity.EchMaker; } 
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.EchMaker, value))
					{
						Entity.EchMaker = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EchMaker);
				}
			}
		}

		public string Maker
		{
		    get { return Entity == null ? null : Entity.Maker; } 
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Maker, value))
					{
						Entity.Maker = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Maker);
				}
			}
		}

		public string SerialNo
		{
		    get { return Entity == null ? null : Entity.SerialNo; } 
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.SerialNo, value))
					{
						Entity.SerialNo = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => SerialNo);
				}
			}
		}

		public string ModelNo
		{
		    get { return Entity == null ? null : Entity.ModelNo; } 
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ModelNo, value))
					{
						Entity.ModelNo = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ModelNo);
				}
			}
		}

		/// <summary>
		/// Reads null both when Entity is unset and when the entity has no date.
		/// </summary>
		public DateTime? FromDate
		{
		    get { return Entity == null ? default(DateTime?) : Entity.FromDate; } 
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.FromDate, value))
					{
						Entity.FromDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => FromDate);
				}
			}
		}

		public DateTime? ToDate
		{
		    get { return Entity == null ? default(DateTime?) : Entity.ToDate; } 
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ToDate, value))
					{
						Entity.ToDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ToDate);
				}
			}
		}

		public string CatalogueURL
		{
		    get { return Entity == null ? null : Entity.CatalogueURL; } 
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.CatalogueURL, value))
					{
						Entity.CatalogueURL = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CatalogueURL);
				}
			}
		}

		public string EquipmentName
		{
		    get { return Entity == null ? null : Entity.EquipmentName; } 
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.EquipmentName, value))
					{
						Entity.EquipmentName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EquipmentName);
				}
			}
		}
		#endregion
		
		#region Methods

		private async Task CheckIfCatalogueExistAsync(CancellationToken token)
		{
			// A null or empty name skips the request entirely, leaving IsCatNameExist at its
			// previous value.
			if (!string.IsNullOrEmpty(Name))
			{
				// The busy count is raised before the request and lowered in finally. This keeps
				// it balanced whether the call returns, is cancelled or throws.
				AddIsBusy();

				try
				{

					// The name is trimmed before sending and goes together with the current EchId.
					var request = new CheckEntityCatalogueNameExistsRequest { CatalogueName = Name.Trim(), CatalogueId = EchId };
					// On cancellation IsCatNameExist is left untouched. Any other exception passes
					// to the caller after the busy count is released.
					IsCatNameExist = await VMService.DataService.PurchasingDataserviceAPI.CheckEntityCatalogueNameExists(request, token);


				}
				catch (OperationCanceledException)
				{ }
				finally
				{
					RemoveIsBusy();
				}
			}
		}
        #endregion

        #region Validation

        private void AddValidationRule()
        {
            // A blank or whitespace-only name fails first. The duplicate message applies only when
            // EchId is blank, so a header with an EchId is never flagged as a duplicate by this
            // rule.
            AddPropertyValidation(() => Name, () =>
            {
                if (string.IsNullOrWhiteSpace(Name))
                {
                    return "Catalogue name is mandatory.";
                }
                else if (IsCatNameExist && string.IsNullOrWhiteSpace(EchId))
                {
                    return "Catalogue name already exists.";
                }

                return null;
            });

            // Only null is rejected here, so an empty string passes this rule.
            AddPropertyValidation(() => TypeId, () =>
           {
               if (TypeId == null)
               {
                   return "Catalogue type is mandatory.";
               }

               return null;
           });

            // FromDate is mandatory. Comparing nullable dates gives false when ToDate is null, so
            // an open-ended range passes. For example, day 10 to day 5 fails, while day 10 with no
            // ToDate passes.
            AddPropertyValidation(() => FromDate, () =>
            {
                if (FromDate == null)
                {
                    return "From date should not be empty.";
                }
                else if (FromDate > ToDate)
                {
                    return "From Date cannot be greater than or equal to To Date.";
                }

                return null;
            });

            // An empty ToDate is always accepted. A ToDate earlier than FromDate fails. When
            // FromDate is null the lifted comparison is false, so only the FromDate rule reports
            // an error.
            AddPropertyValidation(() => ToDate, () =>
           {
               if (ToDate != null && ToDate < FromDate)
               {
                   return "To Date cannot be less than or equal to From date.";
               }

               return null;
           });

        }
        #endregion
        /// <summary>
        /// These hooks are invoked by the Name and TypeId setters only after a real change.
        /// </summary>
        partial void OnNameChanged();
        partial void OnTypeIdChanged();

        /// <summary>
        /// Written by CheckIfCatalogueExistAsync and read by the Name validation rule. The setter
        /// notifies on every assignment, even when the value is unchanged.
        /// </summary>
        public bool IsCatNameExist
        {
            get { return _isCatNameExist; }
            set
            {
                _isCatNameExist = value;
                RaisePropertyChanged(() => IsCatNameExist);
            }
        }
    }
}
