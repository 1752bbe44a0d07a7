/*
 * Values 1, 16 and 32; default zero matches no named member.
 */
namespace Brisania.DataAccess.Client {
    public enum BrisaniaRowidInfo
    {
    	Default = 1, Include = 16, Exclude = 32
    }
}
