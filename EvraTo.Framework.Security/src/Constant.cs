namespace EvraTo.Framework.Security {
    /// <summary>
    ///     Constant
    /// </summary>
    public class Constant {
        #region 定义类型全局常量
        /// <summary>
        ///     用户列表文件名
        /// </summary>
        public const string UserListFileName = "UserList_{0} {1}-{2}-{3}";
        #endregion
    }
}
