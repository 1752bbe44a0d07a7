/*
 * The states of the settings object's Status. Its constructor sets Created.
 */
namespace FenlaVan.Service.Reserve
{
    public enum EnumQueueTaskStatus
    {
        Created,
        Closed,
        Doing,
        Hold
    }
}
