/*
 * Status values: EnumQueueTaskStatus for worker loops, EnumQueueItemStatus for entries and
 * launcher items.
 */
namespace FenlaVan.Service.ExecProgQueue
{
    using System;

    public enum EnumQueueTaskStatus
    {
        Created, Closed, Doing, Hold
    }

    public enum EnumQueueItemStatus
    {
        Ready, Added, Launched, Finished, TimeOut, Removed, Exception
    }

}
