/// <summary>
/// Three annotation styles for the button: none, a bubble, or inline.
/// </summary>
public enum AN_PlusBtnAnnotation {
	ANNOTATION_NONE,
	ANNOTATION_BUBBLE,
	ANNOTATION_INLINE
}
