/*
 * Holds one possibly matching row: the cache table it came from and its column values keyed by
 * column name. Both are set once in the constructor.
 */
using System.Collections.Generic;
using FenlaVan.Common.Manager;
using FenlaVan;

namespace FenlaVan.Common.Cache
{
    /// <summary>
    /// 指定した条件を満たすかもしれない行。
    /// 行を取得したときに指定条件を含む内容を返さなかった場合、
    /// 「条件を含んでいないかもしれない」行となるので、
    /// 取得し直してから評価しなければならない。
    /// </summary>
    internal class Big2CacheCandidateRow
    {
        /// <summary>
        /// Keeps the caller's dictionary reference, not a copy, so later changes to that dictionary
        /// show through ColumnValues.
        /// </summary>
        internal Big2CacheCandidateRow(Big2CacheTable cacheTable, Dictionary<string, object> columnValues)
        {
            CacheTable = cacheTable;
            ColumnValues = columnValues;
        }

        /// <summary>
        /// キャッシュテーブル
        /// </summary>
        internal Big2CacheTable CacheTable { get; private set; }

        /// <summary>
        /// 列名：列の値
        /// </summary>
        internal Dictionary<string, object> ColumnValues { get; private set; }
    }
}
