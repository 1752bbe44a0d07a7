/*
 * Public static conversion that passes the name unchanged to convertWindowTimeZonetoTimeZoneID and
 * returns its result.
 */
using System.Security;

namespace ixnefen.data
{
public partial class ZoneInfo
{
	
	public static string convertStandardTimeZoneID(string name)
	{
		return convertWindowTimeZonetoTimeZoneID(name);
	}
}
}
