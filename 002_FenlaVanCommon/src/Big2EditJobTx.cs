/*
 * Builds edit-history records for one job transaction and writes them through the system DBIO.
 * Each class takes its transaction, DBIO and company from a Big2JobTxObject. At construction each
 * class draws one sequence number and an eight-digit date, and keeps empty detail and image
 * DataTables in memory. Callers add rows through AddEditDetail or AddEditDetailIfModified. Each
 * row takes the next DetailSeqno under the shared Seqno, and Update then writes a header row plus
 * both tables, but only if at least one detail was added. Big2EditJobTx fills the BIG2SYSCO tables
 * with root and job object kinds and appends CHILD rows for upper objects, while Big2EditOperJobTx
 * fills the SYSOPER tables with an object kind code only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using FenlaVan;
using FenlaVan.Common;
using FenlaVan.Common.Manager;
using FenlaVan.Core;
using FenlaVan.Core.Document;


namespace FenlaVan.Common
{
    public class Big2EditJobTx
    {
        /// <summary>
        /// Detail rows pile up here until Update. Each image row carries the same CoId, TxDate,
        /// Seqno and DetailSeqno as the detail row it belongs to.
        /// </summary>
        private DataTable _TableBIG2SYSCOEDITHISDETAIL;
        private DataTable _TableBIG2SYSCOEDITHISDETAILIMG;

        /// <summary>
        /// Records with no root object and no upper objects; all three are passed on as null.
        /// </summary>
        public Big2EditJobTx(Big2JobTxObject jobTxObject)
            : this(jobTxObject, null, null, null)
        { }

        /// <summary>
        /// Records a root object kind and id on every detail row, with no upper objects.
        /// </summary>
        public Big2EditJobTx(Big2JobTxObject jobTxObject, string rootJobObjKindId, string rootObjId)
            : this(jobTxObject, rootJobObjKindId, rootObjId, null)
        { }

        /// <summary>
        /// Records upper objects, which Update turns into CHILD rows; the root columns stay null.
        /// </summary>
        public Big2EditJobTx(Big2JobTxObject jobTxObject, Dictionary<string, string> upperObjs)
            : this(jobTxObject, null, null, upperObjs)
        { }

        /// <summary>
        /// Main constructor. Initialize must run last because it reads CoId and DBIO, which are
        /// assigned just above it.
        /// </summary>
        public Big2EditJobTx(Big2JobTxObject jobTxObject, string rootJobObjKindId, string rootObjId, Dictionary<string, string> upperObjs)
        {
            // EDITREASON and SVCREQID are read only when the definition row's table has those
            // columns; otherwise they stay null. A DBNull value becomes an empty string through
            // ToString.
            this.EditReadson = jobTxObject.DefTableRow.Table.Columns.Contains("EDITREASON") == true ? jobTxObject.DefTableRow["EDITREASON"].ToString() : null;
            this.SvcReqId = jobTxObject.DefTableRow.Table.Columns.Contains("SVCREQID") == true ? jobTxObject.DefTableRow["SVCREQID"].ToString() : null;

            this.RootJobObjKindId = rootJobObjKindId;
            this.RootObjId = rootObjId;
            this.UpperObjs = upperObjs;

            this.JobTxObject = jobTxObject;
            this.Tx = jobTxObject.Tx;
            this.DBIO = jobTxObject.DBIO;
            // The company id comes from the DBIO's DB object. The user-name lookup in Update uses
            // the document header's CoId instead.
            this.CoId = this.DBIO.DBObject.CoId;
            this.Initialize();
        }

        public string EditReadson { get; set; }
        public string SvcReqId { get; set; }

        /// <summary>
        /// Each key is a job object kind id and each value an object id. Update adds one CHILD
        /// detail row per pair.
        /// </summary>
        public Dictionary<string, string> UpperObjs { get; private set; }

        public string CoId { get; private set; }
        public string RootJobObjKindId { get; private set; }
        public string RootObjId { get; private set; }
        /// <summary>
        /// Set once at construction, so every row of this instance carries the same date no matter
        /// when Update runs.
        /// </summary>
        public string TxDate { get; private set; }

        private FenlaVan.Core.Document.Big2Tx Tx { get; set; }
        private Big2JobTxObject JobTxObject { get; set; }
        private Big2DBIO DBIO { get; set; }


        /// <summary>
        /// One number for the whole instance, shared by the header row and by every detail and
        /// image row.
        /// </summary>
        public decimal Seqno { get; private set; }

        /// <summary>
        /// Count of detail rows added so far, and also the number the next row receives. Update
        /// tests it to decide whether to write anything.
        /// </summary>
        private decimal DetailSeqno { get; set; }

        private void Initialize()
        {
            DetailSeqno = 0;
            TxDate = Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd");
            // Fetched from the sequence manager under the key EDITHIS for this company.
            Seqno = Big2OperLastSeqnoManager.GetLastSeqno(this.CoId, "EDITHIS", this.DBIO.DBObject);
            //detail
            this._TableBIG2SYSCOEDITHISDETAIL = this.DBIO.SysDBIO.GetEmptyTable("BIG2SYSCOEDITHISDETAIL");
            this._TableBIG2SYSCOEDITHISDETAILIMG = this.DBIO.SysDBIO.GetEmptyTable("BIG2SYSCOEDITHISDETAILIMG");
        }

        public void AddEditDetailIfModified(string jobObjKindId, string objId, string objName, DataRow row, Dictionary<string, string> colNames)
        {
            this.AddEditDetailIfModified(jobObjKindId, objId, objName, null, row, false, colNames, null);
        }

        public void AddEditDetailIfModified(string jobObjKindId, string objId, string objName, DataRow row, bool isNullCheck, Dictionary<string, string> colNames)
        {
            this.AddEditDetailIfModified(jobObjKindId, objId, objName, null, row, isNullCheck, colNames, null);
        }

        public void AddEditDetailIfModified(string jobObjKindId, string objId, string objName, DataRow row, Dictionary<string, string> colNames, string prefixEditContent)
        {
            this.AddEditDetailIfModified(jobObjKindId, objId, objName, null, row, false, colNames, prefixEditContent);
        }

        public void AddEditDetailIfModified(string jobObjKindId, string objId, string objName, DataRow row, bool isNullCheck, Dictionary<string, string> colNames, string prefixEditContent)
        {
            this.AddEditDetailIfModified(jobObjKindId, objId, objName, null, row, isNullCheck, colNames, prefixEditContent);
        }

        /// <summary>
        /// Asks MakeChgContents for a change text describing row over colNames. An empty result
        /// reverts the row's pending changes with RejectChanges (an Added row is removed from its
        /// table) and records nothing.
        /// </summary>
        public void AddEditDetailIfModified(string jobObjKindId, string objId, string objName, string addContent, DataRow row, bool isNullCheck, Dictionary<string, string> colNames, string prefixEditContent)
        {
            var chgContents = Big2CommonUtility.MakeChgContents(this.CoId, this.Tx.Control.JobId, row, isNullCheck, colNames, this.DBIO);
            if (string.IsNullOrEmpty(chgContents) == false)
            {
                // The prefix is joined with " ," and counts toward the length; for example, prefix
                // "P" with changes "c" gives "P ,c".
                if (string.IsNullOrEmpty(prefixEditContent) == false) chgContents = prefixEditContent + " ," + chgContents;

                // Text under 2000 characters gives one UPD row. Longer text is cut into
                // 2000-character slices, each its own row with the next DetailSeqno and the same
                // addContent. For 4500 characters, slices start at 0, 2000 and 4000 with lengths
                // 2000, 2000 and 500.
                if (chgContents.Length < 2000)
                    this.AddEditDetail(jobObjKindId, objId, objName, "UPD", chgContents, addContent, null);
                else
                {
                    for (int i = 0; i < chgContents.Length; i += 2000)
                    {
                        // The last slice takes whatever remains. At exactly 2000 characters the
                        // loop runs once with length 2000.
                        int length = i + 2000 < chgContents.Length ? 2000 : chgContents.Length - i;

                        this.AddEditDetail(jobObjKindId, objId, objName, "UPD", chgContents.Substring(i, length), addContent, null);
                    }
                }
            }
            else row.RejectChanges();
        }

        public void AddEditDetail(string jobObjKindId, string objId, string objName, string editKindCd, string editContent)
        {
            // An UPD with empty content is dropped, while any other kind is recorded even when its
            // content is empty.
            if (editKindCd != "UPD" || string.IsNullOrEmpty(editContent) == false)
                this.AddEditDetail(jobObjKindId, objId, objName, editKindCd, editContent, null, null);
        }

        /// <summary>
        /// Appends one detail row under the current DetailSeqno and then advances that number.
        /// </summary>
        public void AddEditDetail(string jobObjKindId, string objId, string objName, string editKindCd, string editContent, string addContent, byte[] image)
        {
            var detailRow = this._TableBIG2SYSCOEDITHISDETAIL.NewRow();
            detailRow["COID"] = this.CoId;
            detailRow["TXDATE"] = this.TxDate;
            detailRow["SEQNO"] = this.Seqno;
            detailRow["DETAILSEQNO"] = this.DetailSeqno;
            detailRow["JOBID"] = this.Tx.Control.JobId;
            detailRow["ROOTJOBOBJKINDID"] = this.RootJobObjKindId;
            detailRow["ROOTOBJID"] = this.RootObjId;
            detailRow["JOBOBJKINDID"] = jobObjKindId;
            detailRow["OBJID"] = objId;
            detailRow["OBJNAME"] = objName;
            detailRow["EDITKINDCD"] = editKindCd;
            // Content and additional content longer than 2000 characters are cut to their first
            // 2000.
            detailRow["EDITCONTENT"] = editContent != null && editContent.Length > 2000 ? editContent.Substring(0, 2000) : editContent;

            detailRow["ADDCONTENT"] = addContent != null && addContent.Length > 2000 ? addContent.Substring(0, 2000) : addContent;

            // A non-empty image adds a matching image row and sets IMGUSEYN to Y. A null or
            // zero-length image only sets N.
            if (image != null && image.Length > 0)
            {
                detailRow["IMGUSEYN"] = "Y";

                var detailImgRow = this._TableBIG2SYSCOEDITHISDETAILIMG.NewRow();

                detailImgRow["COID"] = this.CoId;
                detailImgRow["TXDATE"] = this.TxDate;
                detailImgRow["SEQNO"] = this.Seqno;
                detailImgRow["DETAILSEQNO"] = this.DetailSeqno;
                detailImgRow["IMG"] = image;
                detailImgRow["MODIFYPROTECTHASH"] = "hash";

                this._TableBIG2SYSCOEDITHISDETAILIMG.Rows.Add(detailImgRow);
            }
            else
            {
                detailRow["IMGUSEYN"] = "N";
            }

            detailRow["MODIFYPROTECTHASH"] = "hash";

            this._TableBIG2SYSCOEDITHISDETAIL.Rows.Add(detailRow);

            // Incremented only after both the detail and image rows have used the current value,
            // so the pair shares one number.
            this.DetailSeqno++;
        }

        public void Update()
        {
            // Nothing is written unless at least one detail row was added. Upper objects alone
            // don't trigger a write.
            if (this.DetailSeqno > 0)
            {
                //BIG2SYSCOEDITHIS
                var tableBIG2SYSCOEDITHIS = this.DBIO.SysDBIO.GetEmptyTable("BIG2SYSCOEDITHIS");
                var BIG2SYSCOEDITHISRow = tableBIG2SYSCOEDITHIS.NewRow();

                BIG2SYSCOEDITHISRow["COID"] = this.CoId;
                BIG2SYSCOEDITHISRow["TXDATE"] = this.TxDate;
                BIG2SYSCOEDITHISRow["SEQNO"] = this.Seqno;

                BIG2SYSCOEDITHISRow["TXDATETIME"] = Big2CommonUtility.GetSystemDateTime();
                BIG2SYSCOEDITHISRow["JOBID"] = this.Tx.Control.JobId;
                BIG2SYSCOEDITHISRow["TXID"] = this.Tx.Control.TxId;
                BIG2SYSCOEDITHISRow["EDITREASON"] = this.EditReadson;

                BIG2SYSCOEDITHISRow["SVCREQID"] = this.SvcReqId;

                // The originating user is recorded when present; otherwise the header's own user
                // id is used.
                if (this.Tx.Document.Header.OriginUserId != null && this.Tx.Document.Header.OriginUserId.Length > 0)
                {
                    BIG2SYSCOEDITHISRow["USERID"] = this.Tx.Document.Header.OriginUserId;
                    BIG2SYSCOEDITHISRow["USERNAME"] = Big2UserManager.GetUserName(this.Tx.Document.Header.CoId, this.Tx.Document.Header.OriginUserId, this.DBIO);
                }
                else
                {
                    BIG2SYSCOEDITHISRow["USERID"] = this.Tx.Document.Header.UserId;
                    BIG2SYSCOEDITHISRow["USERNAME"] = Big2UserManager.GetUserName(this.Tx.Document.Header.CoId, this.Tx.Document.Header.UserId, this.DBIO);
                }

                BIG2SYSCOEDITHISRow["MODIFYPROTECTHASH"] = "hash";

                tableBIG2SYSCOEDITHIS.Rows.Add(BIG2SYSCOEDITHISRow);

                // The header is written first, then the detail table, then the image table.
                this.DBIO.SysDBIO.UpdateTable("BIG2SYSCOEDITHIS", tableBIG2SYSCOEDITHIS);

                //UPPER OBJ
                if (this.UpperObjs != null)
                {
                    foreach (var MyKeyValue in this.UpperObjs)
                    {
                        var detailRow = this._TableBIG2SYSCOEDITHISDETAIL.NewRow();

                        detailRow["COID"] = this.CoId;
                        detailRow["TXDATE"] = this.TxDate;
                        detailRow["SEQNO"] = this.Seqno;
                        detailRow["DETAILSEQNO"] = this.DetailSeqno;
                        detailRow["JOBID"] = this.Tx.Control.JobId;
                        detailRow["ROOTJOBOBJKINDID"] = this.RootJobObjKindId;
                        detailRow["ROOTOBJID"] = this.RootObjId;

                        detailRow["JOBOBJKINDID"] = MyKeyValue.Key;
                        detailRow["OBJID"] = MyKeyValue.Value;
                        detailRow["EDITKINDCD"] = "CHILD";
                        detailRow["IMGUSEYN"] = "N";
                        detailRow["MODIFYPROTECTHASH"] = "hash";

                        this._TableBIG2SYSCOEDITHISDETAIL.Rows.Add(detailRow);
                        this.DetailSeqno++;
                    }
                }

                this.DBIO.SysDBIO.UpdateTable("BIG2SYSCOEDITHISDETAIL", this._TableBIG2SYSCOEDITHISDETAIL);
                this.DBIO.SysDBIO.UpdateTable("BIG2SYSCOEDITHISDETAILIMG", this._TableBIG2SYSCOEDITHISDETAILIMG);
            }
        }
    }

    /// <summary>
    /// Follows the same flow as Big2EditJobTx for the SYSOPER tables, but without root objects or
    /// upper objects.
    /// </summary>
    public class Big2EditOperJobTx
    {
        private DataTable _TableSYSOPEREDITHISDETAIL;
        private DataTable _TableSYSOPEREDITHISDETAILIMG;

        public Big2EditOperJobTx(Big2JobTxObject jobTxObject)
        {
            // Reads the optional columns by the same rule as the other class: null when the column
            // is absent, an empty string for DBNull.
            this.EditReadson = jobTxObject.DefTableRow.Table.Columns.Contains("EDITREASON") == true ? jobTxObject.DefTableRow["EDITREASON"].ToString() : null;
            this.SvcReqId = jobTxObject.DefTableRow.Table.Columns.Contains("SVCREQID") == true ? jobTxObject.DefTableRow["SVCREQID"].ToString() : null;

            this.JobTxObject = jobTxObject;
            this.Tx = jobTxObject.Tx;
            this.DBIO = jobTxObject.DBIO;
            this.CoId = this.DBIO.DBObject.CoId;
            this.Initialize();
        }

        public string EditReadson { get; set; }
        public string SvcReqId { get; set; }

        public string CoId { get; private set; }
        public string TxDate { get; private set; }

        private FenlaVan.Core.Document.Big2Tx Tx { get; set; }
        private Big2JobTxObject JobTxObject { get; set; }
        private Big2DBIO DBIO { get; set; }


        public decimal Seqno { get; private set; }

        private decimal DetailSeqno { get; set; }

        private void Initialize()
        {
            DetailSeqno = 0;
            TxDate = Big2CommonUtility.GetSystemDateTime().ToString("yyyyMMdd");
            // Uses the same EDITHIS key as Big2EditJobTx.
            Seqno = Big2OperLastSeqnoManager.GetLastSeqno(this.CoId, "EDITHIS", this.DBIO.DBObject);
            //detail
            this._TableSYSOPEREDITHISDETAIL = this.DBIO.SysDBIO.GetEmptyTable("SYSOPEREDITHISDETAIL");
            this._TableSYSOPEREDITHISDETAILIMG = this.DBIO.SysDBIO.GetEmptyTable("SYSOPEREDITHISDETAILIMG");
        }

        public void AddEditDetailIfModified(string objKindCd, string objId, string objName, DataRow row, Dictionary<string, string> colNames)
        {
            this.AddEditDetailIfModified(objKindCd, objId, objName, null, row, false, colNames, null);
        }

        public void AddEditDetailIfModified(string objKindCd, string objId, string objName, DataRow row, bool isNullCheck, Dictionary<string, string> colNames)
        {
            this.AddEditDetailIfModified(objKindCd, objId, objName, null, row, isNullCheck, colNames, null);
        }

        public void AddEditDetailIfModified(string objKindCd, string objId, string objName, DataRow row, Dictionary<string, string> colNames, string prefixEditContent)
        {
            this.AddEditDetailIfModified(objKindCd, objId, objName, null, row, false, colNames, prefixEditContent);
        }

        public void AddEditDetailIfModified(string objKindCd, string objId, string objName, DataRow row, bool isNullCheck, Dictionary<string, string> colNames, string prefixEditContent)
        {
            this.AddEditDetailIfModified(objKindCd, objId, objName, null, row, isNullCheck, colNames, prefixEditContent);
        }

        /// <summary>
        /// Applies the same change-text, revert and 2000-character slicing rules as the job version
        /// above.
        /// </summary>
        public void AddEditDetailIfModified(string objKindCd, string objId, string objName, string addContent, DataRow row, bool isNullCheck, Dictionary<string, string> colNames, string prefixEditContent)
        {
            var chgContents = Big2CommonUtility.MakeChgContents(this.CoId, this.Tx.Control.JobId, row, isNullCheck, colNames, this.DBIO);
            if (string.IsNullOrEmpty(chgContents) == false)
            {
                if (string.IsNullOrEmpty(prefixEditContent) == false) chgContents = prefixEditContent + " ," + chgContents;

                if (chgContents.Length < 2000)
                    this.AddEditDetail(objKindCd, objId, objName, "UPD", chgContents, addContent, null);
                else
                {
                    for (int i = 0; i < chgContents.Length; i += 2000)
                    {
                        int length = i + 2000 < chgContents.Length ? 2000 : chgContents.Length - i;

                        this.AddEditDetail(objKindCd, objId, objName, "UPD", chgContents.Substring(i, length), addContent, null);
                    }
                }
            }
            else row.RejectChanges();
        }

        public void AddEditDetail(string objKindCd, string objId, string objName, string editKindCd, string editContent)
        {
            // An UPD with empty content is skipped, while other kinds are always recorded.
            if (editKindCd != "UPD" || string.IsNullOrEmpty(editContent) == false)
                this.AddEditDetail(objKindCd, objId, objName, editKindCd, editContent, null, null);
        }

        /// <summary>
        /// Stores the object kind code and id, but no job id, root columns or object name.
        /// </summary>
        public void AddEditDetail(string objKindCd, string objId, string objName, string editKindCd, string editContent, string addContent, byte[] image)
        {
            var detailRow = this._TableSYSOPEREDITHISDETAIL.NewRow();
            detailRow["COID"] = this.CoId;
            detailRow["TXDATE"] = this.TxDate;
            detailRow["SEQNO"] = this.Seqno;
            detailRow["DETAILSEQNO"] = this.DetailSeqno;
            detailRow["OBJKINDCD"] = objKindCd;
            detailRow["OBJID"] = objId;
            detailRow["EDITKINDCD"] = editKindCd;
            detailRow["EDITCONTENT"] = editContent != null && editContent.Length > 2000 ? editContent.Substring(0, 2000) : editContent;

            detailRow["ADDCONTENT"] = addContent != null && addContent.Length > 2000 ? addContent.Substring(0, 2000) : addContent;

            // The image row shares this detail row's key and DetailSeqno, and IMGUSEYN marks
            // whether one exists.
            if (image != null && image.Length > 0)
            {
                detailRow["IMGUSEYN"] = "Y";

                var detailImgRow = this._TableSYSOPEREDITHISDETAILIMG.NewRow();

                detailImgRow["COID"] = this.CoId;
                detailImgRow["TXDATE"] = this.TxDate;
                detailImgRow["SEQNO"] = this.Seqno;
                detailImgRow["DETAILSEQNO"] = this.DetailSeqno;
                detailImgRow["IMG"] = image;
                detailImgRow["MODIFYPROTECTHASH"] = "hash";

                this._TableSYSOPEREDITHISDETAILIMG.Rows.Add(detailImgRow);
            }
            else
            {
                detailRow["IMGUSEYN"] = "N";
            }

            detailRow["MODIFYPROTECTHASH"] = "hash";

            this._TableSYSOPEREDITHISDETAIL.Rows.Add(detailRow);

            this.DetailSeqno++;
        }

        public void Update()
        {
            // Writes only when at least one detail was added.
            if (this.DetailSeqno > 0)
            {
                //SYSOPEREDITHIS
                var tableBIG2SYSCOEDITHIS = this.DBIO.SysDBIO.GetEmptyTable("SYSOPEREDITHIS");
                var BIG2SYSCOEDITHISRow = tableBIG2SYSCOEDITHIS.NewRow();

                BIG2SYSCOEDITHISRow["COID"] = this.CoId;
                BIG2SYSCOEDITHISRow["TXDATE"] = this.TxDate;
                BIG2SYSCOEDITHISRow["SEQNO"] = this.Seqno;

                BIG2SYSCOEDITHISRow["TXDATETIME"] = Big2CommonUtility.GetSystemDateTime();

                BIG2SYSCOEDITHISRow["JOBID"] = this.Tx.Control.JobId;
                BIG2SYSCOEDITHISRow["TXID"] = this.Tx.Control.TxId;
                BIG2SYSCOEDITHISRow["EDITREASON"] = this.EditReadson;

                BIG2SYSCOEDITHISRow["SVCREQID"] = this.SvcReqId;

                // Always records the header's user id; OriginUserId is not consulted here.
                BIG2SYSCOEDITHISRow["USERID"] = this.Tx.Document.Header.UserId;
                BIG2SYSCOEDITHISRow["USERNAME"] = Big2UserManager.GetUserName(this.Tx.Document.Header.CoId, this.Tx.Document.Header.UserId, this.DBIO);

                BIG2SYSCOEDITHISRow["MODIFYPROTECTHASH"] = "hash";

                tableBIG2SYSCOEDITHIS.Rows.Add(BIG2SYSCOEDITHISRow);

                // The header is written before the detail and image tables.
                this.DBIO.SysDBIO.UpdateTable("SYSOPEREDITHIS", tableBIG2SYSCOEDITHIS);
                this.DBIO.SysDBIO.UpdateTable("SYSOPEREDITHISDETAIL", this._TableSYSOPEREDITHISDETAIL);
                this.DBIO.SysDBIO.UpdateTable("SYSOPEREDITHISDETAILIMG", this._TableSYSOPEREDITHISDETAILIMG);
            }
        }
    }
}
