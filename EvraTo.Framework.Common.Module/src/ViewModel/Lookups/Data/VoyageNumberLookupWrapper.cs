using System.ComponentModel.DataAnnotations;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;

namespace  EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    /// <summary>
    /// Provides the lookup wrapper for the voyage number entry.
    /// </summary>
    public partial class VoyageNumberLookupWrapper : BaseScrollItem<VoyageNumberDetails>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VoyageNumberLookupWrapper" /> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        public VoyageNumberLookupWrapper(VoyageNumberDetails entity) : base(entity) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="VoyageNumberLookupWrapper" /> class.
        /// </summary>
        public VoyageNumberLookupWrapper()
        {
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
        }
    }
}
