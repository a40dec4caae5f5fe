/*
 * Builds a fixed, hard-coded list of fuel type lookups, each pairing an identifier code with a
 * display description, with no input, configuration or stored state involved.
 */
namespace EvraTo.Framework.Vessel.Model.Randomisers
{
    using System.Collections.Generic;

    using EvraTo.DataServices.Shared.Contracts.Common;

    public static class Randomiser
    {
        #region Public methods

        /// <summary>
        /// Creates a new list and new Lookup objects on every call, so a caller that edits the
        /// result does not affect later calls.
        /// </summary>
        public static List<Lookup> GetFuelTypes()
        {
            // The ten entries keep this written order, and identifiers are not contiguous, so
            // callers should not infer them by sequence.
            var vFuel = new List<Lookup>
                            {
                                new Lookup { Identifier = "D0003", Description = "DMB" },
                                new Lookup { Identifier = "F0010", Description = "RMA 10" },
                                new Lookup {Identifier = "F0012", Description = "RMB 30"},
                                new Lookup {Identifier = "F0014", Description = "RMD 80"},
                                new Lookup {Identifier = "D0015", Description = "IFO 380 CST"},
                                new Lookup{Identifier = "F0016", Description = "LSMGO"},
                                new Lookup {Identifier =  "F0017", Description = "CST380"},
                                new Lookup{Identifier = "F0018", Description = "HSHFO 380"},
                                new Lookup {Identifier = "F0019", Description = "LS HFO 380"},
                                new Lookup {Identifier = "F0020", Description = "380 CST LS"},
                            };
            return vFuel;
        }
        #endregion
    }
}
