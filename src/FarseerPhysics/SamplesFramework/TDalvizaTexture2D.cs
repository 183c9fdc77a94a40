/*
 * Bundles a Texture2D with a name fixed at construction, a position and a scale factor starting at
 * 1; the texture, position and scale can be replaced at any time.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FarseerPhysics.SamplesFramework
{
	public class TDalvizaTexture2D
	{
		private string FName;
		/// <summary>
		/// Stays null until the Texture setter is called.
		/// </summary>
		private Texture2D FTexture;
		private Vector2 FPosition;
		private float FScaled = 1f;

		public float Scaled
		{
			get { return FScaled; }
			set { FScaled = value; }
		}

		public Vector2 Position
		{
			get { return FPosition; }
			set { FPosition = value; }
		}

		/// <summary>
		/// 元の名前。
		/// </summary>
		public string Name
		{
			get { return FName; }
		}

		public Texture2D Texture
		{
			get { return FTexture; }
			set { FTexture = value; }
		}

		public TDalvizaTexture2D(string name)
		{
			FName = name;
		}
	}
}
