/*
 * Contract exposing a single read-only IsNull flag for implementing types.
 */
namespace Brisania.DataAccess.Types
{
    public interface INullable
    {
        bool IsNull { get; }
    }
}
