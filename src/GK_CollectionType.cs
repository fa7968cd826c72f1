/// <summary>
/// Collection scope with explicit values: friends is 0, global is 1.
/// </summary>
public enum GK_CollectionType {
	GLOBAL = 1,
	FRIENDS = 0
}
