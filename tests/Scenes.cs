// Each test plays a scene as the example builds it, feeding the example's own commands.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Scenes
{
	// The game's statics start anew in each test, as the engine reloads the scripts before each play.
	class Fresh : AssemblyLoadContext
	{
		/// <summary>
		/// Passing true makes the context collectible, and Again depends on that: code running
		/// inside a Fresh load sees IsCollectible as true and runs its test body instead of loading
		/// again.
		/// </summary>
		public Fresh() : base(true) { }
		/// <summary>
		/// Only the three named assemblies get new copies here, so the game and test statics start
		/// over; any other name returns null and falls back to the default context, where it is
		/// shared.
		/// </summary>
		protected override Assembly Load(AssemblyName name)
		{
			string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
			return new[] { "Assembly-CSharp", "Example", "Tests" }.Contains(name.Name) ? LoadFromAssemblyPath(path) : null;
		}
	}

	// Runs the named test in a fresh load of the game; false when already in one.
	static bool Again([CallerMemberName] string test = "")
	{
		// In the default context the test assembly is not collectible, so this goes on and returns
		// true; inside a Fresh load it returns false. Each call builds a new Fresh, so two calls
		// in one test (InvertY, then StartsInverted) each get new statics, while files on disk
		// such as the prefs file carry over.
		if (AssemblyLoadContext.GetLoadContext(typeof(Scenes).Assembly).IsCollectible) return false;
		Type type = new Fresh().LoadFromAssemblyPath(typeof(Scenes).Assembly.Location).GetType("Scenes");
		try {
			// GetMethod with no flags finds public methods only, which is why StartsInverted is
			// public; it has no Fact attribute, so it runs only through this path.
			type.GetMethod(test).Invoke(Activator.CreateInstance(type), null);
		} catch (TargetInvocationException e) {
			// Rethrows the inner exception with its own stack trace, so a failed assertion in the
			// fresh load is reported as itself rather than as a TargetInvocationException.
			ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		}
		return true;
	}

	/// <summary>
	/// Holds the console output of the current play; Play replaces it, so log.ToString() holds only
	/// what was written since the scene started.
	/// </summary>
	static StringWriter log;

	static void Play(string scene, params string[] commands)
	{
		log = new StringWriter();
		Console.SetOut(log);
		// Points the prefs variable at the file that InvertY deletes and StartsInverted reads
		// back.
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(AppContext.BaseDirectory, "test-prefs.txt"));
		// The scene must start before any command, since commands act on its objects.
		Host.Start(scene);
		Do(commands);
	}

	static void Do(params string[] commands)
	{
		foreach (string c in commands) Host.Command(c);
	}

	static GameObject Obj(string name) { return GameObject.Find(name); }
	/// <summary>
	/// GUI.drawn pairs each drawn element's key with its Rect; Drew only checks the key.
	/// </summary>
	static bool Drew(string what) { return GUI.drawn.Any(d => d.Key == what); }

	static string Click(string what)
	{
		// First throws when the element was not drawn, so clicking something absent fails the
		// test. A Rect of 5, 485, 64, 45 gives the point 37, 507.5.
		Rect r = GUI.drawn.First(d => d.Key == what).Value;
		return "click " + (r.x + r.width / 2) + " " + (r.y + r.height / 2);
	}

	static float Yaw() { return Obj("Main Camera").transform.rotation.eulerAngles.y; }

	// From the menu to the play view.
	static void ToPlayView()
	{
		// One frame lets the menu draw, because Click reads the play button's Rect when its
		// argument is built, before Do runs anything; the 155 frames let the camera finish
		// turning, as MainMenu checks.
		Play("mainmenu", "run 1");
		Do(Click("button playButton"), "run 155");
	}

	[Fact]
	public void MainMenu()
	{
		// In the default context Again reruns this test in a fresh load and returns true, so the
		// outer run stops here.
		if (Again()) return;
		Play("mainmenu", "run 1");
		Assert.True(Drew("title") && Drew("button inHouseAd"));
		Assert.Contains("in-house advert shown", log.ToString());
		Do(Click("button playButton"), "run 10");
		// After 10 frames the camera is still partway through its turn; by 155 frames it has
		// settled at 25.89.
		Assert.InRange(Yaw(), 10f, 25.8f);
		Do("run 145");
		Assert.Equal(25.89f, Yaw(), 2);
		Assert.Equal(MainMenuScript.enumMenuState.Start, MainMenuScript.menuState);
	}

	[Fact]
	public void InvertY()
	{
		if (Again()) return;
		// Removing the prefs file makes the test start with no saved invert setting, whatever ran
		// before.
		File.Delete(Path.Combine(AppContext.BaseDirectory, "test-prefs.txt"));
		ToPlayView();
		Assert.True(Drew("button invertUp"));
		Do(Click("button invertUp"), "run 1");
		Assert.True(Drew("button invertDown"));
		Assert.Contains("invertY=1", File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "test-prefs.txt")));
		// Runs StartsInverted in a new load that reads the file just written, so it checks that
		// the setting survives a reload.
		Again(nameof(StartsInverted));
	}

	public void StartsInverted()
	{
		ToPlayView();
		Assert.True(Obj("Global").GetComponent<Global>().invertAxis);
		Do(Click("button invertDown"), "run 1");
		Assert.True(Drew("button invertUp"));
		Assert.Contains("invertY=0", File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "test-prefs.txt")));
	}

	[Fact]
	public void PlayLoadsLevels()
	{
		if (Again()) return;
		ToPlayView();
		Do(Click("button playButton"));
		Assert.Contains("interstitial shown", log.ToString());
		// Right after the click the fade plane is still hidden; by 50 frames it is half faded and
		// loading, and 60 frames later the levels scene is loaded.
		Assert.False(Obj("FadePlane").renderer.enabled);
		Do("run 50");
		Assert.True(Obj("FadePlane").renderer.enabled && Global.isLoading);
		Assert.InRange(Obj("FadePlane").renderer.material.color.a, 0.3f, 0.7f);
		Assert.True(Drew("loading") && GUI.drawn.Any(d => d.Key.StartsWith("propeller")));
		Do("run 60");
		Assert.Equal("alllevels", Application.loadedLevelName);
	}

	[Fact]
	public void BackKey()
	{
		if (Again()) return;
		ToPlayView();
		Do("press Escape", "run 160");
		// Escape from the play view turns the camera back to 350 and returns the menu state to
		// Menu.
		Assert.Equal(350f, Yaw(), 2);
		Assert.Equal(MainMenuScript.enumMenuState.Menu, MainMenuScript.menuState);
		Do(Click("button playButton"), "run 155", Click("button playButton"), "run 110");
		Assert.Equal("alllevels", Application.loadedLevelName);
		Assert.True(Global.isLoading);
		// Escape while the levels scene is loading shows an interstitial and goes back to the main
		// menu within 2 frames, which clears isLoading; Escape on the menu then quits.
		Do("press Escape");
		Assert.Contains("interstitial shown", log.ToString());
		Do("run 2");
		Assert.Equal("mainmenu", Application.loadedLevelName);
		Assert.False(Global.isLoading);
		Do("run 1", "press Escape");
		Assert.True(EngineLoop.quit);
	}

	[Fact]
	public void Settings()
	{
		if (Again()) return;
		Play("mainmenu", "run 1");
		// The skin is captured once, so later asserts see its sizes change: larger after 20
		// frames, kept across a scene load, and back to 20, 25, 15, 30 after Quit.
		GUISkin skin = Obj("Global").GetComponent<Global>().skin;
		Assert.Equal("EN", Language.current);
		Do("run 20");
		Assert.Equal(new[] { 24, 30, 18, 36 }, new[] { skin.label.fontSize, skin.button.fontSize, skin.toggle.fontSize, skin.customStyles[0].fontSize });
		Application.LoadLevel("alllevels");
		Do("run 1");
		Assert.NotNull(Obj("Global"));
		Application.Quit();
		Assert.Equal(new[] { 20, 25, 15, 30 }, new[] { skin.label.fontSize, skin.button.fontSize, skin.toggle.fontSize, skin.customStyles[0].fontSize });
	}

	[Fact]
	public void SignIn()
	{
		if (Again()) return;
		// The set commands run before the first frame, so the bar starts in debug mode with user
		// 42; the user is loaded only after two more frames.
		Play("mainmenu", "set BrandingBar BrandingBar debug True", "set BrandingBar BrandingBar debugUserID 42", "run 1");
		Assert.Null(FOG.API.user);
		Do("run 2");
		Assert.Contains("API Initialised, loading user", log.ToString());
		Assert.Equal(42, FOG.API.user.userId);
	}

	[Fact]
	public void SignInFailsWithoutGameId()
	{
		if (Again()) return;
		// This set command has no value, and the test expects initialisation to fail with no user.
		Play("mainmenu", "set BrandingBar BrandingBar uniqueGameId", "run 3");
		Assert.Contains("API Initialisation failed", log.ToString());
		Assert.Null(FOG.API.user);
	}

	[Fact]
	public void BrandingBarButtons()
	{
		if (Again()) return;
		Play("mainmenu", "run 1");
		Assert.Equal(530, Screen.height);
		// With a screen height of 530, the mini logo is drawn at y 485, 45 high.
		Assert.Equal("5.0 485.0 64.0 45.0", GUI.drawn.First(d => d.Key == "miniLogo_Sprite").Value.ToString());
		// gradiant is private, so it is read through reflection; the green of its pixel at 2, 0 is
		// checked.
		var stripe = (Texture2D)typeof(BrandingBar).GetField("gradiant", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Obj("BrandingBar").GetComponent<BrandingBar>());
		Assert.Equal(0.6f, stripe.GetPixel(2, 0).g, 3);
		Assert.Equal(new[] { "Playstore_ico 70.0", "Winstore_ico 125.0" },
			GUI.drawn.Where(d => d.Key.EndsWith("_ico")).Select(d => d.Key + " " + d.Value.x.ToString("F1")));
		Do(Click("moreGames"), Click("miniLogo_Sprite"), Click("Winstore_ico"));
		// The three clicks must write these console lines in this order.
		Assert.Contains("open http://www.portal.example\nBranding Bar: Opening http://www.portal.example\nApplication: open http://www.portal.example\nApplication: open http://store.example/windows", log.ToString());
		Application.LoadLevel("mainmenu");
		Do("run 1");
		// Reloading the menu must leave exactly one BrandingBar object and the same screen height.
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(GameObject)), g => g.name == "BrandingBar");
		Assert.Equal(530, Screen.height);
	}

	[Fact]
	public void RingSign()
	{
		if (Again()) return;
		Play("level", "run 10");
		Renderer indicator = Obj("Indicator1").renderer, arrow = Obj("Arrow").renderer;
		float a = indicator.material.color.a;
		// After 10 frames the indicator is partway through a fade, neither clear nor solid.
		Assert.InRange(a, 0.01f, 0.99f);
		Assert.False(arrow.enabled);
		// Hiding the ring mesh shows the arrow at a yaw of 16.70 and changes the indicator's
		// alpha.
		Do("visible RingMesh1 off", "run 1");
		Assert.True(arrow.enabled);
		Assert.Equal(16.70f, arrow.transform.rotation.eulerAngles.y, 2);
		Assert.NotEqual(a, indicator.material.color.a);
		Do("visible RingMesh1 on", "run 1");
		Assert.False(arrow.enabled);
		// With signing off, hiding the ring leaves the indicator clear and the arrow hidden.
		Do("set Ring1 RingSign signing False", "run 1", "visible RingMesh1 off", "run 2");
		Assert.Equal(0f, indicator.material.color.a);
		Assert.False(arrow.enabled);
	}

	[Fact]
	public void Propeller()
	{
		if (Again()) return;
		Play("level", "run 1");
		float z = Obj("Plane").transform.rotation.eulerAngles.z;
		Do("run 10");
		// The plane rolls 72 degrees in 10 frames, that is 7.2 a frame.
		Assert.Equal(z + 72f, Obj("Plane").transform.rotation.eulerAngles.z, 2);
	}

	[Fact]
	public void LevelSelect()
	{
		if (Again()) return;
		Play("alllevels", "run 1", "tap Level2", "run 1");
		// global:: is needed because this test method is also named LevelSelect and hides the
		// class.
		Assert.Equal(2, global::LevelSelect.LevelNo);
		Assert.Equal("level", Application.loadedLevelName);
	}

	[Fact]
	public void Buttons()
	{
		if (Again()) return;
		Play("controls", "run 1");
		Obj("Details").GetComponent<VariousDetails>().enabled = false;
		GameObject t = Obj("TextureButton"), s = Obj("SpriteButton");
		Do("press A");
		// A press reports ButtonDown on the first Handle call and Handled on the next in that
		// frame, then ButtonUp one frame later.
		Assert.Equal(FOGControl.ButtonEvent.ButtonDown, FOGControl.Handle(t));
		Assert.Equal(FOGControl.ButtonEvent.Handled, FOGControl.Handle(t));
		Do("run 1");
		Assert.Equal(FOGControl.ButtonEvent.ButtonUp, FOGControl.Handle(t));
		Do("hold B", "run 2");
		// A held key or touch keeps reporting ButtonDown on every call; on release ButtonUp comes
		// once, then Handled.
		Assert.Equal(FOGControl.ButtonEvent.ButtonDown, FOGControl.Handle(s));
		Assert.Equal(FOGControl.ButtonEvent.ButtonDown, FOGControl.Handle(s));
		Do("release B", "run 1");
		Assert.Equal(FOGControl.ButtonEvent.ButtonUp, FOGControl.Handle(s));
		Assert.Equal(FOGControl.ButtonEvent.Handled, FOGControl.Handle(s));
		Do("touch SpriteButton down", "run 2");
		Assert.Equal(FOGControl.ButtonEvent.ButtonDown, FOGControl.Handle(s));
		Assert.Equal(FOGControl.ButtonEvent.ButtonDown, FOGControl.Handle(s));
		Assert.Equal("SpriteButton down", Obj("SpriteButtonLabel").GetComponent<UILabel>().text);
		Do("touch SpriteButton up", "run 1");
		Assert.Equal(FOGControl.ButtonEvent.ButtonUp, FOGControl.Handle(s));
		Assert.Equal("SpriteButton up", Obj("SpriteButtonLabel").GetComponent<UILabel>().text);
		// With its key set to None the texture button ignores A, and Victim, which is not a
		// button, only yields Handled.
		t.GetComponent<FOGButton>().key = KeyCode.None;
		Do("press A");
		Assert.Equal(FOGControl.ButtonEvent.Handled, FOGControl.Handle(t));
		Assert.Equal(FOGControl.ButtonEvent.Handled, FOGControl.Handle(Obj("Victim")));
	}

	[Fact]
	public void Joystick()
	{
		if (Again()) return;
		Play("controls", "run 1", "touch Thumb down 4", "drag Thumb 40 0", "run 10");
		GameObject thumb = Obj("Thumb");
		// A 40-unit drag gives 0.5, so full travel is 80 units: 40 / 80 = 0.5.
		Assert.Equal(new Vector2(0.5f, 0), FOGControl.GetJoystick(thumb));
		Assert.Equal(40f, thumb.transform.localPosition.x);
		Assert.InRange(Obj("Pad").GetComponent<UISprite>().alpha, 0.3f, 0.99f);
		Assert.StartsWith("Touch #4\nX: 0.5,", Obj("JoystickLabel").GetComponent<UILabel>().text);
		Do("drag Thumb 100 100", "run 1");
		// A drag past the edge is clamped to magnitude 1, with the thumb held at about 80 units.
		Assert.Equal(1f, FOGControl.GetJoystick(thumb).magnitude, 3);
		Assert.InRange(thumb.transform.localPosition.magnitude, 79f, 80.01f);
		Do("touch Thumb up");
		Assert.Equal(Vector2.zero, FOGControl.GetJoystick(thumb));
		Do("run 60");
		// After release the input is zero at once, and the thumb takes up to 60 frames to return
		// to centre.
		Assert.Equal(Vector3.zero, thumb.transform.localPosition);
		Assert.Equal("No Touch", Obj("JoystickLabel").GetComponent<UILabel>().text);
		Do("hold RightArrow", "run 5", "release RightArrow");
		// Five frames of the right arrow move the thumb 5 units, giving 5 / 80 = 0.0125.
		Assert.Equal(5f, thumb.transform.localPosition.x, 3);
		Assert.Equal(1 / 80f, FOGControl.GetJoystick(thumb).x, 4);
		// A horizontal-only joystick drops the vertical part of a drag.
		thumb.GetComponent<FOGJoystick>().axis = FOGJoystick.JoystickAxis.Horizontal;
		Do("touch Thumb down", "drag Thumb 0 40");
		Assert.Equal(0f, FOGControl.GetJoystick(thumb).y);
		Assert.Equal(Vector2.zero, FOGControl.GetJoystick(Obj("Victim")));
	}

	[Fact]
	public void ControlsDemo()
	{
		if (Again()) return;
		Play("controls", "run 1", "press A", "run 1");
		// Pressing A swaps the texture to buttonA2, tapping the sprite button sets Victim's sprite
		// to plane3, tapping the texture button restores buttonA, and Escape quits.
		Assert.Equal("buttonA2", Obj("TextureButton").GetComponent<UITexture>().mainTexture.name);
		Do("touch SpriteButton down", "run 1", "touch SpriteButton up", "run 1");
		Assert.Equal("plane3", Obj("Victim").GetComponent<UISprite>().spriteName);
		Do("touch TextureButton down", "run 1", "touch TextureButton up", "run 1");
		Assert.Equal("buttonA", Obj("TextureButton").GetComponent<UITexture>().mainTexture.name);
		Do("press Escape");
		Assert.True(EngineLoop.quit);
	}
}
