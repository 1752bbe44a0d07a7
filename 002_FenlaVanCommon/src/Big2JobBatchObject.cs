/*
 * Abstract base for batch jobs. Initialize sets CoId, UserId and DBIO, so DBIO is null until it
 * runs.
 */
namespace FenlaVan.Common
{
    public abstract class Big2JobBatchObject
    {
        public abstract void ExecuteMain(string[] arguments);

        public Big2DBIO DBIO { get; private set; }
        public string CoId { get; private set; }
        public string UserId { get; private set; }
        public string[] AsyncInfos { get; protected set; }

        /// <summary>
        /// Also flags the DBIO's DB object as batch.
        /// </summary>
        internal protected void Initialize(string coId, string userId, Big2DBIO dbio)
        {
            this.CoId = coId;
            this.UserId = userId;
            this.DBIO = dbio;
            this.DBIO.DBObject.IsBatch = true;
        }

        protected Big2JobBatchObject()
        {
        }
    }
}
