namespace Brisania.DataAccess.Types
{
    /// <summary>
    /// Two-state status with Null as 0, so a default value is Null.
    /// </summary>
    public enum BrisaniaUdtStatus
    {
        Null=0, NotNull=1
    }
}
