namespace Spine.Unity {
	/// <summary>Declares a class that references a SkeletonDataAsset.</summary>
	public interface IHasSkeletonDataAsset {
		/// <summary>
		/// Matches ISkeletonComponent.SkeletonDataAsset, so one property can satisfy both
		/// interfaces.
		/// </summary>
		SkeletonDataAsset SkeletonDataAsset { get; }
	}
}
