namespace EvraTo.Framework.Security {
    /// <summary>
    ///     RoleRightsBasedAction
    /// </summary>
    public class RoleRightsBasedAction {
        /// <summary>
        /// 编辑- GuidRole
        /// </summary>
        public const string EditRole = "5DD44368-D429-4A2C-B17F-099E4529EEE7";

        /// <summary>
        /// 映射模块权限
        /// </summary>
        public const string MapModuleAccess = "FAF71F6F-B105-4890-B31D-E9316F2838C9";

        /// <summary>
        /// 映射控件权限
        /// </summary>
        public const string MapControlAccess = "25060D5C-6F7D-4901-86F9-C4FB78CD12D9";

        /// <summary>
        /// 编辑 - 控件
        /// </summary>
        public const string EditControls = "412C8C2A-10CF-450E-BE79-B36E9B1899B6";

        /// <summary>
        /// 映射角色控件权限
        /// </summary>
        public const string MapRoleRightsToControl = "62B84F55-45FD-4D7C-8B70-A70B2D8655A8";

        /// <summary>
        /// 添加技术船队信息
        /// </summary>
        public const string AddTechnicalFleet = "F947B35B-6CDA-4451-AD79-9A9E60D1B035";

        /// <summary>
        /// 编辑技术船队
        /// </summary>
        public const string EditTechnicalFleet = "275EF206-D7F5-483D-A5C8-37DF8684DEB7";

        /// <summary>
        /// 给用户分配技术船队权限
        /// </summary>
        public const string MapUserToTechnicalFleet = "727A9E42-BBB6-4C74-A55C-34B5CE7DA39B";

        /// <summary>
        /// 添加资金申请船队信息
        /// </summary>
        public const string AddFundRequestFleet = "144D27AB-5190-4841-8646-206C836366E8";

        /// <summary>
        /// 编辑资金申请船队
        /// </summary>
        public const string EditFundRequestFleet = "E157F931-B210-41F2-8315-875A8407F2A2";

        /// <summary>
        /// 给用户分配资金申请船队权限
        /// </summary>
        public const string MapUserToFundRequestFleet = "9E586B56-E650-48BE-817D-C62202568FD1";

        /// <summary>
        /// 给用户分配账户船队权限
        /// </summary>
        public const string MapUserToPostFixtureFleet = "38B74FA7-1D0D-44E0-BC5D-CBA1EBC2C8B3";

        /// <summary>
        /// 编辑账户船队
        /// </summary>
        public const string EditPostFixtureFleet = "7A78BA4C-22B3-4CA0-90FC-6EB6271F7C96";

        /// <summary>
        /// 添加账户船队信息
        /// </summary>
        public const string AddPostFixtureFleet = "DDB1D217-E015-4E3D-9796-A6F73495D787";

        /// <summary>
        /// 编辑模块
        /// </summary>
        public const string EditModule = "24BC21F8-F2B2-4895-B448-36F2EF3904C5";

        /// <summary>
        /// 映射模块权限
        /// </summary>
        public const string MapRoleRightsToModule = "E5110C5D-C2ED-442D-9F58-31ED50BA5FC2";

        /// <summary>
        /// 添加用户
        /// </summary>
        public const string AddUser = "3086A01E-D0B5-4BEF-8503-8ECD1DDE720B";

        /// <summary>
        /// 编辑用户
        /// </summary>
        public const string EditUser = "B8D9F414-3240-4B5C-AE72-6C54A1F87E21";

        /// <summary>
        /// 添加office用户
        /// </summary>
        public const string AddOfficeUser = "BC4D744D-189B-4AE2-A1AF-1DFF5807488C";

        /// <summary>
        /// 编辑office用户
        /// </summary>
        public const string EditOfficeUser = "8B31C250-EB01-4CAD-8606-9FB854349DC3";

        /// <summary>
        /// 映射角色用户
        /// </summary>
        public const string MapRoleRightsToUser = "839D6144-B7AA-48C4-A155-14ABC0F595AD";

        /// <summary>
        /// 编辑 - 更改站点详细信息
        /// </summary>
        public const string ChangeSiteDetail = "3EE7BB4F-C625-46A1-B310-1F6F37ACABF2";

        /// <summary>
        /// 编辑 - 更改PCN号码
        /// </summary>
        public const string ChangePCNNumber = "431EFD34-ADF4-48BD-84A2-136ADC44D5F1";

        /// <summary>
        /// 编辑 - 重置用户密码
        /// </summary>
        public const string ResetUserPassword = "5ABDB29B-FBEB-42CA-98AF-5BCB4506049E";

        /// <summary>
        /// 添加Office船队
        /// </summary>
        public const string AddOfficeFleet = "29E838CB-87BA-40F4-B4F7-428619A5B138";

        /// <summary>
        /// 编辑Office船队
        /// </summary>
        public const string EditOfficeFleet = "3E0668EF-1CC2-4507-9F28-FAC0AB090200";

        /// <summary>
        /// 添加用户船队
        /// </summary>
        public const string AddUserFleet = "AD167786-2F89-433A-9500-481EBEEA2C2A";

        /// <summary>
        /// 编辑用户船队
        /// </summary>
        public const string EditUserFleet = "E238AA19-1BD4-4AC2-9FFE-393ABD1EE4CF";

        /// <summary>
        /// 添加客户船队
        /// </summary>
        public const string AddClientFleet = "9F3AA17F-5A3F-4F98-9692-C7D99F4795A8";

        /// <summary>
        /// 编辑客户船队
        /// </summary>
        public const string EditClientFleet = "968FBFED-E95A-4F44-8062-96DE992454BC";

        /// <summary>
        /// 给用户分配客户船队权限
        /// </summary>
        public const string MapUserToClientFleet = "53E44DDB-E97C-47EE-8C2B-88FAA1672D2A";

        /// <summary>
        /// 给船员分配会计船队权限
        /// </summary>
        public const string MapUserToOfficeFleet = "2645FE9B-252A-4177-A3F9-3026BE30E833";

        /// <summary>
        /// 处理会计船队
        /// </summary>
        public const string ProcessAccountsFleet = "83AF0C2F-687A-480D-8618-7E3D39B8CF5C";

        /// <summary>
        /// 映射业务类型到用户权限
        /// </summary>
        public const string MapVettingCategory = "A6565D87-C8E7-431F-880E-2ED939D6634E";

        /// <summary>
        /// 船队管理权限
        /// </summary>
        public const string ManageFleet = "B242115A-A7BA-4349-BFAE-E3FCFB6FF6A2";

        /// <summary>
        /// 终端访问权限
        /// </summary>
        public const string AccessRole = "339EF41E-525E-4813-B402-3839B7D6BB8C";

        /// <summary>
        /// 给船员分配船队权限
        /// </summary>
        public const string MapUserToPayrollFleet = "5EAA8823-290B-403D-A8AB-49F69098A743";

        /// <summary>
        /// 添加职员船队信息
        /// </summary>
        public const string AddPayrollFleet = "BF6CAEE5-2661-4CD3-A368-B1ABCD48D9F8";

        /// <summary>
        /// 编辑职员船队
        /// </summary>
        public const string EditPayrollFleet = "B6C2F8AF-4FCE-4FEF-93D7-F22CE2598BE7";


        /// <summary>
        /// 船员管理页面重置PIN
        /// </summary>
        public const string CrewManagementResetPin = "D41AEC8E-7AC2-4999-B462-DF7B421F800B";
    }
}
