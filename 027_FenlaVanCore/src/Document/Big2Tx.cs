using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace FenlaVan.Core.Document
{
	// 거래 : Control(업무/거래 ID), Data(DataSet), Hash(Pre 결과의 검증값)
	public class Big2Tx : Big2Node
	{
		public Big2Tx(Big2Document doc) : this(doc, null) { }

		public Big2Tx(Big2Document doc, string id) : base(doc) { Id = id; }

		public string Id { get; set; }
		public Big2TxControl Control { get; set; }
		public DataSet Data { get; set; }
		public string Hash { get; set; }

		// Hash 계산 대상 : Hash 를 뺀 Control 과 Data
		public void InnerDataWriteContentTo(XmlWriter writer)
		{
			if (Control != null) Control.ToXml().WriteTo(writer);
			if (Data != null) DataToXml(Data).WriteTo(writer);
		}

		internal override XElement ToXml()
		{
			XElement e = new XElement(N("Tx"));
			if (Id != null) e.SetAttributeValue("Id", Id);
			if (Control != null) e.Add(Control.ToXml());
			if (Data != null) e.Add(DataToXml(Data));
			Add(e, "Hash", Hash);
			return e;
		}

		internal override void FromXml(XElement e)
		{
			Id = (string)e.Attribute("Id");
			XElement c = e.Element(N("Control"));
			Control = null;
			if (c != null) { Control = new Big2TxControl(Document); Control.FromXml(c); }
			XElement d = e.Element(N("Data"));
			Data = d == null ? null : DataFromXml(d);
			Hash = Get(e, "Hash");
		}

		internal static Big2Tx Read(Big2Document doc, XElement e)
		{
			Big2Tx tx = new Big2Tx(doc);
			tx.FromXml(e);
			return tx;
		}

		// DataSet 은 스키마와 DiffGram 으로 : 행 상태와 원래 값이 유지된다
		internal static XElement DataToXml(DataSet ds)
		{
			XElement e = new XElement(N("Data"));
			using (StringWriter schema = new StringWriter())
			using (StringWriter diffGram = new StringWriter())
			{
				ds.WriteXmlSchema(schema);
				ds.WriteXml(diffGram, XmlWriteMode.DiffGram);
				e.Add(XElement.Parse(schema.ToString()), XElement.Parse(diffGram.ToString()));
			}
			return e;
		}

		internal static DataSet DataFromXml(XElement e)
		{
			List<XElement> parts = new List<XElement>(e.Elements());
			DataSet ds = new DataSet();
			using (XmlReader schema = parts[0].CreateReader())
				ds.ReadXmlSchema(schema);
			if (parts.Count > 1)
				using (XmlReader diffGram = parts[1].CreateReader())
					ds.ReadXml(diffGram, XmlReadMode.DiffGram);
			return ds;
		}
	}

	public class Big2TxControl : Big2Node
	{
		public Big2TxControl(Big2Document doc) : base(doc) { }

		public string JobId { get; set; }
		public string TxId { get; set; }
		public string TxName { get; set; }
		public string ConfirmMsgId { get; set; }
		public string NextStage { get; set; }
		public Big2Approve Approve { get; set; }

		internal override XElement ToXml()
		{
			XElement e = new XElement(N("Control"));
			Add(e, "JobId", JobId);
			Add(e, "TxId", TxId);
			Add(e, "TxName", TxName);
			Add(e, "ConfirmMsgId", ConfirmMsgId);
			Add(e, "NextStage", NextStage);
			if (Approve != null) e.Add(Approve.ToXml());
			return e;
		}

		internal override void FromXml(XElement e)
		{
			JobId = Get(e, "JobId");
			TxId = Get(e, "TxId");
			TxName = Get(e, "TxName");
			ConfirmMsgId = Get(e, "ConfirmMsgId");
			NextStage = Get(e, "NextStage");
			XElement a = e.Element(N("Approve"));
			Approve = null;
			if (a != null) { Approve = new Big2Approve(Document); Approve.FromXml(a); }
		}
	}

	// 결재 정보
	public class Big2Approve : Big2Node
	{
		public Big2Approve(Big2Document doc) : base(doc) { }

		public string AppId { get; set; }
		public EnumBig2UseType RelTaskUseType { get; set; }
		public EnumBig2UseType OpinionUseType { get; set; }
		public EnumBig2UseType AppLineUseType { get; set; }
		public EnumBig2UseType AttachFileUseType { get; set; }
		public bool IsRelTaskDirectEditAble { get; set; }
		private readonly List<Big2AppReason> _AppReasons = new List<Big2AppReason>();
		public List<Big2AppReason> AppReasons { get { return _AppReasons; } }

		public void AddAppReason(Big2AppReason reason) { AppReasons.Add(reason); }

		internal override XElement ToXml()
		{
			XElement e = new XElement(N("Approve"));
			Add(e, "AppId", AppId);
			Add(e, "RelTaskUseType", RelTaskUseType.ToString());
			Add(e, "OpinionUseType", OpinionUseType.ToString());
			Add(e, "AppLineUseType", AppLineUseType.ToString());
			Add(e, "AttachFileUseType", AttachFileUseType.ToString());
			Add(e, "IsRelTaskDirectEditAble", IsRelTaskDirectEditAble);
			foreach (Big2AppReason r in AppReasons) e.Add(r.ToXml());
			return e;
		}

		internal override void FromXml(XElement e)
		{
			AppId = Get(e, "AppId");
			RelTaskUseType = GetEnum<EnumBig2UseType>(e, "RelTaskUseType");
			OpinionUseType = GetEnum<EnumBig2UseType>(e, "OpinionUseType");
			AppLineUseType = GetEnum<EnumBig2UseType>(e, "AppLineUseType");
			AttachFileUseType = GetEnum<EnumBig2UseType>(e, "AttachFileUseType");
			IsRelTaskDirectEditAble = Get(e, "IsRelTaskDirectEditAble") == "true";
			AppReasons.Clear();
			foreach (XElement c in e.Elements(N("AppReason")))
			{
				Big2AppReason r = new Big2AppReason(Document);
				r.FromXml(c);
				AppReasons.Add(r);
			}
		}
	}

	public class Big2AppReason : Big2Node
	{
		public Big2AppReason(Big2Document doc) : base(doc) { }

		public string ReasonId { get; set; }
		public string AddInfo { get; set; }
		public string Reason { get; set; }

		internal override XElement ToXml()
		{
			XElement e = new XElement(N("AppReason"));
			Add(e, "ReasonId", ReasonId);
			Add(e, "AddInfo", AddInfo);
			Add(e, "Reason", Reason);
			return e;
		}

		internal override void FromXml(XElement e)
		{
			ReasonId = Get(e, "ReasonId");
			AddInfo = Get(e, "AddInfo");
			Reason = Get(e, "Reason");
		}
	}
}
