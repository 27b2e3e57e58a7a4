/*
 * Exposes an ISkeletonComponent, which gives access to its SkeletonDataAsset and Skeleton.
 */
namespace Spine.Unity {
	public interface IHasSkeletonComponent {
		ISkeletonComponent SkeletonComponent { get; }
	}
}
