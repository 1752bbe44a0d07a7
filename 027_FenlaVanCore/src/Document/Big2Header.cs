using System;
using System.Globalization;
using System.Xml.Linq;

namespace FenlaVan.Core.Document
{
	public class Big2Header : Big2Node
	{
		public Big2Header(Big2Document doc) : base(doc) { }

		public string CoId { get; set; }
		public string UserId { get; set; }
		public string OriginUserId { get; set; }
		public string DocGuid { get; set; }
		public string DocTitle { get; set; }
		public EnumBig2DocType DocType { get; set; }
		public EnumBig2ProcType ProcType { get; set; }
		public EnumBig2ReqType ReqType { get; set; }
		public string MediaType { get; set; }
		public string LangKindCd { get; set; }
		public int Seqno { get; set; }
		public DateTime TxDateTime { get; set; }
		public string UploadGuid { get; set; }
		public bool IsTrace { get; set; }
		public bool IsNoNoticeMsg { get; set; }
		public string TerminalId { get; set; }
		public string TerminalTypeId { get; set; }
		public int TerminalSeqno { get; set; }
		public string TerminalSessionId { get; set; }
		public Big2Result Result { get; set; }
		public Big2Approve Approve { get; set; }
		public Big2Reserve Reserve { get; set; }

		internal override XElement ToXml()
		{
			XElement e = new XElement(N("Header"));
			Add(e, "CoId", CoId);
			Add(e, "UserId", UserId);
			Add(e, "OriginUserId", OriginUserId);
			Add(e, "DocGuid", DocGuid);
			Add(e, "DocTitle", DocTitle);
			Add(e, "DocType", DocType.ToString());
			Add(e, "ProcType", ProcType.ToString());
			Add(e, "ReqType", ReqType.ToString());
			Add(e, "MediaType", MediaType);
			Add(e, "LangKindCd", LangKindCd);
			Add(e, "Seqno", Seqno);
			Add(e, "TxDateTime", TxDateTime.ToString("o", CultureInfo.InvariantCulture));
			Add(e, "UploadGuid", UploadGuid);
			Add(e, "IsTrace", IsTrace);
			Add(e, "IsNoNoticeMsg", IsNoNoticeMsg);
			Add(e, "TerminalId", TerminalId);
			Add(e, "TerminalTypeId", TerminalTypeId);
			Add(e, "TerminalSeqno", TerminalSeqno);
			Add(e, "TerminalSessionId", TerminalSessionId);
			if (Result != null) e.Add(Result.ToXml());
			if (Approve != null) e.Add(Approve.ToXml());
			if (Reserve != null) e.Add(Reserve.ToXml());
			return e;
		}

		internal override void FromXml(XElement e)
		{
			CoId = Get(e, "CoId");
			UserId = Get(e, "UserId");
			OriginUserId = Get(e, "OriginUserId");
			DocGuid = Get(e, "DocGuid");
			DocTitle = Get(e, "DocTitle");
			DocType = GetEnum<EnumBig2DocType>(e, "DocType");
			ProcType = GetEnum<EnumBig2ProcType>(e, "ProcType");
			ReqType = GetEnum<EnumBig2ReqType>(e, "ReqType");
			MediaType = Get(e, "MediaType");
			LangKindCd = Get(e, "LangKindCd");
			Seqno = Get(e, "Seqno") == null ? 0 : int.Parse(Get(e, "Seqno"), CultureInfo.InvariantCulture);
			TxDateTime = Get(e, "TxDateTime") == null ? default(DateTime) : DateTime.Parse(Get(e, "TxDateTime"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
			UploadGuid = Get(e, "UploadGuid");
			IsTrace = Get(e, "IsTrace") == "true";
			IsNoNoticeMsg = Get(e, "IsNoNoticeMsg") == "true";
			TerminalId = Get(e, "TerminalId");
			TerminalTypeId = Get(e, "TerminalTypeId");
			TerminalSeqno = Get(e, "TerminalSeqno") == null ? 0 : int.Parse(Get(e, "TerminalSeqno"), CultureInfo.InvariantCulture);
			TerminalSessionId = Get(e, "TerminalSessionId");
			Result = Child<Big2Result>(e, "Result");
			Approve = Child<Big2Approve>(e, "Approve");
			Reserve = Child<Big2Reserve>(e, "Reserve");
		}

		internal T Child<T>(XElement e, string name) where T : Big2Node
		{
			XElement c = e.Element(N(name));
			if (c == null) return null;
			T node = (T)Activator.CreateInstance(typeof(T), Document);
			node.FromXml(c);
			return node;
		}
	}

	// 처리 결과
	public class Big2Result : Big2Node
	{
		public Big2Result(Big2Document doc) : base(doc) { }

		public string Code { get; set; }
		public string Arguments { get; set; }
		public string Message { get; set; }

		public override string ToString()
		{
			return Code + (Arguments != null ? "[" + Arguments + "]" : "") + (Message != null ? " " + Message : "");
		}

		internal override XElement ToXml()
		{
			XElement e = new XElement(N("Result"));
			Add(e, "Code", Code);
			Add(e, "Arguments", Arguments);
			Add(e, "Message", Message);
			return e;
		}

		internal override void FromXml(XElement e)
		{
			Code = Get(e, "Code");
			Arguments = Get(e, "Arguments");
			Message = Get(e, "Message");
		}
	}

	// 예약 거래 정보 : 있으면 예약 처리기로 실행
	public class Big2Reserve : Big2Node
	{
		public Big2Reserve(Big2Document doc) : base(doc) { }

		internal override XElement ToXml() { return new XElement(N("Reserve")); }

		internal override void FromXml(XElement e) { }
	}
}
