using UnityEngine;
using Xunit;
using live2d.framework;

namespace Game.Tests
{
	public class Live2DMatrixTests
	{
		/// <summary>The point (x, y, z) carried through the matrix (column-major, column vectors).</summary>
		static float[] At(L2DMatrix44 m, float x, float y, float z = 0)
		{
			var a = m.getArray();
			var p = new float[3];
			for (int r = 0; r < 3; r++) p[r] = a[r] * x + a[4 + r] * y + a[8 + r] * z + a[12 + r];
			return p;
		}

		static void Near(float[] expected, float[] actual)
		{
			for (int i = 0; i < expected.Length; i++) Assert.Equal(expected[i], actual[i], 3);
		}

		[Fact]
		public void AModelOfKnownSizeIsFittedToAHeightAndCentred()
		{
			Player.Reset();
			// 400 x 800 model units fitted to 2 screen units high: scale 2 / 800, y flipped.
			var model = new L2DModelMatrix(400, 800);
			model.setHeight(2);
			model.setCenterPosition(0, 0);
			Assert.Equal(0.0025f, model.getScaleX(), 6);
			Assert.Equal(-0.0025f, model.getScaleY(), 6);
			// The model's top-left lands at (-0.5, 1), its bottom-right at (0.5, -1).
			Near(new[] { -0.5f, 1f }, At(model, 0, 0));
			Near(new[] { 0.5f, -1f }, At(model, 400, 800));
		}

		[Fact]
		public void TheEdgesPlaceTheFlippedModelFromItsCurrentScale()
		{
			Player.Reset();
			// Fitted to 2 units wide: scale 0.005, so the model is 2 wide and 4 high.
			var model = new L2DModelMatrix(400, 800);
			model.setWidth(2);
			Assert.Equal(-0.005f, model.getScaleY(), 6);

			model.right(1);
			model.bottom(-1);
			Near(new[] { -1f, 3f }, At(model, 0, 0));
			Near(new[] { 1f, -1f }, At(model, 400, 800));

			model.centerX(0.5f);
			model.centerY(0);
			Near(new[] { -0.5f, 2f }, At(model, 0, 0));
			Near(new[] { 1.5f, -2f }, At(model, 400, 800));

			model.left(-1);
			model.top(1);
			Near(new[] { -1f, 1f }, At(model, 0, 0));
			model.setPosition(0.25f, 0.75f);
			Near(new[] { 0.25f, 0.75f }, At(model, 0, 0));
		}

		[Fact]
		public void HueTurnsAboutGreyWhileSaturationAndLightScale()
		{
			Player.Reset();
			// A third of a turn takes red to green and green to blue; grey stays where it is.
			var hue = L2DColorConvertUtil.CreateHslMatrix(120, 0, 0);
			Near(new[] { 0f, 1f, 0f }, At(hue, 1, 0, 0));
			Near(new[] { 0f, 0f, 1f }, At(hue, 0, 1, 0));
			Near(new[] { 0.5f, 0.5f, 0.5f }, At(hue, 0.5f, 0.5f, 0.5f));

			// Saturation 50 takes each channel's distance from the mean 0.4 half as far again; -50
			// halves it.
			Near(new[] { 1.15f, 0.25f, -0.2f }, At(L2DColorConvertUtil.CreateHslMatrix(0, 50, 0), 0.9f, 0.3f, 0f));
			Near(new[] { 0.65f, 0.35f, 0.2f }, At(L2DColorConvertUtil.CreateHslMatrix(0, -50, 0), 0.9f, 0.3f, 0f));

			// Light 50 goes halfway to white, light -50 halfway to black.
			Near(new[] { 0.95f, 0.65f, 0.5f }, At(L2DColorConvertUtil.CreateHslMatrix(0, 0, 50), 0.9f, 0.3f, 0f));
			Near(new[] { 0.45f, 0.15f, 0f }, At(L2DColorConvertUtil.CreateHslMatrix(0, 0, -50), 0.9f, 0.3f, 0f));
		}
	}
}
