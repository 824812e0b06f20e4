/// <summary>
/// Tells whether a sub-item is a clip or another item.
/// </summary>
public enum AudioSubItemType
{
	Clip,
	Item,
}
