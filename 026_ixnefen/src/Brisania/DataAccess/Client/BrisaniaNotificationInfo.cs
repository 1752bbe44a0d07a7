namespace Brisania.DataAccess.Client
{
	/// <summary>
	/// What a change notification is about.
	/// </summary>
	public enum BrisaniaNotificationInfo
	{
		Insert,
		Update,
		Delete,
		Alter,
		Drop,
		Truncate,
		Error,
		Startup,
		Shutdown,
		Timeout,
		Unknown
	}
}
