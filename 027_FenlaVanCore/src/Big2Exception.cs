using System;

namespace FenlaVan.Core
{
	// 업무/시스템 오류 : Code 는 메시지 코드, Arguments 는 '^' 로 이은 메시지 인자
	public class Big2Exception : Exception
	{
		public Big2Exception(string code) : this(code, null, null) { }

		public Big2Exception(string code, string arguments) : this(code, arguments, null) { }

		public Big2Exception(string code, string arguments, string addInfo)
			: base(arguments == null ? code : code + " : " + arguments)
		{
			Code = code;
			Arguments = arguments;
			AddInfo = addInfo;
		}

		/// <summary>
		/// A null array leaves Arguments null, and the message is the code alone. { "a", "b" }
		/// gives Arguments "a^b" and the message "code : a^b". A single string argument binds to
		/// the (code, arguments) overload instead.
		/// </summary>
		public Big2Exception(string code, params string[] arguments) : this(code, arguments == null ? null : string.Join("^", arguments), null) { }

		public string Code { get; private set; }
		public string Arguments { get; private set; }
		public string AddInfo { get; private set; }
		public string TableId { get; set; }
		public string ColId { get; set; }
	}
}
