namespace FenlaVan.Core
{
	public enum EnumBig2RunMode { None, Develop, DevelopService, Test, Standalone }

	public enum EnumBig2DevLevel { None, Job, System }

	public enum EnumBig2EditableMode { None, Editable }

	public enum EnumBig2UseType { None, Optional, Required }

	// 실행 환경 (프로그램 시작 시 설정)
	public static class Big2Environment
	{
		public static EnumBig2RunMode RunMode { get; set; }
		public static EnumBig2DevLevel DevLevel { get; set; }
	}
}
