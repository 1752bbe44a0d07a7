using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using FenlaVan.Core.DB;

namespace FenlaVan.Core.Document
{
	// 전문 문서 : <Document><Header/><Body/><Trace/></Document>
	public class Big2Document
	{
		public Big2Document()
		{
			Header = new Big2Header(this);
			Body = new Big2Body(this);
		}

		public Big2Header Header { get; set; }
		public Big2Body Body { get; set; }
		private Big2Trace _Trace = new Big2Trace();
		public Big2Trace Trace { get { return _Trace; } set { _Trace = value; } }
		public IBig2DBObject Big2DBObject { get; set; }

		// 이 문서에서 만든 하위 문서의 수 (하위 문서 DocGuid 용)
		private int _ParseChildCnt;
		public int ParseChildCnt { get { return Interlocked.Increment(ref _ParseChildCnt); } }

		public void SetOK() { Big2Utility.SetOK(this); }

		public void SetError(System.Exception ex) { Big2Utility.SetError(this, ex); }

		internal XElement ToXml()
		{
			XElement e = new XElement(Big2Node.N("Document"));
			if (Header != null) e.Add(Header.ToXml());
			if (Body != null) e.Add(Body.ToXml());
			if (Trace != null && Trace.Nodes.Count > 0) e.Add(Trace.ToXml());
			return e;
		}

		public void Load(Stream inStream)
		{
			XElement e = XElement.Load(inStream);
			XElement h = e.Element(Big2Node.N("Header"));
			XElement b = e.Element(Big2Node.N("Body"));
			XElement t = e.Element(Big2Node.N("Trace"));
			Header = null; Body = null; Trace = new Big2Trace();
			if (h != null) { Header = new Big2Header(this); Header.FromXml(h); }
			if (b != null) { Body = new Big2Body(this); Body.FromXml(b); }
			if (t != null) Trace.FromXml(t);
		}

		public void Save(Stream outStream)
		{
			using (XmlWriter w = XmlWriter.Create(outStream, new XmlWriterSettings { Encoding = new UTF8Encoding(false), CloseOutput = false }))
			{
				ToXml().WriteTo(w);
			}
		}

		// BIG2DOC 칼럼에 저장하는 값
		public string Save() { return ToXmlString(); }

		public string ToXmlString() { return ToXml().ToString(SaveOptions.DisableFormatting); }
	}
}
