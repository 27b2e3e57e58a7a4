/*
 * Spine hook that loads an atlas page's texture from a path and unloads a texture given as object.
 */
namespace Spine {
	public interface TextureLoader {
		void Load (AtlasPage page, string path);
		void Unload (object texture);
	}
}
