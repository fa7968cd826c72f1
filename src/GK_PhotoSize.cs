/// <summary>
/// Two photo sizes, small then normal, with default values 0 and 1.
/// </summary>
public enum GK_PhotoSize {
	GKPhotoSizeSmall,
	GKPhotoSizeNormal
}
