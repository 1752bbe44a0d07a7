/*
 * Factory contract with one method returning an IBrisaniaCustomType instance.
 */
namespace Brisania.DataAccess.Types {
    public interface IBrisaniaCustomTypeFactory {
        IBrisaniaCustomType CreateObject();
    }
}
