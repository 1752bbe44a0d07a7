using System.Collections.Generic;
using System.Data;
using System.Xml.Linq;

namespace FenlaVan.Core.Document
{
	// 본문 : 문서 유형별 노드 하나 (Simple, Complex, Workflow, Login)
	public class Big2Body : Big2Node
	{
		public Big2Body(Big2Document doc) : base(doc) { }

		public Big2Node DocTypeNode { get; set; }
		public Big2Simple Simple { get { return DocTypeNode as Big2Simple; } }
		public Big2Complex Complex { get { return DocTypeNode as Big2Complex; } }
		public Big2Workflow Workflow { get { return DocTypeNode as Big2Workflow; } }
		public Big2Login Login { get { return DocTypeNode as Big2Login; } }

		internal override XElement ToXml()
		{
			XElement e = new XElement(N("Body"));
			if (DocTypeNode != null) e.Add(DocTypeNode.ToXml());
			return e;
		}

		internal override void FromXml(XElement e)
		{
			DocTypeNode = null;
			foreach (XElement c in e.Elements())
			{
				switch (c.Name.LocalName)
				{
					case "Simple": DocTypeNode = new Big2Simple(Document); break;
					case "Complex": DocTypeNode = new Big2Complex(Document); break;
					case "Workflow": DocTypeNode = new Big2Workflow(Document); break;
					case "Login": DocTypeNode = new Big2Login(Document); break;
					default: continue;
				}
				DocTypeNode.FromXml(c);
			}
		}
	}

	public class Big2Simple : Big2Node
	{
		public Big2Simple(Big2Document doc) : base(doc) { }

		public Big2Tx Tx { get; set; }

		internal override XElement ToXml()
		{
			XElement e = new XElement(N("Simple"));
			if (Tx != null) e.Add(Tx.ToXml());
			return e;
		}

		internal override void FromXml(XElement e)
		{
			XElement t = e.Element(N("Tx"));
			Tx = t == null ? null : Big2Tx.Read(Document, t);
		}
	}

	public class Big2Complex : Big2Node
	{
		public Big2Complex(Big2Document doc) : base(doc) { }

		public Big2TxGroup TxGroup { get; set; }

		internal override XElement ToXml()
		{
			XElement e = new XElement(N("Complex"));
			if (TxGroup != null) e.Add(TxGroup.ToXml());
			return e;
		}

		internal override void FromXml(XElement e)
		{
			XElement g = e.Element(N("TxGroup"));
			TxGroup = null;
			if (g != null) { TxGroup = new Big2TxGroup(Document); TxGroup.FromXml(g); }
		}
	}

	public class Big2Workflow : Big2Node
	{
		public Big2Workflow(Big2Document doc) : base(doc) { }

		private readonly List<Big2TxGroup> _TxGroups = new List<Big2TxGroup>();
		public List<Big2TxGroup> TxGroups { get { return _TxGroups; } }

		internal override XElement ToXml()
		{
			XElement e = new XElement(N("Workflow"));
			foreach (Big2TxGroup g in TxGroups) e.Add(g.ToXml());
			return e;
		}

		internal override void FromXml(XElement e)
		{
			TxGroups.Clear();
			foreach (XElement c in e.Elements(N("TxGroup")))
			{
				Big2TxGroup g = new Big2TxGroup(Document);
				g.FromXml(c);
				TxGroups.Add(g);
			}
		}
	}

	public class Big2TxGroup : Big2Node
	{
		public Big2TxGroup(Big2Document doc) : base(doc) { }

		private readonly List<Big2Tx> _Txes = new List<Big2Tx>();
		public List<Big2Tx> Txes { get { return _Txes; } }

		internal override XElement ToXml()
		{
			XElement e = new XElement(N("TxGroup"));
			foreach (Big2Tx t in Txes) e.Add(t.ToXml());
			return e;
		}

		internal override void FromXml(XElement e)
		{
			Txes.Clear();
			foreach (XElement c in e.Elements(N("Tx"))) Txes.Add(Big2Tx.Read(Document, c));
		}
	}

	// 로그인 문서 본문 : 로그인 정보 DataSet
	public class Big2Login : Big2Node
	{
		public Big2Login(Big2Document doc) : base(doc) { }

		public DataSet Data { get; set; }

		internal override XElement ToXml()
		{
			XElement e = new XElement(N("Login"));
			if (Data != null) e.Add(Big2Tx.DataToXml(Data));
			return e;
		}

		internal override void FromXml(XElement e)
		{
			XElement d = e.Element(N("Data"));
			Data = d == null ? null : Big2Tx.DataFromXml(d);
		}
	}
}
