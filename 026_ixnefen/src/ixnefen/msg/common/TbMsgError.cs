/*
 * Reads an error stack from a message stream and turns it into a chain of exceptions.
 * readErrorStackInfo has to run before getException or changeRootException, since it sets
 * haveError and builds rootException. getException returns that chain, or a new exception for the
 * given code when no error was read.
 */
using System;
using IxneFen = ixnefen.comm;
using TbErr = ixnefen.err;
using DBConst = ixnefen.dbconst.DBConst;
using TbOdpException = ixnefen.err.TbOdpException;

namespace ixnefen.msg.common
{
	public abstract class TbMsgError : TbMsg
	{
		private bool haveError = true;
		private TbOdpException prevException = null;
		private TbOdpException rootException = null;

		protected internal virtual void readErrorStackInfo(IxneFen.TbStreamDataReader reader)
		{
			int temp = reader.readInt32();
			// A zero first word means no error, and the reader still moves past the 4-byte length
			// field that follows.
			if (temp == 0)
			{
				haveError = false;
				reader.moveReadOffset(4); //err_msg_len
				return;
			}
			reader.moveReadOffset(4); //ext_state
			reader.moveReadOffset(4); //tp_state
			sbyte[] sqlStateBytes;
			string errMsg;
			int errCode;
			int i;

			int errCount = reader.readInt32(); //depth
			// A depth of zero or below builds no exceptions, so getException falls back to a
			// generic one.
			if (errCount <= 0)
			{
				haveError = false;
				return;
			}
			reader.moveReadOffset(4); //buflen

			for (i = 0; i < errCount; ++i)
			{
				// Each entry has a fixed layout, so every skipped size must match it or all later
				// fields are misread.
				reader.moveReadOffset(8); //extended_cause
				reader.moveReadOffset(4); //pads
				errCode = reader.readInt32(); //message_number
				reader.moveReadOffset(4); // pads
				reader.moveReadOffset(4); //message_offset
				reader.moveReadOffset(1); //pads1[7]
				sqlStateBytes = new sbyte[DBConst.MAX_SQL_STATE_SIZE];
				reader.readBytes(sqlStateBytes, 0, DBConst.MAX_SQL_STATE_SIZE);
				int j;
				for (j = 0; j < DBConst.MAX_SQL_STATE_SIZE; j++)
				{
					if (sqlStateBytes[j] == 0)
					{
						break;
					}
				}
				errMsg = reader.readDBDecodedString(DBConst.TB_ERR_MAX_DESC_TOTAL_LEN).Trim();
				// Cuts the message at its first NUL; a NUL at position 0 leaves the string
				// unchanged.
				if (errMsg != null)
				{
					int index = errMsg.IndexOf('\0');
					if (index > 0)
						errMsg = errMsg.Substring(0, index);
				}
				reader.moveReadOffset(1); //errmsg[1]
				reader.moveReadOffset(4); //errmsg_len
				var errSource = reader.readInt32();
				var errPos = reader.readInt32();
				reader.moveReadOffset(4); //pads2
				reader.moveReadOffset(12); //padding[11]
				reader.moveReadOffset(80); //loc_file[79]
				reader.moveReadOffset(4); //line
				reader.moveReadOffset(80); //loc_msg[79]
				TbOdpException ex = TbErr.TbError.newSQLException(errMsg, errCode);
				// Three entries A, B, C give root A with A.next = B and B.next = C.
				if (prevException == null)
				{
					rootException = ex;
				}
				else
				{
					prevException.setNextException(ex);
				}
				prevException = ex;
			}
		}

		public virtual TbOdpException getException(int code)
		{
			if (!haveError)
			{
				return TbErr.TbError.newSQLException(code);
			}
			return rootException;
		}

		public virtual void changeRootException(TbOdpException ex)
		{
			// Keeps the chain after the old root and drops the root itself; rootException is null
			// unless an error was read.
			ex.setNextException(rootException.getNextException());
			rootException = ex;
		}
	}
}
