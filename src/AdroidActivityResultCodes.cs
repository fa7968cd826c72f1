/// <summary>
/// Activity result codes with the numeric values Android uses: OK is -1, canceled 0, first user 1.
/// </summary>
public enum AdroidActivityResultCodes {
	RESULT_OK = -1,
	RESULT_CANCELED = 0,
	RESULT_FIRST_USER = 1
}
