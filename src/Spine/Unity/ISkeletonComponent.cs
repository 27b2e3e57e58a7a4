namespace Spine.Unity {
	public interface ISkeletonComponent {
		SkeletonDataAsset SkeletonDataAsset { get; }
		/// <summary>
		/// Same signature as ISkeletonAnimation.Skeleton, so one property serves both.
		/// </summary>
		Skeleton Skeleton { get; }
	}
}
