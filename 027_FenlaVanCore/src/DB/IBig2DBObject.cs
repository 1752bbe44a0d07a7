namespace FenlaVan.Core.DB
{
	// 문서가 처리되는 DB 객체 (FenlaVan.Common.Big2DBObject)
	public interface IBig2DBObject
	{
		EnumBig2EditableMode GetEditableMode();
	}
}
