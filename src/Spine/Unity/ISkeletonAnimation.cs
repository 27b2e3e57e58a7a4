/*
 * Exposes a Skeleton and three events, each handled by an UpdateBonesDelegate that receives an
 * ISkeletonAnimation argument.
 */
namespace Spine.Unity {
	public interface ISkeletonAnimation {
		event UpdateBonesDelegate UpdateLocal;
		event UpdateBonesDelegate UpdateWorld;
		event UpdateBonesDelegate UpdateComplete;
		Skeleton Skeleton { get; }
	}
	public delegate void UpdateBonesDelegate(ISkeletonAnimation animated);
}
