namespace ixnefen.err
{
	/// <summary>
	/// Error codes of the server the driver reacts to.
	/// </summary>
	public class TbOraError
	{
		/* the prepared statement id sent is unknown to the server: execute the SQL again */
		public const int INVALID_PPID = -12034;
	}
}
