/*
 * Read-only access to a SkeletonRenderer for classes that hold one.
 */
namespace Spine.Unity {
	public interface IHasSkeletonRenderer {
		SkeletonRenderer SkeletonRenderer { get; }
	}
}
