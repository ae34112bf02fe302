// Stand-in for the skeletal animation runtime's Skeleton (the posed instance of a skeleton's data)
// and AtlasPage (a texture page of an atlas, named by src/Spine's TextureLoader). They keep what the
// code sets; nothing is posed or drawn.
namespace Spine
{
	public class Skeleton
	{
		/// <summary>
		/// The skin set last; null until SetSkin is called (the data's default skin).
		/// </summary>
		internal string SkinName;

		/// <summary>
		/// Mirrors the skeleton horizontally.
		/// </summary>
		public bool FlipX { get; set; }

		public void SetSkin(string skinName)
		{
			SkinName = skinName;
		}
	}

	public class AtlasPage
	{
	}
}
