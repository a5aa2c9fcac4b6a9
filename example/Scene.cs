// The example start: it plays Unity's part, building the scene and stepping it as a player and
// the physics would.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds a small shooting scene and drives it in 0.05 s frames, printing a state line after each
/// phase. Build destroys everything in play, clears held input, and wires these into static fields
/// that the tests also read: a gun, a target cloned from an inactive prefab tagged Target, the
/// manager, a cloud and sprite art. Play holds one button for the given time, releases it and calls
/// Show. Show names created and destroyed objects by comparing against the list it saved last time.
/// Main turns the gun, then fires and sends both collision messages by hand until the target
/// compares equal to null, then waits, loads the next level and draws.
/// </summary>
public static class Scene {
	public static GameManager manager;
	public static GunControl gun;
	public static CheckHP target;
	public static GameObject cloud;
	public static Sprite2D middle, lowerLeft;
	public static Animation animation;
	public static Sprite sprite;
	static List<GameObject> seen = new List<GameObject>();

	static T Make<T>(string name, float x, float y) where T : Component {
		GameObject go = new GameObject(name, typeof(T));
		go.transform.position = new Vector3(x, y);
		return go.GetComponent<T>();
	}

	static T Art<T>(string name, float x, float y) where T : Sprite2D {
		T art = Make<T>(name, x, y);
		art.textureName = "sheet";
		art.spriteSize = art.spriteLowerLeft = new Vector2(64, 64);
		art.spriteLowerLeft.x = 0;
		return art;
	}

	// Takes whatever is in play out and builds the scene anew at level 0.
	public static void Build() {
		Engine.objects.ToList().ForEach(Object.Destroy);
		Input.held.Clear();
		Application.levelCount = 3;
		Application.LoadLevel(0);
		Make<Camera>("Main Camera", 0, 0).orthographicSize = 5;

		GameObject particle = new GameObject("Particle", typeof(AutoDestroy));
		GameObject ball = new GameObject("Ball", typeof(BallControl), typeof(Rigidbody), typeof(Collider));
		ball.GetComponent<BallControl>().particlePrefab = particle;
		GameObject targetPrefab = new GameObject("Target", typeof(CheckHP), typeof(Rigidbody), typeof(Collider));
		targetPrefab.tag = "Target";
		foreach(GameObject prefab in new[] { particle, ball, targetPrefab }) prefab.SetActive(false);

		gun = Make<GunControl>("Gun", -8, -3);
		gun.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 45));
		gun.ballPrefab = ball;
		target = (Object.Instantiate(targetPrefab, new Vector3(8, 0), Quaternion.identity) as GameObject).GetComponent<CheckHP>();
		manager = Make<GameManager>("GameManager", 0, 0);
		manager.targetHP = target;
		manager.targetObject = targetPrefab;
		manager.targetPos = Make<Transform>("TargetPos", 8, 0);

		CloudMove move = Make<CloudMove>("Cloud", -6, 4);
		move.endPos = Make<Transform>("CloudEnd", 6, 8);
		cloud = move.gameObject;

		middle = Art<Sprite2D>("Sprite2D MiddleCenter", 2, 2);
		lowerLeft = Art<Sprite2D>("Sprite2D LowerLeft", -2, 2);
		lowerLeft.spriteOrientation = SpriteOrientation.LowerLeft;
		animation = Art<Animation>("Animation", 0, -2);
		animation.isLoop = true;
		animation.fps = 4;
		animation.repeatCount = 3;
		sprite = Make<Sprite>("Sprite", 0, -4);
		sprite.textureName = "Blank";
		seen.Clear();
	}

	static void Play(string phase, string button, float seconds) {
		if(button != null) Input.held.Add(button);
		for(int i = 0; i < seconds / 0.05f; i++) Engine.Step(0.05f);
		Input.held.Clear();
		Show(phase);
	}

	static void Show(string phase) {
		GameObject ball = gun.currentBall;
		Transform shown = manager.targetHP.transform;
		System.Console.WriteLine($"{phase}: angle {gun.transform.rotation.eulerAngles.z:0.#}, ball "
			+ (ball != null ? ball.transform.position + " velocity " + ball.rigidbody.velocity : "none")
			+ $", target HP {manager.targetHP.hp} at {shown.position} velocity {shown.rigidbody.velocity}"
			+ $", cloud x {cloud.transform.position.x:0.##}, uv {animation.gameObject.GetComponent<MeshFilter>().mesh.uv[0]}"
			+ $", level {Application.loadedLevel}, created [{string.Join(", ", Engine.objects.Except(seen).Select(go => go.name))}]"
			+ $", destroyed [{string.Join(", ", seen.Except(Engine.objects).Select(go => go.name))}]");
		seen = Engine.objects.ToList();
	}

	static void Main() {
		Build();
		Play("Start", null, 0.5f);
		Play("DownArrow held 1 s", "DownArrow", 1);
		Play("UpArrow held 0.5 s", "UpArrow", 0.5f);
		for(int hit = 1; target != null; hit++)
		{
			Play("Fire1", "Fire1", 0.05f);
			Rigidbody ball = gun.currentBall.rigidbody;
			target.gameObject.SendMessage("OnCollisionEnter", new Collision { rigidbody = ball, impactForceSum = ball.velocity });
			ball.gameObject.SendMessage("OnCollisionEnter", new Collision { rigidbody = target.rigidbody });
			Show("Ball hits target, hit " + hit);
		}
		Play("1 s on", null, 1);
		Play("5 s on", null, 5);
		manager.LoadNextLevel();
		Show("LoadNextLevel");
		Engine.Draw();
	}
}
