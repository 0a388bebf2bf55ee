/*
 * Scenery tests. In the shop, pressing container 0 tints the sky with vanilla's colour and
 * releasing lets it return, while clouds drift and passers-by appear. The other tests build
 * components that no level holds on fresh GameObjects in the intro and destroy each one after its
 * check. Player.Frames(1) after adding a component lets it start before the test drives it.
 */
using System.Linq;
using Play;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The shop's sky, clouds and passers-by, and the scenery parts that no level holds.</summary>
	public class SceneryTests : GameTest
	{
		[Fact]
		public void TheSkyTakesTheBallsColourWhileCloudsAndPassersByMove()
		{
			ShopTests.ToShop();
			SkyQuad sky = (SkyQuad)Object.FindObjectOfType(typeof(SkyQuad));
			Color normal = sky.CurrentColor;
			Transform cloud = ((BackGroundCloud)Object.FindObjectOfType(typeof(BackGroundCloud))).transform;
			Vector3 cloudAt = cloud.position;

			Player.Press("Container0");
			Player.Wait(1f);
			Assert.Equal(IcecreamTextureHelper.GetTasteColor(TasteType.Vanilla), sky.CurrentColor);
			Player.Move("ReleasePanel");
			Player.Release();
			// The sky must return within 6 s, and a passer-by must appear within 30 s.
			Assert.True(WaitFor(() => sky.CurrentColor == normal, 6f));
			Assert.NotEqual(cloudAt, cloud.position);
			Assert.True(WaitFor(() => Object.FindObjectsOfType(typeof(BackGroundObject)).Length > 0, 30f));
		}

		[Fact]
		public void TheIntroBackgroundBlurs()
		{
			ToIntro();
			GameObject background = new GameObject("BackGround");
			Renderer renderer = background.AddComponent<MeshRenderer>();
			IntroBackGround blur = background.AddComponent<IntroBackGround>();
			Player.Frames(1);
			// A 0.5 s blur, checked after 0.6 s, has driven _Blend to 1.
			blur.BlurBackGround(0.5f);
			Player.Wait(0.6f);
			Assert.Equal(1f, renderer.material.GetFloat("_Blend"));
			Object.Destroy(background);
		}

		[Fact]
		public void TheLoadersMixerPlaysEachStateOnceAsTheLoadGoesOn()
		{
			ToIntro();
			GameObject mixer = new GameObject("Mixer");
			Animation animation = mixer.AddComponent<Animation>();
			for (int i = 1; i <= 3; i++) animation.AddClip(new AnimationClip("MixerAniState" + i, 0.5f, false));
			mixer.AddComponent<MixerAniControll>();
			Player.Frames(1);
			// Progress steps of 0.1, 0.4 and 0.7, with 0.6 s between them, end with state 3
			// playing and state 1 no longer playing.
			CustomLoader.OnLoadingProgress(0.1f);
			Player.Wait(0.6f);
			CustomLoader.OnLoadingProgress(0.4f);
			Player.Wait(0.6f);
			CustomLoader.OnLoadingProgress(0.7f);
			Assert.True(animation.IsPlaying("MixerAniState3"));
			Assert.False(animation.IsPlaying("MixerAniState1"));
			Object.Destroy(mixer);
		}

		[Fact]
		public void AShadowKeepsItsShapeOnA16By9Screen()
		{
			ToIntro();
			GameObject shadow = new GameObject("Shadow");
			// The shadow starts at half height. On a 16:9 screen its x scale ends at 0.5, to three
			// decimals.
			shadow.transform.localScale = new Vector3(1, 0.5f, 1);
			shadow.AddComponent<ShadowScaleHelper>();
			Player.Frames(1);
			Assert.Equal(0.5f, shadow.transform.localScale.x, 3);
			Object.Destroy(shadow);
		}
	}
}
