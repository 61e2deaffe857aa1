/*
 * Runs the designer-facing scripts (cloth, weapon trail, optimisation helpers, glow and shadow,
 * slot machine, reflection helper, touch input, UI tweens and widgets, scenery motors, animation
 * examples) inside a scripted host and checks what they produce. Each test builds its objects
 * inside UnityHost.Build, creating named objects with Make and calling editor-only methods by name
 * through CallEditorMethod. It then moves time on with Frame or Seconds and asserts on transforms,
 * meshes, colours, logs or blits. SlotMachine is the one shared builder, used by both slot-machine
 * tests. All but the touch test end with NoScriptErrors.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DesignerToolTests : HostTest
{
	// GetBone builds the grid from the root bones; free bones fall and swing while the top row stays; a collider pushes points out;
	// moved while out of view, the cloth comes back where its owner is, not flung.
	[Fact]
	public void ClothBonesFallSwingAndKeepOutOfColliders()
	{
		// These locals start null because they are filled inside the Build callback and read after
		// it returns; bones is a 2 x 3 grid, row i being one hanging chain and column v its depth.
		RealTimeCloth cloth = null;
		Transform[,] bones = new Transform[2, 3];
		RealTimeClothCollider ball = null;
		UnityHost.Build(() =>
		{
			cloth = Make<RealTimeCloth>("Cape");
			cloth.gameObject.AddComponent<SkinnedMeshRenderer>();
			for (int i = 0; i < 2; i++)
				for (int v = 0; v < 3; v++)
				{
					// Column 0 hangs from the cloth and each deeper bone from the one above, so
					// each row is a chain; positions step 0.2 across and 0.2 down, e.g. bones[1,
					// 2] starts at (0.2, -0.4, 0).
					bones[i, v] = Make("Bone" + i + v, v == 0 ? cloth.transform : bones[i, v - 1]).transform;
					bones[i, v].position = new Vector3(i * 0.2f, -v * 0.2f, 0);
				}
			cloth.RootBones = new[] { bones[0, 0], bones[1, 0] };
			UnityHost.CallEditorMethod(cloth, "GetBone");
			// HorizontalBones is indexed by chain and clothBones by depth (see the asserts below),
			// so this pins the top bone of both chains.
			cloth.HorizontalBones[0].clothBones[0].Static = cloth.HorizontalBones[1].clothBones[0].Static = true;
			ball = Make<RealTimeClothCollider>("Ball");
			// Ball centred at (0.25, -0.5) with radius 0.1, near where the bottom of chain 1
			// falls; both the collider and its transform are handed to the cloth.
			ball.transform.position = new Vector3(0.25f, -0.5f, 0);
			ball.radius = 0.1f;
			ball.height = 0.2f;
			cloth.colliders = new[] { ball };
			cloth.collidersO = new[] { ball.transform };
		});
		// Chain 1 has three bones; its bottom bone links up to bones[1, 1] and left to the bottom
		// of chain 0.
		Assert.Equal(3, cloth.HorizontalBones[1].clothBonesLength);
		Assert.Equal(bones[1, 1], cloth.HorizontalBones[1].clothBones[2].Up);
		Assert.Equal(bones[0, 2], cloth.HorizontalBones[1].clothBones[2].Left);
		UnityHost.Frame(30);
		// After 30 frames the pinned top stays exactly at its start, while the bottom of chain 0,
		// which started at y -0.4, has dropped below -0.45.
		Assert.Equal(new Vector3(0.2f, 0, 0), bones[1, 0].position);
		Assert.True(bones[0, 2].position.y < -0.45f, bones[0, 2].position.ToString());
		// Chain 1's bottom started at x 0.2, inside the ball's reach, and must end left of 0.17.
		Assert.True(bones[1, 2].position.x < 0.17f, "pushed out to " + bones[1, 2].position.x);

		// Hidden for a frame, moved 2 along z, then shown: the pinned bone must sit at (0.2, 0, 2)
		// and the bottom bone near z 2, still hanging, rather than left behind or thrown.
		UnityHost.SetVisible(cloth.renderer, false);
		UnityHost.Frame();
		cloth.transform.position = Vector3.forward * 2;
		UnityHost.SetVisible(cloth.renderer, true);
		UnityHost.Frame(5);
		Assert.Equal(new Vector3(0.2f, 0, 2), bones[1, 0].position);
		Assert.True(Mathf.Abs(bones[0, 2].position.z - 2) < 0.05f && bones[0, 2].position.y < -0.45f, bones[0, 2].position.ToString());
		NoScriptErrors();
	}

	// Root bones whose chains differ in length make one cloth that hangs; turned while out of view, its pinned bones
	// stay on their anchors.
	[Fact]
	public void UnevenClothChainsHangAndStayPinnedWhenTurnedOutOfView()
	{
		RealTimeCloth cloth = null;
		Transform end = null;
		UnityHost.Build(() =>
		{
			cloth = Make<RealTimeCloth>("Scarf");
			cloth.gameObject.AddComponent<SkinnedMeshRenderer>();
			cloth.RootBones = new Transform[2];
			for (int i = 0; i < 2; i++)
			{
				// The inner loop runs v from 1 to 2 + i, so chain 0 has three bones and chain 1
				// four; end finishes as chain 1's last bone, starting at (0.2, -0.6, 0).
				end = cloth.RootBones[i] = Make("Root" + i, cloth.transform).transform;
				end.position = new Vector3(i * 0.2f, 0, 0);
				for (int v = 1; v < 3 + i; v++) (end = Make("Bone" + i + v, end).transform).position = new Vector3(i * 0.2f, -v * 0.2f, 0);
			}
			UnityHost.CallEditorMethod(cloth, "GetBone");
			cloth.HorizontalBones[0].clothBones[0].Static = cloth.HorizontalBones[1].clothBones[0].Static = true;
		});
		UnityHost.Frame(30);
		// The longer chain's end must sag below where it started.
		Assert.True(end.position.y < -0.6f, end.position.ToString());
		UnityHost.SetVisible(cloth.renderer, false);
		UnityHost.Frame();
		// A 90 degree turn about y carries root 1's local offset (0.2, 0, 0) to (0, 0, -0.2),
		// which the pinned root must reach within 0.001.
		cloth.transform.rotation = Quaternion.Euler(0, 90, 0);
		UnityHost.SetVisible(cloth.renderer, true);
		UnityHost.Frame(5);
		Assert.True((cloth.RootBones[1].position - new Vector3(0, 0, -0.2f)).magnitude < 0.001f, cloth.RootBones[1].position.ToString());
		NoScriptErrors();
	}

	// The trail strip gets its mesh; swinging while open spreads it, closed and still it collapses onto the blade.
	[Fact]
	public void WeaponTrailSpreadsWhileSwungAndCollapsesWhenClosed()
	{
		var trail = Make<CALMEVIO_WeaponTrail>("Blade");
		// One frame lets the trail build its mesh: 72 vertices as 36 pairs give 35 quads, so 70
		// triangles and 210 indices.
		UnityHost.Frame();
		var mesh = trail.GetComponent<MeshFilter>().mesh;
		Assert.Equal(72, mesh.vertices.Length);
		Assert.Equal(70 * 3, mesh.triangles.Length);

		// Ten frames move the blade up 0.1 each, ending at y 1.
		for (int f = 1; f <= 10; f++)
		{
			trail.transform.position = new Vector3(0, f * 0.1f, 0);
			UnityHost.Frame();
		}
		var spread = mesh.vertices;
		// Vertex 0 lies more than 0.5 below the blade in local space, so the strip reaches back
		// along the path just travelled.
		Assert.True(spread[0].y < -0.5f, string.Join(" ", spread));

		trail.Open = false;
		UnityHost.Frame(120);
		// After closing and 120 still frames, every vertex must lie where |x| + |y| = 1 to three
		// places.
		foreach (var v in mesh.vertices) Assert.Equal(1f, Mathf.Abs(v.x) + Mathf.Abs(v.y), 3);
		NoScriptErrors();
	}

	// The pool places its objects in turn; the children's meshes are combined; the camera gets the cull distances;
	// CharacterLogic follows visibility; each renderer gets its own material.
	[Fact]
	public void OptimisationToolsPoolCombineCullAndCopyMaterials()
	{
		PrefabPoolExample spawner = null;
		GameObject[] pooled = null;
		CombineMeshesSample combined = null;
		Camera cam = null;
		RenderAutoSet autoSet = null;
		CharacterLogic fighter = null;
		MeshRenderer plain = null, fancy = null;
		// One shared material; the checks at the end show the scripts copy it rather than rename
		// or alter it.
		var wood = new Material(Shader.Find("Diffuse")) { name = "Wood", mainTexture = (Texture)Resources.Load("钻石", typeof(Texture2D)) };
		UnityHost.Build(() =>
		{
			var pool = Make<PrefabPool>("Pool");
			pooled = new[] { Make("Hit0"), Make("Hit1") };
			// Two pool entries holding one existing object each, so each CreatePre call can be
			// traced to a known object.
			pool.Prefabs = new[] { new PrefabsValue { Prefabs_Temp = new[] { pooled[0] } }, new PrefabsValue { Prefabs_Temp = new[] { pooled[1] } } };
			spawner = Make<PrefabPoolExample>("Spawner");
			spawner.prefabPool = pool;

			combined = Make<MeshRenderer>("Rocks").gameObject.AddComponent<CombineMeshesSample>();
			combined.transform.position = new Vector3(5, 0, 0);
			// One triangle shared by two child rocks at local z 1 and 2 under a parent at x 5.
			var rock = new Mesh { vertices = new[] { Vector3.zero, Vector3.up, Vector3.right }, triangles = new[] { 0, 1, 2 } };
			for (int i = 0; i < 2; i++)
			{
				var child = Make<MeshFilter>("Rock" + i, combined.transform);
				child.sharedMesh = rock;
				child.gameObject.AddComponent<MeshRenderer>().sharedMaterial = wood;
				child.transform.localPosition = new Vector3(0, 0, i + 1);
			}
			// Reset runs the combine as an editor call would.
			UnityHost.CallEditorMethod(combined, "Reset");

			cam = Make<Camera>("Camera");
			var cull = cam.gameObject.AddComponent<LayerCullForCamera>();
			cull.Cameras = new[] { cam };
			// Layer 8 is given 30; layer 9 is given no distance.
			cull.LayerMaskDate = new[] { new layerDates { LayerID = 8, LayerDis = 30 }, new layerDates { LayerID = 9 } };

			autoSet = Make<MeshRenderer>("Body").gameObject.AddComponent<RenderAutoSet>();
			var fighterObj = Make("Fighter");
			fighterObj.SetActive(false);
			// The CharacterLogic sits on an inactive object, and the renderer's visibility drives
			// its enabled flag.
			fighter = fighterObj.AddComponent<CharacterLogic>();
			autoSet.Objs = new[] { fighter };
			Make<ClearRubbish>("Cleaner").time = 2;

			plain = Make<MeshRenderer>("Wall");
			plain.sharedMaterial = wood;
			// Both wall and door share wood; one copies it through TempMaterial's Reset, the other
			// through ChangeMaterial at run time.
			var temp = plain.gameObject.AddComponent<TempMaterial>();
			UnityHost.CallEditorMethod(temp, "Reset");
			fancy = Make<MeshRenderer>("Door");
			fancy.sharedMaterial = wood;
			fancy.gameObject.AddComponent<ChangeMaterial>();
		});
		// Two frames let the added components run their start-up work before the checks.
		UnityHost.Frame(2);

		spawner.transform.position = Vector3.up;
		// Each CreatePre places the next pool entry at the spawner's current position, and
		// PrefabObj keeps the last one placed.
		UnityHost.CallEditorMethod(spawner, "CreatePre");
		spawner.transform.position = Vector3.left;
		UnityHost.CallEditorMethod(spawner, "CreatePre");
		Assert.Equal(Vector3.up, pooled[0].transform.position);
		Assert.Equal(Vector3.left, pooled[1].transform.position);
		Assert.Equal(pooled[1], spawner.PrefabObj);

		var mesh = combined.GetComponent<MeshFilter>().mesh;
		// Two triangles of three indices; vertex 4 is the second rock's Vector3.up: (5, 0, 0) +
		// (0, 0, 2) + (0, 1, 0) = (5, 1, 2).
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, mesh.triangles);
		Assert.Equal(new Vector3(5, 1, 2), mesh.vertices[4]);
		Assert.Equal(wood, combined.GetComponent<MeshRenderer>().sharedMaterial);
		// The children lose their MeshFilters once the parent holds the combined mesh.
		Assert.Null(combined.transform.GetChild(0).GetComponent<MeshFilter>());

		Assert.Equal(30f, cam.layerCullDistances[8]);
		// The unset layer 9 ends at 50.
		Assert.Equal(50f, cam.layerCullDistances[9]);

		// The enabled flag changes at once when visibility changes, with no frame in between.
		UnityHost.SetVisible(autoSet.renderer, false);
		Assert.False(fighter.enabled);
		UnityHost.SetVisible(autoSet.renderer, true);
		Assert.True(fighter.enabled);

		// Both renderers get a copy named Wood_Temp with the same texture, while the shared
		// material keeps its name.
		Assert.Equal("Wood_Temp", plain.sharedMaterial.name);
		Assert.Equal(wood.mainTexture, plain.sharedMaterial.mainTexture);
		Assert.Equal("Wood_Temp", fancy.sharedMaterial.name);
		Assert.Equal(wood.mainTexture, fancy.sharedMaterial.mainTexture);
		Assert.Equal("Wood", wood.name);
		NoScriptErrors();
	}

	// Glow blurs into its own 256 texture and blends with its material; the shadow plane is sized and follows its target.
	[Fact]
	public void GlowBlitsThroughItsMaterialAndShadowFollowsItsTarget()
	{
		Camera cam = null, shadowCam = null;
		CALMEVIO_Shadow shadow = null;
		Transform fighter = null;
		UnityHost.Build(() =>
		{
			cam = Make<Camera>("Main Camera");
			UnityHost.CallEditorMethod(cam.gameObject.AddComponent<Glow>(), "Reset");
			fighter = Make("Fighter").transform;
			shadow = Make<MeshRenderer>("Shadow").gameObject.AddComponent<CALMEVIO_Shadow>();
			shadow.transform.position = new Vector3(0, 0.01f, 0);
			shadow.Target = fighter;
			shadow.ShadowPlane = shadow.transform;
			// The shadow plane is its own transform; the shadow camera's orthographic size of 2
			// sets the plane's size below.
			shadow.ShadowCamera = shadowCam = Make<Camera>("ShadowCamera");
			shadowCam.orthographicSize = 2;
		});
		UnityHost.Frame();
		var screen = new RenderTexture(800, 480, 24);
		// Rendering into an 800 x 480 target gives two blits: a pass 2 blur into a 256-wide
		// bilinear texture, then pass 0 of the same material onto the screen target.
		UnityHost.RenderCamera(cam, screen);
		Assert.Equal(2, UnityHost.Blits.Count);
		var blur = UnityHost.Blits[0];
		Assert.Equal((256, FilterMode.Bilinear, 2), (blur.dest.width, blur.dest.filterMode, blur.pass));
		Assert.Equal((screen, blur.material, 0), UnityHost.Blits[1]);

		// Height 4 is twice the orthographic size; width is stretched by 1 / cos 30 degrees
		// (0.017453292 converts degrees to radians), about 4.62.
		Assert.Equal(new Vector3(4 / Mathf.Cos(0.017453292f * 30), 4, 1), shadow.transform.localScale);
		Assert.Equal(Color.gray, shadow.renderer.material.color);
		Assert.Equal(256, shadowCam.targetTexture.width);
		fighter.position = new Vector3(3, 1, -2);
		UnityHost.Frame();
		// The shadow takes the target's x and z but keeps its own height of 0.01.
		Assert.Equal(new Vector3(3, 0.01f, -2), shadow.transform.position);
		NoScriptErrors();
	}

	// Glow turned off and on again blurs into a live texture.
	[Fact]
	public void GlowTurnedOffAndOnAgainStillBlurs()
	{
		Glow glow = null;
		UnityHost.Build(() => UnityHost.CallEditorMethod(glow = Make<Camera>("Main Camera").gameObject.AddComponent<Glow>(), "Reset"));
		UnityHost.Frame();
		glow.enabled = false;
		UnityHost.Frame();
		glow.enabled = true;
		UnityHost.Frame();
		UnityHost.RenderCamera(glow.GetComponent<Camera>(), new RenderTexture(800, 480, 24));
		// After the off and on cycle the first blit's target must still be a live texture; a
		// destroyed Unity object tests false.
		Assert.True(UnityHost.Blits[0].dest);
		NoScriptErrors();
	}

	// The slot machine's canvas as a designer lays it out; set fills the inspector before it starts.
	static PullThePA SlotMachine(System.Action<PullThePA> set = null)
	{
		PullThePA pa = null;
		UnityHost.Build(() =>
		{
			// The canvas holds three reel images, the start button, result text and prize image;
			// set runs last inside Build, so inspector values are in place before the component
			// starts.
			pa = Make<PullThePA>("PullThePA", Make("Canvas").transform);
			for (int i = 0; i < 3; i++) pa.windows[i] = Make<Image>("Window" + i, pa.transform);
			pa.Bejin = Make<Button>("Start", pa.transform);
			pa.result_Text = Make<Text>("Result", pa.transform);
			pa.result_Icon = Make<Image>("Prize", pa.transform);
			set?.Invoke(pa);
		});
		return pa;
	}

	// The start button spins the three reels; they stop in turn; three equal icons win the prize, others lose.
	[Fact]
	public void SlotMachineSpinsStopsInTurnAndShowsTheResult()
	{
		var pa = SlotMachine();
		UnityHost.Frame();
		// Before any spin the middle reel already shows its first icon.
		Assert.Equal("2_金币", pa.windows[1].sprite.name);

		Assert.True(UnityHost.Click(pa.Bejin));
		// At 4.5 s the reels are still turning: the wait message shows, reel 0 has stopped and
		// Open is true.
		UnityHost.Seconds(4.5f);
		Assert.Equal("游戏正在进行，请等待游戏结束", pa.result_Text.text);
		Assert.Equal("1_钻石", pa.windows[0].sprite.name);
		Assert.True(pa.Open);
		UnityHost.Seconds(2);
		// By 6.5 s the win message shows, with the prize icon opaque and carrying the reels'
		// sprite.
		Assert.Equal("你运气真棒,恭喜你获得了", pa.result_Text.text);
		Assert.Equal(("1_钻石", 1f), (pa.result_Icon.sprite.name, pa.result_Icon.color.a));

		// Result ids map to sprites one number higher: 2 gives 3_礼包 and 1 gives 2_金币; mismatched
		// reels lose and hide the prize icon.
		pa.SetIDs = new[] { 2, 2, 1 };
		Assert.True(UnityHost.Click(pa.Bejin));
		UnityHost.Seconds(6.5f);
		Assert.Equal("很抱歉,你没有获得礼品,下次再来吧！", pa.result_Text.text);
		Assert.Equal(new[] { "3_礼包", "3_礼包", "2_金币" }, System.Array.ConvertAll(pa.windows, w => w.sprite.name));
		Assert.Equal(0f, pa.result_Icon.color.a);
		NoScriptErrors();
	}

	// Result IDs set in the inspector are where the reels stop.
	[Fact]
	public void SlotMachineStopsOnTheInspectorsResultIds()
	{
		// Ids given before the component starts give the same stops as ids set between spins.
		var pa = SlotMachine(p => p.SetIDs = new[] { 2, 2, 1 });
		UnityHost.Frame();
		Assert.True(UnityHost.Click(pa.Bejin));
		UnityHost.Seconds(6.5f);
		Assert.Equal(new[] { "3_礼包", "3_礼包", "2_金币" }, System.Array.ConvertAll(pa.windows, w => w.sprite.name));
		Assert.Equal("很抱歉,你没有获得礼品,下次再来吧！", pa.result_Text.text);
		NoScriptErrors();
	}

	// Sample_GetC reads Sample_C's fields by name, writes its Note and calls its methods by name.
	[Fact]
	public void ReflectionHelperReadsWritesAndCallsAnotherScript()
	{
		Sample_GetC reader = null;
		Sample_C target = null;
		UnityHost.Build(() =>
		{
			target = Make<Sample_C>("C");
			target.Int = 7;
			target.Bool = true;
			// Int, Bool and GObj are set here; the Float of 10.05 read below is not set by the
			// test.
			target.GObj = Make("Prop");
			reader = Make<Sample_GetC>("Reader");
			reader.C = target.gameObject;
		});
		UnityHost.Frame();
		// After one frame the reader has copied the fields, and its Note holds the text it also
		// logs.
		Assert.Equal((7, true, 10.05f, "获取JS成功"), (reader.Int, reader.Bool, reader.Float, reader.Note));
		Assert.Equal(target.GObj, reader.GObj);
		Assert.Equal("OK!", target.Note);
		// The log holds exactly these three lines in this order.
		Assert.Equal(new[] { "RunC ok!", "RunC2 ok!5很不错", "获取JS成功" }, UnityHost.Log);
		NoScriptErrors();
	}

	// A touch inside a bound is reported at the bound's middle; the stick offset follows the finger, past a dead zone.
	[Fact]
	public void TouchInsideABoundIsReportedAndTheStickFollowsTheFinger()
	{
		// The pad covers 0 to 200 on both axes; the first touch at (500, 300) lies outside it.
		var pad = new Rect(0, 0, 200, 200);
		UnityHost.SetTouches(new Vector2(500, 300));
		UnityHost.Frame();
		// TouchFig gets an array sized to the number of touches set; with no finger inside, the
		// result is the pad's middle with z and w at 0.
		Assert.Equal(new Vector4(100, 100, 0, 0), CALMEVIOTouch.TouchBound(pad, CALMEVIOTouch.TouchFig(new Vector3[1]), 0, false));

		UnityHost.SetTouches(new Vector2(500, 300), new Vector2(150, 100));
		UnityHost.Frame();
		var fingers = CALMEVIOTouch.TouchFig(new Vector3[2]);
		// A second finger at (150, 100) lies inside, and w becomes 1.
		Assert.Equal(new Vector4(100, 100, 0, 1), CALMEVIOTouch.TouchBound(pad, fingers, 0, false));
		// With a centre of (100, 100) and 20 as the last argument, the finger 50 to the right
		// gives (0, 0.6, 1, 1), rounded to four places.
		var stick = CALMEVIOTouch.TouchBound(pad, fingers, 0, false, new Vector2(100, 100), 20);
		Assert.Equal((0f, 0.6f, 1f, 1f), (stick.x, (float)System.Math.Round(stick.y, 4), stick.z, stick.w));

		UnityHost.SetTouches(new Vector2(500, 300), new Vector2(115, 170));
		UnityHost.Frame();
		// A finger 15 right of and 70 above the centre gives (1, 0, 1, 1).
		Assert.Equal(new Vector4(1, 0, 1, 1), CALMEVIOTouch.TouchBound(pad, CALMEVIOTouch.TouchFig(new Vector3[2]), 0, false, new Vector2(100, 100), 20));
	}

	// The UI tweens: a filling icon, fades, a ping-pong, typed-in text, a text that pops when it changes, a rising debug line.
	[Fact]
	public void UiTweensFillFadeTypeAndPop()
	{
		UI_Motor motor = null;
		UI_Fade fade = null;
		Image fadeIcon = null, fading = null, pulsing = null;
		Text typed = null, gold = null, debug = null;
		int filled = 0, typedOver = 0;
		UnityHost.Build(() =>
		{
			var canvas = Make("Canvas").transform;
			motor = Make<UI_Motor>("Power", canvas);
			motor.IfImage = true;
			motor.image = motor.gameObject.AddComponent<Image>();
			motor.ImageOver.AddListener(() => filled++);
			fade = Make<UI_Fade>("Panel", canvas);
			fadeIcon = Make<Image>("Icon", fade.transform);
			// The icon starts at alpha 0.8, so a fade factor of 0.5 gives 0.8 x 0.5 = 0.4.
			fadeIcon.color = new Color(1, 1, 1, 0.8f);
			var timer = Make<UI_ColorTimer>("Tip", canvas);
			timer.PlayAutomatically = true;
			timer.image = fading = timer.gameObject.AddComponent<Image>();
			pulsing = Make<Image>("Arrow", canvas);
			var pingpong = pulsing.gameObject.AddComponent<UI_ColorPingpong>();
			pingpong.Fade = true;
			UnityHost.CallEditorMethod(pingpong, "Reset");
			typed = Make<Text>("Story", canvas);
			typed.text = "出拳!";
			var lerp = typed.gameObject.AddComponent<UI_TextLerp>();
			lerp.PlayAutomatically = true;
			lerp.Over.AddListener(() => typedOver++);
			gold = Make<Text>("Gold", canvas);
			gold.text = "100";
			gold.gameObject.AddComponent<UI_TextValueChange>();
			debug = Make<RectTransform>("Debug", canvas).gameObject.AddComponent<Text>();
			var line = debug.gameObject.AddComponent<UI_Debug>();
			line.text = debug;
			line.Timer = 2;
		});
		UnityHost.Frame(2);
		fade.colorFade = 0.5f;
		// Changing the text triggers the pop: a frame later the scale is just under 2, and it is
		// back to one by 0.45 s.
		gold.text = "120";
		UnityHost.Frame();
		Assert.Equal(0.4f, fadeIcon.color.a, 3);
		Assert.Equal(2f - 7f / 60, gold.transform.localScale.x, 3);

		UnityHost.Seconds(0.45f);
		// The fill is complete and ImageOver has fired once; the typed text is whole and Over has
		// fired once.
		Assert.Equal((1f, 1), (motor.image.fillAmount, filled));
		Assert.Equal(("出拳!", 1), (typed.text, typedOver));
		Assert.Equal(Vector3.one, gold.transform.localScale);
		Assert.Equal(0.5f, fading.color.a, 1);

		UnityHost.Seconds(0.5f);
		// Both alphas are non-negative, so a sum of 0 means both tweens are at fully faded.
		Assert.Equal(0f, fading.color.a + pulsing.color.a, 3);
		// The debug line has risen 50 while still opaque, then fades to half over the next 0.5 s.
		Assert.Equal(50f, ((RectTransform)debug.transform).anchoredPosition.y, 0);
		Assert.Equal(1f, debug.color.a);
		UnityHost.Seconds(0.5f);
		Assert.Equal(0.5f, pulsing.color.a, 1);
		Assert.Equal(0.5f, debug.color.a, 1);
		UnityHost.Seconds(0.6f);
		// About 2.05 s plus three frames have passed, beyond the line's Timer of 2, so it has been
		// destroyed.
		Assert.False(debug);
		NoScriptErrors();
	}

	// The UI widgets: a hold-to-fire button, a disabled button's greyed label, label tabs, a line between two points,
	// a grid cell fitted to its panel, and tags that know each other.
	[Fact]
	public void UiWidgetsTimeGreyTabsDrawAndFit()
	{
		Button fire = null, buy = null;
		Image fill = null;
		UI_ButtonActive buyActive = null;
		Toggle[] tabs = new Toggle[3];
		RectTransform line = null, end = null;
		GridLayoutGroup grid = null;
		SelectTag[] tags = new SelectTag[2];
		int fired = 0;
		UnityHost.Build(() =>
		{
			var canvas = Make("Canvas").transform;
			fire = Make<Button>("Fire", canvas);
			var timer = fire.gameObject.AddComponent<UI_ButtonTimer>();
			timer.image = fill = Make<Image>("Fill", fire.transform);
			// The hold delay is 0.2 s; at 0.5 s the fill is halfway, and by 1.25 s the click has
			// fired once and the fill reset.
			timer.delay = 0.2f;
			timer.OnClick.AddListener(() => fired++);
			buy = Make<Button>("Buy", canvas);
			Make<Text>("Label", buy.transform);
			buyActive = buy.gameObject.AddComponent<UI_ButtonActive>();
			var bar = Make<UI_LabelButton>("Tabs", canvas);
			bar.IfText = true;
			// Each tab gets a Text child so the bar can colour its label.
			for (int i = 0; i < 3; i++) Make<Text>("Text", (tabs[i] = Make<Toggle>("Tab" + i, bar.transform)).transform);
			var start = Make<RectTransform>("Start", canvas);
			end = Make<RectTransform>("End", canvas);
			// The start point stays at the origin, so the line's length is the 3-4-5 distance to
			// (30, 40), that is 50.
			end.anchoredPosition = new Vector2(30, 40);
			var drawLine = (line = Make<RectTransform>("Line", canvas)).gameObject.AddComponent<UI_DrawLine>();
			drawLine.startPoint = start;
			drawLine.endPoint = end;
			grid = Make<RectTransform>("Grid", canvas).gameObject.AddComponent<GridLayoutGroup>();
			((RectTransform)grid.transform).sizeDelta = new Vector2(300, 80);
			UnityHost.CallEditorMethod(grid.gameObject.AddComponent<UI_GridFitScreen>(), "Set");
			for (int i = 0; i < 2; i++) tags[i] = Make<SelectTag>("Tag" + i);
			UnityHost.CallEditorMethod(tags[1], "Reset");
		});
		UnityHost.Frame();
		Assert.True(UnityHost.Click(fire));
		UnityHost.Seconds(0.5f);
		Assert.Equal(0.5f, fill.fillAmount, 1);
		UnityHost.Seconds(0.75f);
		Assert.Equal((1, 0f), (fired, fill.fillAmount));

		// Once deactivated, the button refuses the click and its label takes the disabled colour.
		buyActive.SetActive(false);
		Assert.False(UnityHost.Click(buy));
		Assert.Equal(buy.colors.disabledColor, buy.GetComponentInChildren<Text>().color);

		// The first tab was created at index 0 but is already last; clicking tab 1 moves it last,
		// gives its label yellow and leaves the others white.
		Assert.Equal(2, tabs[0].transform.GetSiblingIndex());
		Assert.True(UnityHost.Click(tabs[1]));
		Assert.Equal(new[] { 0, 2, 1 }, System.Array.ConvertAll(tabs, t => t.transform.GetSiblingIndex()));
		Assert.Equal(Color.yellow, tabs[1].GetComponentInChildren<Text>().color);
		Assert.Equal(Color.white, tabs[0].GetComponentInChildren<Text>().color);

		Assert.Equal(new Vector2(50, 2), line.sizeDelta);
		// The 300 x 80 panel yields 300 x 100 cells after Set.
		Assert.Equal(new Vector2(300, 100), grid.cellSize);
		// Tag 0 lists both tags' GameObject ids in creation order.
		Assert.Equal(new[] { tags[0].gameObject.GetInstanceID(), tags[1].gameObject.GetInstanceID() }, tags[0].instanceIDs);
		NoScriptErrors();
	}

	// A dragged item highlights the slot it passes over; the drop copies its sprite, fires HasGet and greys the item,
	// which can't be dragged again until the slot is cleared.
	[Fact]
	public void DraggedItemDropsIntoItsSlotOnce()
	{
		UI_DragUp item = null;
		UI_DropDown slot = null;
		int got = 0;
		UnityHost.Build(() =>
		{
			var canvas = Make<Canvas>("Canvas").transform;
			item = Make<Image>("Sword", canvas).gameObject.AddComponent<UI_DragUp>();
			item.GetComponent<Image>().sprite = (Sprite)Resources.Load("UI_MallProps/太刀", typeof(Sprite));
			slot = Make<UI_DropDown>("Slot", canvas);
			slot.containerImage = slot.gameObject.AddComponent<Image>();
			slot.receivingImage = Make<Image>("Weapon", slot.transform);
			slot.HasGet.AddListener(() => got++);
		});
		UnityHost.Frame();
		UnityHost.PointerEnter(slot.gameObject, item.gameObject);
		// Entering the slot with the item highlights the container yellow.
		Assert.Equal(Color.yellow, slot.containerImage.color);

		Assert.True(UnityHost.Drag(item.gameObject, slot.gameObject));
		UnityHost.Frame();
		// The drop copies the item's sprite, fires HasGet once and records the item as Target.
		Assert.Equal(("太刀", 1, item), (slot.receivingImage.sprite.name, got, slot.Target));
		Assert.Equal((Color.gray, Color.white), (item.GetComponent<Image>().color, slot.containerImage.color));
		// The item turns grey, the highlight goes, no object named icon remains, and a second drag
		// is refused.
		Assert.Null(GameObject.Find("icon"));
		Assert.False(UnityHost.Drag(item.gameObject, slot.gameObject));

		// Clear empties the slot and restores the item's colour, so a new drop fires HasGet a
		// second time.
		UnityHost.CallEditorMethod(slot, "Clear");
		Assert.Null(slot.receivingImage.sprite);
		Assert.Equal(Color.white, item.GetComponent<Image>().color);
		Assert.True(UnityHost.Drag(item.gameObject, slot.gameObject));
		Assert.Equal(2, got);
		NoScriptErrors();
	}

	// The fan turns while seen; the train comes down, waits and leaves, then comes again; the shop door opens within 7 m.
	[Fact]
	public void SceneryMotorsTurnArriveLeaveAndOpen()
	{
		SampleMotor fan = null;
		Train_Motor train = null;
		MainMenu_ShopDoor door = null;
		UnityHost.Build(() =>
		{
			fan = Make<MeshRenderer>("Fan").gameObject.AddComponent<SampleMotor>();
			train = Make<Train_Motor>("Train");
			door = Make<MainMenu_ShopDoor>("ShopDoor");
			door.OpenHeight = 3;
			door.Target = Make("Player").transform;
			// The player starts about 10 m from the door at the origin, out of range.
			door.Target.position = new Vector3(10, 1, 0);
		});
		UnityHost.Seconds(1);
		// The fan turns 50 degrees in a second while seen and holds still once hidden.
		Assert.Equal(50f, fan.transform.localEulerAngles.z, 0);
		UnityHost.SetVisible(fan.renderer, false);
		UnityHost.Seconds(1);
		Assert.Equal(50f, fan.transform.localEulerAngles.z, 0);
		Assert.Equal((false, 0f), (door.DoorState, door.transform.position.z));

		// (5, 1, 4) is about 6.5 m from the origin, within 7, so the door slides along z to its
		// OpenHeight of 3.
		door.Target.position = new Vector3(5, 1, 4);
		UnityHost.Seconds(6.5f);
		Assert.Equal((true, 3f), (door.DoorState, (float)System.Math.Round(door.transform.position.z, 2)));
		// At 8.5 s the train has arrived at ground level; 8 s later it is still at or above 0,
		// after 4 more it is far below, and 20 s later it has left and is coming down again from
		// above.
		Assert.True(train.Arrived);
		Assert.True(train.transform.position.y < 0.1f);
		UnityHost.Seconds(8);
		Assert.True(train.transform.position.y >= 0);
		UnityHost.Seconds(4);
		Assert.True(train.transform.position.y < -10, train.transform.position.y.ToString());
		UnityHost.Seconds(20);
		Assert.False(train.Arrived);
		Assert.True(train.transform.position.y > 1, train.transform.position.y.ToString());
		NoScriptErrors();
	}

	// Number keys play the list's clips, a held W plays them one after another, the second example plays the list by
	// itself clip after clip; the viewer and info find their clip; the avatar puts its bones back to their lengths after the animation moved them.
	[Fact]
	public void AnimationExamplesPlayTheListAndTheAvatarKeepsBoneLengths()
	{
		Animation fighter = null, dummy = null;
		AnimationList list = null;
		CALMEVIO_AnimInfo info = null;
		Transform spine = null;
		var names = new[] { "站立", "出拳", "踢腿" };
		UnityHost.Build(() =>
		{
			fighter = Make<Animation>("李龙");
			dummy = Make<Animation>("沙袋");
			foreach (var root in new[] { fighter, dummy })
			{
				// Each list's entries are registered prefabs under Anims/ holding a 0.5 s clip of
				// the same name.
				list = Make<AnimationList>("AnimList", root.transform);
				list.AllCALMEVIO_Anims = System.Array.ConvertAll(names, n => new CALMEVIO_Anims { Name = n, Anim = UnityHost.RegisterPrefab("Anims/" + n, go =>
					go.AddComponent<CALMEVIO_Anim>().Anim = new CALMEVIOAnim { name = n, clip = UnityHost.MakeClip(n, 0.5f) }).GetComponent<CALMEVIO_Anim>() });
			}
			// After the loop, list holds the dummy's list, so Example2 plays the dummy while
			// Example takes the fighter's own list.
			Make<PlayCALMEVIOAnimExample2>("Example2", dummy.transform).AnimList = list;
			Make<PlayCALMEVIOAnimExample>("Example", fighter.transform).AnimList = fighter.GetComponentInChildren<AnimationList>();

			var pelvis = Make("Bip001 Pelvis", fighter.transform).transform;
			spine = Make("Bip001 Spine", pelvis).transform;
			spine.localPosition = new Vector3(0, 0.2f, 0);
			// Reset on the avatar runs after the spine is placed at (0, 0.2, 0), the length it
			// puts back below.
			UnityHost.CallEditorMethod(fighter.gameObject.AddComponent<_Avatar>(), "Reset");
			var punch = Make<CALMEVIO_Anim>("出拳", fighter.transform);
			punch.Anim.name = "出拳";
			info = punch.gameObject.AddComponent<CALMEVIO_AnimInfo>();
			UnityHost.CallEditorMethod(punch.GetComponent<AnimationViewer>(), "Reset");
			UnityHost.CallEditorMethod(info, "Reset");
		});
		UnityHost.Frame();
		// The dummy starts on its first clip by itself, while the fighter waits for keys.
		Assert.True(dummy.IsPlaying("站立") && !fighter.isPlaying);
		// Keys 2 and 3 play the second and third entries, and PlayingAnim follows the last one.
		UnityHost.TapKey(KeyCode.Alpha2);
		Assert.True(fighter.IsPlaying("出拳"));
		UnityHost.TapKey(KeyCode.Alpha3);
		Assert.True(fighter.IsPlaying("踢腿") && !fighter.IsPlaying("出拳"));
		Assert.Equal("踢腿", fighter.GetComponentInChildren<AnimationList>().PlayingAnim.Anim.name);
		UnityHost.PressKey(KeyCode.W);
		// Holding W for 0.6 s, just past one 0.5 s clip, leaves both fighter and dummy on 出拳.
		UnityHost.Seconds(0.6f);
		Assert.True(fighter.IsPlaying("出拳") && dummy.IsPlaying("出拳"));

		// The info reads its clip's name, and the viewer points at the CALMEVIO_Anim on the same
		// object.
		Assert.Equal("出拳", info.AnimName);
		Assert.Equal(info.GetComponent<CALMEVIO_Anim>(), info.GetComponent<AnimationViewer>().Anim);

		// One frame after the spine is moved to (0, 0.5, 0.1), it is back at its recorded (0, 0.2,
		// 0).
		spine.localPosition = new Vector3(0, 0.5f, 0.1f);
		UnityHost.Frame();
		Assert.Equal(new Vector3(0, 0.2f, 0), spine.localPosition);
		NoScriptErrors();
	}
}
