/*
 * Statuses numbered implicitly 0 to 3, so default reads as Success.
 */
namespace Brisania.DataAccess.Client {

    public enum BrisaniaParameterStatus {
        Success,
        NullFetched,
        NullInsert,
        Truncation
    }
}
