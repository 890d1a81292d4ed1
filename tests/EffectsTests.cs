/*
 * Drives the effect components frame by frame through EngineHost and checks their timed results:
 * the loading scene's dots and scene change, scene and popup fades, the popup's dark backing
 * plane, child colour fades, GUIProperty's wide-screen anchoring, ResourceCacher's staggered
 * loading, sprite shadows and mesh-particle copies. Step(n) advances n frames at 1/60 s each, and
 * Run takes seconds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class EffectsTests : GameTest
{
	static GameObject Child(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	[Fact]
	public void LoadingSceneStepsItsDotsThenChangesToIntroAfterTwoSeconds()
	{
		GameObject root = LoadingScene.Build();
		GameObject[] dots = root.GetComponent<LoadingSceneHandler>().loading;
		// Entered at 1/60 s: steps at 0.2 s (none lit), 0.5, 0.8, 1.1, 1.4, 1.7 s.
		int[] frames = { 29, 32, 50, 68, 86, 104 }, lit = { 0, 1, 2, 3, 0, 1 };
		for (int i = 0; i < frames.Length; ++i)
		{
			// Steps by the difference, so each check happens at the listed absolute frame whatever
			// frameCount already stands at.
			EngineHost.Step(frames[i] - EngineHost.frameCount);
			Assert.Equal(lit[i], dots.Count(d => d.active));
		}
		// Fifteen frames past 104 are still short of two seconds after entry. The three after that
		// cross it, and the change also destroys the loading root and its dots.
		EngineHost.Step(15);
		Assert.Null(Application.loadedLevelName);
		EngineHost.Step(3);
		Assert.Equal("IntroScene", Application.loadedLevelName);
		Assert.True(root == null && dots[0] == null);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void SceneFaderFadesInOnEnteringAndOutOnLeaving()
	{
		GameObject root = new GameObject("scene");
		// Built inactive so the Scene and the fader's lists are in place before SetActive(true)
		// starts the fade-in.
		root.active = false;
		root.AddComponent<Scene>();
		SceneFader fader = root.AddComponent<SceneFader>();
		GameObject shown = Child("shown", root);
		Material drawn = shown.AddComponent<MeshRenderer>().material, mat = new Material();
		fader.fadeGameObjects = new[] { shown };
		fader.fadeMaterials = new[] { mat };
		root.SetActive(true);
		EngineHost.Step(7);
		// 0.1 s in: objects over 0.3 s, materials after a 0.15 s wait.
		Assert.InRange(drawn.color.a, 0.2f, 0.5f);
		Assert.Equal(0f, mat.color.a);
		// Leaving finishes the fade-in first.
		Scene.ChangeTo("Next", null);
		Assert.Equal(Color.white, drawn.color);
		Assert.Equal(Color.white, mat.color);
		// Six frames, 0.1 s, into leaving, the materials are already further faded than the
		// objects.
		EngineHost.Step(6);
		Assert.InRange(drawn.color.a, 0.5f, 0.8f);
		Assert.InRange(mat.color.a, 0.2f, 0.5f);
		EngineHost.Run(0.3f);
		Assert.Equal(0f, drawn.color.a);
		Assert.Equal(0f, mat.color.a);
	}

	[Fact]
	public void PopupWithNestedFaderFadesInOnEnterAndOutAgain()
	{
		GameObject popup = new GameObject("popup"), inner = Child("inner", popup), plane = Child("plane", popup);
		PopupFader outer = popup.AddComponent<PopupFader>(), nested = inner.AddComponent<PopupFader>();
		Material sprite = Child("sprite", inner).AddComponent<MeshRenderer>().material, back = plane.AddComponent<MeshRenderer>().material;
		// The outer fader gets the backing plane and no objects of its own, so the sprite is
		// reached only through the nested fader on inner.
		outer.planeBG = plane.AddComponent<PopupPlane>();
		outer.fadeGameObjects = new GameObject[0];
		nested.fadeGameObjects = new[] { inner };
		// One message reaches both faders. The nested sprite starts transparent and, after 0.4 s,
		// is fully shown over a plane at 70% black.
		popup.SendMessage("OnEnterPopup", null);
		Assert.Equal(0f, sprite.color.a);
		EngineHost.Run(0.4f);
		Assert.Equal(Color.white, sprite.color);
		Assert.Equal(new Color(0, 0, 0, 0.7f), back.color);
		// FadeOut on the outer fader alone also fades the nested fader's sprite and clears the
		// plane.
		outer.FadeOut();
		EngineHost.Run(0.4f);
		Assert.Equal(0f, sprite.color.a);
		Assert.Equal(0f, back.color.a);
	}

	[Fact]
	public void PopupWithoutNestedFadersFadesOnlyOutItsOwnRenderersInHalfTheTime()
	{
		GameObject popup = new GameObject("popup");
		PopupFader fader = popup.AddComponent<PopupFader>();
		fader.fadeGameObjects = new GameObject[0];
		Material sprite = Child("sprite", popup).AddComponent<MeshRenderer>().material;
		popup.SendMessage("OnEnterPopup", null);
		Assert.Equal(Color.white, sprite.color);
		// Thirteen frames are about 0.22 s, just over half of the 0.4 s asked for, yet the sprite
		// is already transparent.
		fader.FadeOut(0.4f);
		EngineHost.Step(13);
		Assert.Equal(0f, sprite.color.a);
	}

	[Fact]
	public void PopupPlaneFadesToSeventyPercentBlackAndBackToClearThenCallsBack()
	{
		GameObject go = new GameObject("plane");
		Material m = go.AddComponent<MeshRenderer>().material;
		PopupPlane plane = go.AddComponent<PopupPlane>();
		plane.FadeIn(0.2f);
		// Six frames are 0.1 s, half of the 0.2 s fade, so alpha should be near 0.35, half of the
		// 0.7 target.
		EngineHost.Step(6);
		Assert.InRange(m.color.a, 0.2f, 0.5f);
		EngineHost.Run(0.2f);
		Assert.Equal(new Color(0, 0, 0, 0.7f), m.color);
		int done = 0;
		plane.FadeIn(0.3f);
		// This is one frame into the 0.3 s fade-in, so that fade is still running when the short
		// fade-out starts.
		EngineHost.Step();
		// The longer fade still running is finished first, so it cannot overwrite this one.
		plane.FadeOut(0.1f, () => ++done);
		EngineHost.Run(0.4f);
		Assert.Equal(new Color(0, 0, 0, 0), m.color);
		// The callback runs exactly once, after the fade-out ends at clear black.
		Assert.Equal(1, done);
	}

	[Fact]
	public void ChildFadeInOutFadesEverySpriteAndTextAndRestoresTheirColours()
	{
		GameObject go = new GameObject("group");
		tk2dChildFadeInOut fader = go.AddComponent<tk2dChildFadeInOut>();
		tk2dSprite white = Child("a", go).AddComponent<tk2dSprite>(), red = Child("b", go).AddComponent<tk2dSprite>();
		tk2dTextMesh text = Child("c", go).AddComponent<tk2dTextMesh>();
		// red keeps its own colour at half alpha, which shows that each child's own colour comes
		// back rather than plain white.
		Color half = red.color = new Color(1, 0, 0, 0.5f);
		EngineHost.Step();
		// With a 0.1 s wait and a 0.2 s fade, FadeIn at once sets every child's alpha to 0 and
		// keeps the other channels.
		fader.FadeIn(0.2f, 0.1f);
		Assert.Equal(new Color(1, 1, 1, 0), white.color);
		Assert.Equal(new Color(1, 0, 0, 0), red.color);
		// Twelve frames are 0.2 s, which is 0.1 s into the fade after the wait. So text reaches
		// half of its alpha of 1, and red half of its 0.5, which is 0.25.
		EngineHost.Step(12);
		Assert.Equal(0.5, text.color.a, 2);
		Assert.Equal(0.25, red.color.a, 2);
		EngineHost.Step(12);
		Assert.Equal(Color.white, white.color);
		Assert.Equal(half, red.color);
		fader.FadeOut(0.2f, 0f);
		// A FadeIn given on the same frame as a FadeOut leaves every child at its own colour with
		// zero alpha once both have run.
		fader.FadeIn(0.2f, 0f);
		EngineHost.Run(0.3f);
		Assert.Equal(new Color(1, 1, 1, 0), text.color);
		Assert.Equal(new Color(1, 0, 0, 0), red.color);
		// Restored before capturing: fades in to the original colours, not the faded ones.
		fader.FadeIn(0.2f, 0f);
		EngineHost.Run(0.3f);
		Assert.Equal(Color.white, text.color);
		Assert.Equal(half, red.color);
	}

	static GUIProperty Gui(float x)
	{
		// One camera of orthographic size 160 is made only when none is main, and later calls
		// share it.
		if (Camera.main == null) new GameObject("camera").AddComponent<Camera>().orthographicSize = 160;
		GameObject go = new GameObject("gui");
		// Left inactive so the anchor and scale flags set by the caller are in place before
		// activation applies them.
		go.active = false;
		go.transform.position = new Vector3(x, 0, 0);
		return go.AddComponent<GUIProperty>();
	}

	[Fact]
	public void GuiPropertyAnchorsAndScalesToAWideScreenAgainstThreeByTwo()
	{
		Screen.width = 1136;
		GUIProperty left = Gui(-200), right = Gui(200);
		left.anchor.left = left.scale = true;
		right.anchor.right = right.scaleHorizonal = true;
		left.gameObject.SetActive(true);
		right.gameObject.SetActive(true);
		// Here 1136/640 is 1.775 against the 1.5 of 3:2. So d = 160 × 0.275 = 44 and k ≈ 1.183:
		// left moves from -200 to -244, right from 200 to 244.
		float d = 160 * (1136f / 640 - 1.5f), k = 1136f / 640 / 1.5f;
		Assert.Equal(new Vector3(-200 - d, 0, 0), left.transform.position);
		Assert.Equal(new Vector3(k, k, k), left.transform.localScale);
		Assert.Equal(new Vector3(200 + d, 0, 0), right.transform.position);
		// scaleHorizonal stretches x alone, leaving y and z at 1.
		Assert.Equal(new Vector3(k, 1, 1), right.transform.localScale);
	}

	[Fact]
	public void GuiPropertyLeavesAPortraitScreenOfTheTwoByThreeDesign()
	{
		// A 640 by 960 portrait screen matches the 2:3 design, so neither the anchor nor the scale
		// changes anything.
		Screen.width = 640;
		Screen.height = 960;
		Screen.orientation = ScreenOrientation.Portrait;
		GUIProperty gui = Gui(-100);
		gui.anchor.left = gui.scale = true;
		gui.gameObject.SetActive(true);
		Assert.Equal(new Vector3(-100, 0, 0), gui.transform.position);
		Assert.Equal(Vector3.one, gui.transform.localScale);
	}

	/// <summary>
	/// Loaded assets are found by the name of the empty files written below.
	/// </summary>
	static bool Cached(Object o) { return o.name == "cached"; }

	[Fact]
	public void ResourceCacherLoadsEachTypeAfterItsWaitAndFlushEmptiesTheLists()
	{
		string dir = Path.Combine(AppContext.BaseDirectory, "Resources", "CacherTest");
		Directory.CreateDirectory(dir);
		try
		{
			foreach (string end in new[] { ".prefab", ".mat", ".png", ".wav", ".physicmaterial", ".shader" })
				File.WriteAllText(Path.Combine(dir, "cached" + end), "");
			ResourceCacher c = new GameObject("cacher").AddComponent<ResourceCacher>();
			List<Object>[] lists = { c._listCacheGameObject, c._listCacheMaterial, c._listCacheTexture, c._listCacheAudioClip, c._listCachePhysicMaterial, c._listCacheShader };
			Type[] kinds = { typeof(GameObject), typeof(Material), typeof(Texture2D), typeof(AudioClip), typeof(PhysicMaterial), typeof(Shader) };
			// Started at 1/60 s: loads at 0.5 s, then every 0.2 s.
			EngineHost.Step(29);
			for (int i = 0; i < 6; ++i)
			{
				Assert.Null(lists[i].Find(Cached));
				// Six frames reach past the first load at 0.5 s, and each further 12 frames, 0.2
				// s, cover the next type, in the order of lists.
				EngineHost.Step(i == 0 ? 6 : 12);
				Assert.IsType(kinds[i], lists[i].Find(Cached));
			}
			Object material = lists[1].Find(Cached);
			// DoCache destroys the loaded material, so the Unity-style null test on the old
			// reference holds. A further 36 frames then reload without duplicating the prefab
			// entry.
			c.DoCache();
			Assert.True(material == null);
			EngineHost.Step(36);
			Assert.Single(lists[0].FindAll(Cached));
			// Flush, given 1.5 s, must leave every cache list empty.
			c.Flush();
			EngineHost.Run(1.5f);
			Assert.All(lists, l => Assert.Empty(l));
		}
		finally
		{
			Directory.Delete(dir, true);
		}
	}

	[Fact]
	public void SpriteShadowIsATintedChildCopyKeptAtItsOffset()
	{
		GameObject go = new GameObject("star");
		go.transform.position = new Vector3(10, 20, 0);
		tk2dSprite sprite = go.AddComponent<tk2dSprite>();
		sprite.spriteName = "star";
		sprite.color = new Color(1, 0, 0);
		go.AddComponent<tk2dSpriteShadow>();
		// Adding the shadow component creates the child at once, named after the object with
		// _shadow added.
		Transform shadow = go.transform.FindChild("star_shadow");
		Assert.Equal("star", shadow.GetComponent<tk2dSprite>().spriteName);
		Assert.Equal(new Color(0, 0, 0, 0.375f), shadow.GetComponent<tk2dSprite>().color);
		// The offset is (0.2, -0.2, 0.2) from the parent at (10, 20, 0), with the shadow tinted
		// black at 0.375 alpha.
		Assert.Equal(new Vector3(10.2f, 19.8f, 0.2f), shadow.position);
		go.transform.position = Vector3.zero;
		go.transform.localScale = new Vector3(2, 2, 2);
		EngineHost.Step();
		// After a frame the shadow follows the parent to zero, and the offset stays 0.2 even
		// though the parent is scaled by 2.
		Assert.Equal(new Vector3(0.2f, -0.2f, 0.2f), shadow.position);
	}

	[Fact]
	public void MeshParticleGetsItsOwnCopyOfTheParentSpritesMesh()
	{
		GameObject sprite = new GameObject("sprite");
		Mesh source = sprite.AddComponent<MeshFilter>().mesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.right, Vector3.up }, uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1) }, triangles = new[] { 0, 1, 2 } };
		tk2dSpriteMeshParticle particle = Child("particle", sprite).AddComponent<tk2dSpriteMeshParticle>();
		EngineHost.Step();
		Mesh own = particle.GetComponent<MeshFilter>().mesh;
		// The particle's mesh is a separate copy with equal vertices, uv and triangles, and
		// writing its _vertices leaves the source mesh untouched.
		Assert.NotSame(source, own);
		Assert.Equal(source.vertices, own.vertices);
		Assert.Equal(source.uv, own.uv);
		Assert.Equal(source.triangles, own.triangles);
		particle._vertices[0] = Vector3.one;
		Assert.Equal(Vector3.zero, source.vertices[0]);
	}
}
