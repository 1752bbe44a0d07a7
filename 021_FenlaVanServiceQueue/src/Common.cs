/*
 * Defines the status values: EnumQueueTaskStatus for worker loops and queue info, and
 * EnumQueueItemStatus for entries.
 */
namespace FenlaVan.Service.Queue
{
    public enum EnumQueueTaskStatus
    {
        Created = 0,
        Closed = 1,
        Doing = 2,
        Hold = 3,
    }
    public enum EnumQueueItemStatus
    {
        Ready = 0,
        Added = 1,
        Launched = 2,
        Finished = 3,
        TimeOut = 4,
        Removed = 5,
        Exception = 6,
    }
}
