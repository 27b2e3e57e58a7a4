/*
 * Bundles the mesh vertex count, position, UV and color arrays, and the generator, for
 * MeshGeneratorDelegate callbacks.
 */
using Spine;

namespace Spine.Unity {
	/// <summary>
	/// As a struct it is copied when passed, yet copies still share the same arrays.
	/// </summary>
	public struct MeshGeneratorBuffers {
		public int vertexCount;
		public UnityEngine.Vector3[] vertexBuffer;
		public UnityEngine.Vector2[] uvBuffer;
		public UnityEngine.Color32[] colorBuffer;
		public MeshGenerator meshGenerator;
	}
	public delegate void MeshGeneratorDelegate(MeshGeneratorBuffers buffers);
}
