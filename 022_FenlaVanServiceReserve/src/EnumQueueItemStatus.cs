/*
 * The states a list item's Status can take. Reset returns an item to Ready.
 */
namespace FenlaVan.Service.Reserve
{
    using System;

    public enum EnumQueueItemStatus
    {
        Ready,
        Added,
        Launched,
        Finished,
        TimeOut,
        Removed,
        Exception
    }
}
