/*
 * ModuleInitialize stores a transaction, its document (null without one) and a DBIO in inherited
 * members.
 */
using FenlaVan.Core.Document;

namespace FenlaVan.Common
{
    public class Big2JobModuleObject : Big2JobObject
    {
        internal void ModuleInitialize(Big2Tx tx, Big2DBIO dbio)
        {
            this.Document = tx != null ? tx.Document : null;
            this.Tx = tx;
            this.DBIO = dbio;
        }

        public Big2JobModuleObject()
        {
        }
    }
}
