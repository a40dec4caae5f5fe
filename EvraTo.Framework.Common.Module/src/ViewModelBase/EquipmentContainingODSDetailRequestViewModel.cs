/*
 * Exposes the vessel and component identifiers of an EquipmentContainingODSDetailRequest for
 * binding. Each setter writes through to the wrapped Entity and calls AddConditionalIsDirty only
 * when the value differs. It raises change notification whenever an Entity exists.
 */
using System.Windows;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// EquipmentContainingODSDetailRequest ViewModel class.
	/// </summary>
	public class EquipmentContainingODSDetailRequestViewModel : BaseEntityWrapper<EquipmentContainingODSDetailRequest>
	{
		#region Properties

		/// <summary>
		/// When Entity is null, the getter yields null and the setter discards the value without
		/// notifying.
		/// </summary>
		public string  VesselId
		{
			get
			{
                return Entity == null ? null : Entity.VesselId;
			}
			set
			{
                if (Entity != null)
				{
                    if (!Equals(Entity.VesselId, value))
					{
                        Entity.VesselId = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(()=>VesselId);
				}
			}
		}
		
		
		/// <summary>
		/// String equality here is ordinal and case-sensitive, so changing "abc" to "ABC" counts as
		/// a change and triggers AddConditionalIsDirty.
		/// </summary>
		public string  ComponentId
		{
			get
			{
                return Entity == null ? null : Entity.ComponentId;
			}
			set
			{
                if (Entity != null)
				{
                    if (!Equals(Entity.ComponentId, value))
					{
                        Entity.ComponentId = value;
						AddConditionalIsDirty();
					}
					
					RaisePropertyChanged(()=>ComponentId);
				}
			}
		}
		
		
		#endregion
	}
}
