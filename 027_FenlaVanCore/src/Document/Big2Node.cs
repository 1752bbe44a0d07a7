using System;
using System.Xml.Linq;

namespace FenlaVan.Core.Document
{
	// 처리 유형 : 같은 값을 파일마다 다른 이름으로 부른다 (Pre = Prepare = Inquiry = Realtime, Exec = Execute, ExecTempAdd = PrepareTemp)
	public enum EnumBig2ProcType
	{
		Pre = 0, Prepare = Pre, Inquiry = Pre, Realtime = Pre,
		Exec = 1, Execute = Exec,
		PreExec = 2,
		PreExecTempAdd = 3,
		ExecTempAdd = 4, PrepareTemp = ExecTempAdd,
		Approve = 5,
		INFO = 6,
	}

	// 문서 유형 : Simple = Normal = SimpleMessage = MSGREQ, Login = LOGIN = Logon
	public enum EnumBig2DocType
	{
		None = 0,
		Simple = 1, Normal = Simple, SimpleMessage = Simple, MSGREQ = Simple,
		Complex = 2,
		Workflow = 3,
		AdHoc = 4,
		Login = 5, LOGIN = Login, Logon = Login,
		Logoff = 6,
		SessionClear = 7,
	}

	// 요청/응답 : Response = ServerResponse
	public enum EnumBig2ReqType { Request = 0, Response = 1, ServerResponse = Response }

	// 문서(XML)를 이루는 노드
	public abstract class Big2Node
	{
		public const string Namespace = "http://schemas.vendor.example/2013/Document";
		internal static readonly XNamespace Ns = Namespace;

		protected Big2Node(Big2Document doc) { Document = doc; }

		public Big2Document Document { get; internal set; }

		internal abstract XElement ToXml();

		internal abstract void FromXml(XElement e);

		// deep 이 아니면 같은 내용을 새 문서에 옮길 뿐이다 : 노드는 값만 가지므로 항상 전체 복사
		public Big2Node Clone(Big2Document doc, bool deep)
		{
			Big2Node node = (Big2Node)Activator.CreateInstance(GetType(), doc);
			node.FromXml(ToXml());
			return node;
		}

		internal static XName N(string name) { return Ns + name; }

		internal static void Add(XElement e, string name, object value)
		{
			if (value != null) e.Add(new XElement(N(name), value));
		}

		internal static string Get(XElement e, string name)
		{
			XElement c = e.Element(N(name));
			return c == null ? null : c.Value;
		}

		internal static T GetEnum<T>(XElement e, string name) where T : struct
		{
			string v = Get(e, name);
			return v == null ? default(T) : (T)Enum.Parse(typeof(T), v, true);
		}
	}
}
