/*
 * Wraps an EnvironmentAdditionalAttributeResponse for binding. Its logbook and event properties
 * write into the wrapped entity, add the dirty mark only on real changes, and raise change
 * notifications whenever an entity is present. A lazily created command opens the
 * mapped-additional-details dialog for this item, and it is enabled only while MappedEventCount is
 * nonzero.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.EnvironmentalManagement.ORB_Maintainer;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class EnvironmentAdditionalAttributeResponseViewModel : BaseEntityWrapper<EnvironmentAdditionalAttributeResponse>
	{
		public string LogbookTypeId
		{
			get
			{
				return ((base.Entity != null) ? base.Entity.LogbookTypeId : null);
			}
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.LogbookTypeId, value))
					{
						base.Entity.LogbookTypeId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<string>(() => LogbookTypeId);
				}
			}
		}

		public string EntId
		{
			get
			{
				return ((base.Entity != null) ? base.Entity.EntId : null);
			}
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.EntId, value))
					{
						base.Entity.EntId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<string>(() => EntId);
				}
			}
		}

		public string EventName
		{
			get
			{
				return ((base.Entity != null) ? base.Entity.EventName : null);
			}
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.EventName, value))
					{
						base.Entity.EventName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<string>(() => EventName);
				}
			}
		}

		public string LogbookTypeName
		{
			get
			{
				return ((base.Entity != null) ? base.Entity.LogbookTypeName : null);
			}
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.LogbookTypeName, value))
					{
						base.Entity.LogbookTypeName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<string>(() => LogbookTypeName);
				}
			}
		}

		public int MappedEventCount
		{
			get
			{
				// Reads 0 when there is no entity, which also disables the mapped-details command.
				return (base.Entity != null) ? base.Entity.MappedEventCount : 0;
			}
			set
			{
				if (base.Entity != null)
				{
					if (!object.Equals(base.Entity.MappedEventCount, value))
					{
						base.Entity.MappedEventCount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<int>(() => MappedEventCount);
				}
			}
		}

		private RelayCommand _noOfMappedDetailsCommand;

		public RelayCommand NoOfMappedDetailsCommand
		{
			get
			{
				// Built once and cached, so every binding shares one command instance.
				return _noOfMappedDetailsCommand ?? (_noOfMappedDetailsCommand = new RelayCommand(OpenMappedDetails, CanOpenMappedDetails));
			}
		}

		private void OpenMappedDetails()
		{
			// Passes this wrapper itself, together with its navigation context, so the dialog
			// receives the same instance rather than just its entity.
			base.VMService.ModuleNavigationService.MarineMaintenance.NavigateToMappedAdditionalDetailsDialog(base.NavigationContext, this);
		}

		private bool CanOpenMappedDetails()
		{
			// Any nonzero count enables the command, including a negative one; only 0 disables it.
			return MappedEventCount != 0;
		}
	}
}
