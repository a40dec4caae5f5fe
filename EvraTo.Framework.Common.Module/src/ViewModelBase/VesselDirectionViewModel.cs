/*
 * Wraps a VesselDirection entity and exposes its two wave flags, scale, wave angle, wind angle and
 * wind direction in degrees as nullable properties for binding. Each getter reads straight from
 * the entity and yields null when no entity is attached. Each setter writes through only when an
 * entity exists, marks the wrapper dirty only when the stored value actually changes, and raises
 * PropertyChanged whenever an entity is present.
 */
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselDirectionViewModel : BaseEntityWrapper<VesselDirection>
    {
		#region Properties

		public bool? PdrIsDiagonalWave
		{
			get { return Entity?.PdrIsDiagonalWave; }
			// Equals compares the nullable values, so assigning null over null, or the same flag
			// again, does not mark the wrapper dirty.
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.PdrIsDiagonalWave, value))
					{
						Entity.PdrIsDiagonalWave = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PdrIsDiagonalWave);
				}
			}
		}

		public bool? PdrIsEastWestWave
		{
			get { return Entity?.PdrIsEastWestWave; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.PdrIsEastWestWave, value))
					{
						Entity.PdrIsEastWestWave = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PdrIsEastWestWave);
				}
			}
		}

		public int? PdrScale
		{
			get { return Entity?.PdrScale; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.PdrScale, value))
					{
						Entity.PdrScale = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PdrScale);
				}
			}
		}

		/// <summary>
		/// Equals on boxed decimals compares their numeric values, so 1.0 and 1.00 count as the
		/// same value and do not mark the wrapper dirty.
		/// </summary>
		public decimal? PdrWaveAngle
		{
			get { return Entity?.PdrWaveAngle; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.PdrWaveAngle, value))
					{
						Entity.PdrWaveAngle = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PdrWaveAngle);
				}
			}
		}

		public decimal? PdrWindAngle
		{
			get { return Entity?.PdrWindAngle; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.PdrWindAngle, value))
					{
						Entity.PdrWindAngle = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PdrWindAngle);
				}
			}
		}

		public decimal? PdrWindDirDeg
		{
			get { return Entity?.PdrWindDirDeg; }
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.PdrWindDirDeg, value))
					{
						Entity.PdrWindDirDeg = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => PdrWindDirDeg);
				}
			}
		}

		#endregion
	}
}
