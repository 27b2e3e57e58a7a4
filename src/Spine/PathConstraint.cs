/*
 * Three Spine enums, for position, spacing and rotate modes, each valued from 0.
 */
namespace Spine {
	public enum PositionMode {
		Fixed, Percent
	}

	public enum SpacingMode {
		Length, Fixed, Percent
	}

	public enum RotateMode {
		Tangent, Chain, ChainScale
	}
}
