/// <summary>
/// Internal class with only an empty public constructor, holding no state or behavior.
/// </summary>
internal class CreateFolderMarker
{
    public CreateFolderMarker()
	{
	}
}
