// The host's part of what Unity's editor holds: the three scenes and the Resources folder,
// built from the real scripts of src/. Missing art (meshes, textures, sounds) is a blank
// placeholder: a named Texture, a Material that keeps colours, an AudioSource without a clip.
using UnityEngine;

/// <summary>
/// Build runs as SceneManager.sceneBuilder at the end of an Engine.Frame, once the old scene's
/// objects are erased, so every component added here first gets Start in the next frame, after all
/// the fields set below are in place.
/// </summary>
public static class Scenes
{
	/// <summary>KeyboardControlSwitch.KeyboardControl of the game scene.</summary>
	public static bool keyboardControl = true;

	/// <summary>
	/// Each value indexes Physics.ignored, which is 32 by 32, so each must stay below 32.
	/// GuideLayer is the layer of the Follower object.
	/// </summary>
	const int GuideLayer = 8, WaypointLayer = 9, PlayerLayer = 10, SphereLayer = 11, PieceLayer = 12, PlayerSphereLayer = 13;

	// Materials are assets: made once and shared by every scene, modes 0 to 3 in order.
	public static readonly Material[] MeteoritePlayer = Materials("MeteoritePlayer");
	public static readonly Material[] Follower = Materials("Follower");
	public static readonly Material[] MeteoriteSpawned = Materials("MeteoriteSpawned");
	/// <summary>
	/// One material shared by the gate pieces, the trails and the CenterMeteorite, with no per-mode
	/// variants.
	/// </summary>
	static readonly Material Plain = new Material { name = "Plain" };

	/// <summary>
	/// The order is the mode order that Select and the Material0 to Material3 fields rely on. For
	/// example, "Follower" gives Follower, FollowerWireframe1, FollowerWireframe2 and
	/// FollowerWireframe3 at indices 0 to 3.
	/// </summary>
	static Material[] Materials(string name) => new[] { new Material { name = name }, new Material { name = name + "Wireframe1" }, new Material { name = name + "Wireframe2" }, new Material { name = name + "Wireframe3" } };

	/// <summary>SceneManager's builder: creates the objects of scene 0, 1 or 2.</summary>
	public static void Build(int index)
	{
		// The collision matrix: the guide meets Waypoints, the player meets checkpoints, the
		// sphere meets gate pieces and PlayerSphere-tagged colliders meet PointsCollisionScript.
		for (int a = 0; a < 32; a++)
		{
			for (int b = 0; b < 32; b++)
			{
				// Physics.ignored is static and outlives scene loads, so every build resets the
				// whole matrix, including each layer against itself. Only the four pairs reopened
				// next can trigger.
				Physics.IgnoreLayerCollision(a, b);
			}
		}
		Physics.IgnoreLayerCollision(GuideLayer, WaypointLayer, false);
		Physics.IgnoreLayerCollision(PlayerLayer, WaypointLayer, false);
		Physics.IgnoreLayerCollision(SphereLayer, PieceLayer, false);
		Physics.IgnoreLayerCollision(PlayerSphereLayer, WaypointLayer, false);

		// Program looks up Main Camera by this name after every input line to print its background
		// colour, so every scene index must create it.
		Camera camera = Make("Main Camera").AddComponent<Camera>();
		if (index == 0)
		{
			Make("Splash").AddComponent<LoadStartScene>();
			GameObject settings = Make("Settings");
			settings.AddComponent<SetFrameRate>();
			settings.AddComponent<DontDestroy>();
		}
		if (index == 1)
		{
			GameObject meteorite = Make("MeteoriteStart");
			// The renderer starts on the mode 0 material. SelectMaterial_Start receives all four
			// to switch between.
			Render(meteorite, MeteoritePlayer[0]);
			SelectMaterial_Start select = meteorite.AddComponent<SelectMaterial_Start>();
			select.Material0 = MeteoritePlayer[0];
			select.Material1 = MeteoritePlayer[1];
			select.Material2 = MeteoritePlayer[2];
			select.Material3 = MeteoritePlayer[3];

			GameObject gui = Make("GUI");
			VersionNumberScript version = gui.AddComponent<VersionNumberScript>();
			version.VersionNumber = "1.0";
			version.BuildNumber = "1";
			GUI_Start start = gui.AddComponent<GUI_Start>();
			// Each call makes a new skin. Its GetStyle finds only the three style names given in
			// Skin and returns null for any other name.
			start.MySkin = Skin();
			start.Camera = camera;
			// Host output shows textures only by name, as "texture: InvertedControls0", so these
			// names are what a run prints.
			start.InvertedControls0Texture = new Texture { name = "InvertedControls0" };
			start.InvertedControls1Texture = new Texture { name = "InvertedControls1" };
			start.SelectModeButtonTexture1 = new Texture { name = "SelectMode1" };
			start.SelectModeButtonTexture2 = new Texture { name = "SelectMode2" };
			start.SelectModeButtonTexture3 = new Texture { name = "SelectMode3" };
			start.MeteoriteStart = meteorite;
		}
		if (index == 2)
		{
			BuildGame(camera);
		}
	}

	static void BuildGame(Camera camera)
	{
		GameObject waypoint = Make("Waypoint");
		waypoint.tag = "Waypoint";
		Collide(waypoint, WaypointLayer, 5);
		// Resources.Add below drops this object and its Gate and pieces from Engine.objects. The
		// template itself then gets no messages and takes no part in triggers. Only what scripts
		// make from the Resources asset does.
		waypoint.AddComponent<PointsCollisionScript>();
		// The gate holder lies flat, so its spin about its own y turns the pieces about the track.
		GameObject gate = Make("Gate", waypoint.transform);
		gate.transform.localRotation = Quaternion.Euler(90, 0, 0);
		for (int i = 0; i < 3; i++)
		{
			// Offsets along the holder's x: i=0 gives -3, i=1 gives 3 and i=2 gives 0. Each piece
			// has radius 1 and starts inactive, so it cannot trigger until something activates it.
			GameObject piece = Make("Piece" + i, gate.transform, new Vector3(i == 2 ? 0 : i * 6 - 3, 0, 0));
			Collide(piece, PieceLayer, 1);
			Render(piece, Plain);
			piece.SetActive(false);
		}
		Resources.Add("Waypoint", waypoint);
		GameObject meteoroid = Make("Meteoroid");
		// The spawned-meteoroid template carries the MeteoriteSpawned materials for all four
		// modes.
		Select(meteoroid, MeteoriteSpawned);
		Resources.Add("Meteoroid", meteoroid);
		GameObject trail = Make("Trail");
		Render(trail, Plain);
		Resources.Add("Trail", trail);

		GameObject scripts = Make("Scripts");
		// Program sets keyboardControl from --touch before the first scene load, so the switch
		// gets the command-line choice.
		scripts.AddComponent<KeyboardControlSwitch>().KeyboardControl = keyboardControl;
		scripts.AddComponent<LoadWaypoints>();
		scripts.AddComponent<TakeScreenshot>();
		AudioSource music = Sound("BackgroundMusic"), cleared = Sound("ClearedSound"), startSound = Sound("StartSound");
		Sound("UnclearedSound");

		// With radius 2 against a waypoint's 5, the player triggers when the centres come within 7
		// units.
		GameObject player = Make("Player", null, new Vector3(0, 0, -50));
		player.tag = "Player";
		Collide(player, PlayerLayer, 2);
		GameObject meteorite = Make("MeteoritePlayer", player.transform);
		Select(meteorite, MeteoritePlayer);
		meteorite.AddComponent<PlayerMeteoroidScript>();
		ControlScript control = player.AddComponent<ControlScript>();
		control.Scripts = scripts;
		control.BackgroundMusic = music;
		control.ClearedSound = cleared;
		control.StartSound = startSound;
		// This depends on Select having already added the Renderer to the MeteoritePlayer child.
		// Called before Select, GetComponent would find none.
		control.MeteoritePlayerPrefab = meteorite.GetComponent<Renderer>();
		control.MaterialMeteoritePlayer = MeteoritePlayer[0];
		control.MaterialMeteoritePlayerWireframe1 = MeteoritePlayer[1];
		control.MaterialMeteoritePlayerWireframe2 = MeteoritePlayer[2];
		control.MaterialMeteoritePlayerWireframe3 = MeteoritePlayer[3];

		// The sphere hangs 3 units below the player. With radius 0.5 against a piece's 1, it
		// triggers within 1.5 units.
		GameObject sphere = Make("Sphere", player.transform, new Vector3(0, -3, 0));
		Collide(sphere, SphereLayer, 0.5f);
		PlayerSphereScript sphereScript = sphere.AddComponent<PlayerSphereScript>();
		sphereScript.SphereR = Make("SphereR", sphere.transform);
		sphereScript.SphereL = Make("SphereL", sphere.transform);
		sphereScript.SphereR_explosion = Make("SphereR_explosion", sphereScript.SphereR.transform).AddComponent<ParticleSystem>();
		sphereScript.SphereL_explosion = Make("SphereL_explosion", sphereScript.SphereL.transform).AddComponent<ParticleSystem>();
		// Both explosion objects start inactive, so their ParticleSystems receive no messages
		// until enabled.
		sphereScript.SphereR_explosion.gameObject.SetActive(false);
		sphereScript.SphereL_explosion.gameObject.SetActive(false);
		GameObject points = Make("PlayerSphere", player.transform);
		points.tag = "PlayerSphere";
		// Radius 1 against a waypoint's 5 triggers within 6 units. OnTriggerEnter then goes to the
		// scripts on both objects, the waypoint's PointsCollisionScript included.
		Collide(points, PlayerSphereLayer, 1);
		// The spawners get the template objects directly, not copies. Those templates were already
		// taken out of Engine.objects by Resources.Add.
		Make("Meteoroids", player.transform).AddComponent<SpawnInCircleMeteoroids>().prefab = meteoroid;
		Make("Trails", player.transform).AddComponent<SpawnInCircleTrails>().prefab = trail;
		TrailBlinkScript blink = Make("BlinkingTrails", player.transform).AddComponent<TrailBlinkScript>();
		blink.Trail1 = Render(Make("Trail1", blink.transform), Plain);
		blink.Trail2 = Render(Make("Trail2", blink.transform), Plain);
		blink.Trail3 = Render(Make("Trail3", blink.transform), Plain);

		// The follower starts 40 units ahead of the player on z and meets waypoints with radius 2,
		// so within 7 units.
		GameObject follower = Make("Follower", null, new Vector3(0, 0, -10));
		Collide(follower, GuideLayer, 2);
		Select(follower, Follower);
		FollowerScript followerScript = follower.AddComponent<FollowerScript>();
		followerScript.FollowerTrail = Make("FollowerTrail", follower.transform);
		Render(followerScript.FollowerTrail, new Material { name = "FollowerTrail" });
		// FollowerParticles must stay the second child of Follower, after FollowerTrail, because
		// ScoringScript's FollowerParticles is found by GetChild(1).
		Render(Make("FollowerParticles", follower.transform), new Material { name = "FollowerParticles" });

		// This far-off object gets RandomRotation and is handed to ScoringScript as
		// CenterMeteorite.
		GameObject center = Make("CenterMeteorite", null, new Vector3(0, 0, 1000));
		Render(center, Plain);
		center.AddComponent<RandomRotation>();

		camera.gameObject.AddComponent<Animation>();
		// SmoothFollow tracks the Player root, not the meteorite child.
		camera.gameObject.AddComponent<SmoothFollow>().target = player.transform;

		// ScoringScript receives the same shared material arrays as the objects' SelectMaterial
		// components, so both refer to identical Material instances for each mode.
		ScoringScript scoring = scripts.AddComponent<ScoringScript>();
		scoring.Follower = follower.GetComponent<Renderer>();
		// Index 1 is FollowerParticles because FollowerTrail was made first.
		scoring.FollowerParticles = follower.transform.GetChild(1).GetComponent<Renderer>();
		scoring.Trail = followerScript.FollowerTrail.GetComponent<Renderer>();
		scoring.Camera = camera;
		scoring.CameraGameObject = camera.gameObject;
		scoring.MeteoriteSpawnedPrefab = meteoroid.GetComponent<Renderer>();
		scoring.BackgroundMusic = music;
		scoring.CenterMeteorite = center;
		scoring.MaterialFollower = Follower[0];
		scoring.MaterialFollowerWireframe1 = Follower[1];
		scoring.MaterialFollowerWireframe2 = Follower[2];
		scoring.MaterialFollowerWireframe3 = Follower[3];
		scoring.MaterialMeteoritePlayer = MeteoritePlayer[0];
		scoring.MaterialMeteoritePlayerWireframe1 = MeteoritePlayer[1];
		scoring.MaterialMeteoritePlayerWireframe2 = MeteoritePlayer[2];
		scoring.MaterialMeteoritePlayerWireframe3 = MeteoritePlayer[3];
		scoring.MaterialMeteoriteSpawned = MeteoriteSpawned[0];
		scoring.MaterialMeteoriteSpawnedWireframe1 = MeteoriteSpawned[1];
		scoring.MaterialMeteoriteSpawnedWireframe2 = MeteoriteSpawned[2];
		scoring.MaterialMeteoriteSpawnedWireframe3 = MeteoriteSpawned[3];

		// The GUI textures are named placeholders too; the host prints these names when OnGUI
		// draws them.
		GUI_Game gui = Make("GUI").AddComponent<GUI_Game>();
		gui.MySkin = Skin();
		gui.Camera = camera;
		gui.ArrowTexture = new Texture { name = "Arrow" };
		gui.LeaderboardTexture = new Texture { name = "Leaderboard" };
		gui.WatchAdButtonTexture = new Texture { name = "WatchAd" };
		gui.RotationArrowNormalLeft = new Texture { name = "RotationArrowNormalLeft" };
		gui.RotationArrowNormalRight = new Texture { name = "RotationArrowNormalRight" };
		gui.RotationArrowInvertedLeft = new Texture { name = "RotationArrowInvertedLeft" };
		gui.RotationArrowInvertedRight = new Texture { name = "RotationArrowInvertedRight" };
	}

	/// <summary>
	/// With no parent the object stays a root. The default localPosition is the origin.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, Vector3 localPosition = default)
	{
		var gameObject = new GameObject(name);
		if (parent)
		{
			gameObject.transform.SetParent(parent);
		}
		gameObject.transform.localPosition = localPosition;
		return gameObject;
	}

	/// <summary>
	/// Returns the renderer so that callers such as TrailBlinkScript's fields can keep it.
	/// </summary>
	static Renderer Render(GameObject gameObject, Material material)
	{
		Renderer renderer = gameObject.AddComponent<Renderer>();
		renderer.sharedMaterial = material;
		return renderer;
	}

	/// <summary>A renderer and SelectMaterial with the four modes' materials.</summary>
	static void Select(GameObject gameObject, Material[] materials)
	{
		Render(gameObject, materials[0]);
		SelectMaterial select = gameObject.AddComponent<SelectMaterial>();
		select.Material0 = materials[0];
		select.Material1 = materials[1];
		select.Material2 = materials[2];
		select.Material3 = materials[3];
	}

	/// <summary>
	/// The collider is a sphere. Engine's trigger test compares the distance between centres with
	/// the sum of both radii, and then checks the layer pair against the matrix.
	/// </summary>
	static void Collide(GameObject gameObject, int layer, float radius)
	{
		gameObject.layer = layer;
		gameObject.AddComponent<Collider>().radius = radius;
	}

	/// <summary>An audio source on an object of that name and tag.</summary>
	static AudioSource Sound(string name)
	{
		// The tag equals the name, so one string both names and tags the sound object.
		GameObject gameObject = Make(name);
		gameObject.tag = name;
		return gameObject.AddComponent<AudioSource>();
	}

	/// <summary>
	/// The three custom style names are the only ones GetStyle on this skin can return.
	/// </summary>
	static GUISkin Skin() => new GUISkin { customStyles = new[] { new GUIStyle { name = "MyStyleCenter" }, new GUIStyle { name = "MyStyleLeft" }, new GUIStyle { name = "MyStyleRight" } } };
}
