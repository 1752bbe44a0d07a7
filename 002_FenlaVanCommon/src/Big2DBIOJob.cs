/*
 * Adds nothing to Big2DBIO: the constructor passes parent, job id and database object straight to
 * the base.
 */
namespace FenlaVan.Common;


using FenlaVan.Core;
using FenlaVan.Core.Document;
using FenlaVan.Core.DB;
using FenlaVan.Common.Cache;
using FenlaVan.Common.Manager;
using FenlaVan.Data;

public class Big2DBIOJob : Big2DBIO
{
    public Big2DBIOJob(Big2DBIO parent, string jobId, Big2DBObject dbObject) : base(parent, jobId, dbObject) { }
}
