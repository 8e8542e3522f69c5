/*
 * Animation anchor points on a box, with None as the zero default.
 */
namespace PokerClient.UI.Controls {
	public enum AnimationPoint {
		None,
		Center,
		TopLeft,
		TopCenter,
		TopRight,
		RightCenter,
		BottomRight,
		BottomCenter,
		BottomLeft,
		LeftCenter
	}
}
