/*
 * On initialisation, joins the CompanyTypes entries with ", " into CompanyType and raises its
 * change. For example, entries A and B give "A, B". A null or empty list leaves CompanyType
 * untouched.
 */
using System.Linq;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Extensions;
using Microsoft.Practices.ObjectBuilder2;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase.DocumentManager {
    public partial class DocumentFolderOfficeResponseViewModel : BaseEntityWrapper<DocumentFolderOfficeResponse> {
        #region Fields
        private string _companyType;

        #endregion

        #region Private Methods
        private void OnInitialised() {
            if (CompanyTypes != null && CompanyTypes.Any()) {
                CompanyType = CompanyTypes.JoinStrings(", ");
                RaisePropertyChanged(() => CompanyType);
            }
        }
        #endregion Private Methods
    }
}
