namespace FenlaVan.Common.Role
{
    // 사용자가 가진 역할 (역할 ID 와 역할 종류 코드)
    public class Big2Role
    {
        public Big2Role(string roleId, string roleKindCd)
        {
            RoleId = roleId;
            ROLEKINDCD = roleKindCd;
        }

        public string RoleId { get; private set; }
        public string ROLEKINDCD { get; private set; }
    }
}
