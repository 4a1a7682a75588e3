namespace AKT3.DB
{
    public enum DBType
    {
        NotSet,
        MySQL
    }

    /// <summary>
    /// Konta, którymi narzędzie łączy się z serwerem: NotSet to root bez hasła, NoviceUser to
    /// użytkownik akt3, SysUser to konto administracyjne narzędzia zakładane przy tworzeniu bazy.
    /// </summary>
    public enum DBSysUsers
    {
        NotSet,
        NoviceUser,
        SysUser
    }

    public class DBParameter
    {
        public bool AutoLogin { get; set; }
        public string Server { get; set; }
        public int Port { get; set; }
        public string Database { get; set; }
        public string UserID { get; set; }
        public string Password { get; set; }
    }
}
