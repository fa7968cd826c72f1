/// <summary>
/// Collection scope where global is 0 and friends 1, the reverse of GK_CollectionType.
/// </summary>
public enum GPCollectionType {
	GLOBAL,
	FRIENDS
}
