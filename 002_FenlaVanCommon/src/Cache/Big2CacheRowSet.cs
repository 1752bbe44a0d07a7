/*
 * Holds one cached DataTable together with its owning command, a key string and a count, and can
 * copy itself for a different owning command.
 */
using FenlaVan.Common;
using FenlaVan.Data;
using FenlaVan.Core;
using FenlaVan.Core.Document;

namespace FenlaVan.Common.Cache
{
    public class Big2CacheRowSet
    {
        public Big2CacheSqlCommand CacheSqlCommand { get; private set; }
        public string Key { get; private set; }
        public int KeyCnt { get; private set; }
        public System.Data.DataTable Table { get; set; }
        internal Big2CacheRowSet(Big2CacheSqlCommand ownerCommand, string key, int keyCnt)
        {
            CacheSqlCommand = ownerCommand;
            Key = key;
            KeyCnt = keyCnt;
        }
        internal Big2CacheRowSet Clone( Big2CacheSqlCommand cacheSqlCommand)
        {
            Big2CacheRowSet newObj = new Big2CacheRowSet( cacheSqlCommand, Key, KeyCnt);

            // DataTable.Clone copies only the schema, so each row is added again from its
            // ItemArray values, and the copy's rows are separate from the source's.
            System.Data.DataTable newTable = Table.Clone();
            foreach (System.Data.DataRow row in Table.Rows)
                newTable.Rows.Add(row.ItemArray);
            newObj.Table = newTable;
            return newObj;
        } 
    }
}
