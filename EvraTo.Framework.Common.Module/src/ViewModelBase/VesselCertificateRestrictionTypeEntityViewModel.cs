/*
 * Declares a view-model class with no base type and no members, so its instances carry no state.
 */
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.Common.Module.ViewModelBase {
    public class VesselCertificateRestrictionTypeEntityViewModel {
	}
}
