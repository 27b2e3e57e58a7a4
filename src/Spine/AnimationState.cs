/*
 * Declares the Spine enums MixDirection and MixPose, each numbered implicitly from 0.
 */
namespace Spine {
	public enum MixDirection { In, Out }
	public enum MixPose { Setup, Current, CurrentLayered }
}
