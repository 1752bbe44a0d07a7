/*
 * Lists the kinds of transaction handler, the log levels and the event levels.
 */
namespace FenlaVan.Common
{
    public enum EnumBig2TransactionHandlerType
    {
        Approve = 0,
        Workflow = 1,
        JobTx = 2,
        Reserve = 3,
        TempAdd = 4
    }
    public enum EnumBig2LogLevel
    {
        None = 0,
        Prepare = 1,
        Execute = 3,
        /// <summary>
        /// Each log level's bits contain all bits of the lower levels: 15 is 0b1111, which covers
        /// 7, 3 and 1.
        /// </summary>
        PrepareWithDoc = 7,  // Prepare + 6
        ExecuteWithDoc = 15  // Execute + 12
    }
    public enum EnumBig2EventLevel
    {
        None = 0x10,
        Warning = 0x04,
        Caution = 0x02,
        Error = 0x08
    }
}
