/*
 * Declares contracts for receiving a database object and for running a document's prepare and
 * execute steps.
 */
using FenlaVan.Core.Document;

namespace FenlaVan.Common
{
    public interface IBig2Object
    {
        void SetBig2DBObject(Big2DBObject dbObject);
    }
    public interface IBig2JobTxPrepare
    {
        void PrepareMain(Big2Document big2Doc, Big2DBObject dbObject);
    }
    public interface IBig2Transaction
    {
        void ExecuteMain(Big2Document big2Doc, Big2DBObject dbObject);
    }
}
