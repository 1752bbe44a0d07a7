namespace ixnefen.data
{
	/// <summary>
	/// A point in time with nanosecond precision (DATE part and nanoseconds).
	/// </summary>
	public class TbTimestamp
	{
	}
}
