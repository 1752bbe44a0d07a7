using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

namespace FenlaVan.Core.Document
{
	// 처리 추적 : 시작/끝 노드 목록
	public class Big2Trace
	{
		private readonly List<Big2TraceNode> _Nodes = new List<Big2TraceNode>();
		public List<Big2TraceNode> Nodes { get { return _Nodes; } }

		public void AddTraceNode(Big2TraceNode node) { lock (Nodes) Nodes.Add(node); }

		internal XElement ToXml()
		{
			XElement e = new XElement(Big2Node.N("Trace"));
			foreach (Big2TraceNode n in Nodes) e.Add(n.ToXml());
			return e;
		}

		internal void FromXml(XElement e)
		{
			foreach (XElement c in e.Elements())
			{
				Big2TraceNode n = c.Name.LocalName == "End" ? new Big2TraceEnd(null, null) : new Big2TraceStart(null, null);
				n.FromXml(c);
				Nodes.Add(n);
			}
		}
	}

	public abstract class Big2TraceNode : Big2Node
	{
		protected Big2TraceNode(Big2Document doc, string id) : base(doc) { Id = id; }

		public string Id { get; set; }
		public string Name { get; set; }
		public DateTime Time { get; set; }
		public string Comment { get; set; }

		protected abstract string ElementName { get; }

		internal override XElement ToXml()
		{
			XElement e = new XElement(N(ElementName), new XAttribute("Id", Id ?? ""));
			Add(e, "Name", Name);
			Add(e, "Time", Time.ToString("o", CultureInfo.InvariantCulture));
			Add(e, "Comment", Comment);
			return e;
		}

		internal override void FromXml(XElement e)
		{
			Id = (string)e.Attribute("Id");
			Name = Get(e, "Name");
			Time = DateTime.Parse(Get(e, "Time"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
			Comment = Get(e, "Comment");
		}
	}

	public class Big2TraceStart : Big2TraceNode
	{
		public Big2TraceStart(Big2Document doc) : base(doc, null) { }
		public Big2TraceStart(Big2Document doc, string id) : base(doc, id) { }
		protected override string ElementName { get { return "Start"; } }
	}

	public class Big2TraceEnd : Big2TraceNode
	{
		public Big2TraceEnd(Big2Document doc) : base(doc, null) { }
		public Big2TraceEnd(Big2Document doc, string id) : base(doc, id) { }
		protected override string ElementName { get { return "End"; } }
	}
}
